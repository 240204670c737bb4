/*
 * Adds a Tipo, the person's names and a Mime string to NotificaBase's Id and Data.
 */
namespace X1V1
{
    public class NotificaAnagrafica : NotificaBase
    {
        public TipoNotificaAnagrafica Tipo { get; set; }

        public string Cognome { get; set; }

        public string Nome { get; set; }

        public string Mime { get; set; }
    }
}
