/*
 * Models coded concepts and value sets, and fetches them through one SOAP operation. A caller
 * fills an X1V1MCIDescribedValueSet with an ID and optional concepts. RetrieveMultipleValueSets
 * turns it into a RetrieveMultipleValueSetsRequest envelope and, when security is on, adds a
 * WS-Addressing header. The XML then goes through the base class's HandleSecurity and
 * SendSoapMessage, and each returned Concept element is parsed back into an X1V1MCIConcept with
 * its additional properties. Concept fields are internal, so outside the assembly they are set
 * only through the public constructor, while the manager reads and writes them directly. Every
 * failure reaches the caller as an X1V1GatewayException.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Eu.Teltaza.X1V1Gateway.Core;

namespace Eu.Teltaza.X1V1Gateway
{
    [System.Serializable]
    public class X1V1MCIConcept
    {
        /// <summary>
        /// Only Code and DisplayName have public getters; the code-system fields below can be read
        /// only inside the assembly, for example by the request builder.
        /// </summary>
        internal string _code;
        public string Code { get { return this._code; } }

        internal string _displayName;
        public string DisplayName { get { return this._displayName; } }

        internal string _codeSystem;
        
        internal string _codeSystemName;
        
        internal string _codeSystemVersion;

        public X1V1MCIAdditionalProperties AdditionalProperties;


        /// <summary>
        /// Used when parsing responses, where fields are filled by an initializer and later
        /// assignments; AdditionalProperties is still created so Add calls on it work at once.
        /// </summary>
        internal X1V1MCIConcept ()
        {
            this.AdditionalProperties = new X1V1MCIAdditionalProperties();
        }

        /// <summary>
        /// Values are stored as given, null or empty included; the request builder omits any that
        /// are empty.
        /// </summary>
        public X1V1MCIConcept (string Code, string CodeSystem, string CodeSystemName, string CodeSystemVersion, string DisplayName)
        {
            this._code = Code;
            this._codeSystem = CodeSystem;
            this._codeSystemName = CodeSystemName;
            this._codeSystemVersion = CodeSystemVersion;
            this._displayName = DisplayName;
            this.AdditionalProperties = new X1V1MCIAdditionalProperties();
        }

    }

    [System.Serializable]
    public class X1V1MCIAdditionalProperties : Dictionary<string, Property>
    {
        /// <summary>
        /// Wraps the value and description in a Property; base.Add throws ArgumentException on a
        /// repeated name, so a response listing the same property name twice ends in the
        /// response-processing error.
        /// </summary>
        public void Add(string Nome, string Value, string Description)
        {
            Property p = new Property() { value =Value, description =Description};
            base.Add (Nome, p);
        }

        /// <summary>
        /// Returns only the value string: for a missing key t stays default, so the result is null.
        /// A present key whose value is null also returns null, so this cannot tell those two cases
        /// apart.
        /// </summary>
        public string TryGetValue(string key)
        {
            Property t;
            base.TryGetValue(key, out t);
            return t.value;
        }
    }

    [System.Serializable]
    public class X1V1MCIDescribedValueSet
    {
        public string ID;
        public string displayName;
        public string version;
        public string Type;
        public string Binding;
        public X1V1MCIConceptList ConceptList;


        public X1V1MCIDescribedValueSet()
        {
            // Created here so the Count check in RetrieveMultipleValueSets never meets a null list
            // on a freshly built value set.
            this.ConceptList = new X1V1MCIConceptList();
        }

    }


    public class X1V1MCIConceptList : List<X1V1MCIConcept>
    {

    }

    public class X1V1MCIManager : X1V1GatewayClientBase
    {
        #region [ RetrieveMultipleValueSets ]
        public X1V1MCIConceptList RetrieveMultipleValueSets (X1V1MCIDescribedValueSet describedValueSet)
        {
            // Checked before any XML is built, so a missing ID fails as a client error without
            // anything being sent.
            if (String.IsNullOrEmpty (describedValueSet.ID))
            {
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Mancano i dati obbligatori per la richiesta. Verificare: DescribedValueSet.ID");
            }

            string SOAPMessage;
            //-- messaggio SOAP base (senza SECURITY)
            SOAPMessage = @"<?xml version=""1.0"" encoding=""utf-8""?><soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:a=""http://www.w3.org/2005/08/addressing"">";

            // Without the flag the envelope has only a Body; with it the header carries the
            // action, message ID, destination and a security section as upper-case tokens in the
            // text.
            if (this.UseSecurityFlag)   //-- aggiungo la parte SECURITY nell'Header
            {
                SOAPMessage += @"  <soapenv:Header>    <a:Action soapenv:mustUnderstand=""1"">http://www.teltaza.eu/mci/RetrieveMultipleValueSets</a:Action>    <a:MessageID>PLACEHOLDER_MESSAGEUUID</a:MessageID>    <a:To soapenv:mustUnderstand=""1"">PLACEHOLDER_HEADER_TO</a:To>" +
                               @"PLACEHOLDER_SECURITYHEADERSECTION  </soapenv:Header>";
            }

            // The request element starts empty; the DescribedValueSet element is appended to it
            // later through the DOM.
            SOAPMessage += @"  <soapenv:Body>    <ns2:RetrieveMultipleValueSetsRequest xmlns:ns2=""http://wgs/mc/bind"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""    xsi:type=""ns2:RetrieveMultipleValueSetsRequest"">    </ns2:RetrieveMultipleValueSetsRequest>  </soapenv:Body></soapenv:Envelope>";

            XmlDocument xdoc;
            X1V1MCIConceptList mciEleList = null;
            string strErrors = string.Empty;
            try
            {
                xdoc = new XmlDocument();
                xdoc.LoadXml(SOAPMessage);



                //-- creazione dei messaggio passando per l'XML di base
                XmlElement describedValueSetEle = xdoc.CreateElement("ns2:DescribedValueSet", "http://wgs/mc/bind");
                XmlAttribute attribute = xdoc.CreateAttribute("ID");
                attribute.Value = describedValueSet.ID;
                describedValueSetEle.Attributes.Append(attribute);

                // Unlike the concept attributes, displayName and version are appended whether or
                // not they are set.
                attribute = xdoc.CreateAttribute("displayName");
                attribute.Value = describedValueSet.displayName;
                describedValueSetEle.Attributes.Append(attribute);

                attribute = xdoc.CreateAttribute("version");
                attribute.Value = describedValueSet.version;
                describedValueSetEle.Attributes.Append(attribute);


                // Matching on local-name() finds the request element whatever prefix it carries.
                XmlNode retMVSreq = xdoc.SelectSingleNode(".//*[local-name()='RetrieveMultipleValueSetsRequest']");

                XmlElement cncptLstEle;
                XmlElement cncptEle;
                XmlElement comonPropertyEle;
                XmlElement propertyEle;

                // With an empty list, DescribedValueSet goes out with only its attributes and no
                // ConceptList child.
                if (describedValueSet.ConceptList.Count > 0)
                {

                    cncptLstEle = xdoc.CreateElement("ns2:ConceptList", "http://wgs/mc/bind");

                    foreach (X1V1MCIConcept mci in describedValueSet.ConceptList)
                    {
                        // A concept needs at least a code, a display name or one additional
                        // property. For example, a concept with only a codeSystem and no
                        // properties throws here, and since this happens while building, nothing
                        // has been sent yet.
                        if (string.IsNullOrEmpty( mci.Code) && string.IsNullOrEmpty (mci.DisplayName) && mci.AdditionalProperties.Count == 0)
                        {
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Mancano i dati obbligatori per la richiesta. Utilizzare almeno uno fra i seguenti parametri: Concept.Code / Concept.DisplayName / Concept.AdditionalData");
                        }

                        cncptEle = xdoc.CreateElement("ns2:Concept", "http://wgs/mc/bind");

                        // Each optional attribute is written only when non-empty, so unset fields
                        // never appear as empty attributes.
                        if (!string.IsNullOrEmpty(mci._code))
                        {
                            attribute = xdoc.CreateAttribute("code");
                            attribute.Value = mci._code;
                            cncptEle.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(mci._displayName))
                        {
                            attribute = xdoc.CreateAttribute("displayName");
                            attribute.Value = mci._displayName;
                            cncptEle.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(mci._codeSystem))
                        {
                            attribute = xdoc.CreateAttribute("codeSystem");
                            attribute.Value = mci._codeSystem;
                            cncptEle.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(mci._codeSystemName))
                        {
                            attribute = xdoc.CreateAttribute("codeSystemName");
                            attribute.Value = mci._codeSystemName;
                            cncptEle.Attributes.Append(attribute);
                        }

                        if (!string.IsNullOrEmpty(mci._codeSystemVersion))
                        {
                            attribute = xdoc.CreateAttribute("codeSystemVersion");
                            attribute.Value = mci._codeSystemVersion;
                            cncptEle.Attributes.Append(attribute);
                        }

                        if (mci.AdditionalProperties != null && mci.AdditionalProperties.Count > 0)
                        {
                            comonPropertyEle = xdoc.CreateElement("ns2:additionalProperties", "http://wgs/mc/bind");

                            foreach (KeyValuePair<string, Property> tmpmci in mci.AdditionalProperties)
                            {
                                propertyEle = xdoc.CreateElement("ns2:property", "http://wgs/mc/bind");

                                // A property is written as description, name and value, each only
                                // if non-empty; an entry with an empty key gets no name attribute.
                                if (!string.IsNullOrEmpty(tmpmci.Value.description))
                                {
                                    attribute = xdoc.CreateAttribute("description");
                                    attribute.Value = tmpmci.Value.description;
                                    propertyEle.Attributes.Append(attribute);
                                }

                                if (!string.IsNullOrEmpty(tmpmci.Key))
                                {
                                    attribute = xdoc.CreateAttribute("name");
                                    attribute.Value = tmpmci.Key;
                                    propertyEle.Attributes.Append(attribute);
                                }

                                if (!string.IsNullOrEmpty(tmpmci.Value.value))
                                {
                                    attribute = xdoc.CreateAttribute("value");
                                    attribute.Value = tmpmci.Value.value;
                                    propertyEle.Attributes.Append(attribute);
                                }

                                // Each property element is appended to the shared
                                // additionalProperties element, which is attached to the concept
                                // once the loop ends.
                                comonPropertyEle.AppendChild(propertyEle);
                            }

                            cncptEle.AppendChild(comonPropertyEle);
                        }

                        cncptLstEle.AppendChild(cncptEle);
                    }

                    describedValueSetEle.AppendChild(cncptLstEle);
                }




                // The value set is attached only after every concept passes validation. The
                // serialized document, header tokens included, then goes through HandleSecurity,
                // and the string it returns is what SendSoapMessage posts to WebServiceEndpoint.
                retMVSreq.AppendChild(describedValueSetEle);
                //-- sostituzione dei parametri

                string securedSOAPMessage = this.HandleSecurity(xdoc.InnerXml);

                //-- invio del messaggio
                string SOAPResponse = this.SendSoapMessage(securedSOAPMessage, string.Empty, this.WebServiceEndpoint, null);

                //-- parsing della risposta
                XmlDocument xdocResp = new XmlDocument();
                // With no resolver, parsing the response does not fetch any external resource,
                // such as a DTD, that the response refers to.
                xdocResp.XmlResolver = null;
                string respStatus = string.Empty;
                try
                {
                    xdocResp.LoadXml(SOAPResponse);

                    // A response without a DescribedValueSet anywhere is reported as an invalid
                    // format, never as an empty result.
                    XmlNode RetMVSreqNode = xdocResp.DocumentElement.SelectSingleNode(".//*[local-name()='DescribedValueSet']");
                    if (RetMVSreqNode != null)
                    {
                        mciEleList = new X1V1MCIConceptList();
                        X1V1MCIConcept mciEle;

                        // The descendant axis collects Concept elements at any depth under the
                        // value set, not only direct children.
                        XmlNodeList mciNodeList = RetMVSreqNode.SelectNodes(".//*[local-name()='Concept']");

                        if (mciNodeList != null && mciNodeList.Count > 0)
                        {
                            foreach (XmlNode mciN in mciNodeList)
                            {
                                // Every returned Concept is expected to have code: if the
                                // attribute is absent, the Value access throws, and the inner
                                // catch reports it as a response-processing error.
                                mciEle = new X1V1MCIConcept()
                            {
                                _code = mciN.Attributes["code"].Value
                            };

                                if (mciN.Attributes["displayName"] != null)
                                {
                                    mciEle._displayName = mciN.Attributes["displayName"].Value;
                                }
                                if (mciN.Attributes["codeSystem"] != null)
                                {
                                    mciEle._codeSystem = mciN.Attributes["codeSystem"].Value;
                                }
                                if (mciN.Attributes["codeSystemName"] != null)
                                {
                                    mciEle._codeSystemName = mciN.Attributes["codeSystemName"].Value;
                                }
                                if (mciN.Attributes["codeSystemVersion"] != null)
                                {
                                    mciEle._codeSystemVersion = mciN.Attributes["codeSystemVersion"].Value;
                                }

                                // Only the first additionalProperties element under the concept is
                                // read.
                                XmlNode additionalPropertyLstN = mciN.SelectSingleNode(".//*[local-name()='additionalProperties']");
                                if (additionalPropertyLstN != null)
                                {
                                    XmlNodeList additionalPropertyNList = additionalPropertyLstN.SelectNodes(".//*[local-name()='property']");
                                    if (additionalPropertyNList != null && additionalPropertyNList.Count > 0)
                                    {
                                        foreach (XmlNode propertyEM in additionalPropertyNList)
                                        {
                                            // Properties without a name are skipped, and a missing
                                            // value or description becomes an empty string rather
                                            // than null.
                                            if (propertyEM.Attributes["name"] != null)
                                            {
                                                string value = propertyEM.Attributes["value"] != null ? propertyEM.Attributes["value"].Value : string.Empty;
                                                string description = propertyEM.Attributes["description"] != null ? propertyEM.Attributes["description"].Value : string.Empty;
                                                mciEle.AdditionalProperties.Add(propertyEM.Attributes["name"].Value, value, description);
                                            }
                                        }
                                    }
                                }
                                mciEleList.Add(mciEle);
                            }

                            // Returns only when at least one Concept was found; zero concepts fall
                            // through to the error branch below.
                            return mciEleList;
                        }
                        else
                        {
                            // The leading // searches the whole response, not just the value set,
                            // for Error elements.
                            XmlNodeList lstErrorN = xdocResp.DocumentElement.SelectNodes("//*[local-name()='Error']");
                            if (lstErrorN != null && lstErrorN.Count > 0)
                            {
                                // For two errors the text reads "Errori ritornati: 2. \nErrorDesc:
                                // A (Severity: S - Code: C); ErrorDesc: B (...); ", and TrimEnd
                                // then strips the final "; ".
                                strErrors = string.Format("Errori ritornati: {0}. \n", lstErrorN.Count);
                                foreach (XmlNode errN in lstErrorN)
                                {
                                    // Each Error must carry Description, Severity and Code; if any
                                    // is missing, the Value access throws and the error is
                                    // reported as a response-processing failure instead.
                                    strErrors += string.Format("ErrorDesc: {0} (Severity: {1} - Code: {2}); ", errN.Attributes["Description"].Value, errN.Attributes["Severity"].Value, errN.Attributes["Code"].Value);
                                }

                                strErrors = strErrors.TrimEnd(new char[] { ' ', ';' });
                                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il server ha risposto con errori. " + strErrors);
                            }
                            else
                            {
                                // A response with neither concepts nor Error elements is treated
                                // as malformed.
                                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il messaggio ricevuto dal server presenta un formato non valido");
                            }
                        }
                    }
                    else
                    {
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il messaggio ricevuto dal server presenta un formato non valido");
                    }
                }
                catch (X1V1GatewayException) { throw; }
                catch (Exception ex)
                {
                    // Gateway exceptions thrown above are rethrown unchanged by the preceding
                    // catch; any other parsing failure is logged and wrapped with Internal origin.
                    LogException(ex);
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", ex);
                }
            }
            catch (X1V1GatewayException) { throw; }
            catch (Exception ex)
            {
                // This outer catch wraps failures from building, HandleSecurity or
                // SendSoapMessage, while gateway exceptions from inside pass through unchanged.
                throw new X1V1GatewayException("Exception", ex);
            }

            return mciEleList;
        }
        #endregion


    }
}
