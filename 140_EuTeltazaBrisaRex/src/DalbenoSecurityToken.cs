/*
 * Turns a SAML assertion XML string into a user security token. Assigning Assertion, directly or
 * through the string constructor, parses the XML and fills the expiry, issuer, user name, personal
 * fields, roles and a dictionary of the remaining attributes, then stores the raw text. Parse
 * errors are swallowed, so fields reached before a failure take new values and later ones keep
 * their previous values. IsExpired compares the parsed expiry with the local clock.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Classe che rappresenta la security token autorizzativa del sistema Dalbeno
    /// </summary>
    [Serializable]
    public class DalbenoSecurityToken
    {

        /// <summary>
        /// Raw assertion text from the last Assertion assignment, stored even when that text failed
        /// to parse.
        /// </summary>
        internal string samlAssertion;

        /// <summary>
        /// Nome utente
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Data di creazione
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Data di scadenza
        /// </summary>
        public DateTime Expires { get; set; }

        /// <summary>
        /// Sorgente di generazione
        /// </summary>
        public string Issuer { get; set; }

        /// <summary>
        /// Tipo di valore
        /// </summary>
        public string ValueType { get; set; }

        /// <summary>
        /// Dizionario di attributi saml
        /// </summary>
        public Dictionary<string, string> SAMLAttribute { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public string Givename { get; set; }

        /// <summary>
        /// Cognome
        /// </summary>
        public string Lastname { get; set; }

        /// <summary>
        /// Codice fiscale
        /// </summary>
        public string CodiceFiscale { get; set; }

        /// <summary>
        /// Lista dei ruoli
        /// </summary>
        public List<DalbenoRole> Roles { get; set; }

        /// <summary>
        /// SessionIndex che contiene il token dell'utente loggato
        /// </summary>
        public string SessionIndex { get; set; }

        /// <summary>
        /// Leaves every property at its default; Expires is then DateTime.MinValue, so IsExpired
        /// returns true.
        /// </summary>
        public DalbenoSecurityToken()
        {
        }

        /// <summary>
        /// Goes through the Assertion setter, so the assertion is parsed during construction.
        /// </summary>
        public DalbenoSecurityToken(String SamlAssertion)
        {
            Assertion = SamlAssertion;
        }

        /// <summary>
        /// Metodo che verifica se il token è scaduto
        /// </summary>
        /// <returns>Esito della verifica</returns>
        public bool IsExpired
        {
            get
            {
                // Strict greater-than, so the token still counts as valid at the exact Expires
                // instant.
                return DateTime.Now > Expires;
            }
        }

        public string Assertion
        {
            get
            {
                return samlAssertion;
            }
            set
            {
                try
                {
                    // Ottenimento dati da SAML
                    XmlDocument xmlDoc = new XmlDocument();
                    // LoadXml throws on null or malformed text; the outer catch then skips all
                    // field updates, but the finally block still stores the text.
                    xmlDoc.LoadXml(value);

                    // Ottenimento data di scadenza
                    var doNotOnOrAfterNode = xmlDoc.SelectSingleNode("/*[local-name()='Assertion']/*[local-name()='Conditions']");
                    var strDate = String.Empty;
                    // Conditions must be a direct child of the root Assertion element;
                    // local-name() matches whatever namespace prefix is used.
                    if (doNotOnOrAfterNode != null)
                    {
                        try
                        {
                            // A missing NotOnOrAfter attribute makes the indexer return null and
                            // .Value throw; the inner catch then leaves Expires unchanged.
                            strDate = doNotOnOrAfterNode.Attributes["NotOnOrAfter"].Value;
                            // The format has no fractional seconds, so a value that has them fails
                            // here. AssumeUniversal reads the value as UTC, and ParseExact returns
                            // it converted to local time, which matches the DateTime.Now
                            // comparison in IsExpired.
                            Expires = DateTime.ParseExact(strDate, "yyyy-MM-ddTHH:mm:ssZ",
                                                System.Globalization.CultureInfo.InvariantCulture,
                                                System.Globalization.DateTimeStyles.AssumeUniversal);
                        }
                        catch
                        {
                            // Data di scadenza non parsata
                        }
                    }

                    // Attributi
                    var attributes = new Dictionary<string, string>();

                    // Ottenimento issuer
                    var issuerNode = xmlDoc.SelectSingleNode("/*[local-name()='Assertion']/*[local-name()='Issuer']");
                    // Without an Issuer element, Issuer keeps its previous value.
                    if (issuerNode != null)
                    {
                        Issuer = issuerNode.InnerText;
                    }

                    string username = String.Empty;
                    try
                    {
                        // GetSingleNodeValue matches each step of the path on its local name, so a
                        // prefixed element such as saml:Assertion matches here.
                        username = BrisaRexClientBase.GetSingleNodeValue(xmlDoc, "Assertion/Subject/NameID");
                    } catch
                    {

                    }
                    
                    // An empty or failed lookup leaves any earlier Username in place.
                    if(!string.IsNullOrEmpty(username))
                        Username = username;

                    // Ottenimento attributi
                    var attrNode = xmlDoc.SelectSingleNode("/*[local-name()='Assertion']/*[local-name()='AttributeStatement']");
                    // Without an AttributeStatement, SAMLAttribute is not reassigned and keeps its
                    // previous value.
                    if (attrNode != null)
                    {
                        foreach (XmlNode node in attrNode.ChildNodes)
                        {
                            // Child elements without a Name attribute are skipped.
                            if (node.Attributes["Name"] != null)
                            {
                                var attrKey = node.Attributes["Name"].Value;
                                switch (attrKey)
                                {
                                    case "Givename":
                                        // The leading .// searches only this node, so each case
                                        // reads the first AttributeValue of its own attribute.
                                        Givename = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "Lastname":
                                        Lastname = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "CodiceFiscale":
                                        CodiceFiscale = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "ProcessingSessionId":
                                        SessionIndex = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText;
                                        break;
                                    case "http://egov.provincia.tn.it/saml/attribute/role":
                                        // The single AttributeValue holds comma-separated roles.
                                        // For example, "ADM_|_Admin,USR" gives the roles ("ADM",
                                        // "Admin") and ("USR", "").
                                        var roles = node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText.Split(',');
                                        var roleList = new List<DalbenoRole>();
                                        foreach (var role in roles)
                                        {
                                            string code = string.Empty;
                                            string description = string.Empty;
                                            string separator = "_|_";
                                            string roleUpper = role.ToUpper();
                                            // The upper-cased copy is used only to find the
                                            // separator. Code and description come from the
                                            // original string, so their case is kept.
                                            if (roleUpper.Contains(separator))
                                            {
                                                // The split is at the first separator, so
                                                // "A_|_B_|_C" gives the code "A" and the description
                                                // "B_|_C".
                                                code = role.Substring(0, roleUpper.IndexOf(separator));
                                                description = role.Substring(roleUpper.IndexOf(separator) + separator.Length);
                                            }
                                            else
                                            {
                                                code = role;
                                            }

                                            roleList.Add(new DalbenoRole(code, description));
                                        }
                                        // Roles is replaced as a whole; if the role attribute
                                        // appears more than once, the last one wins.
                                        Roles = roleList;
                                        break;
                                    default:
                                        // Dictionary.Add throws on a repeated Name. The outer
                                        // catch absorbs it, which stops the loop and leaves
                                        // SAMLAttribute unassigned.
                                        attributes.Add(node.Attributes["Name"].Value,
                                                       node.SelectSingleNode(".//*[local-name()='AttributeValue']").InnerText);
                                        break;
                                }
                            }
                        }
                        // Reached only when every child was processed without an exception.
                        SAMLAttribute = attributes;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // In finally, so the raw text is kept whether parsing succeeded or not.
                    samlAssertion = value;
                }
            }
        }
    }
}
