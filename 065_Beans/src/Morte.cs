/*
 * A death record holding a date, a cause code and a description.
 */
using System;

namespace Beans
{
    public class Morte
    {
        private DateTime dataMorte;

        /// <summary>
        /// Not nullable, so an unset date holds DateTime.MinValue rather than signalling that no
        /// date exists.
        /// </summary>
        public DateTime Data
        {
            get { return dataMorte; }
            set { this.dataMorte = value; }
        }
        private String codiceCausa;

        public String CodiceCausa
        {
            get { return codiceCausa; }
            set { this.codiceCausa = value; }
        }
        private String descrizione;

        public String Descrizione
        {
            get { return descrizione; }
            set { this.descrizione = value; }
        }
    }
}
