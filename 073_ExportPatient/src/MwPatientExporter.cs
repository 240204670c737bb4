/*
 * Packs patient records and their attachments into one archive file, and reads such archives back
 * into the database or into a short text summary. The constructor sets up logging, the connection
 * parameters, a storage object and a temp folder, and every later call shares these. An export
 * builds an XML header, writes each patient's data as a JSON file in the temp folder, collects the
 * attachment files (downloading missing ones from the cloud when it is enabled) and hands the
 * whole list to a package writer. An import, and GetInfo, decrypt the archive to a temp copy when
 * ifcipher is set, read it through FileImportManager, and delete the copy in a finally block.
 */
using MilleBridge;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Elvetia.SqlFilter.Criterion;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GestioneAllegatiLib;
using MilleBridge.DBModel;
using System.Windows.Forms;
using Utility;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using log4net;
namespace ExportPatient
{
    /// <summary>
    /// ComVisible with ClassInterfaceType.None lets COM clients reach the class only through
    /// IMwPatientExporter, and the fixed Guid is the CLSID it is registered under, so changing it
    /// breaks existing registrations.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2CC1677C-3868-11EB-ADC1-0242AC120002")]
    public class MwPatientExporter : IMwPatientExporter
    {
        /// <summary>
        /// This type-based logger is replaced in the constructor by the named
        /// "ExportPatientLogger". Because the field is static, each new instance reassigns it for
        /// all instances.
        /// </summary>
        private static log4net.ILog logger = LogManager.GetLogger(typeof(MwPatientExporter));

        /// <summary>
        /// Parsed once from the DSN string and passed to the storage, adapters, LogicImpostazioni,
        /// LogicCloud and SyncEngine, so all of them work on the same database.
        /// </summary>
        private Utility.DBConnectionParams _connMaster;
        /// <summary>
        /// Shared by user lookup, patient search and patient loading in both import and export.
        /// </summary>
        private MilleDbStorage _dbStorage;
        /// <summary>
        /// Set by ExportInternal to the path of the archive it writes, and kept after the call
        /// returns.
        /// </summary>
        private string _packageFilePath;
        /// <summary>
        /// Rebuilt by doHeaderFile at the start of each export and filled by addPatient2Header.
        /// doHeaderFile must run first, because addPatient2Header appends to its root element.
        /// </summary>
        XmlDocument headerdoc;
        /// <summary>
        /// Reset for each export. Patient JSON files and header.xml are added with the flag true,
        /// attachment files with false.
        /// </summary>
        List<FileDescriptor> fileList2bePackaged;
        /// <summary>
        /// Holds decrypted archive copies during import and GetInfo, and the JSON and header files
        /// during export.
        /// </summary>
        string tempFolderPath;
        /// <summary>
        /// Loaded from the user id at the start of each import or export, and passed to
        /// importPatientData and to LogicCloud through SetMedicoLoggato.
        /// </summary>
        private Beans.IUser medicoLoggato = null;
        private IUserAdapter<Beans.IUser> userBridgeAdapter;
        /// <summary>
        /// True and never changed here. It selects the decrypt path on import and is passed as the
        /// second argument of GeneratePackage on export.
        /// </summary>
        private bool ifcipher = true;

        /// <summary>
        /// Any failure is logged and rethrown as ExportPatientException with code -1, so a COM
        /// client sees the creation fail instead of getting an object without storage or temp
        /// folder.
        /// </summary>
        public MwPatientExporter()
        {
            try
            {
                // Resolves to <base dir>\logCfg\ExportPatient.log.xml, the same file used for both
                // logger registrations below.
                string logCfgFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg");
                logCfgFilePath = Path.Combine(logCfgFilePath, "ExportPatient.log.xml");
                log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(logCfgFilePath));

                Elvetia.Log.LoggerManager.AddToLogger("ExportPatient", new System.IO.FileInfo(logCfgFilePath));
                logger = log4net.LogManager.GetLogger("ExportPatient", "ExportPatientLogger");


                // MilleDbCnnString supplies the DSN string, and GetParamsFromMillePs_dsn turns it
                // into the parameter object shared by everything else.
                _connMaster = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
                _dbStorage = new MilleDbStorage(_connMaster);
                // The temp folder lives under the application base directory and is created on
                // first use, so later file writes there can rely on it existing.
                tempFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp");
                DirectoryInfo dir = new DirectoryInfo(tempFolderPath);
                if (!dir.Exists)
                {
                    Directory.CreateDirectory(tempFolderPath);
                }
                userBridgeAdapter = new UserAdapter(_connMaster);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw new ExportPatientException(-1, e.Message);
            }


        }


        /// <summary>
        /// importazione da app 
        /// </summary>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="exfilenamepath">nome file con path dell'archivio da importare</param>
        /// <param name="frmCaller">chiamante</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        public string ImportFromApp(string hexuserid, string exfilenamepath, ICallerForm frmCaller, System.ComponentModel.DoWorkEventArgs e,
            string modalita)
        {

            // Passing a caller form turns on batch mode in ImportInternal: progress goes to the
            // form, there is no message box, and e is used to report cancellation, so it must not
            // be null.
            return ImportInternal(hexuserid, exfilenamepath, frmCaller, e, modalita);
        }


        /// <summary>
        /// Import completo
        /// </summary>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="filenamepath">nome file con path dell'archivio da importare</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        public string Import(string hexuserid, string filenamepath)
        {
            // With no form and no worker arguments the import runs interactively: a progress bar
            // appears when the archive holds more than one patient, and a message box is shown at
            // the end.
            return ImportInternal(hexuserid, filenamepath, null, null, "");
        }


        /// <param name="modalita">SSN oppure LP, eventualmente seguiti da '|' e una data nel formato yyyyMMdd</param>
        private string ImportInternal(string hexuserid, string filenamepath, ICallerForm frmCaller, System.ComponentModel.DoWorkEventArgs eArgs,
            string modalita)
        {
            // Declared outside the try so that finally can delete the decrypted copy on any exit.
            // It stays empty if the method fails before the copy path is set, and then nothing is
            // deleted.
            string tmpPackFilePath = String.Empty;
            // An empty string signals success. The catch block replaces it with the exception
            // message.
            string ret = "";
            try
            {

                bool ifLettPaz = false;
                // Batch mode is chosen only by the presence of a caller form.
                bool modomassivo = (frmCaller != null);

                // The mode prefix is upper-cased before matching, so "ssn|..." selects the SSN
                // case. A value without '|' skips this block entirely.
                if (!String.IsNullOrEmpty(modalita) && modalita.Contains("|"))
                {
                    string[] modaarray = modalita.Split('|');
                    string modo = modaarray[0].ToUpperInvariant();


                    switch (modo)
                    {
                        case ("SSN"):
                            modo.ToUpperInvariant();

                            if (modaarray.Length > 1)
                            {
                                try
                                {
                                    // A date part that does not match yyyyMMdd is caught and
                                    // logged here, so the import carries on.
                                    DateTime.ParseExact(modaarray[1], "yyyyMMdd", null);
                                }
                                catch (Exception e)
                                {
                                    logger.Error("Errore durante la conversione della data scelta " + modaarray[1], e);
                                }

                            }
                            break;

                        case ("LP"):
                            modo.ToUpperInvariant();
                            break;

                        default:
                            break;
                    }
                }

                logger.Debug(String.Format("Inizio ImportInternal  hexuserid {0} exfilenamepath {1}", hexuserid, filenamepath));
                // A missing archive returns a message instead of throwing, which is the same
                // string-based error channel the callers already read.
                if (!System.IO.File.Exists(filenamepath))
                {
                    string mess = (String.Format("File {0} non trovato ", filenamepath));
                    logger.Error(mess);
                    return mess;
                }

                // The hex user id is decoded with HexToString. An unknown user throws
                // ExportPatientException -12, and the catch block turns it into the returned
                // message.
                string userid = hexuserid.HexToString();
                MilleDbStorage dbstorage = this._dbStorage;
                MilleBridge.DBModel.users currentUser = dbstorage.LoadUserInfo(userid);
                if (currentUser == null)
                    throw new ExportPatientException(-12, " Utente " + userid + " non trovato in dns milleps ");

                medicoLoggato = userBridgeAdapter.GetUserFromId(userid);

                if (ifcipher)
                {
                    // The decrypted copy goes to the temp folder under the archive's base name
                    // plus "1.paz". For example, archivio.paz becomes <temp>\archivio1.paz, and
                    // the original file is left untouched.
                    tmpPackFilePath = tempFolderPath + @"\" + Path.GetFileNameWithoutExtension(filenamepath) + "1.paz";
                    Stream myfile = File.OpenRead(filenamepath);
                    LogicEncryption myencogg = new LogicEncryption();
                    bool encrypted;
                    using (myfile)
                    {
                        encrypted = myencogg.IsEncrypted(myfile);
                    }
                    // The check happens before decryption so that a file not produced by the
                    // exporter comes back as a format error instead of failing inside DecryptFile.
                    // The stream opened here is closed before decryption.
                    if (!encrypted)
                    {
                        string mess = (String.Format("File {0} in formato scorretto", filenamepath));
                        logger.Error(mess);
                        return mess;
                    }
                    // A decryption failure reaches the outer catch and its message is returned.
                    // File.Delete in finally does not throw when the copy was never created.
                    myencogg.DecryptFile(filenamepath, tmpPackFilePath);
                }
                else
                {
                    // Without cipher the archive is read in place. The finally block checks
                    // ifcipher, so the original file is never deleted.
                    tmpPackFilePath = filenamepath;
                }

                // The main attachment folder comes from the settings and is passed to
                // FileImportManager together with the temp folder.
                string mainAllegatiFolderPath = new LogicImpostazioni(_connMaster).GetMainPath();

                FileImportManager psm = new FileImportManager(_dbStorage, tmpPackFilePath, tempFolderPath, mainAllegatiFolderPath);

                int numPatients = psm.patientCount();

                // An interactive import of several patients gets a progress bar and a single
                // patient gets none. In batch mode the patient count is reported to the form
                // instead.
                if (!(modomassivo) && numPatients > 1)
                {
                    ifLettPaz = true;
                }
                else if (modomassivo)
                {
                    frmCaller.infoMessage("Pazienti da importare : " + numPatients, "totpazienti", psm);

                    // If the form was closed in reaction to the count message, the import stops
                    // before touching any patient and returns an empty string, which reads as
                    // success.
                    if (frmCaller.IsDisposed)
                    {
                        return ret;
                    }

                }

                frmProgressBar pBar = null;


                // ifLettPaz is only true when there is more than one patient, so pBar is non-null
                // wherever the loop below uses it.
                if (ifLettPaz && numPatients > 1)
                {
                    pBar = new frmProgressBar(numPatients);
                    pBar.Show();
                }

                int numPatient = 0;

                string codPat2Update = "";

                // These codes are gathered only for the debug log written after the loop.
                List<string> codpazImportati = new List<string>();

                while (psm.MoveNext())
                {
                    // Each patient goes through the same fixed order: header entry, name, data
                    // import, documents (only when importPatientData returns true), then
                    // post-processing.
                    psm.readPatientFromHeader();

                    string pazName = psm.readCurrentPatientName();

                    if (ifLettPaz && numPatients > 1)
                    {
                        pBar.Message("Import dati per " + pazName);
                    }
                    else if (modomassivo)
                    {

                        frmCaller.infoMessage("Import dati per " + pazName, "paziente", psm);
                    }

                    // codPat2Update comes back through the out parameter. An empty value is not
                    // recorded, but it is still passed to postProcessingPatient.
                    bool importDocs = psm.importPatientData(medicoLoggato, _connMaster, out codPat2Update);

                    if (!string.IsNullOrEmpty(codPat2Update))
                        codpazImportati.Add(codPat2Update);

                    if (importDocs)
                    {
                        psm.importDocuments();
                    }

                    psm.postProcessingPatient(hexuserid, codPat2Update);//Post processing sul paziente

                    numPatient++;
                    if (ifLettPaz && numPatients > 1)
                    {
                        // The interactive bar gets a percentage truncated by the int cast. For
                        // example, 3 of 8 patients gives 0.375 × 100 = 37.
                        int progr = (int)(((double)numPatient / (double)numPatients) * 100);
                        pBar.ProgressChanged(progr);
                    }
                    else if (modomassivo)
                    {
                        // Batch mode reports the absolute count of imported patients, and the form
                        // decides how to scale it.
                        int progr = (int)(numPatient);
                        frmCaller.progressManagerTouch(progr);
                    }

                    // The form asks to pause or cancel by setting the worker's CancellationPending
                    // and its Tag. "Sospensione" blocks here, polling once a second.
                    // "Annullamento" then sets Cancel and leaves the loop. Any other Tag lets the
                    // import continue. The check runs only after a patient has been fully
                    // imported.
                    if (modomassivo && frmCaller.getBckWrk().CancellationPending)
                    {
                        while (frmCaller.Tag.Equals("Sospensione"))
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        if (frmCaller.Tag.Equals("Annullamento"))
                        {
                            eArgs.Cancel = true;
                            break;
                        }
                    }
                }
                // Runs after the loop, including after a cancellation break, so user-level
                // post-processing also covers a partial import.
                psm.postProcessingUser(hexuserid);

                foreach (string codPaz in codpazImportati)
                {
                    logger.Debug(@"Paziente importato con codice " + codPaz);
                }

                // Only the interactive path shows the completion box and closes its progress bar.
                // In batch mode the form handles the end.
                if (!modomassivo)
                {
                    MessageBox.Show("Import terminato");
                    if (pBar != null)
                        pBar.Close();
                }


            }
            catch (Exception e)
            {
                // Every failure, including the -12 unknown-user exception, becomes the returned
                // message.
                ret = e.Message;
            }
            finally
            {
                // Removes the decrypted copy whether the import succeeded or not.
                if (ifcipher && !String.IsNullOrEmpty(tmpPackFilePath))
                {
                    System.IO.File.Delete(tmpPackFilePath);
                }
            }
            return ret;
        }


        /// <summary>
        /// fornisce informazioni su un archvio di export
        /// </summary>
        /// <param name="filenamepath">nome file con path dell'archivio </param>
        /// <returns>una informativa su un archivio di export   ( data versione data e cognome medico  elenco cognome nome pazienti)
        /// se fallisce restituisce un messaggio di errore</returns>
        public string GetInfo(string filenamepath)
        {
            // Always true here, so GetInfo always takes the decrypt path regardless of the
            // ifcipher field.
            bool ifcripted = true;
            string tmpPackFilePath = String.Empty;
            // Collects the summary. Because the catch block below swallows errors, whatever has
            // been appended when a failure occurs is what the caller receives.
            StringBuilder sb = new StringBuilder("");

            try
            {

                if (!System.IO.File.Exists(filenamepath))
                {
                    string mess = (String.Format("File {0} non trovato ", filenamepath));
                    logger.Error(mess);
                    return mess;
                }

                if (ifcripted)
                {
                    // Uses the same temp naming as ImportInternal: the base name plus "1.paz" in
                    // the temp folder.
                    tmpPackFilePath = tempFolderPath + @"\" + Path.GetFileNameWithoutExtension(filenamepath) + "1.paz";
                    Stream myfile = File.OpenRead(filenamepath);
                    LogicEncryption myencogg = new LogicEncryption();
                    bool encrypted;
                    using (myfile)
                    {
                        encrypted = myencogg.IsEncrypted(myfile);
                    }
                    if (!encrypted)
                    {
                        string mess = (String.Format("File {0} in formato scorretto", filenamepath));
                        logger.Error(mess);
                        return mess;
                    }
                    // Unlike ImportInternal, a decryption failure gets its own message and log
                    // entry here.
                    try
                    {
                        myencogg.DecryptFile(filenamepath, tmpPackFilePath);
                    }
                    catch (Exception e)
                    {
                        string mess = "Errore durante la decriptazione del file " + filenamepath;
                        logger.Error(mess, e);
                        return mess;
                    }


                }
                else
                {
                    tmpPackFilePath = filenamepath;
                }


                // An empty main attachment path is passed, because only the header is read from
                // the package.
                FileImportManager psm = new FileImportManager(this._dbStorage, tmpPackFilePath, tempFolderPath, "");

                XmlDocument header = psm.getHeader();

                // Reads the data and version attributes written by doHeaderFile onto the root. The
                // first output line is "<data> <version>", for example "dd/MM/yyyy 1.0". A missing
                // attribute throws, and the result is then empty.
                string dataExport = header.SelectSingleNode("/patients/@data").InnerText;
                string nrVersione = header.SelectSingleNode("/patients/@version").InnerText;

                sb.AppendFormat("{0} {1}", dataExport, nrVersione);
                sb.AppendLine();

                XmlNodeList patientList = header.SelectNodes("/patients/patient");
                // Writes a newline before every patient line after the first. Two patients
                // therefore give the header line, line one, a newline, and line two with no
                // trailing newline.
                bool append = false;

                foreach (XmlNode patientNode in patientList)
                {

                    if (append)
                    {
                        sb.AppendLine();
                        append = false;
                    }

                    // A missing birthdate, cf, name or surname attribute throws, which ends the
                    // listing with the text built so far.
                    string pazbirthdate = patientNode.Attributes["birthdate"].Value;
                    string pazcf = patientNode.Attributes["cf"].Value;

                    // In a 16-character Italian fiscal code, characters 10–11 hold the birth day,
                    // with 40 added for women. For example, "45" compares greater than "40" and
                    // gives "a" (nata), while "12" gives "o" (nato). An empty code or one of
                    // another length keeps "a".
                    string pronomeNato = "a";
                    if (!String.IsNullOrEmpty(pazcf))
                    {
                        if (pazcf.Length == 16)
                        {
                            pronomeNato = pazcf.Substring(9, 2).CompareTo("40") > 0 ? "a" : "o";
                        }


                    }

                    string nomecfpaz = "CF:" + pazcf;
                    // Rearranges yyyyMMdd into dd/MM/yyyy by taking characters 6–7 as the day, 4–5
                    // as the month and 0–3 as the year. A value shorter than 8 characters throws.
                    pazbirthdate = string.Format(" nat{3} il {0}/{1}/{2}", pazbirthdate.Substring(6, 2), pazbirthdate.Substring(4, 2), pazbirthdate.Substring(0, 4), pronomeNato);


                    // Each line reads "Name Surname CF:<code>  nat<o|a> il dd/MM/yyyy". There are
                    // two spaces before "nat", because both the format and the birth text supply
                    // one.
                    string nomepaz = patientNode.Attributes["name"].Value + " " + patientNode.Attributes["surname"].Value;

                    append = true;
                    sb.AppendFormat("{0} {1} {2}", nomepaz, nomecfpaz, pazbirthdate);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // The decrypted copy is deleted on every exit, including the early returns above.
                if (ifcripted && !String.IsNullOrEmpty(tmpPackFilePath))
                {
                    System.IO.File.Delete(tmpPackFilePath);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// export singolo paziente o massivo 
        /// </summary>
        /// <param name="codici">codici con il formato  cod_paz1 |cod_paz2| cod_paz3 </param>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="exfilenamepath">nome file con path dell'archivio da creare</param>
        /// <param name="sionoallegati">export anche degli allegati</param>
        /// <param name="prev">usato in alternativo alla progress bar</param>
        /// <param name="frmCaller">chiamante</param>
        /// <param name="resfolder">cartella di destinazione del paz</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        public string ExportFromApp(string codici,
                                    string hexuserid, string exfilenamepath,
                                    bool sionoallegati, int prev, ICallerForm frmCaller, System.ComponentModel.DoWorkEventArgs e,
                                    string resfolder,
                                    bool ifprivacy = true)
        {
            // Batch export driven by a caller form. The patient is never marked for deletion, and
            // attachments and privacy follow the arguments.
            return ExportInternal(codici, hexuserid, exfilenamepath, false, sionoallegati, prev, frmCaller, e, resfolder, ifprivacy);
        }

        /// <summary>
        /// export di singolo paziente
        /// </summary>
        /// <param name="codici">codici con il formato  cod_paz1 |cod_paz2| cod_paz3 </param>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="exfilenamepath">nome file con path dell'archivio da creare</param>
        /// <param name="ifdel">se true il paziente va cancellato contestualmente all'export per passaggio di medico</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        [Obsolete("ExportWithAttachments is deprecated, please use  ExportWithAttachmentsP instead.")]
        public string ExportWithAttachments(string codici, string hexuserid, string exfilenamepath, bool ifdel)
        {
            logger.Debug(String.Format("Inizio ExportWithAttachments "));
            // Always includes attachments and always passes privacy as true.
            // ExportWithAttachmentsP is the same except that privacy is chosen by the caller.
            return ExportInternal(codici, hexuserid, exfilenamepath, ifdel, true, 0, null, null, null, true);
        }
        /// <summary>
        /// export di singolo paziente
        /// </summary>
        /// <param name="codici">codici con il formato  cod_paz1 |cod_paz2| cod_paz3 </param>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="exfilenamepath">nome file con path dell'archivio da creare</param>
        /// <param name="ifdel">se true il paziente va cancellato contestualmente all'export per passaggio di medico</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        public string ExportWithAttachmentsP(string codici, string hexuserid, string exfilenamepath, bool ifdel, bool ifprivacy)
        {
            logger.Debug(String.Format("Inizio ExportWithAttachments "));
            // Interactive export with attachments. The caller decides deletion and privacy.
            return ExportInternal(codici, hexuserid, exfilenamepath, ifdel, true, 0, null, null, null, ifprivacy);
        }

        /// <summary>
        /// export di singolo paziente
        /// </summary>
        /// <param name="codici">codici con il formato  cod_paz1 |cod_paz2| cod_paz3 </param>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="exfilenamepath">nome file con path dell'archivio da creare</param>
        /// <param name="ifdel">se true il paziente va cancellato contestualmente all'export per passaggio di medico</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        [Obsolete("Export is deprecated, please use  ExportP instead.")]
        public string Export(string codici,
                                    string hexuserid,
                                    string exfilenamepath, bool ifdel)
        {
            logger.Debug(String.Format("Inizio Export "));
            // Interactive export without attachments, with privacy fixed to true.
            return ExportInternal(codici, hexuserid, exfilenamepath, ifdel, false, 0, null, null, null, true);
        }

        /// <summary>
        /// export di singolo paziente
        /// </summary>
        /// <param name="codici">codici con il formato  cod_paz1 |cod_paz2| cod_paz3 </param>
        /// <param name="hexuserid">userid in formato esadecimale millewin </param>
        /// <param name="exfilenamepath">nome file con path dell'archivio da creare</param>
        /// <param name="ifdel">se true il paziente va cancellato contestualmente all'export per passaggio di medico</param>
        /// <returns>vuoto se tutto ok oppure un messaggio di errore </returns>
        public string ExportP(string codici,
                                    string hexuserid,
                                    string exfilenamepath, bool ifdel, bool ifprivacy = true)
        {
            logger.Debug(String.Format("Inizio Export "));
            // Interactive export without attachments. Privacy defaults to true but can be
            // overridden.
            return ExportInternal(codici, hexuserid, exfilenamepath, ifdel, false, 0, null, null, null, ifprivacy);
        }

        // da qui in poi funzioni private

        /// <summary>
        /// intenral export 
        /// </summary>
        /// <param name="codici">lista codici paziente (modalita massiva )</param>
        /// <param name="hexuserid">userid</param>
        /// <param name="exfilenamepath">(nome file export completo di path)</param>
        /// <param name="ifdel">paziente sarà cancellato</param>
        /// <param name="ifatts">export allegati</param>
        /// <param name="prev">aggiunge il parametro per conteggio progressive (per modalita massiva)</param>
        /// <param name="frmCaller">form chiamante</param>
        /// <param name="eArgs">parametri bw</param>
        /// <param name="resultfolder">directory di risultato</param>
        /// <returns></returns>
        private string ExportInternal(string codici, string hexuserid, string exfilenamepath, bool ifdel,
                                        bool ifatts, int prev, ICallerForm frmCaller, System.ComponentModel.DoWorkEventArgs eArgs,
                                        string resultfolder, bool ifprivacy = true)
        {
            //mode 0 singly 1 massive

            String mess = "";
            // With no form and several codes, a progress bar is used. With a form, both batch
            // flags become true. A single code without a form shows no progress at all.
            bool forSingleMessage = false;
            bool modomassivo = false;
            bool modomassivo1 = (frmCaller != null);
            string patExportFileName = "";
            // Codes are split on '|' without trimming. A string with no '|' yields exactly one
            // code.
            string[] cod_paz_arr = codici.Split('|');

            if (!modomassivo1 && cod_paz_arr.Length > 1)
            {
                forSingleMessage = true;
            }
            if (modomassivo1)
            {
                modomassivo = true;
            }

            logger.Debug(String.Format("Inizio ExportInternal  modomassivo {0} ", modomassivo1));

            // An empty name becomes "export". Combined with an empty resultfolder it is a relative
            // path, resolved against the process's current directory.
            if (String.IsNullOrEmpty(exfilenamepath))
            {
                exfilenamepath = "export";
            }

            logger.Debug(String.Format("Inizio ExportInternal  codici {0}  hexuserid {1} exfilenamepath {2} ifatts {3} ifprivacy {4}", codici, hexuserid, exfilenamepath, ifatts, ifprivacy));
            frmProgressBar pBar = null;

            try
            {
                string userid = hexuserid.HexToString();

                MilleDbStorage dbstorage = this._dbStorage;


                // The user must exist and be of type "T". Either failure returns a message before
                // any file is written.
                MilleBridge.DBModel.users currentUser = dbstorage.LoadUserInfo(userid);
                if (currentUser == null)
                {
                    string smess = " Utente " + userid + " non trovato in dns milleps ";
                    logger.Error(smess);
                    return smess;
                }

                if (!currentUser.tipo_utente.Equals("T"))
                {
                    string smess = " Utente " + userid + " non è un titolare ";
                    logger.Error(smess);
                    return smess;
                }


                medicoLoggato = userBridgeAdapter.GetUserFromId(userid);

                if (cod_paz_arr.Length > 0)
                {
                    // The header's numpatients is the number of codes passed, set before any code
                    // is checked, so patients skipped later still count in it.
                    doHeaderFile(hexuserid, currentUser, cod_paz_arr.Length);
                    fileList2bePackaged = new List<FileDescriptor>();
                }

                if (forSingleMessage && cod_paz_arr.Length > 1)
                {
                    pBar = new frmProgressBar(codici.Length);
                    pBar.Show();
                }

                int numPatient = 0;
                // Becomes true only when some patient reaches the end of the loop body. If every
                // patient is skipped, or the first one is cancelled, no archive is written and an
                // empty string is returned.
                bool packageOk = false;
                foreach (string codpaz in cod_paz_arr)
                {
                    logger.Debug("Export per paziente " + codpaz);
                    // The code is decoded from hex and must match exactly one row. Zero rows gives
                    // "non esiste", more than one gives "è duplicato", and either case ends the
                    // whole export with that message.
                    string patientId = codpaz.HexToString();
                    ICriterion cri = Restrictions.Eq("codice", System.Data.DbType.String, patientId);

                    List<pazienti_nos02> ltPaz = dbstorage.SearchPatient(cri, -1);
                    if ((ltPaz == null) || (ltPaz.Count != 1))
                    {
                        string cserr = ltPaz == null || ltPaz.Count == 0 ? "non esiste " : "è duplicato";

                        string smess = String.Format("Il paziente di codice {0} ( {1} ) {2} nel db di dns milleps", codpaz, patientId, cserr);

                        logger.Error(smess);
                        return smess;
                    }

                    pazienti_nos02 tmppaz = ltPaz[0];

                    //se export massivo dal dialogo import export verifica se il codice del paziente e' dello stesso medico

                    patExportFileName = tmppaz.codice_fiscale + ".paz";

                    string pazNameSurname = tmppaz.cognome + " " + tmppaz.nome;
                    // Only in batch mode, each patient's pa_medi is hex-encoded and compared
                    // case-insensitively with the caller's hex id. A mismatch is reported and
                    // skipped, and it does not count toward progress.
                    if (modomassivo1 && !tmppaz.pa_medi.StringToHex().ToLower().Equals(hexuserid.ToLower()))
                    {
                        string smess = String.Format("Il paziente {3} di codice {0} ( {1} ) non appartiene al titolare {2}", codpaz, patientId, userid, pazNameSurname);
                        logger.Error(smess);
                        if (forSingleMessage && cod_paz_arr.Length > 1)
                        {
                            pBar.Message(smess);
                        }
                        else if (modomassivo)
                        {
                            frmCaller.infoMessage(smess, "paziente", null);
                        }
                        continue; // se e' paziente singolo si continua senza aggiungere il paziente alla lista
                    }
                    else
                    {
                        if (forSingleMessage && cod_paz_arr.Length > 1)
                        {
                            pBar.Message("Export dati per " + pazNameSurname);
                        }
                        else if (modomassivo)
                        {
                            logger.Debug("infoMessage alla form chiamante ");
                            frmCaller.infoMessage("Export dati per " + pazNameSurname, "paziente", null);
                        }
                    }

                    // In batch mode the file receives what GetNewPatient returns, which is the
                    // code filled in by PatientDoNewPatient. Otherwise it receives the compressed
                    // Base64 patient data.
                    string strompaz = modomassivo1 ? GetNewPatient(patientId, ifdel, ifprivacy) : GetPatient(patientId, ifdel, ifprivacy);

                    // The temp JSON file is named after the hex code, so exporting the same
                    // patient again overwrites it.
                    string pazfname = tempFolderPath + @"\" + codpaz + ".json";
                    System.IO.File.WriteAllText(pazfname, strompaz);
                    fileList2bePackaged.Add(new FileDescriptor(pazfname, true));
                    logger.Debug("Scritto file " + codpaz + ".json");

                    List<Beans.Allegato> pazatts = new List<Beans.Allegato>();
                    if (ifatts)
                    {
                        // The settings provide the main attachment folder and the list of saved
                        // folders. FindFile reads savedPaths[0], so an empty list throws and ends
                        // the export with that message.
                        LogicImpostazioni logicImpostazioni = new GestioneAllegatiLib.LogicImpostazioni(_connMaster);

                        string mainAllegatiFolderPath = logicImpostazioni.GetMainPath();

                        List<string> savedPaths = logicImpostazioni.SavedPaths();

                        // GetAllegati returns attachments newest first. Because the loop keeps the
                        // first record per file name, only the most recent record of each file is
                        // exported.
                        List<Beans.Allegato> pazattsCart = GetAllegati(patientId);

                        List<Beans.Allegato> notfound_atts_filepath = new List<Beans.Allegato>();

                        // elimino doppioni
                        Dictionary<string, int> auxAllegatiNomiFile = new Dictionary<string, int>();

                        string msgatts = "Export allegati per paziente " + pazNameSurname;

                        if (forSingleMessage && cod_paz_arr.Length > 1)
                        {
                            pBar.Message(msgatts);
                        }
                        else if (modomassivo)
                        {
                            frmCaller.infoMessage(msgatts, "paziente", null);
                        }

                        foreach (Beans.Allegato att in pazattsCart)
                        {
                            if (!auxAllegatiNomiFile.ContainsKey(att.NomeFile))
                            {
                                // A file that is found is packaged with its real path. A missing
                                // file gets a path under the main folder, which becomes the target
                                // of the cloud download.
                                string fileAttpath = FindFile(att.NomeFile, savedPaths);

                                if (!string.IsNullOrEmpty(fileAttpath))
                                {
                                    fileList2bePackaged.Add(new FileDescriptor(fileAttpath, false));
                                    att.FullPathName = fileAttpath;
                                    pazatts.Add(att);
                                    logger.Debug("Aggiunto allegato " + att.NomeFile);
                                }
                                else
                                {

                                    logger.Error("Il file " + att.NomeFile + " riferito in cart_immagini non esiste nel filesystem ");
                                    att.FullPathName = mainAllegatiFolderPath + @"\" + att.NomeFile;
                                    notfound_atts_filepath.Add(att);
                                }
                                // The name is recorded whether or not the file was found, so a
                                // later record with the same name is neither packaged nor retried.
                                auxAllegatiNomiFile.Add(att.NomeFile, 1);
                            }
                        }

                        LogicCloud cloudLogica;
                        // IsCloudEnabled runs first and always creates the LogicCloud object,
                        // which is then reused for the download only when some files are missing.
                        if (IsCloudEnabled(logicImpostazioni, out cloudLogica) && notfound_atts_filepath.Count > 0)
                        {
                            msgatts = "Scarico dal cloud di allegati per paziente " + pazNameSurname;

                            if (forSingleMessage && cod_paz_arr.Length > 1)
                            {
                                pBar.Message(msgatts);
                            }
                            else if (modomassivo)
                            {
                                frmCaller.infoMessage(msgatts, "paziente", null);
                            }
                            List<Beans.Allegato> allegati_presenti = new List<Beans.Allegato>();
                            // Only attachments whose download succeeded come back in
                            // allegati_presenti. Their FullPathName is the main-folder path set
                            // above.
                            DownloadFromCloud(notfound_atts_filepath, cloudLogica, patientId, allegati_presenti);

                            foreach (Beans.Allegato allegato in allegati_presenti)
                            {
                                fileList2bePackaged.Add(new FileDescriptor(allegato.FullPathName, false));
                                pazatts.Add(allegato);
                                logger.Debug("Aggiunto allegato " + allegato.NomeFile);
                            }
                        }
                    }

                    // numatt and the file children in the header list only attachments that were
                    // actually added to the package.
                    addPatient2Header(codpaz, tmppaz, pazatts);

                    numPatient++;
                    if (forSingleMessage && cod_paz_arr.Length > 1)
                    {
                        int progr = (int)(((double)numPatient / (double)cod_paz_arr.Length) * 100);
                        pBar.ProgressChanged(progr);
                    }
                    else if (modomassivo)
                    {
                        // In batch mode progress is offset by prev so that counts continue across
                        // successive calls. For example, prev = 10 after the third patient gives
                        // 13.
                        int progr = (int)numPatient + prev;
                        frmCaller.progressManagerTouch(progr);
                    }

                    // Same pause and cancel protocol as the import loop. The break comes before
                    // packageOk is set, but the cancelled patient is already in the header and
                    // file list, so it is packaged if an earlier patient set packageOk.
                    if (modomassivo1 && frmCaller.getBckWrk().CancellationPending)
                    {
                        while (frmCaller.Tag.Equals("Sospensione"))
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        if (frmCaller.Tag.Equals("Annullamento"))
                        {
                            eArgs.Cancel = true;
                            break;
                        }
                    }
                    packageOk = true;
                }

                if (packageOk)
                {
                    // scrivo paziente o pazienti
                    string fpackpath = string.Empty;
                    // The target is resultfolder plus a backslash plus the file name. Without
                    // resultfolder the name is used as given, and it may itself be a full path.
                    if (!String.IsNullOrEmpty(resultfolder))
                    {
                        fpackpath = resultfolder + @"\";
                    }
                    else
                    {
                        fpackpath = string.Empty;
                    }

                    _packageFilePath = fpackpath + exfilenamepath;

                    // Only this exact requested name is replaced by the fiscal code of the patient
                    // held in patExportFileName plus ".paz".
                    if (exfilenamepath.Equals("exportPatient_0_1.paz"))
                    {
                        _packageFilePath = fpackpath + patExportFileName;
                    }

                    logger.Debug(String.Format("Inizio Scrittura file {0} ", _packageFilePath));

                    if (forSingleMessage && cod_paz_arr.Length > 1)
                    {
                        pBar.Message("Scrittura del file " + _packageFilePath);
                    }
                    else if (modomassivo)
                    {
                        frmCaller.infoMessage("Scrittura del file " + _packageFilePath, "file", null);
                    }

                    // The header is saved only after all patients have been added, and it is the
                    // last entry in the file list.
                    string ifnameh = tempFolderPath + @"\header.xml";
                    headerdoc.Save(ifnameh);
                    fileList2bePackaged.Add(new FileDescriptor(ifnameh, true));

                    FilePackage filePackage = new FilePackage()
                    {
                        ContentFilePathList = fileList2bePackaged,
                        FilePath = _packageFilePath
                    };

                    FilePackageWriter packageWriter = new FilePackageWriter(filePackage);

                    packageWriter.GeneratePackage(true, ifcipher);
                }



            }
            catch (Exception exc)
            {
                // Any exception becomes the returned message. Validation failures above return
                // their own messages directly.
                mess = exc.Message;
            }
            finally
            {
                // finally also runs on the early returns, so the progress bar is closed on every
                // path.
                if (pBar != null)
                    pBar.Close();
            }
            return mess;
        }

        /// <summary>
        /// Creates a new LogicCloud bound to the current doctor and returns its CloudEnabled flag.
        /// The object is handed back so the caller can reuse it for downloads.
        /// </summary>
        private bool IsCloudEnabled(LogicImpostazioni logicUtils, out LogicCloud cloudLogica)
        {
            cloudLogica = new LogicCloud(_connMaster, logicUtils);
            cloudLogica.SetMedicoLoggato(medicoLoggato);
            return cloudLogica.CloudEnabled;
        }


        /// <summary>
        /// Va al cloud a recuperare il documento che manca fisicamente
        /// </summary>
        /// <param name="codice"></param>
        private void DownloadFromCloud(List<Beans.Allegato> notfound_atts_filepath, LogicCloud cloudLogica, string codice, List<Beans.Allegato> allegati_presenti)
        {
            // Sets the doctor again and rechecks CloudEnabled, so this method does nothing on its
            // own when the cloud is off.
            cloudLogica.SetMedicoLoggato(medicoLoggato);

            if (cloudLogica.CloudEnabled)
            {
                Beans.IPaziente currentPatient = null;
                IPatientAdapter<Beans.IPaziente> storage = new PazienteAdapter(_connMaster);

                // The cloud is bound to the patient loaded by database code before any document is
                // requested.
                currentPatient = storage.GetPatientFromId(codice);

                cloudLogica.SetPatient(currentPatient, false);

                LogicEncryption myencogg = new LogicEncryption();

                foreach (Beans.Allegato allegato in notfound_atts_filepath)
                {
                    logger.Debug(" Download dal cloud di allegato " + allegato.NomeFile);

                    try
                    {
                        // Documents are fetched by the attachment's Testo value. A null or empty
                        // payload is skipped without being added to the results.
                        byte[] rawData = cloudLogica.GetDocument(allegato.Testo);

                        if (rawData != null && rawData.Length > 0)
                        {
                            using (Stream raw = new MemoryStream(rawData))
                            {
                                string filenameAtt = allegato.FullPathName;
                                myencogg.EncryptFile(raw, filenameAtt); //Su disco locale va comunque crittografato
                            }

                            allegati_presenti.Add(allegato);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one attachment is logged and skipped, so the remaining
                        // downloads still run and the export continues.
                        logger.Error(this, ex);
                    }

                }
            }
        }

        private string FindFile(string nomeFile, List<string> savedPaths)
        {
            // TrovaAllegato searches starting from the first saved folder and returns the folder
            // holding the file. The result is that folder plus a backslash plus the name, or an
            // empty string when the file is not found.
            string fileAttpath = AllegatiUtils.TrovaAllegato(nomeFile, savedPaths[0], savedPaths);
            string ret = string.Empty;
            if (!String.IsNullOrEmpty(fileAttpath))
            {
                ret = fileAttpath + @"\" + nomeFile;
            }
            return ret;
        }

        /// <summary>
        /// Appends one patient element under the root built by doHeaderFile, carrying the hex code,
        /// fiscal code, names, yyyyMMdd birth date and attachment count, plus one file child per
        /// attachment name. GetInfo reads back name, surname, cf and birthdate. A null birth date
        /// makes nascita.Value throw, which aborts the export with that message.
        /// </summary>
        private void addPatient2Header(string codicehex, pazienti_nos02 patient, List<Beans.Allegato> atts)
        {

            // aggiungo al paziente al file header.xml

            XmlElement patientele = headerdoc.CreateElement("patient");
            XmlAttribute attrcod = headerdoc.CreateAttribute("cod");
            attrcod.InnerText = codicehex;
            patientele.Attributes.Append(attrcod);

            XmlAttribute attrcf = headerdoc.CreateAttribute("cf");
            attrcf.InnerText = patient.codice_fiscale;
            patientele.Attributes.Append(attrcf);

            XmlAttribute attrname = headerdoc.CreateAttribute("name");
            attrname.InnerText = patient.nome;
            patientele.Attributes.Append(attrname);

            XmlAttribute attrsurname = headerdoc.CreateAttribute("surname");
            attrsurname.InnerText = patient.cognome;
            patientele.Attributes.Append(attrsurname);

            XmlAttribute attrbirth = headerdoc.CreateAttribute("birthdate");
            attrbirth.InnerText = patient.nascita.Value.ToString("yyyyMMdd");
            patientele.Attributes.Append(attrbirth);


            XmlAttribute attrpermesse = headerdoc.CreateAttribute("numatt");
            attrpermesse.InnerText = atts.Count.ToString();
            patientele.Attributes.Append(attrpermesse);

            foreach (Beans.Allegato attaa in atts)
            {
                XmlElement fileele = headerdoc.CreateElement("file");
                XmlAttribute attrfile = headerdoc.CreateAttribute("name");
                attrfile.InnerText = attaa.NomeFile;
                fileele.Attributes.Append(attrfile);
                patientele.AppendChild(fileele);
            }

            headerdoc.DocumentElement.AppendChild(patientele);


        }

        /// <summary>
        /// Creates the root element "patients" with the user's hex id, names, fiscal code, patient
        /// count, version "1.0" and the current local date, replacing any header left from an
        /// earlier export.
        /// </summary>
        private void doHeaderFile(string hexuserid, MilleBridge.DBModel.users user, int numpazienti)
        {
            //doc la struttura

            headerdoc = new XmlDocument();
            headerdoc.LoadXml("<patients/>");
            XmlElement root = headerdoc.DocumentElement;

            XmlAttribute attrdoc = headerdoc.CreateAttribute("userid");
            attrdoc.InnerText = hexuserid;
            root.Attributes.Append(attrdoc);

            XmlAttribute attrsurname = headerdoc.CreateAttribute("surname");
            attrsurname.InnerText = user.cognomeuser;
            root.Attributes.Append(attrsurname);

            XmlAttribute attrname = headerdoc.CreateAttribute("name");
            attrname.InnerText = user.nomeuser;
            root.Attributes.Append(attrname);

            XmlAttribute attrcf = headerdoc.CreateAttribute("fiscalcode");
            attrcf.InnerText = user.ut_cf;
            root.Attributes.Append(attrcf);

            XmlAttribute attrnum = headerdoc.CreateAttribute("numpatients");
            attrnum.InnerText = numpazienti.ToString();
            root.Attributes.Append(attrnum);


            XmlAttribute attrver = headerdoc.CreateAttribute("version");
            attrver.InnerText = "1.0";
            root.Attributes.Append(attrver);

            // In a custom format string, "/" is replaced by the current culture's date separator,
            // so the stored date may use another separator on other cultures.
            string cdate = DateTime.Now.ToString("dd/MM/yyyy");
            XmlAttribute attrdate = headerdoc.CreateAttribute("data");
            attrdate.InnerText = cdate.ToString();
            root.Attributes.Append(attrdate);

        }

        private void doPazFile(string codicepaz, string json, List<Beans.Allegato> accs)
        {

        }



        /// <summary>
        /// Carica il paziente dal DBStorage 
        /// </summary>
        /// <param name="patientId">Codice del paziente</param>
        /// <returns></returns>
        private string GetPatient(string patientId, bool ifdel, bool ifprivacy)
        {
            string patient = String.Empty;
            try
            {
                string tmppat = _dbStorage.PatientLoad(patientId, new DateTime(1900, 1, 1), false, ifprivacy);
                if (!string.IsNullOrEmpty(tmppat))
                {
                    patient = tmppat.CompressedBase64String();
                }
            }

            catch (ExportPatientException)
            {
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
                throw new ExportPatientException(-1, exc.Message);
            }
            return patient;
        }

        /// <summary>
        /// Loads and compresses the patient data, draws generated codes until one matches no
        /// existing patient, then creates a new patient with that code through SyncEngine. It
        /// returns the code written into codice, not the patient data.
        /// </summary>
        private string GetNewPatient(string patientId, bool ifdel, bool ifprivacy)
        {
            string patient = String.Empty;
            string codice = String.Empty;
            try
            {
                SyncMLLibCommon.SyncEngine synch = new SyncMLLibCommon.SyncEngine(_connMaster);

                patient = _dbStorage.PatientLoad(patientId, new DateTime(1900, 1, 1), false, ifprivacy);
                if (!string.IsNullOrEmpty(patient))
                {
                    patient = patient.CompressedBase64String();
                }

                DateTime tmpDate = DateTime.Now;
                string newPId = String.Empty;
                ICriterion criterioncode;
                List<pazienti_nos02> ltPaz;
                // The loop ends only when the search returns null or no rows, so an existing code
                // is never reused.
                do
                {
                    newPId = Deda32W0.GeneratePatientCode();
                    criterioncode = Restrictions.Eq("codice", System.Data.DbType.String, newPId);
                    ltPaz = this._dbStorage.SearchPatient(criterioncode, -1);
                }
                while ((ltPaz != null) && (ltPaz.Count > 0));


                synch.PatientDoNewPatient(newPId, "0000009", tmpDate, tmpDate, patient, false, ref codice, false);

            }

            catch (ExportPatientException)
            {
                // An ExportPatientException keeps its own code. Any other exception is logged and
                // wrapped with code -1.
                throw;
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
                throw new ExportPatientException(-1, exc.Message);
            }
            return codice;
        }



        /// <summary>
        /// Importa gli allegati di un paziente (se passato)
        /// </summary>
        /// <param name="patientId">Codice patient. Se non passato importa tutti</param>
        /// <returns></returns>
        private List<Beans.Allegato> GetAllegati(string patientId)
        {
            List<Beans.Allegato> acclist = null;
            try
            {
                IAllegatiAdapter<Beans.Allegato> bridgeAdapter = new MilleBridge.Adapter.AllegatiAdapter(this._connMaster);

                List<Beans.TipoAllegato> tipocart = new List<Beans.TipoAllegato>();
                tipocart.Add(Beans.TipoAllegato.ACR);
                tipocart.Add(Beans.TipoAllegato.BACHECA);
                acclist = bridgeAdapter.GetAllegatiByPatient(patientId, null, tipocart);

                acclist = acclist.OrderByDescending(o => o.DataInserimento).ToList();
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
                throw new ExportPatientException(-1, exc.Message);
            }
            return acclist;
        }



        /// <summary>
        /// Runs a parameterized lookup on pazienti and returns true only when a row is found with a
        /// non-empty code. Only the first row is read.
        /// </summary>
        private bool PatientExist(string patientId)
        {
            string docupath = "";

            using (this._dbStorage)
            {
                using (System.Data.Common.DbConnection dbConn = this._dbStorage.ProviderFactory.CreateConnection())
                {
                    dbConn.ConnectionString = this._connMaster.ConnectionString();
                    dbConn.Open();

                    using (System.Data.Common.DbCommand dbCmd = dbConn.CreateCommand())
                    {
                        dbCmd.CommandText = "SELECT codice FROM pazienti WHERE codice = :codice";
                        System.Data.Common.DbParameter parCodice = dbCmd.CreateParameter();
                        parCodice.ParameterName = "codice";
                        parCodice.DbType = System.Data.DbType.String;
                        // A null id is sent as DBNull, so the comparison matches no row and the
                        // method returns false.
                        parCodice.Value = (object)patientId ?? DBNull.Value;
                        dbCmd.Parameters.Add(parCodice);
                        using (System.Data.Common.DbDataReader rd = dbCmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                docupath = rd["codice"].ToString();
                                break;
                            }
                        }
                    }
                    dbConn.Close();
                }
            }
            return !String.IsNullOrEmpty(docupath);
        }



    }


}
