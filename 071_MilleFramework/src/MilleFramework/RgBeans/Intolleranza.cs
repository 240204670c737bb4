/*
 * Immutable intolerance record keyed by id_intolleranza_mw and carrying codice_minsan, codice_atc
 * and codice_pa plus a description. The constructor sets every field, and the class offers only
 * getters.
 */
using System;

namespace MilleFramework.RgBeans
{
    public class Intolleranza
    {
        string id_intolleranza_mw;
        string codice_minsan;
        string codice_atc;
        string codice_pa;
        string descrizione;

        public string IdIntolleranzaMw
        {
            get { return id_intolleranza_mw; }
        }
        public string CodiceMinsan
        {
            get { return codice_minsan; }
        }
        public string CodiceAtc
        {
            get { return codice_atc; }
        }
        public string CodicePa
        {
            get { return codice_pa; }
        }
        public string Descrizione
        {
            get { return descrizione; }
        }

        /// <summary>
        /// The empty-string assignments are replaced at once by the arguments, so the stored values
        /// are exactly what the caller passed, nulls included. No argument is validated or trimmed.
        /// </summary>
        public Intolleranza(string id_intolleranza_mw, string codice_minsan, string codice_atc, string codice_pa, string descrizione)
        {

            this.id_intolleranza_mw = String.Empty;
            this.codice_minsan = String.Empty;
            this.codice_atc = String.Empty;
            this.codice_pa = String.Empty;
            this.descrizione = String.Empty;

            this.id_intolleranza_mw = id_intolleranza_mw;
            this.codice_minsan = codice_minsan;
            this.codice_atc = codice_atc;
            this.codice_pa = codice_pa;
            this.descrizione = descrizione;
        }
    }
}
