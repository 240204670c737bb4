/*
 * Reads an XML string forward-only and reports element boundaries through two callbacks: one for
 * each non-empty start tag and one for each end tag. Self-closing elements trigger neither. Both
 * callbacks receive a wrapper around the live reader. If a callback advances the reader itself, it
 * can set the skip flag so the loop handles the current node without reading past it. The reader
 * is disposed when parsing ends or throws.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Security.Permissions;
using System;
using System.IO;
namespace Eu.Teltaza.BrisaRex
{
    class XmlReaderWrapper
    {
        public XmlReader _xmlReader;
        /// <summary>
        /// Starts empty and is never read by Parse; it is state for the callbacks.
        /// </summary>
        public string _currentState;
        /// <summary>
        /// When true, the next loop pass handles the node the reader is already on instead of
        /// calling Read.
        /// </summary>
        public bool _skipRead;

        public XmlReaderWrapper()
        {
            _currentState = String.Empty;
        }
    }

    class XmlParser
    {
        private XmlReaderWrapper _reader;
        private TagEvent _startTagEvent;
        private TagEvent _endTagEvent;

        /// <summary>
        /// Neither delegate is checked, so a null one throws when the first matching node is
        /// reached.
        /// </summary>
        public XmlParser( TagEvent startTagEvent, TagEvent endTagEvent)
        {
            this._startTagEvent = startTagEvent;
            this._endTagEvent = endTagEvent;
        }
     


        /// <summary>
        /// Each call creates a new wrapper, so the callback state and the skip flag do not carry
        /// over between calls.
        /// </summary>
        public void Parse(string xmlMessage)
        {
            // Mette in variabile temporanea xmlreader wrapper - Creazione nuovo oggetto
            XmlReaderWrapper _tmpReader = new XmlReaderWrapper();

            // String Reader contentente l'xml
            StringReader sr = new StringReader(xmlMessage);

            // Settings per XMLReader
            XmlReaderSettings objXmlSettings = new XmlReaderSettings();
            // Document conformance requires exactly one root element; the skipped node kinds never
            // reach the switch.
            objXmlSettings.ConformanceLevel = ConformanceLevel.Document;
            objXmlSettings.IgnoreWhitespace = true;
            objXmlSettings.IgnoreComments = true;
            objXmlSettings.IgnoreProcessingInstructions = true;

            // Creazione di XmlReader con passato il contenuto del messaggio XML tramite StringReader 
            XmlReader noreader = _tmpReader._xmlReader = XmlReader.Create(sr, objXmlSettings);
            try
            {
                while (_tmpReader._skipRead || _tmpReader._xmlReader.Read())
                {
                    // The flag is cleared before dispatch so that a skip lasts for one pass only.
                    _tmpReader._skipRead = false;
                    switch (_tmpReader._xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // StarTag Xml
                            if (!_tmpReader._xmlReader.IsEmptyElement)
                            {
                                _startTagEvent(_tmpReader);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // EndTag xml
                            _endTagEvent(_tmpReader);
                            break;
                    }
                }
            } finally
            {
                if (noreader != null)
                {
                    ((IDisposable)noreader).Dispose();
                }
            }
        }


        public delegate void TagEvent(XmlReaderWrapper xmlReaderWrapper);
    }
}
