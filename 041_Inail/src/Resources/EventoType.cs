/*
 * Holds a mutable record made of strings, a nested DatiComunaliType and four nullable DateTime
 * values; the System import supplies DateTime. The constructor sets the strings to empty, creates
 * the nested object and leaves the DateTime fields null, so null marks a date or time not yet
 * supplied. The properties pass values straight through, with no check that the dates and times
 * agree with each other or are in order.
 */
using System;

namespace Inail.Resources
{
    public class EventoType
    {
        private DatiComunaliType datiComunali;

        private string indirizzo;

        private string civico;

        private string nomeComuneEvento;

        /// <summary>
        /// Date and time are held in separate nullable fields. The class never merges them or
        /// checks one against the other, so either can be set without the other.
        /// </summary>
        private DateTime? dataEvento;

        private DateTime? oraEvento;

        private string luogoEvento;

        /// <summary>
        /// The same split applies to this second pair, and nothing orders it against the first
        /// pair.
        /// </summary>
        private DateTime? dataAbbandonoLavoro;

        private DateTime? oraAbbandonoLavoro;

        private string causeCircostanze;

        private string accertamenti;

        public DatiComunaliType DatiComunali
        {
            get
            {
                return datiComunali;
            }
            set
            {
                datiComunali = value;
            }
        }

        public string Indirizzo
        {
            get
            {
                return indirizzo;
            }
            set
            {
                indirizzo = value;
            }
        }

        public string Civico
        {
            get
            {
                return civico;
            }
            set
            {
                civico = value;
            }
        }

        public string LuogoEvento
        {
            get
            {
                return luogoEvento;
            }
            set
            {
                luogoEvento = value;
            }
        }

        public DateTime? DataEvento
        {
            get
            {
                return dataEvento;
            }
            set
            {
                dataEvento = value;
            }
        }

        public DateTime? OraEvento
        {
            get
            {
                return oraEvento;
            }
            set
            {
                oraEvento = value;
            }
        }

        public string NomeComuneEvento
        {
            get
            {
                return nomeComuneEvento;
            }
            set
            {
                nomeComuneEvento = value;
            }
        }

        public DateTime? DataAbbandonoLavoro
        {
            get
            {
                return dataAbbandonoLavoro;
            }
            set
            {
                dataAbbandonoLavoro = value;
            }
        }

        public DateTime? OraAbbandonoLavoro
        {
            get
            {
                return oraAbbandonoLavoro;
            }
            set
            {
                oraAbbandonoLavoro = value;
            }
        }

        public string CauseCircostanze
        {
            get
            {
                return causeCircostanze;
            }
            set
            {
                causeCircostanze = value;
            }
        }

        public string Accertamenti
        {
            get
            {
                return accertamenti;
            }
            set
            {
                accertamenti = value;
            }
        }

        public EventoType()
        {
            // The nested object is created up front, so DatiComunali is non-null on a new
            // instance. The setter does not prevent assigning null to it later.
            datiComunali = new DatiComunaliType();
            indirizzo = string.Empty;
            civico = string.Empty;
            nomeComuneEvento = string.Empty;
            // These assignments repeat the default value of a DateTime? field. HasValue stays
            // false until a caller assigns a value.
            dataEvento = null;
            oraEvento = null;
            luogoEvento = string.Empty;
            dataAbbandonoLavoro = null;
            oraAbbandonoLavoro = null;
            causeCircostanze = string.Empty;
            accertamenti = string.Empty;
        }
    }
}
