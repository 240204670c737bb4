/*
 * The outcome of a login: an Autenticato flag, an Info text, the credentials used, and the user's
 * identity, role, regional and health-unit codes and contact details. All members are plain
 * auto-properties with no checks.
 */
namespace Beans
{
    public class LoginToken
    {
        public bool Autenticato { get; set; }
        public string Info { get; set; }
        public string Password { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// The user id is kept here as a string rather than as an IIdMw.
        /// </summary>
        public string IdEsaMw { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string Ruolo { get; set; }
        public string CodiceRegionale { get; set; }
        public string CodiceRegione { get; set; }
        public string CodiceFiscale { get; set; }
        public string CodiceAsl { get; set; }
        public string CodiceDistretto { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Cellulare { get; set; }
        public string Indirizzo { get; set; }
        public string Comune { get; set; }
        public string Cap { get; set; }
        public string Provincia { get; set; }
    }
}
