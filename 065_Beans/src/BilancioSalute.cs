/*
 * A health-check visit: everything from Visita plus a Codice and a Descrizione, both null until
 * assigned.
 */
namespace Beans
{
    public class BilancioSalute : Visita
    {
        private string codice;

        public string Codice
        {
            get { return this.codice; }
            set { this.codice = value; }
        }
        private string descrizione;

        public string Descrizione
        {
            get { return this.descrizione; }
            set { this.descrizione = value; }
        }
    }
}
