/*
 * Plain holder with no logic that pairs an Impegnativa with a patient id, tax code, date, two bar
 * values and a protocol. Unlike Impegnativa, its setters only store values and track no changes.
 */
namespace Beans
{
    public class ImpegnativaMelsarix
    {


        private string id;
        private string idpaziente;
        private string cfpaziente;
        private System.DateTime data;
        /// <summary>
        /// Bar1 and Bar2 are kept apart here, while Impegnativa keeps a single BAR1BAR2 string;
        /// nothing in this class combines or splits them.
        /// </summary>
        private string bar1;
        private string bar2;
        private string protocollo;
        /// <summary>
        /// Holds a reference, so changes made through this property to the Impegnativa are seen by
        /// every other holder of the same object.
        /// </summary>
        private Impegnativa impegnativa;


        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string IdPaziente
        {
            get
            {
                return this.idpaziente;
            }
            set
            {
                this.idpaziente = value;
            }
        }

        public string CfPaziente
        {
            get
            {
                return this.cfpaziente;
            }
            set
            {
                this.cfpaziente = value;
            }
        }

        public System.DateTime Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        public string Bar1
        {
            get
            {
                return this.bar1;
            }
            set
            {
                this.bar1 = value;
            }
        }

        public string Bar2
        {
            get
            {
                return this.bar2;
            }
            set
            {
                this.bar2 = value;
            }
        }

        public string Protocollo
        {
            get
            {
                return this.protocollo;
            }
            set
            {
                this.protocollo = value;
            }
        }

        public Impegnativa Impegnativa
        {
            get
            {
                return this.impegnativa;
            }
            set
            {
                this.impegnativa = value;
            }
        }
    }
}
