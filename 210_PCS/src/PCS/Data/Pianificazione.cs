/*
 * Maps a planning record to and from XML through XmlSerializer. The root element is
 * pianificazione, and each property binds to a lower-case child element of the same name. Every
 * value, including Inizio, Fine, Stato and Bloccato, is kept as raw text, so nothing is parsed or
 * validated here. A missing element leaves its property null.
 */
using System.Xml.Serialization;

namespace PCS.Data
{
    /// <summary>
    /// XmlSerializer matches element names case-sensitively, so input must use exactly these
    /// lower-case names or the values stay null.
    /// </summary>
    [XmlRoot(ElementName = "pianificazione")]
    public class Pianificazione
    {
     
        string _stato;

        [XmlElement(ElementName = "stato")]
        public string Stato
        {
            get { return _stato; }
            set
            {
                _stato = value;
            }
        }
     
        string _inizio;

        [XmlElement(ElementName = "inizio")]
        public string Inizio
        {
            get { return _inizio; }
            set
            {
                _inizio = value;
            }
        }
     
        string _fine;

        [XmlElement(ElementName = "fine")]
        public string Fine
        {
            get { return _fine; }
            set
            {
                _fine = value;
            }
        }
     
        string _nre;

        [XmlElement(ElementName = "nre")]
        public string Nre
        {
            get { return _nre; }
            set
            {
                _nre = value;
            }
        }
     
        string _protocollo;

        [XmlElement(ElementName = "protocollo")]
        public string Protocollo
        {
            get { return _protocollo; }
            set
            {
                _protocollo = value;
            }
        }
     
        /// <summary>
        /// A string rather than a bool, so any text the XML carries is kept verbatim.
        /// </summary>
        string _bloccato;

        [XmlElement(ElementName = "bloccato")]
        public string Bloccato
        {
            get { return _bloccato; }
            set
            {
                _bloccato = value;
            }
        }
     
        string _procedura;

        [XmlElement(ElementName = "procedura")]
        public string Procedura
        {
            get { return _procedura; }
            set
            {
                _procedura = value;
            }
        }
     
        string _tolleranza;

        [XmlElement(ElementName = "tolleranza")]
        public string Tolleranza
        {
            get { return _tolleranza; }
            set
            {
                _tolleranza = value;
            }
        }
     
        string _nota;

        [XmlElement(ElementName = "nota")]
        public string Nota
        {
            get { return _nota; }
            set
            {
                _nota = value;
            }
        }
    }
}
