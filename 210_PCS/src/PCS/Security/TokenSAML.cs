/*
 * Holds a doctor's credentials and obtains a token for them from an X1V1 instance, which the
 * constructor initialises once with "pcs".
 */
using X1V1;

namespace PCS.Security
{
    class TokenSAML
    {
        public string Username { get; }
        public string Password { get; }

        public string CodiceFiscaleMedico { get; }

        X1V1.X1V1 x1v1 = new X1V1.X1V1();

        public TokenSAML(string username, string password, string codiceFiscaleMedico)
        {
            this.Username = username;
            this.Password = password;
            this.CodiceFiscaleMedico = codiceFiscaleMedico;

            x1v1.Init("pcs", "");
        }

        /// <summary>
        /// Each call asks x1v1 again, passing only Username and Password.
        /// </summary>
        public string Get()
        {
            return x1v1.GetToken(Username, Password);
        }
    }
}
