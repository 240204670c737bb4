/*
 * Builds a RetrieveMultipleValueSets SOAP request from a described value set, sends it, and turns
 * the concepts in the reply into concept objects. A concept carries a code, a display name,
 * code-system fields and a dictionary of named properties; its internal fields let the manager
 * both read them when building the request and fill them when parsing the reply. The request
 * envelope starts as a string, optionally gets the request ID spliced in, and is then loaded into
 * a DOM where the value set and its concepts are appended. The XML goes through HandleSecurity and
 * SendSoapMessage, and the first DescribedValueSet of the reply is parsed. BrisaRexException
 * always passes through unchanged. Other exceptions are wrapped: parse-stage ones are logged and
 * reported as Internal, and earlier ones as XML document errors.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Eu.Teltaza.BrisaRex.X1V1WSDocumentRetrieve;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Oggetto che descrive il concetto
    /// </summary>
    [Serializable]
    public  class X1V1MCIConcept
    {
        /// <summary>
        /// Internal rather than private so the manager can write it while parsing a reply and read
        /// it while building a request; outside the assembly only the read-only property is
        /// visible.
        /// </summary>
        internal string _code;
        public String Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Handled like _code, and sent as the displayName attribute only when non-empty.
        /// </summary>
        internal string _displayName;
        public String DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// These three can be set only through the parametric constructor or by internal code. Each
        /// is sent as an attribute of the same name when non-empty, and copied back from the reply
        /// when that attribute is present.
        /// </summary>
        internal string _codeSystem;
        internal string _codeSystemName;
        internal string _codeSystemVersion;

        /// <summary>
        /// Name-keyed extra properties, serialized inside the concept's AdditionalPropertyList when
        /// the dictionary has entries.
        /// </summary>
        public X1V1MCIAdditionalProperties AdditionalProperties;

        /// <summary>
        /// Default Constructor
        /// </summary>
        internal X1V1MCIConcept()
        {
            AdditionalProperties = new X1V1MCIAdditionalProperties();
        }

        /// <summary>
        /// Parametric Constructor
        /// </summary>
        /// <param name="Code">string</param>
        /// <param name="CodeSystem">string</param>
        /// <param name="CodeSystemName">string</param>
        /// <param name="CodeSystemVersion">string</param>
        /// <param name="DisplayName">string</param>
        public X1V1MCIConcept(string Code, string CodeSystem, string CodeSystemName, string CodeSystemVersion, string DisplayName)
        {
            _code = Code;
            _codeSystem = CodeSystem;
            _codeSystemName = CodeSystemName;
            _codeSystemVersion = CodeSystemVersion;
            _displayName = DisplayName;
            AdditionalProperties = new X1V1MCIAdditionalProperties();
        }
    }

    /// <summary>
    /// Oggetto che descrive la lista di concetti
    /// </summary>
    public  class X1V1MCIConceptList : List<X1V1MCIConcept>
    { }

    /// <summary>
    /// Oggetto che descrive un ValueSet
    /// </summary>
    [Serializable]
    public  class X1V1MCIDescribedValueSet
    {
        /// <summary>
        /// ID must be non-empty or RetrieveMultipleValueSets throws before building anything;
        /// displayName and version are written as attributes whatever their value.
        /// </summary>
        public String ID;
        public String displayName;
        public String version;
        public String Type;
        public String Binding;
        /// <summary>
        /// Optional filter concepts; an empty list sends no ConceptList element at all.
        /// </summary>
        public X1V1MCIConceptList ConceptList;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public X1V1MCIDescribedValueSet()
        {
            ConceptList = new X1V1MCIConceptList();
        }
    }

    /// <summary>
    /// Oggetto che descrive le proprietà aggiuntive
    /// </summary>
    [Serializable]
    public  class X1V1MCIAdditionalProperties : Dictionary<string, Property>
    {
        /// <summary>
        /// Wraps value and description in a Property keyed by name; the underlying Dictionary.Add
        /// throws on a null or repeated name.
        /// </summary>
        public void Add(string Nome, string Value, string Description)
        {
            Property p = new Property();
            p.value = Value;
            p.description = Description;
            base.Add(Nome, p);
        }
        /// <summary>
        /// Delegates to the dictionary's own two-argument TryGetValue and returns only the value
        /// string of the stored Property.
        /// </summary>
        public string TryGetValue(string key)
        {
            Property Value;
            this.TryGetValue(key, out Value);
            return Value.value;
        }
	}

    /// <summary>
    /// Manager dei ValueSet MCI
    /// </summary>
    public  class X1V1MCIManager : BrisaRexClientBase
    {
        /// <summary>
        /// Recupero valuesSet
        /// </summary>
        /// <param name="describedValueSet">DescribedValueSet</param>
        /// <returns>X1V1MCIConceptList</returns>
        public X1V1MCIConceptList RetrieveMultipleValueSets(X1V1MCIDescribedValueSet describedValueSet)
        {
            // Checked first, so nothing is built or sent without an ID; null counts as empty here.
            if (string.IsNullOrEmpty(describedValueSet.ID))
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Parametro di ricerca ValueSetName mancante o vuoto");
            }

            // The envelope is built as text with an empty Header, and the body is added after it,
            // so the order of the appends below decides where each piece lands.
            string retrieveMultipleValueSets = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:urn=\"urn:hl7-org:v3\"><soapenv:Header/>";

            // Nella gestione con impersonifica non va inserito il blocco di sicurezza per il caricamento dei valueset
            // ma va generato il request ID
            if (UseSecurityFlag)
            {
                // The request ID text is inserted raw between the Header and the Body, so it must
                // be well-formed XML; otherwise LoadXml throws and the outer catch reports an XML
                // document error.
                retrieveMultipleValueSets += _Request_ID;
            }
            
            // The body holds only an empty request element; the value set is appended to it
            // through the DOM, so attribute values are escaped by XmlDocument instead of being
            // spliced in as text.
            retrieveMultipleValueSets += "<soapenv:Body><urn:RetrieveMultipleValueSetsRequest /></soapenv:Body></soapenv:Envelope>";

            try
            {
                XmlDocument xDocRequestMessage = new XmlDocument();
                xDocRequestMessage.LoadXml(retrieveMultipleValueSets);

                // Created in the hl7 namespace with no prefix, unlike the urn-prefixed request
                // element it will sit under.
                XmlElement valueSetElement = xDocRequestMessage.CreateElement("DescribedValueSet", "urn:hl7-org:v3");
                XmlAttribute attribute = xDocRequestMessage.CreateAttribute("ID");
                attribute.Value = describedValueSet.ID;
                valueSetElement.Attributes.Append(attribute);

                attribute = xDocRequestMessage.CreateAttribute("displayName");
                attribute.Value = describedValueSet.displayName;
                // Unlike the concept attributes below, displayName and version are appended with
                // no emptiness check.
                valueSetElement.Attributes.Append(attribute); attribute = xDocRequestMessage.CreateAttribute("version");
                attribute.Value = describedValueSet.version;
                valueSetElement.Attributes.Append(attribute);

                XmlNamespaceManager nsManager = new XmlNamespaceManager(xDocRequestMessage.NameTable);
                nsManager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
                nsManager.AddNamespace("urn", "urn:hl7-org:v3");
                // The namespace manager is needed because the path uses the soapenv and urn
                // prefixes; this finds the empty request element built from the string above.
                XmlNode MessageCodeNode = xDocRequestMessage.SelectSingleNode("/soapenv:Envelope/soapenv:Body/urn:RetrieveMultipleValueSetsRequest", nsManager);

                // Elementi di concetto
                if (describedValueSet.ConceptList.Count > 0)
                {
                    XmlElement conceptElements = xDocRequestMessage.CreateElement("ConceptList", "urn:hl7-org:v3");

                    foreach (X1V1MCIConcept concept in describedValueSet.ConceptList)
                    {
                        // Each filter concept must have at least a code, a displayName or one
                        // additional property. The first concept that fails this stops the whole
                        // call before anything is sent.
                        if (string.IsNullOrEmpty(concept.Code) && string.IsNullOrEmpty(concept.DisplayName) && concept.AdditionalProperties.Count == 0)
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Parametro di ricerca Concept.Code|Concept.DisplayName|Concept.AdditionalProperties mancante o vuoto");
                        }

                        XmlElement conceptElement = xDocRequestMessage.CreateElement("Concept", "urn:hl7-org:v3");

                        // Optional attributes are emitted only when non-empty, so a concept
                        // holding just a displayName becomes a Concept element with that one
                        // attribute.
                        if (!string.IsNullOrEmpty(concept._code))
                        {
                            attribute = xDocRequestMessage.CreateAttribute("code");
                            attribute.Value = concept._code;
                            conceptElement.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(concept._displayName))
                        {
                            attribute = xDocRequestMessage.CreateAttribute("displayName");
                            attribute.Value = concept._displayName;
                            conceptElement.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(concept._codeSystem))
                        {
                            attribute = xDocRequestMessage.CreateAttribute("codeSystem");
                            attribute.Value = concept._codeSystem;
                            conceptElement.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(concept._codeSystemName))
                        {
                            attribute = xDocRequestMessage.CreateAttribute("codeSystemName");
                            attribute.Value = concept._codeSystemName;
                            conceptElement.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(concept._codeSystemVersion))
                        {
                            attribute = xDocRequestMessage.CreateAttribute("codeSystemVersion");
                            attribute.Value = concept._codeSystemVersion;
                            conceptElement.Attributes.Append(attribute);
                        }

                        // Elementi additionalProperties
                        if (concept.AdditionalProperties != null && concept.AdditionalProperties.Count > 0)
                        {
                            // The list element and its AdditionalProperty children use two
                            // namespace URIs that differ from each other and from the hl7 one used
                            // for Concept.
                            XmlElement additionalPropertyElements = xDocRequestMessage.CreateElement("AdditionalPropertyList", "urn:oid:2.16.840.1.113883.2.9.5.3.1");

                            foreach (KeyValuePair<string, Property> additionalProperty in concept.AdditionalProperties)
                            {
                                XmlElement additionalPropertyElement = xDocRequestMessage.CreateElement("AdditionalProperty", "urn:oid:2.16.840.1.113883.2.9.5.3");

                                // Each dictionary entry becomes one AdditionalProperty element.
                                // The name comes from the key, and the description, name and value
                                // attributes are each left out when empty.
                                if (!string.IsNullOrEmpty(additionalProperty.Value.description))
                                {
                                    attribute = xDocRequestMessage.CreateAttribute("description");
                                    attribute.Value = additionalProperty.Value.description;
                                    additionalPropertyElement.Attributes.Append(attribute);
                                }

                                if (!string.IsNullOrEmpty(additionalProperty.Key))
                                {
                                    attribute = xDocRequestMessage.CreateAttribute("name");
                                    attribute.Value = additionalProperty.Key;
                                    additionalPropertyElement.Attributes.Append(attribute);
                                }

                                if (!string.IsNullOrEmpty(additionalProperty.Value.value))
                                {
                                    attribute = xDocRequestMessage.CreateAttribute("value");
                                    attribute.Value = additionalProperty.Value.value;
                                    additionalPropertyElement.Attributes.Append(attribute);
                                }

                                additionalPropertyElements.AppendChild(additionalPropertyElement);
                            }

                            conceptElement.AppendChild(additionalPropertyElements);
                        }

                        conceptElements.AppendChild(conceptElement);
                    }

                    // ConceptList is attached only when at least one concept was given.
                    valueSetElement.AppendChild(conceptElements);
                }

                // The value set is attached to the request element only after every concept has
                // passed validation.
                MessageCodeNode.AppendChild(valueSetElement);

                // Whatever HandleSecurity returns for the serialized request is what gets sent,
                // not the DOM text itself.
                var actual = HandleSecurity(xDocRequestMessage.InnerXml);

                // The endpoint and token come from the base client; the second argument is passed
                // as an empty string.
                string response = SendSoapMessage(actual, string.Empty, WebServiceEndpoint, SecurityToken);

                XmlDocument doc = new XmlDocument();
                // A null resolver means loading the reply fetches no external DTDs or entities.
                doc.XmlResolver = null;
                string responseValidationString = string.Empty;
                // In this inner try, any error other than BrisaRexException raised while parsing
                // is logged and reported as an Internal validation failure.
                try
                {
                    doc.LoadXml(response);
                    // Unprefixed XPath matches only elements in no namespace, so this takes the
                    // first DescribedValueSet that is a direct child of the reply's root element.
                    XmlNode ValueSetNode = doc.DocumentElement.SelectSingleNode("DescribedValueSet");

                    if (ValueSetNode != null)
                    {
                        X1V1MCIConceptList conceptList = new X1V1MCIConceptList();
                        // The relative path collects the Concept elements of every ConceptList
                        // under that value set, in document order.
                        XmlNodeList ConceptListElements = ValueSetNode.SelectNodes("ConceptList/Concept");

                        if (ConceptListElements != null && ConceptListElements.Count > 0)
                        {
                            foreach (XmlNode Concept in ConceptListElements)
                            {
                                X1V1MCIConcept temp = new X1V1MCIConcept();
                                // Every returned Concept must carry a code attribute; if it is
                                // absent, the access throws and the generic catch below reports a
                                // validation failure.
                                temp._code = Concept.Attributes["code"].Value;

                                if (Concept.Attributes["displayName"] != null)
                                {
                                    temp._displayName = Concept.Attributes["displayName"].Value;
                                }
                                if (Concept.Attributes["codeSystem"] != null)
                                {
                                    temp._codeSystem = Concept.Attributes["codeSystem"].Value;
                                }
                                if (Concept.Attributes["codeSystemName"] != null)
                                {
                                    temp._codeSystemName = Concept.Attributes["codeSystemName"].Value;
                                }
                                if (Concept.Attributes["codeSystemVersion"] != null)
                                {
                                    temp._codeSystemVersion = Concept.Attributes["codeSystemVersion"].Value;
                                }

                                // Only the first AdditionalPropertyList child of the concept is
                                // read.
                                XmlNode AdditionalPropertyListElements = Concept.SelectSingleNode("AdditionalPropertyList");

                                if (AdditionalPropertyListElements != null)
                                {
                                    XmlNodeList AdditionalPropertyElements = AdditionalPropertyListElements.SelectNodes("AdditionalProperty");

                                    if (AdditionalPropertyElements != null && AdditionalPropertyElements.Count > 0)
                                    {
                                        foreach (XmlNode AdditionalProperty in AdditionalPropertyElements)
                                        {
                                            // Properties without a name are skipped; a missing
                                            // description or value becomes an empty string rather
                                            // than null.
                                            if (AdditionalProperty.Attributes["name"] != null)
                                            {
                                                string description = AdditionalProperty.Attributes["description"] != null ? AdditionalProperty.Attributes["description"].Value : string.Empty;
                                                string value = AdditionalProperty.Attributes["value"] != null ? AdditionalProperty.Attributes["value"].Value : string.Empty;

                                                // A name repeated within one concept makes
                                                // Dictionary.Add throw, and the generic catch turns
                                                // that into a validation failure.
                                                temp.AdditionalProperties.Add(
                                                                              AdditionalProperty.Attributes["name"].Value,
                                                                              value,
                                                                              description);
                                            }
                                        }
                                    }
                                }

                                conceptList.Add(temp);
                            }
                        }
                        else
                        {
                            // gestisce il caso in cui nella risposta sia presente più di un ValueSet
                            XmlNodeList describedValueSetListNode = doc.DocumentElement.SelectNodes("DescribedValueSet");
                            if (describedValueSetListNode != null && describedValueSetListNode.Count > 0)
                            {
                                // For example, two value sets A/X/1 and B/Y/2 give "Numero di
                                // ValueSet in risposta = 2: ID=A displayName=X version=1;ID=B
                                // displayName=Y version=2;" before the trim.
                                responseValidationString = $"Numero di ValueSet in risposta = {describedValueSetListNode.Count}: ";

                                foreach (XmlNode node in describedValueSetListNode)
                                {
                                    responseValidationString += $"ID={node.Attributes["ID"].Value} displayName={node.Attributes["displayName"].Value} version={node.Attributes["version"].Value};";
                                }

                                // Removes the trailing semicolon, and any spaces, left by the last
                                // loop pass, so the message ends on the last version value.
                                responseValidationString = responseValidationString.TrimEnd(new char[] { ' ', ';' });
                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Validazione della rispota del server fallita. Response: " + responseValidationString);
                            }
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Validazione della rispota del server fallita. Response: ");
                        }

                        // This is reached only after at least one Concept was parsed, so the
                        // returned list is never empty.
                        return conceptList;
                    }
                    // Reached when the reply's root has no no-namespace DescribedValueSet child.
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Validazione della rispota del server fallita. Response: ");
                }
                catch (BrisaRexException)
                {
                    // Rethrown as is so the X1V1 origin of the errors above is not rewrapped as
                    // Internal.
                    throw;
                }
                catch (Exception exV1)
                {
                    LogException(exV1);
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Validazione della rispota del server fallita", exV1);
                }
            }
            catch (BrisaRexException)
            {
                // Lets BrisaRexException from validation, parsing or the calls above keep its
                // level and origin.
                throw;
            }
            catch (Exception e)
            {
                // Covers failures while building the request, in HandleSecurity and in
                // SendSoapMessage, since parse-stage errors are already wrapped by the inner try.
                throw new BrisaRexException("Errore XML document : ", e);
            }
        }
    }
}
