/*
 * Holds per-session settings for the sending tool, such as project id, path, file-or-folder mode,
 * nickname, user id, debug level and folder path. It also resolves the Millewin fiscal code and
 * user id through native calls into MilleApi.dll. Both lookups follow one sequence: build query
 * text from the Millewin user of the Registro given to the constructor, open a default data
 * connection, run the query, destroy the handle, then trim the reply. Results are cached in static
 * fields, so every instance sees the same value once a lookup succeeds or a setter fills it.
 */
using GestoreComunicazioni;
using GestoreInvioXDE.Properties;
using log4net;
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Utility;
using static GestoreInvioXDE.Settings;


namespace GestoreInvioXDE
{    
    public class Settings
    {
        /// <summary>
        /// Static, so the value is shared by all instances; it is filled lazily by getcodicefiscale
        /// or directly by setcodicefiscale.
        /// </summary>
        private static string sCodiceFiscaleMillewin;
        private static string sUserId;
        private static string snominativoMewin;
        private static volatile Settings theDataSel;
        private static Object theDataSelLock = new Object();
        private string _str_id_progetto;
        private Registro m_Registro;
        private string _path;
        private TypeFileFolder _tipofile;
        private string _nicknameperthales;
        private string _userid;
        private DebugLevel _debuglevel;
        private string _percorsoMillexDeFolder;

        [DllImport("..\\MilleApi.dll", CallingConvention = CallingConvention.StdCall)]
        public unsafe static extern string UTL_Get_Nome_File_Unico();

        /// <summary>
        /// Returns a pointer to a null-terminated byte string, which the two lookup methods copy
        /// into a managed string; the handle must come from API_create_default_data_connection.
        /// </summary>
        [DllImport("..\\MilleApi.dll")]
        public static extern unsafe sbyte *API_IU_sql_esteso(int handle, string sql);

        [DllImport("..\\MilleApi.dll")]
        public static extern int API_create_default_data_connection();

        [DllImport("..\\MilleApi.dll")]
        public static extern int API_DCN_destroy(int handle);

        public string str_id_progetto
        {
            get { return _str_id_progetto; }
            set { _str_id_progetto = value; }
        }

        /// <summary>
        /// The Registro supplies m_sMillewinUser for both lookups; with a null reg those lookups
        /// fail inside their try blocks and return an empty string.
        /// </summary>
        public Settings(Registro reg)
        {
            m_Registro = reg;
        }


        public string path
        {
            get { return _path; }
            set { _path = value; }
        }

        public TypeFileFolder tipofile
        {
            get { return _tipofile; }
            set { _tipofile = value; }
        }
        
        public String workfolder
        {
            get;
            private set;
        }
        public String nickname_per_thales
        { 
            get { return _nicknameperthales;}
            set { _nicknameperthales = value; }
        }

        public string userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        //Recupera Codice fiscale da Millewin
        public string getcodicefiscale()
        {
            // A null or empty cache triggers a new native lookup, so a failed lookup, which
            // returns an empty string, is retried on the next call, while a nonempty value is
            // reused for the rest of the process.
            if (string.IsNullOrEmpty(sCodiceFiscaleMillewin))
            {
                sCodiceFiscaleMillewin = callMillewin();
            }

            return sCodiceFiscaleMillewin;
        }
        //Recupera UserId da Millewin
        public string getuserid()
        {
            if (string.IsNullOrEmpty(sUserId))
            {
                // Same caching rule as getcodicefiscale, applied to the separate sUserId field.
                sUserId = GetId_us_eseguo_operazioneFromMillewin();
            }
            return sUserId;
        }
        //Setta codice fiscale in seguito a Registro snodo
        public void setcodicefiscale(String __codicefiscale)
        {
            // Overwrites the shared cache, so later getcodicefiscale calls return this value
            // without calling the native library unless it is null or empty.
            sCodiceFiscaleMillewin = __codicefiscale;
        }
        // Setta nominativo di Mewin utente di sessione
        public void setnominativo(String __nominativo)
        {
            snominativoMewin = __nominativo;
        }

        /// <summary>
        ///  Imposto il livello di debug di log4NET
        /// </summary>
        public DebugLevel debuglevel
        {
            get { return _debuglevel; }
            set { _debuglevel = value; }
        }

        unsafe private string callMillewin()
        {
            String strRet = "";
            try
            {
                // The Millewin user is altered by a substitution and then embedded between two
                // fixed fragments to form the query text.
                string piupercento = m_Registro.m_sMillewinUser.Replace(ConstValori.Decipher(1908402894), ConstValori.Decipher(-938130682));
                string decode = ConstValori.Decipher(-342994013) + piupercento + ConstValori.Decipher(784617952);
                int hdc = API_create_default_data_connection();
                strRet = new string(API_IU_sql_esteso(hdc, decode));
                // The handle is destroyed before trimming, so a trim failure does not leave it
                // open; an exception from the query call itself skips this step.
                API_DCN_destroy(hdc);
                // Trimming drops the first character and the last three, so a 10-character reply
                // yields 6 characters. A reply shorter than 4 characters throws here, and the
                // catch returns whatever strRet held at that point: "ab" becomes "b" and is
                // returned.
                strRet = strRet.Substring(1);
                strRet = strRet.Substring(0, strRet.Length - 3);
            }
            catch (Exception e)
            {

            }
            return strRet;

        }
        /// <summary>
        /// Same connection, query and trimming sequence as callMillewin, with different fixed
        /// fragments, producing the value cached in sUserId.
        /// </summary>
        unsafe private string GetId_us_eseguo_operazioneFromMillewin()
        {
            
            string strRet = "";
            try
            {
                string piupercento = m_Registro.m_sMillewinUser.Replace(ConstValori.Decipher(-864324935), ConstValori.Decipher(1935869493));
                string decode = ConstValori.Decipher(-864330213) + piupercento + ConstValori.Decipher(1265572221);
                int hdc = API_create_default_data_connection();
                strRet = new string(API_IU_sql_esteso(hdc, decode));
                API_DCN_destroy(hdc);
                strRet = strRet.Substring(1);
                strRet = strRet.Substring(0, strRet.Length - 3);
            }
            catch (Exception e)
            {
            }
                
        return strRet;

        }
        public string millexdefolder
        {
            get { return _percorsoMillexDeFolder; }
            set { _percorsoMillexDeFolder = value; }
        }

        /// <summary>
        /// adFile and adFolder use -1 and 1, so an unset field, which defaults to 0, matches
        /// neither.
        /// </summary>
        public enum TypeFileFolder
        {
            adFile = -1,
            adFolder = 1
        }
        /// <summary>
        /// Errors are negative codes from -1 to -22; Annulla (0) and Ok (1) are the only
        /// non-negative values.
        /// </summary>
        public enum Risultato
        {
            ErroreInizializzazione = -1,
            ErroreRicezioneDatiServer = -2,
            UploadConnessioneFallita = -3,
            UploadRichiestaHttpFallita = -4,
            UploadCifraturaFallita = -5,
            UploadCompressioneFallita = -6,
            UploadAltroTipoErrore = -7,
            ErroreGenerico = -8,
            PathNonEsiste = -9,
            ErroreLetturaRegistro = -10,
            DimensioniFileEccessive = -11,
            CodiceDestinatarioNonDisponibile = -12,
            PathXMLNonValido = -13,
            UploadInterrotto = -14,
            ConnessioneRASFallita = -15,
            UntenteMillewinNonTrovato = -16,
            NuovaDataEstrazioneNotificataDalServer = -17,
            ConnessioneRASnonConfigurata = -18,
            ConnessioneRASMillenetFallita = -19,
            ErroreRichiestaServiziFTP = -20,
            HostFTPNonRaggiungibile = -21,
            ErroreInvioEmail = -22,

            Annulla = 0,
            Ok = 1,
        }
        
        public enum DebugLevel
        {
            off = 0,
            info = 100,
            warn = 100,
            debug = 400,
            all = 500
        }


        /// <summary>
        /// adAsync is 0, so it is the value of an unset field of this type.
        /// </summary>
        public enum RequestType
        {
            adAsync = 0,
            adSync = 1
        }



        // Enumeratore dei possibili stati in cui si può trovare il tool
        // i valori negativi rappresentano degli stati di attesa cui il client deve rispondere
        public enum stato
        {
            /// <summary>
            /// All members are negative, from -1 to -8, so no state equals the default value 0.
            /// </summary>
            Inizializzazione = -1,
            InizializzazioneFallita = -2,
            AttesaComandiUtente = -3,
            AttesaRispostaServer = -4,
            NessunDocumentoInviato = -5,

            UploadInCorso = -6,
            UploadTerminato = -7,
            NessunDocumentoScaricato = -8,
        }

    }
}
