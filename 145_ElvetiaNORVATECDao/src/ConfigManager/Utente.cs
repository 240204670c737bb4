/*
 * Holds one UTENTE entry from the configuration XML; the user id is converted with
 * IdMwUser.GetIdMw and every other field stays raw text.
 */
using Elvetia.NORVATEC.Dao;

namespace Elvetia.NORVATEC.Dao.ConfigManager
{
    public class Utente
    {
        public Beans.IdMwUser UserIdMw { get; set; }

        public string Nomepass { get; set; }
        public string Nome { get; set; }
        public string Cognome { get; set; }
        public string TipoUtente { get; set; }
        public string CodiceFiscale { get; set; }


    }
}
