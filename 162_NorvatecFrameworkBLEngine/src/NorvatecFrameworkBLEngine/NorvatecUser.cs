using Beans;

namespace NorvatecFrameworkBLEngine
{
    /// <summary>
    /// The user a login to the NORVATEC server names (the user and the titolare of
    /// InitNorvatecFrameworkCore): credentials and role code, turned into the host program's user.
    /// </summary>
    public class NorvatecUser
    {
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>Role code as stored (X, C, S, T...), read by Utils.StringToTipoUtente.</summary>
        public string Tipo_s { get; set; }

        /// <summary>Fiscal code the reminders of the pushed prescriptions are sent under.</summary>
        public string CodiceFiscale { get; set; }

        public IUser toIUser()
        {
            return new User { Username = Username, Password = Password, Tipo = Utils.StringToTipoUtente(Tipo_s) };
        }
    }
}
