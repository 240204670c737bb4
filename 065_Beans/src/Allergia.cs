using Beans.Interface;
using System;

namespace Beans
{
    /// <summary>
    /// Classe che rappresenta ciò a cui un paziente è allergico
    /// </summary>
    public class Allergia : Problema, IProblemaPrescritto, IReazione
    {
        /// <summary>
        /// Tipo di codice: Ministeriale o AIC
        /// </summary>
        private TipoCodice _codice_tipo;
        /// <summary>
        /// Tipo di allergia: allergia/intolleranza
        /// </summary>
        private TipoAllergia tipo = TipoAllergia.ALLERGIA;
        /// <summary>
        /// Codice dell' elemento a cui è allergico
        /// </summary>
        private string _codice_minsan = string.Empty;
        /// <summary>
        /// Reazione che si ha al contatto o al assunzione dell' elemento
        /// </summary>
        private string _reazione = string.Empty;
        /// <summary>
        /// Elemento che è rilevamento o meno. Si comporta come la gravità, ma è booleano.
        /// </summary>
        private bool _rilevante = true;
        /// <summary>
        /// Codice atc
        /// </summary>
        private string _codice_atc = string.Empty;
        /// <summary>
        /// Codice PA
        /// </summary>
        private string _codice_pa = string.Empty;
        /// <summary>
        /// Nota da visualizzare
        /// </summary>
        private string _nota = string.Empty;

        /// <summary>
        /// Data Rillievo
        /// </summary>
        [Obsolete("Usa DataInizio")]
        public DateTime? DataRilievo
        {
            get { return base.DataInizio; }
            set { base.DataInizio = value; }
        }
        /// <summary>
        /// Nome dell' allergia
        /// </summary>
        [Obsolete("Usa Descrizione")]
        public string Nome
        {
            get { return base.Descrizione; }
            set { base.Descrizione = value; }
        }
        /// <summary>
        /// Tipo di allergia
        /// </summary>
        [Obsolete("Tutte sono di tipo Allergia, Le intolleranze sono nell'oggetto Intolleranza")]
        public TipoAllergia Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }        
        /// <summary>
        /// Codice assegnato al farmaco 
        /// </summary>        
        public string Codice
        {
            // The CodiceTipo in force decides where the code is stored: MINISTERIALE uses the
            // local minsan field, and every other type uses the inherited Icd9.
            get
            {
                if (_codice_tipo == TipoCodice.MINISTERIALE)
                {
                    return _codice_minsan;
                }
                else
                {
                    return this.Icd9;
                }
            }
            // Changing CodiceTipo after setting Codice does not move the stored value, so the code
            // then reads from the other field.
            set
            {
                if (_codice_tipo == TipoCodice.MINISTERIALE)
                {
                    _codice_minsan = value;
                }
                else
                {
                    this.Icd9 = value;
                }
            }
        }
        /// <summary>
        /// Tipo di codice 
        /// </summary>
        public TipoCodice CodiceTipo
        {
            get { return _codice_tipo; }
            set { _codice_tipo = value; }
        }
        /// <summary>
        /// Reazione che si ha a contatto con l' elemento
        /// </summary>
        public string Reazione
        {
            get { return _reazione; }
            set { _reazione = value; }
        }
        /// <summary>
        /// Codice atc
        /// </summary>
        public string CodiceAtc
        {
            get { return _codice_atc; }
            set { _codice_atc = value; }
        }
        /// <summary>
        /// Codice PA
        /// </summary>
        public string CodicePa
        {
            get { return _codice_pa; }
            set { _codice_pa = value; }
        }
        /// <summary>
        /// Flag di rilevanza 
        /// </summary>
        public bool Rilevante
        {
            get { return _rilevante; }
            set { _rilevante = value; }
        }

        /// <summary>
        /// Creo un istanza della Classe Allergia
        /// </summary>
        /// <param name="tipo">Tipo codice</param>
        public Allergia(TipoCodice tipo)
        {
            _codice_tipo = tipo;
        }
        /// <summary>
        /// Creo un istanza della Classe Allergia
        /// </summary>
        public Allergia()
        {
            // Without an explicit type the allergy defaults to AIC, so Codice reads and writes
            // Icd9 until CodiceTipo is changed.
            _codice_tipo = TipoCodice.AIC;
        }
    }
}
