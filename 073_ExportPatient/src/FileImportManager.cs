/*
 * Imports patients from an exported package file into the database. The constructor opens the
 * package, reads header.xml for the exporting user and the patient nodes, and sets up an
 * enumerator over those nodes. For each patient the caller needs this order: MoveNext, then
 * readPatientFromHeader to fill currentpatientdata, then importPatientData, importDocuments and
 * postProcessingPatient. The shared state that links these steps is the enumerator position,
 * currentpatientdata and exportUser. postProcessingUser adds the exporting user to ut_story when
 * that user is not already known.
 */
using MilleBridge;
using MilleBridge.DBModel;
using Elvetia.SqlFilter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Xml;
using log4net;
using System.Data;
using SyncMLLibCommon;
using System.Linq;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Utility;

namespace ExportPatient
{
    public class FileImportManager : IEnumerable, IDisposable
    {

        /// <summary>
        /// One static logger is shared by every instance; each failure is logged here before it is
        /// rethrown or wrapped.
        /// </summary>
        private static ILog logger = LogManager.GetLogger("ExportPatient", "ExportPatientLogger");

        /// <summary>
        /// Tables passed to AccorpaPazienti when an imported patient turns out to duplicate an
        /// existing one.
        /// </summary>
        private static readonly List<string> listaTabelleMerge =
            new List<string>()
            {"pazienti",
            "famiglie",
            "nos_002",
            "autorizzazioni",
            "cart_pazpbl",
            "cart_profilo", 
            "cart_accert", 
            "cart_certif", 
            "cart_consig", 
            "cart_descriz", 
            "cart_gero_camp", 
            "cart_incent",
            "cart_intoll",
            "cart_mlocal",
            "cart_paz_ese",
            "cart_press",
            "cart_problemi",
            "cart_riabil",
            "cart_scadenze",
            "cart_terap",
            "cart_vaccini",
            "cart_immagini",
            "cart_virtual",
            "cart_visite", 
            "cart_registri",
            "cart_impegnative",
            "cart_righe_impegnative",
            "cart_concessioni_pip",
            "cart_origine_accert"
            };

        /// <summary>
        /// Gives access to the package entries by name; header, patient JSON and document files are
        /// all extracted through it.
        /// </summary>
        private FilePackageReader _reader;
        /// <summary>
        /// Entry names in the package, read once in the constructor and used to check that
        /// header.xml is present.
        /// </summary>
        private List<String> _lst;
        private String tempFolder;
        private String packageFilePath;
        private XmlDocument _xmlDescr;
        /// <summary>
        /// The patient nodes from the header; patientEnumerator walks this same list, and Current
        /// is the node it points to.
        /// </summary>
        private XmlNodeList patientsList = null;
        private IEnumerator patientEnumerator = null;
        /// <summary>
        /// Holds the cod, name, surname, cf and birthdate attributes of the current patient;
        /// importPatientData replaces cod with the hex form of the code found in the imported data.
        /// </summary>
        private Dictionary<string, string> currentpatientdata = new Dictionary<string, string>();
        private bool disposedValue;
        private MilleDbStorage dbStorage;
        private string img_folder_path;
        /// <summary>
        /// Built from the header root attributes; its userid is kept hex-encoded and decoded with
        /// HexToString wherever it is written to the database.
        /// </summary>
        private users exportUser;
        private bool bDataScelta2null = true;
        private bool bDataRevoca2null = true;
        /// <summary>
        /// Filled by the caller; an entry with value false for PRIVACY, FATTURE, DSCELTA or ARRDIA
        /// makes postProcessingPatient delete the matching data. Keys are matched case-sensitively,
        /// and a missing key leaves the data in place.
        /// </summary>
        public Dictionary<string, bool> opzioniImport = new Dictionary<string, bool>();

        /// <summary>
        /// Deletes the cart_immagini rows of the patient that point to a 'Fattura' cart_certif row
        /// through rowid or note. It must run before deleteFattureSql2, because its subqueries read
        /// the very cart_certif rows that statement removes.
        /// </summary>
        private string deleteFattureSql1 = "DELETE from cart_immagini WHERE tabella= 'cart_certif'  AND codice=@codice  AND ( rowid in ( SELECT rowid FROM cart_certif WHERE codice=cart_immagini.codice AND ce_des='Fattura') OR note in (SELECT rowid FROM cart_certif WHERE codice=cart_immagini.codice AND ce_des='Fattura') )";

        private string deleteFattureSql2 = "DELETE from cart_certif WHERE ce_des='Fattura' AND codice=@codice";

        /// <summary>
        /// Removes every autorizzazioni row of the patient.
        /// </summary>
        private string updatePrivacySql = "DELETE FROM autorizzazioni WHERE codice = @codice";
        /// <summary>
        /// Clears both the scelta and revoca dates on the patient's nos_002 row.
        /// </summary>
        private string updateDateSceltaRevocaSql = "UPDATE nos_002 SET pa_dscelta = null, pa_drevoca = null WHERE codice = @codice";
        /// <summary>
        /// Removes the patient's cart_accert rows that have either of these two ac_code values.
        /// </summary>
        private string deleteArruolamentoDiabeteSql = "DELETE FROM cart_accert WHERE ac_code in ( '4250','4269' ) AND codice = @codice";

        /// <summary>
        /// Parses the header at once, so a package without header.xml makes the constructor throw
        /// ExportPatientException with code -8.
        /// </summary>
        public FileImportManager(MilleDbStorage _dbStorage, string filepath, string _tempFolder, string imgpath)
        {
            packageFilePath = filepath;
            _reader = new FilePackageReader(filepath);
            _lst = _reader.GetFilenameFileList();
            tempFolder = _tempFolder;
            dbStorage = _dbStorage;
            img_folder_path = imgpath;
            parseHeader();
        }

        /// <summary>
        /// Returns the userid exactly as the header holds it, still hex-encoded.
        /// </summary>
        public string getExportUser()
        {
            return exportUser.userid;
        }

        /// <summary>
        /// Loads header.xml, selects every patients/patient node and builds exportUser from the
        /// root attributes. Attribute names are matched ignoring case. Name and surname default to
        /// empty strings, while userid and ut_cf stay unset when their attributes are missing.
        /// </summary>
        private void parseHeader()
        {
            XmlDocument _xmlheader = new XmlDocument();

            if (!_lst.Contains("header.xml"))
            {
                var s = String.Format("Il file {0} non contiene un file di intestazione ", packageFilePath);
                throw new ExportPatientException(-8, s);
            }
            string hd = _reader.ExtractEntryInString("header.xml");

            _xmlheader.LoadXml(hd);
            _xmlDescr = _xmlheader;
            patientsList = _xmlheader.SelectNodes("//patients/patient");

            exportUser = new users();
            exportUser.nomeuser = String.Empty;
            exportUser.cognomeuser = String.Empty;

            foreach (XmlAttribute item in _xmlheader.DocumentElement.Attributes)
            {
                if (item.Name.Equals("userid", StringComparison.CurrentCultureIgnoreCase))
                    exportUser.userid = item.Value.Trim();
                else if (item.Name.Equals("fiscalcode", StringComparison.CurrentCultureIgnoreCase))
                    exportUser.ut_cf = item.Value.Trim();
                else if (item.Name.Equals("name", StringComparison.CurrentCultureIgnoreCase))
                    exportUser.nomeuser = item.Value.Trim();
                else if (item.Name.Equals("surname", StringComparison.CurrentCultureIgnoreCase))
                    exportUser.cognomeuser = item.Value.Trim();
            }
            // The new enumerator starts before the first node, so MoveNext must return true before
            // Current is read.
            patientEnumerator = patientsList.GetEnumerator();
        }

        internal int patientCount()
        {
            return patientsList.Count;
        }

        internal XmlDocument getHeader()
        {
            return _xmlDescr;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Current and MoveNext drive the patient loop by hand through patientEnumerator.
        /// </summary>
        public object Current { get { return patientEnumerator.Current; } }

        public bool MoveNext() { return patientEnumerator.MoveNext(); }

        private void Reset() { patientEnumerator.Reset(); }

        /// <summary>
        /// Returns a new enumerator over the same nodes, so a foreach over this object does not
        /// move Current.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator() { return patientsList.GetEnumerator(); }

        /// <summary>
        /// Copies the five attributes of the current node into currentpatientdata, clearing it
        /// first so the Add calls never meet a duplicate key. A missing attribute fails on .Value,
        /// and that failure, like any other here, is rethrown as ExportPatientException with code
        /// -7.
        /// </summary>
        internal void readPatientFromHeader()
        {
            try
            {
                string[] attributes = {"cod",
                           "name",
                           "surname",
                           "cf",
                           "birthdate"};

                currentpatientdata.Clear();
                foreach (string attributename in attributes)
                {
                    string value = ((XmlNode)Current).Attributes[attributename].Value;
                    currentpatientdata.Add(attributename, value);
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw new ExportPatientException(-7, e.Message);
            }
        }

        /// <summary>
        /// Reads the entry "&lt;cod&gt;.json", where cod is the hex patient code from the header,
        /// and writes it through PutPatient. If the entry is empty, it logs and returns false.
        /// After a successful write it looks up the stored code by fiscal code, saves it to pa_medi
        /// for the importing user, and merges the patient with any duplicate found. Any exception,
        /// including the -10 thrown by PutPatient, is rethrown as ExportPatientException with code
        /// -5.
        /// </summary>
        internal bool importPatientData(Beans.IUser user, DBConnectionParams _connParams, out string codicePazienteInserito)
        {
            bool rv = false;
            codicePazienteInserito = string.Empty;
            try
            {
                var s = string.Format("paziente {0} {1} {2} {3} {4}", currentpatientdata["cod"],
                                                                  currentpatientdata["cf"],
                                                                  currentpatientdata["name"],
                                                                  currentpatientdata["surname"],
                                                                  currentpatientdata["birthdate"]);
                logger.Debug(string.Concat(" Import paziente ", s));

                string hexpatientid = currentpatientdata["cod"];
                string patientFileName = string.Concat(hexpatientid, ".json");
                string stream = _reader.ExtractEntryInString(patientFileName);
                string patientfiscalcode = currentpatientdata["cf"];
                string stringpatientid = hexpatientid.HexToString();

                if (!string.IsNullOrEmpty(stream))
                {

                    rv = PutPatient(stringpatientid, stream, _connParams);
                    if (rv)
                    {
                        // The code may differ from the header's, so the one held in the data for
                        // this fiscal code becomes the current code, stored hex-encoded like the
                        // header value.
                        string trovato = TrovaCodiceInStream(stream, patientfiscalcode);
                        currentpatientdata["cod"] = trovato.StringToHex();
                        using (MilleDbStorage _dbStorage = new MilleDbStorage(_connParams))
                        {
                            _dbStorage.UpdatePa_medi(user.IdMw.IdStr, trovato);
                        }
                        var codicealtro = string.Empty;
                        // When a duplicate is found, codicealtro receives its code. The result of
                        // the merge then replaces rv, so a failed merge makes the import return
                        // false.
                        if (dbStorage.cerca_paziente_duplicati(new Beans.IdMwPatient(trovato).IdEsa, user.Username, null, ref codicealtro))
                        {
                            DateTime now = DateTime.Now;
                            using (MilleDbStorage _dbStorage = new MilleDbStorage(_connParams))
                            {
                                rv = _dbStorage.AccorpaPazienti(codicealtro.StringToHex(), trovato.StringToHex(), now, listaTabelleMerge);
                            }
                        }
                        codicePazienteInserito = trovato;
                    }
                    else
                    {
                        logger.Error(string.Format("Errore generico scrittura paziente {0}", hexpatientid));
                    }
                }
                else
                {
                    var m = string.Format("Db file non trovato per paziente {0} ", patientFileName);
                    logger.Error(m);
                    return rv;
                }

            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                throw new ExportPatientException(-5, e.Message);
            }
            return rv;
        }

        /// <summary>
        /// Decompresses the stream and reads the property named after the pazienti type. That
        /// property must be a string that holds a JSON array, which is parsed a second time. Each
        /// row whose codice_fiscale equals the given code sets the result, so the last match wins.
        /// If the property or a match is missing, the result is an empty string.
        /// </summary>
        private string TrovaCodiceInStream(string stream, string codicefiscale)
        {
            string rv = string.Empty;
            var json = stream.UncompressedString();
            JObject jsonObj = JObject.Parse(json);

            JValue jsObjPazienti;
            if ((jsObjPazienti = (JValue)jsonObj[typeof(MilleBridge.DBModel.pazienti).Name]) != null)
            {
                foreach (JToken item in JArray.Parse(jsObjPazienti.ToString()))
                {
                    var rigapaziente = (JObject)item;
                    if (rigapaziente.GetValue("codice_fiscale").ToString().Equals(codicefiscale))
                    {
                        rv = rigapaziente.GetValue("codice").ToString();
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Returns "surname name". It needs readPatientFromHeader to have run first, otherwise the
        /// missing dictionary key throws.
        /// </summary>
        internal string readCurrentPatientName()
        {
            if (currentpatientdata != null)
            {
                return currentpatientdata["surname"] + " " + currentpatientdata["name"];
            }
            return "";
        }

        /// <summary>
        /// Writes the compressed patient data through SyncEngine, with both timestamps set to the
        /// current time and the fixed securityProfile value. A result of "-1" counts as failure,
        /// and any exception is logged and rethrown with code -10.
        /// </summary>
        private bool PutPatient(string patientId, string stream, DBConnectionParams _connParams)
        {
            bool rv = false;
            try
            {
                SyncEngine cSyncEngine = new SyncEngine(_connParams);
                DateTime adesso = DateTime.Now;
                var securityProfile = "0000009";
                var result = cSyncEngine.patientDoPutPaMedi(patientId, adesso, adesso, stream, true, false, securityProfile);
                rv = (result != "-1");
            }
            catch (Exception e)
            {
                var m = string.Format("Errore scrittura del  paziente {0} ", patientId);
                logger.Error(m);
                throw new ExportPatientException(-10, m + Environment.NewLine + e.Message);
            }
            return rv;
        }

        /// <summary>
        /// Each child of the current patient node names one package entry, which is written into
        /// img_folder_path under that name. Names that resolve outside the folder are skipped. A
        /// file that already exists is left as it is and its entry is not written. A child without
        /// a name attribute throws.
        /// </summary>
        internal void importDocuments()
        {
            try
            {
                foreach (XmlNode filenode in ((XmlNode)Current).ChildNodes)
                {
                    var fname = filenode.Attributes["name"].Value;
                    string fpath = string.Format("{0}\\{1}", img_folder_path, fname);
                    if (!IsInsideFolder(img_folder_path, fpath))
                    {
                        logger.Error(string.Format(" Ignorato il file {0} : percorso esterno a {1}", fname, img_folder_path));
                        continue;
                    }
                    var content = _reader.ExtractEntryInByteArray(fname);
                    var f = new FileInfo(fpath);
                    if (!f.Exists)
                    {
                        File.WriteAllBytes(fpath, content);
                        logger.Debug(" Importato il file " + fpath);
                    }
                    else
                    {
                        logger.Debug(string.Format(" Non sovrascritto il file {0} : preesistente in {1}", fname, img_folder_path));
                    }
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Adding the trailing backslash before GetFullPath means the check compares whole folder
        /// names. With folder "C:\img", the root is "C:\img\", so "C:\img2\a.pdf" fails the test.
        /// The name "..\a.pdf" resolves to "C:\a.pdf" and also fails, while "C:\img\a.pdf" passes.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.Format("{0}\\", folder));
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Applies each deletion chosen in opzioniImport, then always runs GestionePippVaccini.
        /// Everything runs on one connection and one transaction, which is committed only if no
        /// step throws. The connection is closed in every case.
        /// </summary>
        internal void postProcessingPatient(string importhexUserid, string codicepazienteinserito)
        {
            DbConnection connection = dbStorage.GetDbConnection();
            DbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                foreach (var item in opzioniImport)
                {
                    if (item.Key.Equals("PRIVACY") && !item.Value)
                    {
                        GestionePrivacy(codicepazienteinserito, connection);
                    }
                    if (item.Key.Equals("FATTURE") && !item.Value)
                    {
                        GestioneFatture(codicepazienteinserito, connection);
                    }
                    if (item.Key.Equals("DSCELTA") && !item.Value)
                    {
                        GestioneDScelta(codicepazienteinserito, connection);
                    }
                    if (item.Key.Equals("ARRDIA") && !item.Value)
                    {
                        GestioneArrdia(codicepazienteinserito, connection);
                    }
                }
                GestionePippVaccini(codicepazienteinserito, connection);
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la gestione delle opzioni: " +  ex.Message);
                throw ex;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Runs deleteArruolamentoDiabeteSql for the patient. Errors are logged and rethrown, so
        /// postProcessingPatient skips its commit.
        /// </summary>
        private void GestioneArrdia(string codice, DbConnection connection)
        {
            try
            {
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = deleteArruolamentoDiabeteSql;
                AddParameter(command, "@codice", DbType.String, codice);
                command.ExecuteNonQuery();
                logger.Debug(string.Format("Dati su arruolamento diabete eliminati per codice paziente {0}",codice));
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la gestione dei dati sul arruolamento diabete: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Runs the two invoice deletions in this order: images first, then the 'Fattura'
        /// certificate rows they are found through.
        /// </summary>
        private void GestioneFatture(string codice, DbConnection connection)
        {
            try
            {
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = deleteFattureSql1;
                AddParameter(command, "@codice", DbType.String, codice);
                command.ExecuteNonQuery();
                command.CommandText = deleteFattureSql2;
                AddParameter(command, "@codice", DbType.String, codice);
                command.ExecuteNonQuery();
                logger.Debug(string.Format("Eliminati i dati sulle fatture per codice paziente {0}", codice));
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la gestione delle fatture : " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the patient's autorizzazioni rows; errors are logged and rethrown to the caller.
        /// </summary>
        private void GestionePrivacy(string codice, DbConnection connection)
        {
            try {
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = updatePrivacySql;
                AddParameter(command, "@codice", DbType.String, codice);
                command.ExecuteNonQuery();
                logger.Debug(string.Format("Rimossi i date sulla privacy per codice paziente {0}", codice));
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la gestione dei dati sulla privacy: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Clears pa_dscelta and pa_drevoca for the patient; errors are logged and rethrown to the
        /// caller.
        /// </summary>
        private void GestioneDScelta(string codice, DbConnection connection)
        {
            try
            {
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = updateDateSceltaRevocaSql;
                AddParameter(command, "@codice", DbType.String, codice);
                command.ExecuteNonQuery();
                logger.Debug(string.Format("Rimosse le date di scelta e revoca per codice paziente {0}", codice));
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la gestione delle date di scelta e di revoca: " + ex.Message);
                throw ex;
            }
        }

        private void udateAnagrafica()
        {
        }

        /// <summary>
        /// Runs only when the header userid differs from the given one and esisteUserid finds the
        /// decoded userid in neither users nor ut_story. The stored name is "surname name" cut to
        /// 40 characters, so a 45-character name keeps its first 40.
        /// </summary>
        internal void postProcessingUser(string importhexuserid)
        {
            if (exportUser.userid != importhexuserid)
            {
                if (!esisteUserid())
                {
                    ut_story u = new MilleBridge.DBModel.ut_story();
                    u.userid = exportUser.userid.HexToString();
                    var nome = exportUser.cognomeuser + " " + exportUser.nomeuser;
                    nome = nome.Length > 40 ? nome.Substring(0, 40) : nome;
                    u.nomeuser = nome;
                    u.data_upd = System.DateTime.Now;
                    u.time_last = DateTime.Now;
                    dbStorage.SaveBeans(u);
                    logger.Debug(string.Format("Utente userid {0} nome {1} inserito nella ut_story", exportUser.userid.HexToString(), u.nomeuser));
                }
            }
        }

        // gestione pipp e vaccini
        private void GestionePippVaccini(string codice, DbConnection connection)
        {
            // Every cart_incent row of the patient that has no 'id_esecutore_pipp' cart_virtual
            // entry gets one. Every cart_vaccini row without an 'id_inoculatore_mw' entry gets one
            // too. Each new entry has valore set to the decoded export userid and virtual_sub_id
            // set to the source rowid. Because of the NOT EXISTS test, a second run adds nothing
            // for rows already covered.
            try {
                var securityProfile = "0000009";
                var utenteMw = exportUser.userid.HexToString();

                var sql = "SELECT i.rowid as rowid from cart_incent i WHERE codice = @codice " +
                    " AND not exists( " +
                    "SELECT 1 FROM cart_virtual v WHERE v.codice = i.codice AND v.virtual_id='prestazione_incentivante' AND v.item_id='id_esecutore_pipp' AND v.virtual_sub_id = i.rowid" +
                    ")";
                List<string> lista = new List<string>();

                // The rowids are collected first, so the reader is closed before the inserts run
                // on the same connection.
                using (DbCommand command = connection.CreateCommand())
                {
                    AddParameter(command, "@codice", DbType.String, codice);
                    command.CommandType = CommandType.Text;
                    command.CommandText = sql;
                    command.Prepare();

                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string rowid = reader.GetString(reader.GetOrdinal("rowid"));
                            lista.Add(rowid);
                        }
                    }
                }

                foreach (var rowid in lista)
                {
                    // Each inserted cart_virtual row gets a new rowid made of "A" followed by
                    // getUid(6).
                    var newUid = "A" + MilleBridgeUtility.getUid(6);
                    DbCommand commandIns = connection.CreateCommand();
                    commandIns.CommandType = CommandType.Text;
                    commandIns.CommandText = "INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, valore, data_upd, time_last, virtual_sub_id, item_id) VALUES (@codice, @rowid, @userid, 'prestazione_incentivante', @valore, now(), now(), @virtual_sub_id, 'id_esecutore_pipp')";

                    AddParameter(commandIns, "@codice", DbType.String, codice);
                    AddParameter(commandIns, "@rowid", DbType.String, newUid);
                    AddParameter(commandIns, "@userid", DbType.String, securityProfile);
                    AddParameter(commandIns, "@valore", DbType.String, utenteMw);
                    AddParameter(commandIns, "@virtual_sub_id", DbType.String, rowid);
                    var result = commandIns.ExecuteNonQuery();
                    logger.Debug(string.Format("Forzato esecutore {0} per prestazione pipp {1}  codice paziente {2}", utenteMw, rowid, codice));
                }

                // The same two steps again, this time for vaccinations.
                sql = "SELECT i.rowid as rowid from cart_vaccini i WHERE codice = @codice " +
                    " AND not exists( " +
                    "SELECT 1 FROM cart_virtual v WHERE v.codice = i.codice AND v.virtual_id='vaccino' AND v.item_id='id_inoculatore_mw' AND v.virtual_sub_id = i.rowid" +
                    ")";
                lista = new List<string>();

                using (DbCommand command = connection.CreateCommand())
                {
                    AddParameter(command, "@codice", DbType.String, codice);
                    command.CommandType = CommandType.Text;
                    command.CommandText = sql;
                    command.Prepare();

                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string rowid = reader.GetString(reader.GetOrdinal("rowid"));
                            lista.Add(rowid);
                        }
                    }
                }

                foreach (var rowid in lista)
                {
                    var newUid = "A" + MilleBridgeUtility.getUid(6);
                    DbCommand commandIns = connection.CreateCommand();
                    commandIns.CommandType = CommandType.Text;
                    commandIns.CommandText = "INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, valore, data_upd, time_last, virtual_sub_id, item_id) VALUES (@codice, @rowid, @userid, 'vaccino', @valore, now(), now(), @virtual_sub_id, 'id_inoculatore_mw')";

                    AddParameter(commandIns, "@codice", DbType.String, codice);
                    AddParameter(commandIns, "@rowid", DbType.String, newUid);
                    AddParameter(commandIns, "@userid", DbType.String, securityProfile);
                    AddParameter(commandIns, "@valore", DbType.String, utenteMw);
                    AddParameter(commandIns, "@virtual_sub_id", DbType.String, rowid);
                    var result = commandIns.ExecuteNonQuery();
                    logger.Debug(string.Format("Forzato esecutore {0} per vaccino {1} codice paziente {2}", utenteMw, rowid, codice));
                }
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la gestione delle PIPP e Vaccini: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Adds an input parameter to the command, and sends a null value as DBNull.Value so the
        /// provider passes SQL NULL.
        /// </summary>
        public static void AddParameter(DbCommand command, string name, DbType type, object value)
        {
            var parameter = command.CreateParameter();
            parameter.DbType = type;
            parameter.Direction = ParameterDirection.Input;
            parameter.ParameterName = name;
            parameter.Value = value == null ? DBNull.Value : value;

            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// True when the decoded export userid exists in users, or failing that in ut_story;
        /// ut_story is only queried when the users lookup returns null.
        /// </summary>
        private bool esisteUserid()
        {
            bool rv = false;
            var hexUserIdString = exportUser.userid.HexToString();
            if (dbStorage.LoadUserInfo(hexUserIdString) == null)
            {
                if (dbStorage.LoadUt_storyInfo(hexUserIdString) != null)
                {
                    rv = true;
                }
            }
            else
            {
                rv = true;
            }
            return rv;
        }

    }
}
