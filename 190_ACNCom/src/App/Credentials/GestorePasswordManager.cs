using Beans;
using Elvetia.Millewin.Contract;

namespace App.Credentials
{
    /// <summary>
    /// The logged-in doctor's credentials for the ACN services (the SOGEI ones of the host program) and the days left
    /// before their password expires, as the host stores them (sogei_days: 999 when unknown, -1 on a server error).
    /// </summary>
    public class GestorePasswordManager
    {
        private Credenziali _credenziali;

        /// <summary>"0" while the password is valid, "1" once it has expired; null when the days are unknown.</summary>
        public string CodiceEsito { get; private set; }

        public string GiorniScadenzaPassword { get; private set; }

        public void Inizializza()
        {
            _credenziali = new CredenzialiManager(Globals.Millewin).GetCredenziali();
        }

        public void VerificaGiorniScadenza()
        {
            GiorniScadenzaPassword = _credenziali.GiorniAllaScadenza;
            CodiceEsito = int.TryParse(GiorniScadenzaPassword, out int giorni) && giorni >= 0 && giorni != 999 ? (giorni > 0 ? "0" : "1") : null;
        }
    }
}
