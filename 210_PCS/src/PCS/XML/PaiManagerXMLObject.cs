/*
 * Defines the object model that XmlSerializer maps to and from a PRESCRIZIONI_REQUEST document.
 * The root holds one headerRichiesta and a list of anagraficaAssistito elements, and each of those
 * holds a list of prestazione elements. Every property is a string or a list that wraps a private
 * field with no checks, so dates, codes and identifiers pass through exactly as given. The
 * XmlElement names, not the C# member names, fix the element names, so renaming a property leaves
 * the XML unchanged but editing an ElementName changes it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PCS.XML
{
    //Classi di modello per la costruzione e parsing XML

    [XmlRoot(ElementName = "headerRichiesta")]
    public class HeaderRichiesta
    {
        /// <summary>
        /// Backs ID_CLIENT. Field names here differ from the element names, so the XML is matched
        /// through the public properties and not through these private fields, which XmlSerializer
        /// ignores.
        /// </summary>
        private string idCodice;
        private string dataRichiesta;
        private string idRichiesta;
        private string codMMM;
        private string codiceFiscale;

        [XmlElement(ElementName = "ID_CLIENT")]
        public string ID_CLIENT
        {
            get
            {
                return this.idCodice;
            }
            set
            {
                this.idCodice = value;
            }
        }

        /// <summary>
        /// Kept as a string, so the serializer writes whatever date text is assigned and does no
        /// date parsing on read.
        /// </summary>
        [XmlElement(ElementName = "DATA_RICHIESTA")]
        public string DATA_RICHIESTA
        {
            get
            {
                return this.dataRichiesta;
            }
            set
            {
                this.dataRichiesta = value;
            }
        }

        [XmlElement(ElementName = "ID_RICHIESTA")]
        public string ID_RICHIESTA
        {
            get
            {
                return this.idRichiesta;
            }
            set
            {
                this.idRichiesta = value;
            }
        }

        [XmlElement(ElementName = "CODICE_MMM")]
        public string CODICE_MMM
        {
            get
            {
                return this.codMMM;
            }
            set
            {
                this.codMMM = value;
            }
        }

        /// <summary>
        /// Backed by codiceFiscale, which is separate from the CODICE_FISCALE element of
        /// AnagraficaAssistito; the two carry separate values.
        /// </summary>
        [XmlElement(ElementName = "CODICE_FISCALE_MMG")]
        public string CODICE_FISCALE_MMG
        {
            get
            {
                return this.codiceFiscale;
            }
            set
            {
                this.codiceFiscale = value;
            }
        }
    }

    [XmlRoot(ElementName = "prestazione")]
    public class Prestazione
    {
        private string rifPAI;
        private string rifCMPrestazione;
        private string codPrestazione;
        private string dataPrevista;

        /// <summary>
        /// XmlSerializer writes members in declaration order, so RIF_CM_PRESTAZIONE comes out
        /// before RIF_PAI even though the fields are declared the other way round. Reordering these
        /// properties changes the XML that is produced.
        /// </summary>
        [XmlElement(ElementName = "RIF_CM_PRESTAZIONE")]
        public string RIF_CM_PRESTAZIONE
        {
            get
            {
                return this.rifCMPrestazione;
            }
            set
            {
                this.rifCMPrestazione = value;
            }
        }

        [XmlElement(ElementName = "RIF_PAI")]
        public string RIF_PAI
        {
            get
            {
                return this.rifPAI;
            }
            set
            {
                this.rifPAI = value;
            }
        }

        [XmlElement(ElementName = "COD_PREST_REG")]
        public string COD_PREST_REG
        {
            get
            {
                return this.codPrestazione;
            }
            set
            {
                this.codPrestazione = value;
            }
        }

        [XmlElement(ElementName = "DATA_PREVISTA")]
        public string DATA_PREVISTA
        {
            get
            {
                return this.dataPrevista;
            }
            set
            {
                this.dataPrevista = value;
            }
        }


    }

    [XmlRoot(ElementName = "anagraficaAssistito")]
    public class AnagraficaAssistito
    {
        /// <summary>
        /// These private fields reuse the property names with different case; only the upper-case
        /// public properties are serialized.
        /// </summary>
        private string Nome;
        private string Cognome;
        private string CodiceFiscale;
        private string DataN;
        private string ComuneN;
        private string Sesso;
        private List<Prestazione> pList;

        [XmlElement(ElementName = "NOME")]
        public string NOME
        {
            get
            {
                return this.Nome;
            }
            set
            {
                this.Nome = value;
            }
        }

        [XmlElement(ElementName = "COGNOME")]
        public string COGNOME
        {
            get
            {
                return this.Cognome;
            }
            set
            {
                this.Cognome = value;
            }
        }

        [XmlElement(ElementName = "CODICE_FISCALE")]
        public string CODICE_FISCALE
        {
            get
            {
                return this.CodiceFiscale;
            }
            set
            {
                this.CodiceFiscale = value;
            }
        }

        [XmlElement(ElementName = "DATA_NASCITA")]
        public string DATA_NASCITA
        {
            get
            {
                return this.DataN;
            }
            set
            {
                this.DataN = value;
            }
        }

        [XmlElement(ElementName = "COMUNE_NASCITA")]
        public string COMUNE_NASCITA
        {
            get
            {
                return this.ComuneN;
            }
            set
            {
                this.ComuneN = value;
            }
        }

        [XmlElement(ElementName = "SESSO")]
        public string SESSO
        {
            get
            {
                return this.Sesso;
            }
            set
            {
                this.Sesso = value;
            }
        }

        /// <summary>
        /// XmlElement on a list makes each item a repeated prestazione element directly inside
        /// anagraficaAssistito, with no wrapper element around them.
        /// </summary>
        [XmlElement(ElementName = "prestazione")]
        public List<Prestazione> Prestazione
        {
            get
            {
                return this.pList;
            }
            set
            {
                this.pList = value;
            }
        }

    }

    /// <summary>
    /// XmlRoot takes effect only when this class is the object passed to XmlSerializer, and it
    /// names the document element PRESCRIZIONI_REQUEST. The XmlRoot attributes on the other classes
    /// matter only if those classes are serialized on their own.
    /// </summary>
    [XmlRoot(ElementName = "PRESCRIZIONI_REQUEST")]
    public class PaiManagerXMLObject
    {
        private HeaderRichiesta hr;
        private List<AnagraficaAssistito> listAnagraficaAssitito;

        /// <summary>
        /// When HeaderRichiesta is nested here, this attribute, not its class's XmlRoot, names the
        /// element.
        /// </summary>
        [XmlElement(ElementName = "headerRichiesta")]
        public HeaderRichiesta HeaderRichiesta
        {
            get
            {
                return this.hr;
            }
            set
            {
                this.hr = value;
            }
        }

        /// <summary>
        /// Each list item becomes its own anagraficaAssistito element, written after
        /// headerRichiesta because of declaration order.
        /// </summary>
        [XmlElement(ElementName = "anagraficaAssistito")]
        public List<AnagraficaAssistito> AnagraficaAssistito
        {
            get
            {
                return this.listAnagraficaAssitito;
            }
            set
            {
                this.listAnagraficaAssitito = value;
            }
        }

    }
}
