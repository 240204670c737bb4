using System.IO;
using System.Xml;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Gestisce il parsing del messaggio XML di refertazione
    /// </summary>
    internal class XmlParser
    {
        private XmlReaderWrapper _xmlReaderWrapper;

        private TagEvent _startTagEvent;
        private TagEvent _endTagEvent;

        /// <summary>
        /// Costruttore di classe
        /// </summary>
        /// <param name="startTagEvent">Evento di inizio tag</param>
        /// <param name="endTagEvent">Evento di fine tag</param>
        public XmlParser(TagEvent startTagEvent, TagEvent endTagEvent)
        {
            _startTagEvent = startTagEvent;
            _endTagEvent = endTagEvent;
        }

        /// <summary>
        /// Gestisce il parsing dell'XML
        /// </summary>
        /// <param name="xmlMessage">Messaggio XML da elaborare</param>
        public void Parse(string xmlMessage, PatientManager_MMGCodeType MMGCodeType = PatientManager_MMGCodeType.CodiceRegionale)
        {
            XmlReaderWrapper xmlReaderWrapper = new XmlReaderWrapper();

            StringReader xmlStringReader = new StringReader(xmlMessage);

            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.ConformanceLevel = ConformanceLevel.Document;
            xmlSettings.IgnoreWhitespace = true;
            xmlSettings.IgnoreComments = true;
            xmlSettings.IgnoreProcessingInstructions = true;

            using (XmlReader xmlReader = xmlReaderWrapper._xmlReader = XmlReader.Create(xmlStringReader, xmlSettings))
            {
                // A callback can set _skipRead after it has already moved the reader forward
                // itself, so the next loop pass handles the current node without another Read.
                while (xmlReaderWrapper._skipRead || xmlReaderWrapper._xmlReader.Read())
                {
                    xmlReaderWrapper._skipRead = false;
 
                    switch (xmlReaderWrapper._xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            //Si esegue il parser solo se è un tag che apre e chiude ovvero non auto chiuso per esempio <tag/> in caso contrario provoca disallineamento                            
                            if (!xmlReaderWrapper._xmlReader.IsEmptyElement)
                                _startTagEvent(xmlReaderWrapper);
                            break;
                        case XmlNodeType.EndElement:
                            // Every end tag reaches the callback together with the code type,
                            // which defaults to CodiceRegionale.
                            _endTagEvent(xmlReaderWrapper, MMGCodeType);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Delegato a gestire gli eventi di inizio e fine di un particolare nodo dell'XML
        /// </summary>
        /// <param name="xmlReaderWrapper">XmlReaderWrapper</param>
        internal delegate void TagEvent(XmlReaderWrapper xmlReaderWrapper, PatientManager_MMGCodeType MMGCodeType = PatientManager_MMGCodeType.CodiceRegionale);
    }

    /// <summary>
    /// Wrapper per la gestione dello stato dell'XmlReader nelle callbacks
    /// </summary>
    internal class XmlReaderWrapper
    {
        /// <summary>
        /// Wrapper all'oggetto XmlReader
        /// </summary>
        public XmlReader _xmlReader = null;

        /// <summary>
        /// Stato corrente dell'XmlReader
        /// </summary>
        public string _currentState = string.Empty;

        /// <summary>
        /// Specifica se è opportuno o meno saltare il prossimo ciclo
        /// </summary>
        public bool _skipRead = false;
    }
}
