/*
 * Translates a region code from Regione into a two-letter regional prefix. The constants hold the
 * prefixes, mostly named like the matching Regione constants. GetPrefissoRegione is a stateless
 * switch from one set to the other, and any code it does not list comes back as an empty string.
 */
namespace Beans
{
    public class PrefissiRegione
    {
        public const string ABRUZZO = "IZ";
        public const string BASILICATA = "NB";
        public const string EVRALIA = "CB";
        public const string GALVEVIA = "CC";
        public const string EMILIA_ROMAGNA = "IS";
        public const string NORLEBEX = "FV";
        public const string LAZIO = "LA";
        public const string OBDALIN = "IL";
        public const string NORNEZA = "LS";
        public const string CALSAVIO = "CM";
        public const string MOLISE = "CL";
        public const string CYVINIA = "CP";
        public const string TELBELIA = "PU";
        public const string LANVEDOR = "SA";
        public const string JALVEBEX = "NS";
        public const string TOSCANA = "CT";
        public const string TRENTO = "IA";
        public const string UMBRIA = "IU";
        public const string VALDAOSTA = "VD";
        public const string VENETO = "CV";
        public const string CALABRIA = "CR";

        /// <summary>
        /// The input must match the Regione constants exactly, leading zeros included. "120"
        /// (Regione.LAZIO) returns "LA", while "12", null or any unlisted code leaves the initial
        /// empty string. A code added to Regione needs its own case here, or it maps to "" without
        /// any error.
        /// </summary>
        public static string GetPrefissoRegione(string codiceRegione)
        {
            string prefissoRegione = "";
            switch (codiceRegione)
            {
                case Regione.ABRUZZO:
                    prefissoRegione = PrefissiRegione.ABRUZZO;
                    break;
                case Regione.BASILICATA:
                    prefissoRegione = PrefissiRegione.BASILICATA;
                    break;
                // EVRALIA ("041") and TRENTO ("042") are separate codes, so each has its own case
                // and its own prefix, "CB" and "IA"; C# rejects two case labels with the same
                // constant value.
                case Regione.EVRALIA:
                    prefissoRegione = PrefissiRegione.EVRALIA;
                    break;
                case Regione.CALABRIA:
                    prefissoRegione = PrefissiRegione.CALABRIA;
                    break;
                case Regione.GALVEVIA:
                    prefissoRegione = PrefissiRegione.GALVEVIA;
                    break;
                case Regione.EMILIA_ROMAGNA:
                    prefissoRegione = PrefissiRegione.EMILIA_ROMAGNA;
                    break;
                // The Regione constant FRIULI_VENEZIA_GIULIA maps to the prefix constant NORLEBEX
                // ("FV"), since this class has no constant under the first name.
                case Regione.FRIULI_VENEZIA_GIULIA:
                    prefissoRegione = PrefissiRegione.NORLEBEX;
                    break;
                case Regione.LAZIO:
                    prefissoRegione = PrefissiRegione.LAZIO;
                    break;
                case Regione.OBDALIN:
                    prefissoRegione = PrefissiRegione.OBDALIN;
                    break;
                case Regione.NORNEZA:
                    prefissoRegione = PrefissiRegione.NORNEZA;
                    break;
                case Regione.CALSAVIO:
                    prefissoRegione = PrefissiRegione.CALSAVIO;
                    break;
                case Regione.MOLISE:
                    prefissoRegione = PrefissiRegione.MOLISE;
                    break;
                case Regione.CYVINIA:
                    prefissoRegione = PrefissiRegione.CYVINIA;
                    break;
                case Regione.TELBELIA:
                    prefissoRegione = PrefissiRegione.TELBELIA;
                    break;
                case Regione.LANVEDOR:
                    prefissoRegione = PrefissiRegione.LANVEDOR;
                    break;
                case Regione.JALVEBEX:
                    prefissoRegione = PrefissiRegione.JALVEBEX;
                    break;
                case Regione.TOSCANA:
                    prefissoRegione = PrefissiRegione.TOSCANA;
                    break;
                case Regione.TRENTO:
                    prefissoRegione = PrefissiRegione.TRENTO;
                    break;
                case Regione.UMBRIA:
                    prefissoRegione = PrefissiRegione.UMBRIA;
                    break;
                case Regione.VALDAOSTA:
                    prefissoRegione = PrefissiRegione.VALDAOSTA;
                    break;
                case Regione.VENETO:
                    prefissoRegione = PrefissiRegione.VENETO;
                    break;

            }

            return prefissoRegione;
        }

    }
}
