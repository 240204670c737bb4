/*
 * Plain mutable record of one person's data, grouping names, codes, dates, two Indirizzo addresses
 * and a list of Esenzione entries; nothing checks the values set.
 */
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;

namespace X1V1
{
    public class Anagrafica
    {
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string CodiceFiscale { get; set; }
        public Sesso Sesso { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue, unlike DataScelta and
        /// DataRevoca.
        /// </summary>
        public DateTime DataNascita { get; set; }
        public string ComuneNascita { get; set; }
        public string ComuneNascitaCodiceIstat { get; set; }
        public Indirizzo Residenza { get; set; }
        public Indirizzo Domicilio { get; set; }
        public string CodiceSanitario { get; set; }
        public DateTime? DataScelta { get; set; }
        public DateTime? DataRevoca { get; set; }
        public string AslAssistenza { get; set; }
        public List<Esenzione> Esenzioni { get; set; }
        public Anagrafica()
        {
            // Starts as an empty list so entries can be added without a null check.
            this.Esenzioni = new List<Esenzione>();
        }
    }
}
