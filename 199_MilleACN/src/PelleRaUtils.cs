using System;
using System.Reflection;
using System.IO;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.NORVATEC.Contract;

namespace MilleACN
{
    class PelleRaUtils
    {
        /// <summary>
        /// Logs the PelleRa gateway instance in with the doctor's fiscal code and ASL code.
        /// </summary>
        public static void InitializeInstance (string codiceFiscaleMedico, string codiceAsl, iNorvatecPelleRa pelleraInstance)
        {
            pelleraInstance.Login (codiceFiscaleMedico, codiceAsl);
        }
        /// <summary>
        /// Loads PelleRa.dll from the application folder at run time and creates its gateway class;
        /// any failure is logged and rethrown wrapped with an Italian message.
        /// </summary>
        public static iNorvatecPelleRa CreateInstance ()
        {
            try {
                if ( !File.Exists (Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "PelleRa.dll")) ) {
                    throw new Exception ("Missing PelleRa.dll file in working directory");
                }

                iNorvatecPelleRa pelleraInstance = (iNorvatecPelleRa)Activator.CreateInstance (
                            Assembly.LoadFile (Path.Combine (AppDomain.CurrentDomain.BaseDirectory,
                                        "PelleRa.dll")).GetType (
                                "PelleRa.PelleRaNorvatec"));


                // Activator yields null when the type is found but cannot be cast, so this stays a
                // separate check.
                if (pelleraInstance == null) {
                    throw new Exception ("Broken PelleRa interface");
                }
                return pelleraInstance;
            } catch (Exception ex) {

                global::DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("PelleRa_CreateIstance", ex.Message, LogLevel.Error);
                throw new Exception ("Errore nell'attivazione dell'interfaccia PelleRa", ex);
            }

        }
    }
}
