/*
 * Holds fixed Italian user messages for service outages, timeouts, faults and rejected, expired or
 * suspended credentials, as static string fields with no logic.
 */
using System;


namespace Elvetia.NORVATEC.Gate
{
    public static class DematSirpeMessage
    {

        public static String MSG_SERV_NON_RAGG = "Servizio non disponibile. Ritenta l’operazione piu tardi";
        public static String MSG_SERV_NON_RAGG_TIMEOUT = "Servizio non disponibile. Ritenta piu tardi";
        public static String MSG_SERV_IN_FAULT = "Servizio al momento non disponibile. Attendere la riabilitazione del servizio e riprovare l'operazione sulla scrivania virtuale";
        /// <summary>
        /// This has the same text as MSG_SERV_NON_RAGG, but the two are separate fields, so
        /// changing one leaves the other as it is.
        /// </summary>
        public static String MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC = "Servizio non disponibile. Ritenta l’operazione piu tardi";
        /// <summary>
        /// Environment.NewLine breaks the message into two lines using the platform's own line
        /// ending, such as "\r\n" on Windows. The expired and suspended messages below do the same.
        /// </summary>
        public static String MSG_SERV_CRED_NOT_VALID = "Credenziali non valide." + Environment.NewLine + "Verifica di aver inserito Username e password corretti sulla Scrivania Virtuale di Sirpe";
        public static String MSG_SERV_AUTHENTICATION_ERROR = "Servizio al momento non disponibile. Si prega di riprovare l’operazione più tardi";
        public static String MSG_SERV_PASSW_EXPIRED = "Credenziali scadute." + Environment.NewLine + "E' necessario procedere alla modifica delle credenziali di accesso sulla Scrivania Virtuale di Sirpe";
        public static String MSG_SERV_USER_DISABLED = "Credenziali sospese." + Environment.NewLine + "Attendere la riabilitazione del servizio e riprovare l'operazione sulla scrivania virtuale";
    }
}
