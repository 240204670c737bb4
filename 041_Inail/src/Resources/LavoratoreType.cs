/*
 * Groups four nested objects into one record, each exposed through a get/set property without
 * checks. The constructor builds all four up front, so on a new instance a caller can read or set
 * members of any nested object without first testing for null. Only a later assignment through a
 * setter can put a null back.
 */
namespace Inail.Resources
{
    public class LavoratoreType
    {
        private AnagraficaType anagrafica;

        private DomicilioLavoratoreType domicilioLavoratore;

        private ResidenzaLavoratoreType residenzaLavoratore;

        private DomicilioCureLavoratoreType domicilioCureLavoratore;

        public AnagraficaType Anagrafica
        {
            get
            {
                return anagrafica;
            }
            set
            {
                anagrafica = value;
            }
        }

        public DomicilioLavoratoreType DomicilioLavoratore
        {
            get
            {
                return domicilioLavoratore;
            }
            set
            {
                domicilioLavoratore = value;
            }
        }

        public ResidenzaLavoratoreType ResidenzaLavoratore
        {
            get
            {
                return residenzaLavoratore;
            }
            set
            {
                residenzaLavoratore = value;
            }
        }

        public DomicilioCureLavoratoreType DomicilioCureLavoratore
        {
            get
            {
                return domicilioCureLavoratore;
            }
            set
            {
                domicilioCureLavoratore = value;
            }
        }

        /// <summary>
        /// Each nested object is its own new instance, so the four members never share an object
        /// when construction finishes.
        /// </summary>
        public LavoratoreType()
        {
            anagrafica = new AnagraficaType();
            domicilioLavoratore = new DomicilioLavoratoreType();
            residenzaLavoratore = new ResidenzaLavoratoreType();
            domicilioCureLavoratore = new DomicilioCureLavoratoreType();
        }
    }
}
