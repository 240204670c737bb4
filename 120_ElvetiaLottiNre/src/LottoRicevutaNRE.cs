/*
 * Holds the answer to one batch request as seven plain strings, without serialization attributes.
 * LottiNreManager.PrendiLottoSAC receives one per request from IGetLotto.PrendiLotto. It passes
 * only the region, grouping, identifier and batch code on to AggiungiLotto, which checks them
 * again with CheckLotto before storing. The doctor and outcome fields are not read by that method.
 */
namespace Elvetia.LottiNre
{
    public class LottoRicevutaNRE
    {
        #region Properties

        private string codRegioneField;

        private string codRagLottoField;

        private string identificativoLottoField;

        private string codLottoField;

        private string cFMedicoField;

        private string codEsitoField;

        
        private string esitoField;

        public string CodRegione
        {
            get
            {
                return this.codRegioneField;
            }
            set
            {
                this.codRegioneField = value;
            }
        }

        /// <summary>
        /// Must be exactly 2 characters, or AggiungiLotto rejects the batch as LOTTI_ERR_DATI_KO.
        /// </summary>
        public string CodRagLotto
        {
            get
            {
                return this.codRagLottoField;
            }
            set
            {
                this.codRagLottoField = value;
            }
        }

        public string IdentificativoLotto
        {
            get
            {
                return this.identificativoLottoField;
            }
            set
            {
                this.identificativoLottoField = value;
            }
        }

        /// <summary>
        /// Its length must match the identifier as CheckLotto requires. For example, identifier "1"
        /// needs 6 characters.
        /// </summary>
        public string CodLotto
        {
            get
            {
                return this.codLottoField;
            }
            set
            {
                this.codLottoField = value;
            }
        }

        public string CFMedico
        {
            get
            {
                return this.cFMedicoField;
            }
            set
            {
                this.cFMedicoField = value;
            }
        }

        /// <summary>
        /// Carried as received. PrendiLottoSAC stores the batch without reading the outcome code or
        /// text.
        /// </summary>
        public string CodEsito
        {
            get
            {
                return this.codEsitoField;
            }
            set
            {
                this.codEsitoField = value;
            }
        }

        
        public string Esito
        {
            get
            {
                return this.esitoField;
            }
            set
            {
                this.esitoField = value;
            }
        }

        #endregion
    }
}
