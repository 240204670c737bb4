/*
 * Holds plain data for a worker's personal details and an address, plus two static sets of Italian
 * user-facing error messages for a certificate-sending service. The two holder classes only store
 * and return what callers assign, with no validation or conversion. Unset strings therefore read
 * null, and an unset DataNascita reads DateTime.MinValue. The message classes expose public static
 * fields built once during static initialization: IllnessCertificateMessageNORLEBEX composes each
 * message from two contact fields declared at its top, while IllnessCertificateMessage embeds its
 * contact text as literals.
 */
using System;

namespace IllnessCertificate
{
    /// <summary>
    /// Each property passes straight through to its private backing field below, and setters accept
    /// any value, including null or empty strings. Callers must check content such as CodiceFiscale
    /// themselves before relying on it.
    /// </summary>
    public class Lavoratore
    {
        public string CodiceFiscale
        {
            get
            {
                return codicefiscale;
            }

            set
            {
                codicefiscale = value;
            }
        }

        public string Cognome
        {
            get
            {
                return cognome;
            }

            set
            {
                cognome = value;
            }
        }

        public string ComuneNascita
        {
            get
            {
                return comunenascita;
            }

            set
            {
                comunenascita = value;
            }
        }

        public string CodiceComuneNascita
        {
            get
            {
                return codicecomunenascita;
            }

            set
            {
                codicecomunenascita = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so on a new instance this reads DateTime.MinValue (1 January
        /// of year 1) rather than null. Compare against that value to detect a date that was never
        /// assigned.
        /// </summary>
        public System.DateTime DataNascita
        {
            get
            {
                return datanascita;
            }

            set
            {
                datanascita = value;
            }
        }

        public string Nome
        {
            get
            {
                return nome;
            }

            set
            {
                nome = value;
            }
        }

        public string Sesso
        {
            get
            {
                return sesso;
            }

            set
            {
                sesso = value;
            }
        }

        public string ProvinciaNascita
        {
            get
            {
                return provincianascita;
            }

            set
            {
                provincianascita = value;
            }
        }

        /// <summary>
        /// These start as null for strings and default(DateTime) for the date, and nothing in the
        /// class reads or writes them except the properties above.
        /// </summary>
        private string codicefiscale;
        private string cognome;
        private string comunenascita;
        private DateTime datanascita;
        private string nome;
        private string provincianascita;
        private string codicecomunenascita;
        private string sesso;

    }

    /// <summary>
    /// Uses the same pass-through pattern as Lavoratore for all seven values, each kept as a
    /// string. Numeric-looking values therefore keep leading zeros, spaces and any formatting
    /// exactly as assigned.
    /// </summary>
    public class Indirizzo_IC
    {
        public string Cap
        {
            get
            {
                return cap;
            }

            set
            {
                cap = value;
            }
        }

        public string CodiceCatastale
        {
            get
            {
                return codicecatastale;
            }

            set
            {
                codicecatastale = value;
            }
        }

        public string Comune
        {
            get
            {
                return comune;
            }

            set
            {
                comune = value;
            }
        }

        public string NCivico
        {
            get
            {
                return ncivico;
            }

            set
            {
                ncivico = value;
            }
        }

        public string Provincia
        {
            get
            {
                return provincia;
            }

            set
            {
                provincia = value;
            }
        }

        public string Via
        {
            get
            {
                return via;
            }

            set
            {
                via = value;
            }
        }
        /// <summary>
        /// The class stores this independently of CodiceCatastale and never relates or cross-checks
        /// the two codes.
        /// </summary>
        public string CodiceIstat
        {
            get
            {
                return codiceIstat;
            }

            set
            {
                codiceIstat = value;
            }
        }


        private string cap;
        private string codicecatastale;
        private string comune;
        private string ncivico;
        private string provincia;
        private string via;
        private string codiceIstat;
    }

    /// <summary>
    /// National message set. IllnessCertificateMessageNORLEBEX declares the same member names, so code
    /// can switch sets by changing only the class name.
    /// </summary>
    public static class IllnessCertificateMessage
    {
        /// <summary>
        /// These fields are static but not readonly, so any code can replace a message at run time
        /// and every later reader sees the new text. Environment.NewLine inserts the platform's
        /// line break, for example \r\n on Windows, between the two sentences.
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "Servizio Invio Certificato INPS non raggiungibile." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema.";
        /// <summary>
        /// This holds text identical to MSG_SERV_NON_RAGG, so a user sees no difference between the
        /// two conditions even when callers select them separately.
        /// </summary>
        public static string MSG_SERV_NON_RAGG_CRT_ACCODATO = "Servizio Invio Certificato INPS non raggiungibile." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema.";
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Certificato INPS non raggiungibile per Timeout." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema.";
        public static string MSG_SERV_CRED_NOT_VALID = "Problemi con il certificato SOGEI o con le credenziali (utente errato, password errata, utente inesistente)" + Environment.NewLine + "Verificare le credenziali di accesso sul Portale Tessera Sanitaria ed eventualmente contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        /// <summary>
        /// This is the only message in this set with no Environment.NewLine and no contact
        /// sentence, so it displays as a single line.
        /// </summary>
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione: Verificare che le credenziali siano correttamente valorizzate";
        public static string MSG_SERV_PASSW_EXPIRED = "Password scaduta" + Environment.NewLine + "Rinnovare le credenziali sul Portale Tessera Sanitaria o contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public static string MSG_SERV_USER_DISABLED = "Utente disabilitato dal sistema TS." + Environment.NewLine + "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public static string MSG_SERV_USER_INVALID = "Utente non valido (non presente) dal sistema TS." + Environment.NewLine + "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
    }

    /// <summary>
    /// Here the contact number and desk name live in two fields that are concatenated into every
    /// message. Editing their initializers therefore updates all eight messages at once.
    /// </summary>
    public static class IllnessCertificateMessageNORLEBEX
    {
        /// <summary>
        /// These are public and not readonly, but assigning them at run time leaves the messages
        /// below unchanged, because each message string was already built from the old values
        /// during static initialization.
        /// </summary>
        public static string NORLEBEX_CallCenter_Number = "800 180 998";
        public static string NORLEBEX_CallCenter_Description = "Customer Service Desk";
        /// <summary>
        /// Static field initializers run in textual order, so NORLEBEX_CallCenter_Number and
        /// NORLEBEX_CallCenter_Description must stay declared above every message that concatenates
        /// them; moved below, they would still be null when these strings are built and the number
        /// and desk name would vanish from the text.
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "Servizio Invio Certificato INPS non raggiungibile." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare il " +
            NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        /// <summary>
        /// This is composed exactly like MSG_SERV_NON_RAGG and yields the same text, so the two
        /// conditions read alike to the user.
        /// </summary>
        public static string MSG_SERV_NON_RAGG_CRT_ACCODATO = "Servizio Invio Certificato INPS non raggiungibile." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Certificato INPS non raggiungibile per Timeout." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        /// <summary>
        /// The second line gives no portal hint, only the contact sentence, unlike the national
        /// version, which first asks the user to check credentials on the portal.
        /// </summary>
        public static string MSG_SERV_CRED_NOT_VALID = "Problemi con il certificato SOGEI o con le credenziali (utente errato, password errata, utente inesistente)" + Environment.NewLine + "Contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        /// <summary>
        /// Unlike the national version, this appends a NewLine and the contact sentence, so the
        /// message becomes two lines.
        /// </summary>
        public static string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione: Verificare che le credenziali siano correttamente valorizzate" + Environment.NewLine + "Contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        /// <summary>
        /// The second line is built in order: "Contattare il ", then the description field, then
        /// the fixed project text, then the number field in parentheses, and finally the closing
        /// phrase.
        /// </summary>
        public static string MSG_SERV_PASSW_EXPIRED = "Password scaduta." + Environment.NewLine + "Contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        /// <summary>
        /// The status line omits the "TS" qualifier used in the national set but keeps the same
        /// contact sentence as its neighbours.
        /// </summary>
        public static string MSG_SERV_USER_DISABLED = "Utente disabilitato dal sistema." + Environment.NewLine + "Contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";

        /// <summary>
        /// This is the last field initialized in the class, so by the time it runs both contact
        /// fields already hold their values and the text is complete.
        /// </summary>
        public static string MSG_SERV_USER_INVALID = "Utente non valido (non presente) nel sistema." + Environment.NewLine + "Contattare il " +
             NORLEBEX_CallCenter_Description + " Dalbeno del progetto Medici in Rete (" + NORLEBEX_CallCenter_Number + ") per segnalare il problema.";
    }


}
