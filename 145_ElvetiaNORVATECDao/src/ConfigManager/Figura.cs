/*
 * Holds one FIGURE entry from the configuration XML, as Configurazione.DecodeFigura fills it.
 */
using Elvetia.NORVATEC.Dao;

namespace Elvetia.NORVATEC.Dao.ConfigManager
{
    public class Figura
    {
        public Beans.IdMwUser UtCode { get; set; }
        public Beans.IdMwUser FiMedi { get; set; }
        public string FiFunz { get; set; }
    }
}
