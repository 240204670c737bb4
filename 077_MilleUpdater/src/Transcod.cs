/*
 * Manages the transcoding table kept as TRANSCOD.DBF in the folder above the application base
 * directory. Transcode_get reads that file into a JSON list plus a version string. Transcode_put
 * writes a list, or its JSON form, back as a new DBF file. The other methods compare timestamp
 * version strings or open a MilleDbStorage for a single version query each. Transcode_put writes
 * in place, keeping a .OLD backup, only when neither "millewin" nor "millepat" is running;
 * otherwise it writes into the sibling "aggiorna" folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using Utility;
using Utility.IO.FastDBF;

using Newtonsoft.Json;
using MilleBridge;
using MilleBridge.DBModel;

namespace MilleUpdater
{
    /// <summary>
    /// Classe di trasporto tabella transcod con versionamento
    /// </summary>
    public class TranscodeStream
    {
        /// <summary>
        /// A JSON array of transcod records, as produced by Transcode_get and read back by
        /// Transcode_put.
        /// </summary>
        public string jstream { get; set; }
        /// <summary>
        /// Taken from the table's version row and compared as a timestamp by
        /// TranscodeContent_must_update.
        /// </summary>
        public string version { get; set; }
    }

    /// <summary>
    /// Classe che gestisce le transcod
    /// </summary>
    public class TranscodeMgr
    {
        /// <summary>
        /// Reads fixed character positions. Characters 0–3 are the year, 4–5 the month and 6–7 the
        /// day; the character at 8 is skipped as a separator; then 9–10 are hours, 11–12 minutes
        /// and 13–14 seconds. A string shorter than 15 characters throws
        /// ArgumentOutOfRangeException, and non-digit text throws FormatException.
        /// </summary>
        private static DateTime DateTimeFromString(string transcode_date_time)
        {
            int anno = Convert.ToInt32(transcode_date_time.Substring(0, 4));    // YYYY
            int mese = Convert.ToInt32(transcode_date_time.Substring(4, 2));    // MM
            int giorno = Convert.ToInt32(transcode_date_time.Substring(6, 2));  // DD
            int ore = Convert.ToInt32(transcode_date_time.Substring(9, 2));     // hh
            int minuti = Convert.ToInt32(transcode_date_time.Substring(11, 2)); // mm
            int sec = Convert.ToInt32(transcode_date_time.Substring(13, 2));    // ss

            return new DateTime(anno, mese, giorno, ore, minuti, sec);
        }

        /// <summary>
        /// An empty local and non-empty remote gives UpdateFromServer, and an empty remote always
        /// gives None. When both are set they are compared as timestamps: a newer local gives
        /// UpdateServer, a newer remote gives UpdateFromServer, and equal gives None. A malformed
        /// version throws out of DateTimeFromString, since nothing here catches it.
        /// </summary>
        public static TranscodeMustUpdateAction TranscodeContent_must_update(string version_local, string version_remote)
        {
            if (String.IsNullOrEmpty(version_local) && !String.IsNullOrEmpty(version_remote))
                return TranscodeMustUpdateAction.UpdateFromServer;
            else if (!String.IsNullOrEmpty(version_local) && String.IsNullOrEmpty(version_remote))
                return TranscodeMustUpdateAction.None;
            else if (String.IsNullOrEmpty(version_local) && String.IsNullOrEmpty(version_remote))
                return TranscodeMustUpdateAction.None;

            DateTime date_version_local = DateTimeFromString(version_local);
            DateTime date_version_remote = DateTimeFromString(version_remote);

            if (date_version_local > date_version_remote)
                return TranscodeMustUpdateAction.UpdateServer;
            else if (date_version_local < date_version_remote)
                return TranscodeMustUpdateAction.UpdateFromServer;

            return TranscodeMustUpdateAction.None;
        }

        public static string ProntuarioVersione_get(DBConnectionParams DBCP)
        {
            string version = String.Empty;

            using (var md = new MilleDbStorage(DBCP))
                version = md.getVersionProntuario();

            return version;
        }

        /// <summary>
        /// Uses the latest data_upd in mn_prodotti_fast formatted as dd/MM/yyyy; any exception,
        /// including a failed connection or conversion, leaves the empty string.
        /// </summary>
        public static string ProntuarioVersioneLegacy_get(DBConnectionParams DBCP)
        {
            string version = String.Empty;

            try
            {
                using (var md = new MilleDbStorage(DBCP))
                    version = Convert.ToDateTime(md.ScalarExecute("select max(data_upd) from mn_prodotti_fast")).ToString("dd/MM/yyyy");
            }
            catch { /* come nulla fosse */ }

            return version;
        }

        public static string CatalogoVersione_get(DBConnectionParams DBCP)
        {
            string version = String.Empty;

            using (var md = new MilleDbStorage(DBCP))
                version = md.getVersionCatalogo();

            return version;
        }

        public static string EngineVersion_get(DBConnectionParams DBCP)
        {
            string version = String.Empty;

            using (var md = new MilleDbStorage(DBCP))
                version = md.getEngineVersion();

            return version;
        }

        public static string CatalogoVersioneSetup_get(DBConnectionParams DBCP)
        {
            string version = String.Empty;

            using (var md = new MilleDbStorage(DBCP))
                version = md.getVersionCatalogoSetup();

            return version;
        }

        public static bool CatalogoInstallato_get(DBConnectionParams DBCP)
        {
            bool installato = false;

            using (var md = new MilleDbStorage(DBCP))
                installato = md.isCatalogoInstallato();

            return installato;
        }

        /// <summary>
        /// Parses the JSON array in jstream and hands the list to the overload below.
        /// </summary>
        public static bool Transcode_put(TranscodeStream transcode)
        {
            var plist = JsonConvert.DeserializeObject<List<transcod>>(transcode.jstream);
            return Transcode_put(plist);
        }

        public static bool Transcode_put(List<transcod> transcode_dbf)
        {
            // Becomes true only after every record has been written and the file closed.
            bool success = false;

            // il processo di Millewin / Millepat è in esecuzione?
            bool process_running = (GenericUtils.IsProcessRunning("millewin") || GenericUtils.IsProcessRunning("millepat"));

            // determiniamo dove andare a scrivere il file (path completi) 
            // se in esecuzione, meglio scrivere in ../aggiorna
            // se il processo non è in esecuzione è lecito scrivere sovrascrivendo i file nella dir ../
            string path_file = String.Empty;
            string path_cdx = String.Empty;
            string path_old = String.Empty;

            // In the "aggiorna" case path_cdx and path_old stay empty; File.Exists("") is false,
            // so the backup, restore and .OLD cleanup steps do nothing there.
            if (!process_running)  // operiamo sulla dir gestionali,     significa che potenzialmente può essere sovrascritto il file
            {
                path_file = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF"));
                path_cdx = Path.ChangeExtension(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF")), ".CDX");
                path_old = Path.ChangeExtension(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF")), ".OLD");
            }
            else               // operiamo su ~/../aggiorna
                path_file = Path.Combine(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\aggiorna")), "TRANSCOD.DBF");


            // spostiamo con backup soltanto se il processo non è in esecuzione... si potrebbe riuscire a sovrascrivere un file in uso 
            if (!process_running)
            {
                // eliminazione eventuali precedenti backup
                if (File.Exists(path_old)) File.Delete(path_old);
                // sposta il file esistente come backup
                if (File.Exists(path_file)) File.Move(path_file, path_old);
                // elimino il cdx se presente
                if (File.Exists(path_cdx)) File.Delete(path_cdx);
            }

            // lecito cancellare il file se esiste nella dir aggiorna
            if (File.Exists(path_file)) File.Delete(path_file);

            // When nothing was running, the previous table has now been renamed to .OLD and its
            // .CDX index deleted, so no stale index stays beside the new file. In the "aggiorna"
            // case any earlier copy there has just been deleted.
            DbfFile dbffile = null;


            try
            {
                // Text fields are encoded with code page 1252.
                dbffile = new DbfFile(Encoding.GetEncoding(1252));
                dbffile.Open(path_file, FileMode.Create);       
                // Six character columns with widths 16, 16, 5, 16, 3 and 1. Their order must match
                // the indexes 0–5 used below and in Transcode_get, which reads columns by
                // position.
                dbffile.Header.AddColumn(new DbfColumn("TIPO_COD", DbfColumn.DbfColumnType.Character, 16, 0));
                dbffile.Header.AddColumn(new DbfColumn("CODICE_ES", DbfColumn.DbfColumnType.Character, 16, 0));
                dbffile.Header.AddColumn(new DbfColumn("BRANCA_ES", DbfColumn.DbfColumnType.Character, 5, 0));
                dbffile.Header.AddColumn(new DbfColumn("CODICE_MW", DbfColumn.DbfColumnType.Character, 16, 0));
                dbffile.Header.AddColumn(new DbfColumn("BRANCA_MW", DbfColumn.DbfColumnType.Character, 3, 0));
                dbffile.Header.AddColumn(new DbfColumn("GESTIONE", DbfColumn.DbfColumnType.Character, 1, 0));

                // One record object is reused and overwritten for every list entry.
                DbfRecord dbfrecord = new DbfRecord(dbffile.Header);
                dbfrecord.AllowDecimalTruncate = true;
                foreach (var tc in transcode_dbf)
                {
                    dbfrecord[0] = tc.tipo_cod;
                    dbfrecord[1] = tc.codice_es;
                    dbfrecord[2] = tc.branca_es;
                    dbfrecord[3] = tc.codice_mw;
                    dbfrecord[4] = tc.branca_mw;
                    dbfrecord[5] = tc.gestione;
                    dbffile.Write(dbfrecord, true);
                }

                dbffile.Close();

                success = true;
            }
            catch (Exception)
            {
                // On failure the partial file is closed and deleted, and the .OLD backup, if one
                // was made, is renamed back so the previous table returns.
                if (dbffile != null) dbffile.Close();
                // elimino il file se esiste
                if (File.Exists(path_file))
                    File.Delete(path_file);

                // se precedentemente avevo salvato in .OLD rimetto il vecchio nome
                if (File.Exists(path_old))
                    File.Move(path_old, path_file);
            }

            // elimino il .OLD se c'era
            if (File.Exists(path_old)) File.Delete(path_old);

            // After success the .OLD backup has just been deleted; after a failed write it was
            // already renamed back, so no .OLD remains either way.
            return success;
        }

        /// <summary>
        /// Always reads the copy in the parent folder, never the one in "aggiorna".
        /// </summary>
        public static TranscodeStream Transcode_get()
        {
            TranscodeStream result = new TranscodeStream();

            // il path del transcod sarà sempre e soltanto MIAPP/database_RF!
            string path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF"));         

            // lettura del transcod
            DataTable dtt = ParseDBF.ReadDBF(path);
            // non usiamo il dataset ma lista generica valorizzata

            // conversione in jsonstream in accordo col modello transcod
            List<transcod> listT = new List<transcod>();
          
            // An empty table returns a TranscodeStream with both jstream and version left null.
            if (dtt.Rows.Count > 0)
            {
                foreach (DataRow r in dtt.Rows)
                {
                    transcod tc = new transcod();
                    tc.tipo_cod = r[0].ToString();
                    tc.codice_es = r[1].ToString();
                    tc.branca_es = r[2].ToString();
                    tc.codice_mw = r[3].ToString();
                    tc.branca_mw = r[4].ToString();
                    tc.gestione = r[5].ToString();

                    listT.Add(tc);
                }

                // versione
                var sdata_version = dtt.Select("TIPO_COD = '_VERSION' AND CODICE_ES = '_VERSIONID'");
                // The version is column 3 (CODICE_MW) of the first row whose TIPO_COD is
                // '_VERSION' and CODICE_ES is '_VERSIONID'. Without such a row version stays null,
                // and the row itself is still included in jstream.
                if (sdata_version.Length > 0)
                    result.version = sdata_version[0].ItemArray[3].ToString();

                // jsonstream
                var output_json = JsonConvert.SerializeObject(listT);
                result.jstream = output_json;
            }
            return result;
        }
    }
}
