/*
 * Immutable record with the same eight values as AutorizzazioniFarmaciAttive, but each is set once
 * through the constructor and exposed only through a PascalCase getter.
 */
using System;

namespace MilleFramework.RgBeans
{
    public class PianoTerapeutico
    {
        string incentCode;
        /// <summary>
        /// Both dates are stored as given, and nothing checks that dataFineAutorizzazione falls
        /// after dataAutorizzazione.
        /// </summary>
        DateTime dataAutorizzazione;
        DateTime dataFineAutorizzazione;
        string numeroAutorizzazione;
        string note;
        string codiceMinsan;
        string codicePa;
        string descrizione;

        public string IncentCode
        {
            get { return incentCode; }
        }
        public DateTime DataAutorizzazione
        {
            get { return dataAutorizzazione; }
        }
        public DateTime DataFineAutorizzazione
        {
            get { return dataFineAutorizzazione; }
        }
        public string NumeroAutorizzazione
        {
            get { return numeroAutorizzazione; }
        }
        public string Note
        {
            get { return note; }
        }
        public string CodiceMinsan
        {
            get { return codiceMinsan; }
        }
        public string CodicePa
        {
            get { return codicePa; }
        }
        public string Descrizione
        {
            get { return descrizione; }
        }

        /// <summary>
        /// Unlike AutorizzazioniFarmaciAttive, every field has a parameter here, so all the
        /// empty-string defaults are overwritten and null arguments are stored as null. The
        /// arguments follow field order with six strings and two dates, so swapping two strings
        /// still compiles.
        /// </summary>
        public PianoTerapeutico(string incent_code, DateTime data_Autorizzazione, DateTime data_fine_autorizzazione, string numero_autorizzazione, string note, string codice_minsan, string codice_pa, string descrizione)
        {

            this.incentCode = String.Empty;
            this.numeroAutorizzazione = String.Empty;
            this.note = String.Empty;
            this.codiceMinsan = String.Empty;
            this.codicePa = String.Empty;
            this.descrizione = String.Empty;

            this.incentCode = incent_code;
            this.dataAutorizzazione = data_Autorizzazione;
            this.dataFineAutorizzazione =data_fine_autorizzazione;
            this.numeroAutorizzazione = numero_autorizzazione;
            this.note = note;
            this.codiceMinsan = codice_minsan;
            this.codicePa = codice_pa;
            this.descrizione = descrizione;
        }
    }

}
