/*
 * Exposes a COM entry point that collects attachments into batches and hands them to an
 * IdeUploadManager for the Invio3Pagamento process, but only when cloud handling is enabled for
 * the caller. Each call with a row id adds one attachment to the open batch. The batch is keyed by
 * doctor, patient code and original file name. When that key changes, the previous batch is
 * processed and a new one is initialised. A call with an empty row id processes the open batch and
 * closes it. All of this relies on per-instance state kept between calls, so one instance must see
 * the calls of a sequence in order.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using GestioneAllegatiLib;
using Elvetia.Log;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GestioneAllegatiCom
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach the members only through IImporter. The
    /// ProgId lets late-bound clients create the object by name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("78939DF9-DE0B-4659-B0BC-40CA5FB6E980")]
    [ComVisible(true)]
    [ProgId("GestioneAllegatiCom")]
    public class Importer : IImporter
    {
        /// <summary>
        /// Shared by all instances. It starts as the type logger and is replaced by the configured
        /// "GestioneAllegati" logger whenever a constructor finds the config file.
        /// </summary>
        protected static log4net.ILog Logger;
        string pathLOG = string.Empty;
        /// <summary>
        /// IdMedico for which ideUploadManager was last built. An empty value forces a rebuild on
        /// the next call and also means no earlier batch needs processing when the key changes.
        /// </summary>
        string idMedicoPrec = string.Empty;
        string _rowidPrec = string.Empty;
        /// <summary>
        /// Key of the open batch in the form IdMedico_codicepaziente_originalname. Empty means no
        /// batch is open, so an empty row id then does nothing but fall through.
        /// </summary>
        string _keySession;
        bool _attivazioneGestioneCloud_keySession;
        /// <summary>
        /// Passed to ProcessaAllegatiDaInviare. It becomes true once a call repeats the current key
        /// and is set back to false only when the upload manager is rebuilt.
        /// </summary>
        bool _sameKeysessionPrec;
        IdeUploadManager ideUploadManager;
        /// <summary>
        /// Set only by the eight-argument overload and kept for later calls. It selects the
        /// two-argument IdeUploadManager constructor and the IdMwUser passed when adding.
        /// </summary>
        string _rowidMWUserTitolare;

        static Importer()
        {
            Logger = log4net.LogManager.GetLogger(typeof(Importer));
        }

        void InizializzaLogger()
        {
            try
            {
                // The constructor clears pathLOG first, so each new instance looks for the config
                // again. Any failure here is swallowed, leaving the static logger as it was.
                if (string.IsNullOrEmpty(pathLOG))
                {
                    // Expects log4net.config under an "application" folder below the AppDomain
                    // base directory. If the file is absent, logging stays on the default type
                    // logger.
                    pathLOG = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "application"), "log4net.config");
                    if (File.Exists(pathLOG))
                    {
                        LoggerManager.AddToLogger("GestioneAllegati", new FileInfo(pathLOG));
                        Logger = log4net.LogManager.GetLogger("GestioneAllegati", "GestioneAllegatiLogger");
                        log4net.Config.XmlConfigurator.Configure(new FileInfo(pathLOG));
                    };
                };
            }
            catch
            {
                
            }
        }

        public Importer()
        {
            pathLOG = "";
            idMedicoPrec = "";
            _rowidPrec = "";
            _keySession = "";
            _rowidMWUserTitolare = string.Empty;
            InizializzaLogger();
        }

        /// <summary>
        /// Same batching flow as the six-argument InviaAllegato, but without a type, number or
        /// titolare user. It returns an exception message or an empty string and never reports a
        /// false result from the manager.
        /// </summary>
        [Obsolete("InviaAllegatoByRowid is deprecated, please use InviaAllegato instead.")]
        public string InviaAllegatoByRowid(bool showMessagebox, string IdMedico, string _codicepaziente, string _rowid)
        {
            string retVal = string.Empty;
            try
            {
                Logger.Debug(string.Format("InviaAllegatoByRowid - {0} {1} {2} {3}", new object[] { IdMedico, idMedicoPrec, _codicepaziente, _rowid }));

                // The manager and its cloud flag are rebuilt only when the doctor differs from the
                // previous call. After a flush clears idMedicoPrec, the next call always rebuilds.
                if (!IdMedico.Equals(idMedicoPrec))
                {
                    Logger.Debug(string.Format("InizializzaIUM {0}", IdMedico));
                    ideUploadManager = new IdeUploadManager(IdMedico);
                    _attivazioneGestioneCloud_keySession = ideUploadManager.CloudEnabled;
                    _sameKeysessionPrec = false;
                }

                Logger.Debug(string.Format("AttivazioneGestioneCloud_keySession {0}", _attivazioneGestioneCloud_keySession));
                if (_attivazioneGestioneCloud_keySession)
                {
                    Logger.Debug(string.Format("_rowid.IsNullOrEmpty {0} _keySession {1}", string.IsNullOrEmpty(_rowid), _keySession));
                    // An empty row id marks the end of loading. It triggers processing of the open
                    // batch only if a key session exists.
                    if (string.IsNullOrEmpty(_rowid) && !string.IsNullOrEmpty(_keySession))
                    {
                        Logger.Debug("Lancia Invio Allegati MedBook perche è il termine del caricamento");
                        if (ideUploadManager.ProcessaAllegatiDaInviare(IdProcesso.Invio3Pagamento, showMessagebox, showMessagebox, _sameKeysessionPrec))
                        {
                            Logger.Info(string.Format("Elaborazione ok - {0}", _keySession));
                        };
                        // Clearing both fields closes the batch. The next call therefore rebuilds
                        // the manager and starts a new key without processing anything first.
                        idMedicoPrec = "";
                        _keySession = "";
                        return retVal;
                    }
                    // The key joins the raw codes with the original name from the manager. For
                    // example, IdMedico "M1", code "0A0B" and name "N" give "M1_0A0B_N". The
                    // decoded values are used only for the manager calls.
                    string IdMedicoTitolare = _codicepaziente.HexToString();
                    string RowidAllegato = _rowid.HexToString();
                    string laKeySession_Chiave = ideUploadManager.getNomeOriginario(IdMedicoTitolare, RowidAllegato);
                    string laKeySession_Nuova = string.Format("{0}_{1}_{2}", IdMedico, _codicepaziente, laKeySession_Chiave);
                    Logger.Debug(string.Format("_keySession {0} laKeySession {1}", laKeySession_Nuova, _keySession));
                    if (!laKeySession_Nuova.Equals(_keySession))
                    {
                        // Before a new key starts, the earlier batch is processed, but only if a
                        // previous doctor is recorded, meaning a batch was opened or Cloud_enabled
                        // ran.
                        if (!string.IsNullOrEmpty(idMedicoPrec))
                        {
                            Logger.Debug("Lancia Invio Allegati MedBook perche è cambiato il soggetto");
                            if (ideUploadManager.ProcessaAllegatiDaInviare(IdProcesso.Invio3Pagamento, showMessagebox, showMessagebox, _sameKeysessionPrec))
                            {
                                Logger.Info(string.Format("Elaborazione ok - {0}", _keySession));
                            };
                        };
                        ideUploadManager.InizializzaAllegatiDaInviare(IdProcesso.Invio3Pagamento, showMessagebox);
                        idMedicoPrec = IdMedico;
                        _keySession = laKeySession_Nuova;
                        Logger.Debug(string.Format("Lancia Inizializza per {0} key precedente {1} id precedente {2}", laKeySession_Nuova, _keySession, idMedicoPrec));
                    }
                    else
                    {
                        _sameKeysessionPrec = true;
                    };
                    // Every non-flush call adds its attachment, whether it opened a new batch or
                    // continued the current one.
                    ideUploadManager.AggiungiAllegatoDaInviare(IdMedicoTitolare, RowidAllegato, IdProcesso.Invio3Pagamento, showMessagebox);
                    Logger.Info(string.Format("AggiungiAllegatoDaInviare ideUploadManager {0} {1} {2}", IdMedico, _codicepaziente, _rowid));
                }
                else
                {
                    Logger.Info(string.Format("InviaAllegato - idMedico {0}", IdMedico));
                }
            }
            catch (Exception ex)
            {
                // The exception message becomes the return value. A non-empty string means failure
                // to the caller.
                retVal = ex.Message;
                Logger.Error(string.Format("InviaAllegato - {0} {1} {2}", new object[] { IdMedico, _codicepaziente, _rowid }) + Environment.NewLine + ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Returns an empty string on success or an error text otherwise. When no exception occurs,
        /// success follows the last manager result assigned to returnValue. With cloud disabled,
        /// returnValue stays false, so the generic error text is returned.
        /// </summary>
        public string InviaAllegato(bool showMessagebox, string IdMedico, string _codicepaziente, string _rowid, string tipo, int numero)
        {
            bool returnValue = false;
            string retVal = string.Empty;
            try
            {
                Logger.Debug(string.Format("InviaAllegato - {0} {1} {2} {3} {4} {5}", new object[] { IdMedico, idMedicoPrec, _codicepaziente, _rowid, tipo, numero }));

                if (!IdMedico.Equals(idMedicoPrec))
                {
                    Logger.Debug(string.Format("InizializzaIUM {0}", IdMedico));
                    // If a titolare user was set by the eight-argument overload, it builds the
                    // manager for that user plus the logged doctor.
                    ideUploadManager = (string.IsNullOrEmpty(_rowidMWUserTitolare) 
                                        ? new IdeUploadManager(IdMedico) 
                                        : new IdeUploadManager(_rowidMWUserTitolare, IdMedico));
                    _attivazioneGestioneCloud_keySession = ideUploadManager.CloudEnabled;
                    _sameKeysessionPrec = false;
                }

                Logger.Debug(string.Format("AttivazioneGestioneCloud_keySession {0}", _attivazioneGestioneCloud_keySession));
                if (_attivazioneGestioneCloud_keySession)
                {
                    Logger.Debug(string.Format("_rowid.IsNullOrEmpty {0} _keySession {1}", string.IsNullOrEmpty(_rowid), _keySession));
                    if (string.IsNullOrEmpty(_rowid) && !string.IsNullOrEmpty(_keySession))
                    {
                        Logger.Debug("Lancia Invio Allegati MedBook perche è il termine del caricamento");
                        // The assignment inside the condition keeps the processing result, so a
                        // failed flush returns the generic error below.
                        if (returnValue = ideUploadManager.ProcessaAllegatiDaInviare(IdProcesso.Invio3Pagamento, showMessagebox, showMessagebox, _sameKeysessionPrec))
                        {
                            Logger.Info(string.Format("Elaborazione ok - {0}", _keySession));
                        };
                        idMedicoPrec = "";
                        _keySession = "";
                        if (!returnValue && string.IsNullOrEmpty(retVal)) retVal = "Errore generico invio allegati.";
                        return retVal;
                    }
                    string IdMedicoTitolare = _codicepaziente.HexToString();
                    string RowidAllegato = _rowid.HexToString();
                    string laKeySession_Chiave = ideUploadManager.getNomeOriginario(IdMedicoTitolare, RowidAllegato);
                    string laKeySession_Nuova = string.Format("{0}_{1}_{2}", IdMedico, _codicepaziente, laKeySession_Chiave);
                    Logger.Debug(string.Format("_keySession {0} laKeySession {1}", laKeySession_Nuova, _keySession));
                    if (!laKeySession_Nuova.Equals(_keySession))
                    {
                        if (!string.IsNullOrEmpty(idMedicoPrec))
                        {
                            Logger.Debug("Lancia Invio Allegati MedBook perchè è cambiato il soggetto");
                            if (ideUploadManager.ProcessaAllegatiDaInviare(IdProcesso.Invio3Pagamento, showMessagebox, showMessagebox, _sameKeysessionPrec))
                            {
                                Logger.Info(string.Format("Elaborazione ok - {0}", _keySession));
                            };
                        };
                        // returnValue is overwritten by the add call below. In practice, only the
                        // add result decides success on this path.
                        returnValue = ideUploadManager.InizializzaAllegatiDaInviare(IdProcesso.Invio3Pagamento, showMessagebox);
                        idMedicoPrec = IdMedico;
                        _keySession = laKeySession_Nuova;
                        Logger.Debug(string.Format("Lancia Inizializza per {0} key precedente {1} id precedente {2}", laKeySession_Nuova, _keySession, idMedicoPrec));
                    }
                    else
                    {
                        _sameKeysessionPrec = true;
                    };
                    // The IdMwUser is built from _rowidMWUserTitolare even when that is empty.
                    returnValue = ideUploadManager.AggiungiAllegatoDaInviare(IdMedicoTitolare, RowidAllegato, tipo, numero, IdProcesso.Invio3Pagamento, showMessagebox, new IdMwUser(_rowidMWUserTitolare).IdStr);
                    Logger.Info(string.Format("AggiungiAllegatoDaInviare ideUploadManager {0} {1} {2}", IdMedico, _codicepaziente, _rowid));
                }
                else
                {
                    Logger.Info(string.Format("InviaAllegato - idMedico {0}", IdMedico));
                }
            }
            catch (Exception ex)
            {
                retVal = ex.Message;
                Logger.Error(string.Format("InviaAllegato - {0} {1} {2}", new object[] { IdMedico, _codicepaziente, _rowid }) + Environment.NewLine + ex.Message);
            }
            // The final result is the exception message if there was one. Otherwise it is the
            // generic text when the last manager result was false, or empty for success.
            if (!returnValue && string.IsNullOrEmpty(retVal)) retVal = "Errore generico invio allegati.";
            return retVal;
        }

        /// <summary>
        /// Stores the titolare for this and later calls, then reuses the six-argument method. It
        /// returns true when no error text came back.
        /// </summary>
        public bool InviaAllegato(bool showMessagebox, string IdMedicoLoggato, string IdMedicoTitolare, string _codicepaziente, string _rowid, string tipo, int numero, out string message)
        {
            _rowidMWUserTitolare = IdMedicoTitolare;
            message = InviaAllegato(showMessagebox, IdMedicoLoggato, _codicepaziente, _rowid, tipo, numero);
            return string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Shares idMedicoPrec and the manager with the send methods. A later send for the same
        /// doctor therefore reuses this manager, and a new key then triggers processing first. It
        /// always uses the one-argument constructor and does not catch exceptions.
        /// </summary>
        bool IImporter.Cloud_enabled(string IdMedico)
        {
            if (!IdMedico.Equals(idMedicoPrec))
            {
                ideUploadManager = new IdeUploadManager(IdMedico);
                idMedicoPrec = IdMedico;
                _attivazioneGestioneCloud_keySession = ideUploadManager.CloudEnabled;
            }
            return _attivazioneGestioneCloud_keySession;
        }
    }
}
