/*
 * Provides a COM entry point that advertises a fixed set of menu actions and runs the one a caller
 * selects. GetMenuItems serialises the menuItems list, whose second field names a private method.
 * ExecFunc maps the caller's role string to TipoUtente, finds funcName in that list and invokes
 * the matching private method by reflection. Each action method loads an assembly from the
 * application folder and calls a static OpenGUI on a launcher type. Failures store the exception
 * message in _lastError and return the exception's hash code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;

namespace SistemaTS
{
    [ComVisible(true)]
    [ProgId("SistemaTS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SistemaTS : ISistemaTS
    {
        /// <summary>
        /// Each pair is a menu label and the name of a private instance method with the
        /// six-parameter signature that ExecFunc invokes; only names listed here can be run through
        /// ExecFunc.
        /// </summary>
        private List<(string, string)> menuItems = new List<(string, string)>
        {
            ("COVID-19->Invio Test Rapidi per emergenza COVID-19", nameof(SendTestRapidiCOVID)),
            ("COVID-19->Certificati di guarigione", nameof(SendCertificatoGuarigione)),
            ("COVID-19->Certificati di esenzione", nameof(SendCertificatoEsenzione))
        };

        private string _lastError;

        public string GetMenuItems()
        {
            // Joins each label to its method name with '#' and the pairs with '|', so the first
            // entry becomes 'COVID-19->Invio Test Rapidi per emergenza
            // COVID-19#SendTestRapidiCOVID'.
            return string.Join("|", menuItems.Select(t => string.Join("#", new string[] { t.Item1, t.Item2 })).ToArray());
        }

        public int ExecFunc(string userIdEsa, string userRole, string patientIdEsa, string regionCode, string aslCode, string funcName, string funcArgs)
        {
            // -1 is returned both when funcName matches nothing and when the called method
            // completes normally.
            int result = -1;
            _lastError = string.Empty;

            TipoUtente tipoUser;
            // This runs before the try block, so an unrecognised role throws to the caller instead
            // of yielding a hash-code result; 'Infermiere' and 'I' map to Collaboratore.
            switch(userRole)
            {
                case "Amministratore":
                case "X":
                    tipoUser = TipoUtente.Amministratore;
                    break;

                case "Collaboratore":
                case "C":
                    tipoUser = TipoUtente.Collaboratore;
                    break;

                case "Sostituto":
                case "S":
                    tipoUser = TipoUtente.Sostituto;
                    break;

                case "Titolare":
                case "T":
                    tipoUser = TipoUtente.Titolare;
                    break;

                case "Infermiere":
                case "I":
                    tipoUser = TipoUtente.Collaboratore;
                    break;

                default:
                    throw new Exception("Tipo Utente " + userRole + " non riconosciuto");
            }

            try
            {
                // With no match, FirstOrDefault yields a default tuple whose Item2 is null, which
                // the next check rejects; a null funcName matches nothing.
                string methodToCall = menuItems.FirstOrDefault(t => t.Item2.Equals(funcName)).Item2;

                if (!string.IsNullOrWhiteSpace(methodToCall))
                {
                    // NonPublic and Instance are required because the action methods are private
                    // instance members.
                    var funcMethodInfo = GetType().GetMethod(methodToCall, BindingFlags.NonPublic | BindingFlags.Instance);

                    if (funcMethodInfo != null)
                    {
                        // The argument array must follow the target's parameter order; exceptions
                        // thrown inside the target reach the catch below wrapped in
                        // TargetInvocationException.
                        result = (int)funcMethodInfo.Invoke(this, new object[] { userIdEsa, tipoUser, patientIdEsa, regionCode, aslCode, funcArgs });
                    }
                }
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                result = ex.GetHashCode();
            }

            return result;
        }

        private int SendCertificatoGuarigione(string userIdEsa, TipoUtente userRole, string patientIdEsa, string regionCode, string aslCode, string funcArgs)
        {
            String libName = "SistemaTS_Guarigione.dll";
            // This check uses the application base directory, the same place the load below uses.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, libName)))
            {
                throw new Exception("Missing " + libName + " file in working directory");
            }

            // Because of the file check above, a missing assembly fails with a message that names
            // the file instead of a load exception.
            Assembly asm = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, libName));
            Type type = asm.GetType("SistemaTS_Guarigione.Launcher");

            try
            {
                // OpenGUI is static, so no target instance is given; only the user id, the
                // TipoUtente value and the patient id are passed on.
                type.InvokeMember("OpenGUI", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, new object[] { userIdEsa, userRole, patientIdEsa });
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return e.GetHashCode();
            }

            return -1;
        }

        private int SendCertificatoEsenzione(string userIdEsa, TipoUtente userRole, string patientIdEsa, string regionCode, string aslCode, string funcArgs)
        {
            String libName = "SistemaTS_Esenzione.dll";
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, libName)))
            {
                throw new Exception("Missing " + libName + " file in working directory");
            }

            Assembly asm = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, libName));
            Type type = asm.GetType("SistemaTS_Esenzione.Launcher");

            try
            {
                type.InvokeMember("OpenGUI", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, new object[] { userIdEsa, userRole, patientIdEsa });
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return e.GetHashCode();
            }

            return -1;
        }

        private int SendTestRapidiCOVID(string userIdEsa, TipoUtente userRole, string patientIdEsa, string regionCode, string aslCode, string funcArgs)
        {
            String libName = "MilleExtractor.dll";
            // This library is looked up in a MilleExtractor subfolder of the base directory.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MilleExtractor", libName)))
            {
                throw new Exception("Missing " + libName + " file in working directory");
            }

            Assembly asm = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MilleExtractor", libName));
            Type type = asm.GetType("MilleExtractor.ExtractorGUI");

            try
            {
                // The user id goes through HexToString with '|SOGEI' appended, followed by five
                // empty strings, for a six-argument OpenGUI.
                type.InvokeMember("OpenGUI", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, new object[] {
                    userIdEsa.HexToString() + "|SOGEI", "", "", "", "", ""
                });
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return e.GetHashCode();
            }

            return -1;
        }

        private int GetCovidDGC(string userIdEsa, TipoUtente userRole, string patientIdEsa, string regionCode, string aslCode, string funcArgs)
        {
            try
            {
                // Shows every received argument in a message box and does nothing else with them.
                MessageBox.Show($"userId = {userIdEsa}, userRole = {userRole}, patientId = {patientIdEsa},  regionCode = {regionCode},  aslCode = {aslCode}, string funcArgs = {funcArgs}");
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return e.GetHashCode();
            }

            return -1;
        }
    }
}
