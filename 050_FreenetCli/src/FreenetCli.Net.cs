/*
 * Translates codes for one code type between an external catalog form and an internal form, and
 * declares the client's COM interface. OTranscod's constructor reads the cataloghi_regionali_2
 * rows through RGREngine to pick the prefix and transmission type for its code type. catalogo2mw
 * and codice_mw map an external code forward through the transcod table, falling back to tab_acc
 * and then to the prefixed code. mw2catalogo maps back through codice_es or by stripping the
 * prefix. Each lookup opens its own connection from the stored parameters, so an instance keeps no
 * connection open between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Beans;
using Utility;
using System.Runtime.InteropServices;
using log4net;
using Newtonsoft.Json;
using log4net.Appender;
using MilleBridge.DBModel;
using System.Linq;
using CoreBusiness.rgregole;
using System.Data.Common;

namespace FreenetCli
{
    /// <summary>
    /// Plain holder of one untyped list per table name; it has no logic of its own.
    /// </summary>
    class Tabelle
    {
        public IList pazienti {  get; set; }
        public IList nos_002 { get; set; }
        public IList cart_problemi { get; set; }
        public IList cart_paz_pbl { get; set; }
        public IList cart_terap { get; set; }
        public IList cart_accert { get; set; }
        public IList cart_press { get; set; }
        public IList cart_intoll { get;set; }
        public IList cart_vaccini { get;set; }
        public IList cart_paz_ese { get;set; }
        public IList cart_immagini { get;set; }
        public IList cart_incent { get;set; }
        public IList cart_visite { get;set; } 

        public IList cart_descriz { get;set; }
        public IList cart_concessioni_ppip { get;set; }
        public IList cart_scadenze { get;set; }
    }

    /// <summary>
    /// Groups three parallel arrays of the cart_problemi, cart_pazpbl and cart_descriz types as one
    /// value.
    /// </summary>
    struct Stru_problema
    {
        public cart_problemi[] cart_problemi;
        public cart_pazpbl[] cart_pazpbl;
        public cart_descriz[] cart_descriz;
    }

    /// <summary>
    /// Holds the catalog settings chosen for one tipo_code and converts codes in both directions
    /// against the transcod table.
    /// </summary>
    class OTranscod
    {
        string tipo_code;
        /// <summary>
        /// Stays null when no catalog row matches in the constructor; otherwise it holds
        /// "TIPO_DI_TRASMISSIONE:" followed by the row's value.
        /// </summary>
        public dynamic tipo_trasmissione { get; private set; }
        Utility.DBConnectionParams cnn_parameters;
        MilleBridge.MilleDbStorage dbStorage;
        /// <summary>
        /// The logger is named after the FreenetCli type, so entries from this class share that
        /// logger's category.
        /// </summary>
        static ILog logger = LogManager.GetLogger(typeof(FreenetCli));
        private string CATALOGHI = "cataloghi_regionali_2";
        /// <summary>
        /// Stays empty when no catalog row matches, which makes catalogo2mw return the bare
        /// external code and turns off the prefix-stripping branch of mw2catalogo.
        /// </summary>
        private string prefisso_per_catalogo = "";
        public OTranscod(DBConnectionParams _cnn_parameters, string _tipo_code)
        {
            tipo_code = _tipo_code;
            try
            {

                CoreBusiness.rgregole.RGREngine rGREngine = new CoreBusiness.rgregole.RGREngine();

                int totcataloghi = rGREngine.Millecab_row_count(CATALOGHI);
                string cod_tipo;
                string prefisso;
                string nome_catalogo;
                string nome_default;

                dbStorage = new MilleBridge.MilleDbStorage(_cnn_parameters);
                logger.Debug("Inizializzazione OTranscod ");

                int j;
                // Catalog rows are addressed from 1 through the row count inclusive; the first row
                // that passes the test wins, and break keeps later rows from overriding it.
                for (j = 1; j <= totcataloghi; j++)
                {
                    cod_tipo = rGREngine.Millecab_get_item_string(CATALOGHI, j, "tipo_cod");
                    prefisso = rGREngine.Millecab_get_item_string(CATALOGHI, j, "prefisso_per_catalogo");
                    nome_catalogo = rGREngine.Millecab_get_item_string(CATALOGHI, j, "nome_catalogo");
                    nome_default = rGREngine.Millecab_get_item_string(CATALOGHI, j, "nome_default");
                    // A row qualifies only if its tipo_cod equals this instance's code type, its
                    // prefix is non-empty, and nome_default is exactly "1".
                    if (cod_tipo.Equals(tipo_code) && !string.IsNullOrEmpty(prefisso) && nome_default.Equals("1"))
                    {
                        tipo_trasmissione = "TIPO_DI_TRASMISSIONE:" + rGREngine.Millecab_get_item_string(CATALOGHI, j, "tipo_di_trasmissione");
                        prefisso_per_catalogo = prefisso;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown, so no instance is built when the catalog cannot be
                // read.
                throw e;

            }
            cnn_parameters = _cnn_parameters;
        }

        /// <summary>
        /// Gives the transcod or tab_acc result with trailing blanks trimmed, or else prefix plus
        /// the external code; for example, with prefix "P_" and no match, "123" becomes "P_123".
        /// </summary>
        public string catalogo2mw(string codice_es,string codice_nt)
        {
            string codice;
            string codiceCertificato;
            codice    = prefisso_per_catalogo + codice_es;
            // codice_mw can return null when a query finds no row, so ?? turns that into an empty
            // string before trimming.
            codiceCertificato    = (codice_mw(codice_es,codice_nt) ?? "").TrimEnd();

            if (string.IsNullOrEmpty(codiceCertificato))
            {
                codiceCertificato = codice;
            }

            return codiceCertificato;

        }

        /// <summary>
        /// Looks up codice_mw by code type and external code. If that gives nothing, it counts
        /// tab_acc rows with the given acc_nt_code and, only when exactly one exists, returns that
        /// row's rowid. Any exception is swallowed, and the value held at that moment is returned.
        /// </summary>
        public string codice_mw(string scodicein, string scodicent)
        {

            string risultato = "";

            try
            {
                string sqlstmt;
                sqlstmt = @"select codice_mw from transcod where tipo_cod = @tipo_cod and codice_es = @codice_es";

                    using (DbConnection dbcnn = dbStorage.ProviderFactory.CreateConnection())
                    {

                        dbcnn.ConnectionString = cnn_parameters.ConnectionString();
                        dbcnn.Open();
                        using (DbCommand dbcmd = dbcnn.CreateCommand())
                        {

                            //Parametrizzazione sqlstmt

                            var pc1 = dbcmd.CreateParameter();
                            pc1.ParameterName = "@tipo_cod";
                            pc1.Value = tipo_code;
                            dbcmd.Parameters.Add(pc1);

                            var pc2 = dbcmd.CreateParameter();
                            pc2.ParameterName = "@codice_es";
                            pc2.Value = scodicein;
                            dbcmd.Parameters.Add(pc2);

                            dbcmd.CommandText = sqlstmt;
                            risultato = (string)dbcmd.ExecuteScalar();
                        }

                        // The tab_acc fallback runs only when transcod gave null or an empty
                        // string; zero or several tab_acc matches leave that result unchanged.
                        if (String.IsNullOrEmpty(risultato))
                        {
                            // Verifico se si tratta di un codice certificato
                            long righe = 0;
                            sqlstmt = "select count(*) from tab_acc where acc_nt_code = @scodicent";
                            using (DbCommand dbc = dbcnn.CreateCommand())
                            {

                                DbParameter pc1;
                                pc1 = dbc.CreateParameter();
                                pc1 = dbc.CreateParameter();
                                pc1.ParameterName = "@scodicent";
                                pc1.Value = scodicent;
                                dbc.Parameters.Add(pc1);

                                dbc.CommandText = sqlstmt;
                                righe = (long)dbc.ExecuteScalar();
                            }
                            if (1 == righe)
                            {
                                sqlstmt = "select rowid from tab_acc where acc_nt_code = @scodicent";
                                using (DbCommand dbc = dbcnn.CreateCommand())
                                {

                                var pc1 = dbc.CreateParameter();

                                pc1 = dbc.CreateParameter();
                                pc1.ParameterName = "@scodicent";
                                pc1.Value = scodicent;
                                dbc.Parameters.Add(pc1);

                                dbc.CommandText = sqlstmt;
                                    risultato = (string)dbc.ExecuteScalar();
                                }
                            }
                        }
                        dbcnn.Close();
                    }
            }
            catch(Exception)
            {
            }

            return risultato;
        }

        /// <summary>
        /// Maps an internal code back to the external one. An optional branch follows a colon.
        /// Codes shorter than five characters that start with a digit go through the transcod
        /// table; other codes are matched against the catalog prefix, and the result is empty when
        /// the prefix does not match.
        /// </summary>
        internal string mw2catalogo(string _codice_mw)
        {
            string risultato = "";
            string sbranca = "";
            string recupero_mw = "";

            // formattazione codice mw

            recupero_mw = _codice_mw.TrimStart();
            // An input that is empty after trimming returns an empty result instead of failing,
            // because other callers also reach this method.
            if (recupero_mw.Length == 0)
             {
                // non da errore perche mw2catalogo e' richiamata anche da altri punti

                return risultato;
             }

            // pulizia di environment se presente
            int pos_env;
            pos_env = recupero_mw.IndexOf(':');
            // Trace: "a123:05" gives pos_env 4, sbranca "05" and recupero_mw "123"; the character
            // before the colon's substring start is not kept.
            if (pos_env > 0)
            {
                // ha trovato il separatore dell'environment
                sbranca = recupero_mw.Substring(pos_env + 1);
                recupero_mw = recupero_mw.Substring(1, pos_env - 1);
            }

            

            // eccezioni per codici esterni certificati
            String stemp = recupero_mw.Substring(0, 1);
            int itemp;

            if (!int.TryParse(stemp, out itemp))
                itemp = -1;

            // Trace: "123" starts with a digit, is padded to "   123", and its last four
            // characters " 123" are looked up with the branch.
            if (recupero_mw.Length <  5)

            {   
                // tipo 000034

                if (itemp >= 0 || String.IsNullOrEmpty(stemp))
                {
                    recupero_mw = "   "+recupero_mw;
                    recupero_mw = recupero_mw.Substring(recupero_mw.Length - 4);
                        risultato = codice_es(recupero_mw, sbranca);
                        if (!String.IsNullOrEmpty(risultato))
                        {
                            risultato = risultato.TrimEnd();
                        }
                        return risultato;
                }
            }

        
                int lunghezza = prefisso_per_catalogo.Length;
                // Ordinal comparison matches the prefix by exact characters; with prefix "P_",
                // "P_12345" returns "12345".
                if (lunghezza > 0 && recupero_mw.StartsWith(prefisso_per_catalogo, StringComparison.Ordinal))
                {
                    risultato=recupero_mw.Substring(lunghezza);
                }

                            return risultato;
        }


        /// <summary>
        /// Returns the external code for a given internal code, adding the branch condition and its
        /// parameter only when a branch is given. The database compares its upper-cased codice_mw
        /// with the argument as passed, so the argument must already be upper case to match. Errors
        /// give an empty string.
        /// </summary>
        private string codice_es(string codice_mw,string sbranca)
        {
            string risultato = "";
            try
            {
                

                    string sqlstmt;
                    sqlstmt = "select codice_es from transcod where tipo_cod = @tipo_cod and upper(codice_mw) = @codice_in";
                    if(!string.IsNullOrEmpty(sbranca))
                          sqlstmt += " AND branca_es = @sbranca";

                    using (DbConnection dbcnn = dbStorage.ProviderFactory.CreateConnection())
                    {

                        dbcnn.ConnectionString = cnn_parameters.ConnectionString();
                        dbcnn.Open();
                        using (DbCommand dbcmd = dbcnn.CreateCommand())
                        {

                            //Parametrizzazione sqlstmt

                            var pc1 = dbcmd.CreateParameter();
                            pc1.ParameterName = "@tipo_cod";
                            pc1.Value = tipo_code;
                            dbcmd.Parameters.Add(pc1);

                            var pc2 = dbcmd.CreateParameter();
                            pc2.ParameterName = "@codice_in";
                            pc2.Value = codice_mw;
                            dbcmd.Parameters.Add(pc2);

                        if (!string.IsNullOrEmpty(sbranca))
                        {
                            var pc3 = dbcmd.CreateParameter();
                            pc3.ParameterName = "@sbranca";
                            pc3.Value = sbranca;
                            dbcmd.Parameters.Add(pc3);
                        }

                        dbcmd.CommandText = sqlstmt;
                            risultato = (string)dbcmd.ExecuteScalar();
                        }
                        dbcnn.Close();
                    }
            }
            catch(Exception)
            {
            }
            
            return risultato;

        }
    }





    /// <summary>
    /// Exposed to COM as a dispatch-only interface, so clients bind to its string-based methods by
    /// name at run time.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFreenetCli
    {
        string freenet_connetti(string sCFMedico, string sIdConnessioneEreditata);
        string freenet_dammi_lista_pazienti(string sCognome, string sNome, string sCFSan, string sCFMedicoExt);

        string freenet_acquisisci_paziente(string sIndirizzoServer, string sIdCartella, string sCFtitolareRemoto);

        void freenet_rinvia_pazienti(string lista_spaziata_codici);
    }
}
