/*
 * Represents a therapy plan: an authorization window inherited from AbstractAutorizzazione, plus
 * the drug it covers, identified by MINSAN code, name, price, ATC code and active ingredient. The
 * IFarmacoBase members are aliases over the newer storage. CodicePa reads and writes
 * Principio_Attivo.CodicePrincipioAttivo, Descrizione shares the nome field, and IncentCode shares
 * codice_minsan. IdPaziente is a string view over the inherited idPazienteMw, so writing through
 * an alias changes the newer property as well.
 */
using System;
using Beans.Abstract;
using Beans.Interface;

namespace Beans
{
    /// <summary>
    /// Piano Terapeutico, ovvero un autorizzazione del terapeuta su un farmaco per un certo periodo di tempo
    /// </summary>
    public class PianoTerapeutico : AbstractAutorizzazione, IFarmacoBase
    {
        #region Costruttori
        public PianoTerapeutico()
        {

        }
        #endregion

        #region IFarmacoBase
        [Obsolete("Usare Principio_Attivo.CodicePrincipioAttivo")]
        public string CodicePa
        {
            get {
                // With no active ingredient set, the getter returns an empty string instead of
                // failing on null.
                if (Principio_Attivo == null) {
                    return string.Empty;
                }

                return Principio_Attivo.CodicePrincipioAttivo;
            }
            set {
                // The setter creates a PrincipioAttivo on demand, so writing a code on a fresh
                // plan works. It does this even when the value written is null.
                if (Principio_Attivo == null) {
                    Principio_Attivo = new global::Beans.PrincipioAttivo();
                }
                Principio_Attivo.CodicePrincipioAttivo = value;
            }
        }

        [Obsolete("Nome")]
        public string Descrizione
        {
            get {
                return this.nome;
            }
            set {
                nome = value;
            }
        }

        public string IdPaziente
        {
            get {
                // Returns an empty string when no patient id is set, so a null or empty value
                // written through the setter reads back as "".
                if (idPazienteMw == null) {
                    return string.Empty;
                }

                return idPazienteMw.IdStr;
            }
            set {
                // A null or empty string clears the id. Any other value is wrapped in a new
                // IdMwPatient, replacing whatever IIdMw was held before.
                if (string.IsNullOrEmpty(value)) {
                    idPazienteMw = null;
                    return;
                }

                idPazienteMw = new IdMwPatient(value);
            }
        }

        /// <summary>
        /// IncentCode and CodiceMinsan read and write the same codice_minsan field, so writing
        /// either one changes both.
        /// </summary>
        [Obsolete("Usare CodiceMinsan")]
        public string IncentCode
        {
            get { return codice_minsan; }
            set { codice_minsan = value; }
        }
        #endregion

        private string codice_minsan = string.Empty;
        public string CodiceMinsan
        {
            get { return codice_minsan; }
            set { codice_minsan = value; }
        }

        //Nome farmaco
        private string nome = string.Empty;
        public string Nome
        {
            get { return this.nome; }
            set { this.nome = value; }
        }

        private string prezzo = string.Empty;
        public string Prezzo
        {
            get { return prezzo; }
            set { prezzo = value; }
        }

        /// <summary>
        /// ATC and Principio_Attivo start null. Only the CodicePa setter and the parameterized
        /// constructor create a PrincipioAttivo automatically.
        /// </summary>
        ATCcode _ATC;
        public ATCcode ATC
        {
            get { return this._ATC; }
            set { this._ATC = value; }
        }

        PrincipioAttivo principioAttivo;
        public PrincipioAttivo Principio_Attivo
        {
            get { return this.principioAttivo; }
            set { this.principioAttivo = value; }
        }

        /// <summary>
        /// Maps its arguments onto the inherited authorization fields: start and end dates,
        /// protocol number and note. It then creates a PrincipioAttivo to hold the ingredient code
        /// and sets the drug name through Nome.
        /// </summary>
        public PianoTerapeutico(string incent_code, DateTime data_Autorizzazione, DateTime data_fine_autorizzazione, string numero_autorizzazione, string note, string cdice_minsan, string cdice_pa, string dscrizione)
        {

            this.codice_minsan = incent_code;
            this.data_inizio = data_Autorizzazione;
            this.data_fine = data_fine_autorizzazione;
            this.protocollo = numero_autorizzazione;
            this.nota = note;
            this.codice_minsan = cdice_minsan;
            if (Principio_Attivo == null)
            {
                Principio_Attivo = new PrincipioAttivo();
            }
            this.Principio_Attivo.CodicePrincipioAttivo = cdice_pa;
            this.Nome = dscrizione;

        }
    }
}
