/*
 * Carries the values of one result as strings plus one boolean, each in a private field behind a
 * get/set property with no logic of its own. Unlike the other classes here, its property names
 * start with an upper-case letter.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class InvioResponse
    {
        private string _cognomeMedico;
        private string _nomeMedico;
        private string _pinNrbe;
        private string _nrbe;
        private string _protocolloTransazione;
        /// <summary>
        /// DataInserimento and CodEsitoInserimento are strings, stored and returned exactly as
        /// assigned without parsing.
        /// </summary>
        private string _dataInserimento;
        private string _codEsitoInserimento;
        /// <summary>
        /// _flagPromemoria is a bool and defaults to false while the string fields default to null,
        /// so a new object reads false here even if nothing was set.
        /// </summary>
        private bool _flagPromemoria;
        /// <summary>
        /// The class does not tie PdfPromemoria to FlagPromemoria; whatever fills the object
        /// decides how the two relate.
        /// </summary>
        private string _pdfPromemoria;
        public string CognomeMedico
        {
            get
            {
                return _cognomeMedico;
            }
            set
            {
                _cognomeMedico = value;
            }
        }
        public string NomeMedico
        {
            get
            {
                return _nomeMedico;
            }
            set
            {
                _nomeMedico = value;
            }
        }
        /// <summary>
        /// PinNrbe and Nrbe are stored separately with no link between them.
        /// </summary>
        public string PinNrbe
        {
            get
            {
                return _pinNrbe;
            }
            set
            {
                _pinNrbe = value;
            }
        }
        public string Nrbe
        {
            get
            {
                return _nrbe;
            }
            set
            {
                _nrbe = value;
            }
        }
        public string ProtocolloTransazione
        {
            get
            {
                return _protocolloTransazione;
            }
            set
            {
                _protocolloTransazione = value;
            }
        }
        public string DataInserimento
        {
            get
            {
                return _dataInserimento;
            }
            set
            {
                _dataInserimento = value;
            }
        }
        public string CodEsitoInserimento
        {
            get
            {
                return _codEsitoInserimento;
            }
            set
            {
                _codEsitoInserimento = value;
            }
        }
        public bool FlagPromemoria
        {
            get
            {
                return _flagPromemoria;
            }
            set
            {
                _flagPromemoria = value;
            }
        }
        public string PdfPromemoria
        {
            get
            {
                return _pdfPromemoria;
            }
            set
            {
                _pdfPromemoria = value;
            }
        }
    }
}
