/*
 * Holds the identity data of an authenticated user, filled by parsing a SAML assertion string.
 * Assigning Assertion, directly or through the string constructor, loads the XML and copies
 * expiry, issuer, subject name, the known claims and the roles into the properties; any other
 * named attribute goes into SAMLAttribute. Parse failures are absorbed, so the raw assertion is
 * stored even when few or no properties were filled. Properties are overwritten only for the
 * elements found, so reassigning a token keeps earlier values where the new assertion lacks them.
 * IsExpired compares the local clock to Expires.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Rappresentazione del token di sicurezza dell'X1V1 Client
    /// </summary>
    [Serializable]
    public class X1V1SecurityToken
    {
        /// <summary>
        /// Username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Data di creazione del token
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Data di scadenza del token
        /// </summary>
        public DateTime Expires { get; set; }

        /// <summary>
        /// Issuer del token
        /// </summary>
        public string Issuer { get; set; }

        /// <summary>
        /// Default ValueType per il token X1V1 SecurityToken
        /// </summary>
        public string ValueType { get; set; }

        /// <summary>
        /// Insieme di attributi all'interno dell'elemento Assertion
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Dictionary<string, string> SAMLAttribute { get; set; }

        /// <summary>
        /// Givename
        /// </summary>
        public string Givename { get; set; }

        /// <summary>
        /// Lastname
        /// </summary>
        public string Lastname { get; set; }

        /// <summary>
        /// CodiceFiscale
        /// </summary>
        public string CodiceFiscale { get; set; }

        /// <summary>
        /// Ruoli assegnati all'utente
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<X1V1Role> Roles { get; set; }

        /// <summary>
        /// Indice sessione. Stringa utilizzata per identificare in-over- l'utenza-session
        /// </summary>
        public string SessionIndex { get; set; }
        
        /// <summary>
        /// Verifica se il token è scaduto
        /// </summary>
        public bool IsExpired { get { return DateTime.Now > Expires; } }

        /// <summary>
        /// Costruttore di classe
        /// </summary>
        public X1V1SecurityToken()
        { }

        /// <summary>
        /// Costruttore di classe
        /// </summary>
        /// <param name="SamlAssertion">Asserzione SAML</param>
        public X1V1SecurityToken(string SamlAssertion)
        {
            // Goes through the Assertion setter, so construction triggers the full parse.
            this.Assertion = SamlAssertion;
        }

        /// <summary>
        /// Backing store for Assertion; written only in the setter's finally block, so it holds
        /// whatever string was last assigned, whether or not it parsed.
        /// </summary>
        internal string samlAssertion;
        /// <summary>
        /// Asserzione SAML ricevuta dal server
        /// </summary>
        public string Assertion
        {
            get
            {
                return samlAssertion;
            }
            set
            {
                // Any exception from here on ends parsing silently. This includes malformed XML
                // from LoadXml or a missing AttributeValue child. Properties set before the
                // failure keep their new values.
                try
                {
                    //--- Parse
                    //
                    XmlDocument xd = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the assertion.
                    xd.XmlResolver = null;
                    xd.LoadXml(value);

                    /*<saml:Conditions NotOnOrAfter="2012-10-02T14:29:08.490Z">
                        <x:SessionNotOnOrAfter></x:SessionNotOnOrAfter>
                    </saml:Conditions>*/
                    var tmpNode = xd.SelectSingleNode(".//*[local-name()='Conditions']");
                    string expiryDate = string.Empty;
                    // Matching by local-name() ignores namespace prefixes, so a Conditions element
                    // at any depth matches and the first in document order wins.
                    if (tmpNode != null)
                    {
                        try
                        {
                            // If NotOnOrAfter is absent the indexer returns null and the Value
                            // access throws, which the inner catch absorbs.
                            expiryDate = tmpNode.Attributes["NotOnOrAfter"].Value;
                            // The format needs exactly three fraction digits and a trailing Z. A
                            // match is read as UTC and, with AssumeUniversal alone, returned as
                            // local time, consistent with DateTime.Now in IsExpired. A value with
                            // two fraction digits fails, and Expires keeps its previous value; on
                            // a fresh token that is DateTime.MinValue, so IsExpired reports true.
                            Expires = DateTime.ParseExact(expiryDate, "yyyy-MM-ddTHH':'mm':'ss'.'fffZ", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                        }
                        catch { }
                    }

                    // Collects the claims the switch does not handle; it becomes SAMLAttribute
                    // only after the whole loop completes.
                    Dictionary<string, string> samlAttribute = new Dictionary<string, string>();

                    /*<saml:Issuer>...</saml:Issuer>*/
                    tmpNode = xd.SelectSingleNode(".//*[local-name()='Issuer']");
                    // Takes the first Issuer element anywhere in the document, whatever its
                    // parent.
                    if (tmpNode != null)
                        this.Issuer = tmpNode.InnerText;

                    /*<saml:NameID Format="urn:oasis:names:tc:SAML:1.1:nameid-format:unspecified">...</saml:NameID>*/
                    string userName = string.Empty;
                    try
                    {
                        // Any exception from the lookup leaves userName empty.
                        userName = X1V1GatewayClientBase.GetSingleNodeValue(xd, "Subject/NameID");
                    }catch{}

                    // An empty result keeps the previous Username instead of clearing it.
                    if (!String.IsNullOrEmpty(userName))
                        this.Username = userName;

                    /*<saml:AttributeStatement>
                      <saml:Attribute Name="http://wso2.org/claims/givenname">
                        <saml:AttributeValue>user1</saml:AttributeValue>
                      </saml:Attribute>
                      <saml:Attribute Name="http://wso2.org/claims/lastname">
                        <saml:AttributeValue>lastName</saml:AttributeValue>
                      </saml:Attribute>
                      <saml:Attribute Name="http://wso2.org/claims/codiceFiscale">
                        <saml:AttributeValue>CODICE FISCALE IN C#</saml:AttributeValue>
                      </saml:Attribute>                                          
                      <saml:Attribute Name="http://wso2.org/claims/sessionindex">
                        <saml:AttributeValue>...</saml:AttributeValue>
                      </saml:Attribute>
                      <saml:Attribute Name="http://wso2.org/claims/role">
                        <saml:AttributeValue>SOGGETTO_EROGATORE_SISS,SOGGETTO_EROGATORE_SISS,ESISTENZA_ASSISTITO_MMG_PLS,</saml:AttributeValue>
                      </saml:Attribute>
                    </saml:AttributeStatement>*/
                    tmpNode = xd.SelectSingleNode(".//*[local-name()='AttributeStatement']");
                    if (tmpNode != null)
                    {
                        // Only direct children of the first AttributeStatement are examined.
                        foreach (XmlNode node in tmpNode.ChildNodes)
                        {
                            // Elements without a Name attribute are skipped.
                            if (node.Attributes["Name"] != null)
                            {                                 
                                // In every case only the first AttributeValue under the Attribute
                                // is read.
                                switch (node.Attributes["Name"].Value)
                                {
                                    case "http://wso2.org/claims/givenname":     //Givename
                                        this.Givename = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "http://wso2.org/claims/lastname":      //Lastname
                                        this.Lastname = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "http://wso2.org/claims/codiceFiscale": //CodiceFiscale
                                        this.CodiceFiscale = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "http://wso2.org/claims/sessionindex": //SessionIndex
                                        this.SessionIndex = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "http://wso2.org/claims/role":          //Ruoli dell'utente
                                        // Example: "A,B_uo_7," splits into "A", "B_uo_7" and an
                                        // empty last item, so three roles are built, the last with
                                        // empty name and unit.
                                        string[] roleValues = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText.Split(',');
                                        List<X1V1Role> newRoles = new List<X1V1Role>();
                                        foreach (var item in roleValues)
                                        {
                                            //1.7.3 Pulizia nomi x1v1Role

                                            string extractedX1V1Role = string.Empty;
                                            string extractedUo = string.Empty;

                                            const string uoStringDelimiter = "_UO_";
                                            // Uppercasing only for the search makes the delimiter
                                            // match in any case, while the substrings below keep
                                            // the original casing. ToUpper keeps the length, so
                                            // indices found here apply to item.
                                            string tmpX1V1RoleName = item.ToUpper();
                                            if (tmpX1V1RoleName.Contains(uoStringDelimiter))
                                            {
                                                // For "Ruolo_Uo_12", IndexOf gives 5, so the role is
                                                // "Ruolo". The unit starts at 5+4=9, giving "12".
                                                // Only the first delimiter splits; later ones stay
                                                // in the unit part.
                                                extractedX1V1Role = item.Substring(0, tmpX1V1RoleName.IndexOf(uoStringDelimiter));
                                                extractedUo = item.Substring(tmpX1V1RoleName.IndexOf(uoStringDelimiter) + uoStringDelimiter.Length);
                                            }
                                            else
                                            {
                                                // Without the delimiter the whole item is the role
                                                // and the unit stays empty.
                                                extractedX1V1Role = item;
                                            }

                                            newRoles.Add(new X1V1Role(extractedX1V1Role, extractedUo));
                                        }
                                        // Replaces any previous list rather than appending to it.
                                        this.Roles = newRoles;                                        
                                        break;
                                    default:
                                        // Add throws on a repeated Name, which ends parsing
                                        // through the outer catch before SAMLAttribute is
                                        // assigned.
                                        samlAttribute.Add(node.Attributes["Name"].Value, node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText);
                                        break;
                                }
                            }
                        }
                        // Assigned only when an AttributeStatement exists; otherwise the previous
                        // dictionary, possibly null, stays.
                        this.SAMLAttribute = samlAttribute;
                    }
                }
                catch (Exception) { }
                finally
                {
                    // Runs even when parsing failed, so Assertion always returns the last assigned
                    // string.
                    this.samlAssertion = value;
                }
            }
        }
    }
}
