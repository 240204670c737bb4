/*
 * Holds one drug authorisation record as a mutable set of values: every property has a public
 * getter and setter over a private backing field. The two constructors differ only in which fields
 * they fill. The parameterless one leaves both dates at default(DateTime), which is
 * DateTime.MinValue. The second takes the number, both dates and the two codes and leaves the
 * remaining strings empty.
 */
using System;

namespace MilleFramework.RgBeans
{
    public class AutorizzazioniFarmaciAttive
    {
        string incent_code1;
        DateTime data_autorizzazione1;
        DateTime data_fine_autorizz1;
        string numero_autorizzazione1;
        string note1;
        string codice_minsan1;
        string codice_principio_attivo1;
        string descrizione1;

        public string incent_code
        {
            get { return incent_code1; }
            set { incent_code1 = value; }
        }
        public DateTime data_autorizzazione
        {
            get { return data_autorizzazione1; }
            set { data_autorizzazione1 = value; }
        }
        public DateTime data_fine_autorizz
        {
            get { return data_fine_autorizz1; }
            set { data_fine_autorizz1 = value; }
        }
        public string numero_autorizzazione
        {
            get { return numero_autorizzazione1; }
            set { numero_autorizzazione1 = value; }
        }
        public string note
        {
            get { return note1; }
            set { note1 = value; }
        }
        public string codice_minsan
        {
            get { return codice_minsan1; }
            set { codice_minsan1 = value; }
        }
        public string codice_principio_attivo
        {
            get { return codice_principio_attivo1; }
            set { codice_principio_attivo1 = value; }
        }
        public string descrizione
        {
            get { return descrizione1; }
            set { descrizione1 = value; }
        }

        /// <summary>
        /// String fields start as empty strings rather than null, so a freshly built instance can
        /// be read without null checks until a setter stores null.
        /// </summary>
        public AutorizzazioniFarmaciAttive()
        {
            this.incent_code = String.Empty;
            this.numero_autorizzazione = String.Empty;
            this.note = String.Empty;
            this.codice_minsan = String.Empty;
            this.codice_principio_attivo = String.Empty;
            this.descrizione = String.Empty;
        }
        /// <summary>
        /// incent_code, note and descrizione have no parameter here and stay empty. The other
        /// string fields are first emptied and then overwritten, so a null argument ends up stored
        /// as null.
        /// </summary>
        public AutorizzazioniFarmaciAttive(string numero_aut, DateTime data_aut, DateTime data_fine_aut, string code_minsan, 
            string code_pa)
        {
            this.incent_code = String.Empty;
            this.numero_autorizzazione = String.Empty;
            this.note = String.Empty;
            this.codice_minsan = String.Empty;
            this.codice_principio_attivo = String.Empty;
            this.descrizione = String.Empty;
            this.numero_autorizzazione = numero_aut;
            this.data_autorizzazione = data_aut;
            this.data_fine_autorizz = data_fine_aut;
            this.codice_minsan = code_minsan;
            this.codice_principio_attivo = code_pa;
        }
    }

}
