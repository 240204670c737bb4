/*
 * Queries users and roles from the X1 platform over SOAP, and changes user passwords there. Each
 * public method loads the LDAPQueryV1 request template and passes it through HandleSecurity. It
 * then puts its parameters in place of the "</values>" closing tag, sends the result with
 * SendSoapMessage to WebServiceEndpoint using SecurityToken, and parses the XML reply. User
 * queries go through GetUsers, which keeps calling while the reply carries a paging node with a
 * positive RetrievedCount, gathering users across pages. Errors are raised as BrisaRexException:
 * send failures get origin X1V1, parse failures get origin Internal, and error replies are turned
 * into exceptions by HandleX1Exceptions.
 */
using Eu.Teltaza.BrisaRex.DAL;
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Gestisce gli utenti della piattaforma X1.
    /// </summary>
    public class X1V1UserManager : BrisaRexClientBase
    {

        internal const string LDAP_ROLENAME_ATTRIBUTE = "cn";

        /// <summary>
        /// Ottiene l'elenco degli utenti che appartengono ad un determinato ruolo (parametro LdapQueryParameter.RoleDistinguishedName)
        /// </summary>
        public X1V1UserList GetUsersByRole(String RoleValue)
        {
            // The role value is wrapped in a one-element list so it becomes a single <value>
            // element. The result is null, not an empty list, when no user comes back.
            return GetUsers(LdapQueryName.GetUsersByRole, LdapResponseOption.properties, LdapQueryParameter.RoleDistinguishedName, new List<String> { RoleValue });
        }

        /// <summary>
        /// Ottiene l'elenco degli utenti che corrispondono ad un determinato DN
        /// </summary>
        public X1V1UserList GetUserByDN(String DNValue)
        {
            // Same path as GetUsersByRole, with the DN as the only value, sent under the user-DN
            // query parameter.
            return GetUsers(LdapQueryName.GetUsersByDN, LdapResponseOption.properties, LdapQueryParameter.UserDistinguishedName, new List<String> { DNValue });
        }

        /// <summary>
        /// Ottiene l'elenco degli utenti che corrispondono ad un determinato filtro
        /// </summary>
        public X1V1UserList GetUsersByFilter(List<String> FilterValues)
        {
            // Each entry of FilterValues becomes its own escaped <value> element, in list order.
            // An empty list sends no value, and a null list throws in the foreach of GetUsers
            // before any request is sent.
            return GetUsers(LdapQueryName.GetUsersByFilter, LdapResponseOption.properties, LdapQueryParameter.GenericParameter, FilterValues);
        }

        /// <summary>
        /// Ottiene l'elenco dei ruoli
        /// </summary>
        public X1V1RoleList GetRoles()
        {
            // Returns null rather than an empty list when the reply holds no Role element.
            return LoadRoles();
        }

        /// <summary>
        /// Modifica la password di un utente.
        /// </summary>
        public void ChangePassword(String DistinguishedName, String OldPassword, String NewPassword)
        {

            // Uses the same template as the queries, but fills it with a keyed valueItem instead
            // of the @{...} placeholders.
            String strSoapRequest = HandleSecurity(DalbenoSoapResourceManager.Get(DalbenoSoapResourceName.LDAPQueryV1));

            // Parametrizzo la request
            String strSoapRequestParameters = String.Format(@"<valueItem>
                 <key key=""0"">{0}</key>
                 <key key=""1"">{1}</key>
                 <key key=""2"">{2}</key>
             </valueItem>", SecurityElement.Escape(DistinguishedName), SecurityElement.Escape(OldPassword), SecurityElement.Escape(NewPassword));

            // String.Replace substitutes every occurrence of the closing tag.
            // SecurityElement.Escape keeps characters such as < or & in a password from breaking
            // the XML.
            strSoapRequest = strSoapRequest.Replace("</values>", strSoapRequestParameters);
            // The MessageType element keeps its REQUEST content and gains the V1 namespace,
            // whereas the query methods erase that text.
            strSoapRequest = strSoapRequest.Replace("MessageType Content=\"REQUEST\"", "MessageType Content=\"REQUEST\" xmlns=\"http://x1.platform.example/Schemas/X1Platform/V1/\"");

            String strSoapResponse;

            try
            {
                // Richiamo il web service
                strSoapResponse = this.SendSoapMessage(strSoapRequest, String.Empty, WebServiceEndpoint, SecurityToken, null);
            }
            catch (BrisaRexException)
            {
                // A BrisaRexException from SendSoapMessage passes through unchanged; this catch
                // has to come before the general one or it would be wrapped twice.
                throw;
            }
            catch (Exception generalEx)
            {
                LogException(generalEx);
                // Any other send failure is logged and reported with origin X1V1 and the generic
                // message, with the original kept as the inner exception.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, GenericErrorMessage, generalEx);
            }

            XmlDocument soapResponseXml = new XmlDocument();
            try
            {
                // Effettuo il parsing della risposta
                soapResponseXml.LoadXml(strSoapResponse);
                // If the reply lacks body/MessageType or its Content attribute, the
                // NullReferenceException lands in the general catch and surfaces as an internal
                // error.
                XmlNode responseMessageType = soapResponseXml.DocumentElement.SelectSingleNode("//body/MessageType");
                String messageTypeContent = responseMessageType.Attributes["Content"].Value;
                // Any Content containing "RESPONSE" counts as success. Otherwise
                // HandleX1Exceptions always throws, so the method returns normally only on
                // success.
                if (!messageTypeContent.Contains("RESPONSE"))
                    HandleX1Exceptions(soapResponseXml);

            }
            catch (BrisaRexException)
            {
                // Lets the exception thrown by HandleX1Exceptions out as it is, instead of
                // relabelling it as an internal error.
                throw;
            }
            catch (Exception generalEx)
            {
                LogException(generalEx);
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, GenericInternalExceptionMessage, generalEx);
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds one parameterised request, then repeats it page by page, merging the users from
        /// every page into one list.
        /// </summary>
        private X1V1UserList GetUsers(LdapQueryName queryName, LdapResponseOption responseOption, LdapQueryParameter queryParameter, List<String> values)
        {
            X1V1UserList retUsers = null;

            // Recupero la request
            String strSoapRequest = HandleSecurity(DalbenoSoapResourceManager.Get(DalbenoSoapResourceName.LDAPQueryV1));

            // Parametrizzo la request
            String strSoapRequestParameters = "@{ResponseOption_" + responseOption.ToString() + "}"
                + "@{QueryName_" + queryName.ToString() + "}"
                + "@{qp_" + queryParameter.ToString() + "}";


            // Example: for GetUsersByRole with "a&b" the parameters read
            // "@{ResponseOption_properties}@{QueryName_GetUsersByRole}@{qp_RoleDistinguishedName}<value>a&amp;b</value>@{/ResponseOption_properties}".
            foreach (String parameterValue in values)
            {
                strSoapRequestParameters = strSoapRequestParameters +
                    "<value>" + SecurityElement.Escape(parameterValue) + "</value>";
            }


            // The closing marker is always written for properties; every caller here passes
            // LdapResponseOption.properties, so opening and closing markers match.
            strSoapRequestParameters = strSoapRequestParameters + "@{/ResponseOption_properties}";


            strSoapRequest = strSoapRequest.Replace("</values>", strSoapRequestParameters);
            // Removes the MessageType content text from the template entirely, unlike
            // ChangePassword.
            strSoapRequest = strSoapRequest.Replace("MessageType Content=\"REQUEST\"", String.Empty);



            // Paging request
            String strPagingRequest = String.Empty;
            // Starting at 1 forces at least one request. The loop ends when a reply has no paging
            // node or reports a RetrievedCount of 0.
            int retrievedCount = 1;

            while (retrievedCount > 0)
            {
                String strSoapResponse;

                try
                {
                    // Richiamo il web service
                    strSoapResponse = this.SendSoapMessage(strSoapRequest.Replace("@{PagingRequest}", strPagingRequest), String.Empty, WebServiceEndpoint, SecurityToken, null);
                }
                catch (BrisaRexException)
                {
                    throw;
                }
                catch (Exception generalEx)
                {
                    LogException(generalEx);
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, GenericErrorMessage, generalEx);
                }

                XmlDocument xmlResponse = new XmlDocument();
                try
                {
                    xmlResponse.LoadXml(strSoapResponse);

                    XmlNode responseMessageType = xmlResponse.DocumentElement.SelectSingleNode("//body/MessageType");

                    XmlNode LDAPQueryPagingResponseNode = xmlResponse.DocumentElement.SelectSingleNode("//body/LDAPQueryPagingResponse");

                    if (LDAPQueryPagingResponseNode != null)
                    {
                        strPagingRequest = LDAPQueryPagingResponseNode.OuterXml;
                        // A count that isn't an integer makes Convert.ToInt32 throw, which
                        // surfaces as an internal error.
                        retrievedCount = Convert.ToInt32(GetSingleNodeValue(LDAPQueryPagingResponseNode, "RetrievedCount"));
                    }
                    else
                    {
                        retrievedCount = 0;
                    }


                    // Ottengo la response
                    XmlNodeList userXmlNodeList = xmlResponse.DocumentElement.SelectNodes("//body/LDAPQueryResponse/User");

                    // A page that contains users is accepted without looking at its MessageType.
                    if (userXmlNodeList != null && userXmlNodeList.Count > 0)
                    {
                        // The list is created only on the first page with users, so a query with
                        // no matches returns null.
                        if (retUsers == null)
                            retUsers = new X1V1UserList();

                        foreach (XmlNode userXmlNode in userXmlNodeList)
                        {
                            X1V1User xmlUser = new X1V1User();

                            xmlUser.dn = GetSingleNodeValue(userXmlNode, "DistinguishedName");

                            foreach (XmlNode userPropertyXmlNode in userXmlNode.SelectNodes("Properties/Property"))
                            {
                                // A Property node without a Name attribute causes a
                                // NullReferenceException, reported as an internal error.
                                xmlUser.Properties.Add(userPropertyXmlNode.Attributes["Name"].Value, userPropertyXmlNode.InnerText);
                            }

                            foreach (XmlNode userRoleXmlNode in userXmlNode.SelectNodes("Roles/Role"))
                            {
                                xmlUser.X1V1Roles.Add(new DalbenoRole(userRoleXmlNode.InnerText));
                            }

                            retUsers.Add(xmlUser);
                        }
                    }
                    else if (!responseMessageType.Attributes["Content"].Value.Contains("RESPONSE"))
                    {
                        // Reached only for a page with no users whose Content lacks "RESPONSE". A
                        // user-less page that is a RESPONSE just continues or ends the loop.
                        HandleX1Exceptions(xmlResponse);
                    }
                }
                catch (BrisaRexException)
                {
                    throw;
                }
                catch (Exception generalEx)
                {
                    LogException(generalEx);
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, GenericInternalExceptionMessage, generalEx);
                }
            }

            // Null when no page held any User node.
            return retUsers;
        }

        /// <summary>
        /// Sends a single request with no paging loop and gathers every Role node of the reply.
        /// </summary>
        private X1V1RoleList LoadRoles()
        {
            X1V1RoleList retRoles = null;

            String StrSoapRequest = HandleSecurity(DalbenoSoapResourceManager.Get(DalbenoSoapResourceName.LDAPQueryV1));

            // Fixed placeholders: no query parameter and no values are sent.
            String strSoapRequestParameters = "@{ResponseOption_properties}@{QueryName_GetRoles}@{/ResponseOption_properties}";

            StrSoapRequest = StrSoapRequest.Replace("</values>", strSoapRequestParameters);
            StrSoapRequest = StrSoapRequest.Replace("MessageType Content=\"REQUEST\"", String.Empty);

            String strSoapResponse;

            try
            {
                // Richiamo il web service
                strSoapResponse = this.SendSoapMessage(StrSoapRequest, String.Empty, WebServiceEndpoint, SecurityToken, null);
            }
            catch (BrisaRexException)
            { throw; }
            catch (Exception generalEx)
            {
                LogException(generalEx);
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, GenericErrorMessage, generalEx);
            }

            XmlDocument xmlResponse = new XmlDocument();
            try
            {
                xmlResponse.LoadXml(strSoapResponse);

                XmlNode responseMessageType = xmlResponse.DocumentElement.SelectSingleNode("//body/MessageType");

                // Ottengo la response

                XmlNodeList userXmlNodeList = xmlResponse.DocumentElement.SelectNodes("//body/LDAPQueryResponse/Role");

                // The list is created only when at least one Role node exists, so an empty result
                // is null.
                if (userXmlNodeList != null && userXmlNodeList.Count > 0)
                {
                    if (retRoles == null)
                        retRoles = new X1V1RoleList();

                    foreach (XmlNode roleNode in userXmlNodeList)
                    {
                        retRoles.Add(new DalbenoRole(roleNode.InnerText));
                    }
                }
                else if (!responseMessageType.Attributes["Content"].Value.Contains("RESPONSE"))
                {
                    // Same rule as in GetUsers: with no roles and no "RESPONSE" content, the reply
                    // is treated as an error.
                    HandleX1Exceptions(xmlResponse);
                }
            }
            catch (BrisaRexException)
            {
                throw;
            }
            catch (Exception generalEx)
            {
                LogException(generalEx);
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, GenericInternalExceptionMessage, generalEx);
            }

            return retRoles;
        }

        /// <summary>
        /// Never returns normally; every path ends in a BrisaRexException with origin X1V1.
        /// </summary>
        private void HandleX1Exceptions(XmlDocument soapResponse)
        {
            String exceptionMessage = String.Empty;
            // Scorro gli errori, se ce ne è più di uno, li concateno in un solo messaggio

            XmlNodeList exceptionList = soapResponse.DocumentElement.SelectNodes("//body/exception");
            if (exceptionList != null && exceptionList.Count > 0)
            {
                // Example: two exception nodes with codes E1, E2 and descriptions D1, D2 give "2
                // eccezioni: Eccezione: E1 descrizione: D1; Eccezione: E2 descrizione: D2; "
                // before trimming.
                exceptionMessage = String.Format("{0} eccezioni: ", exceptionList.Count);
                foreach (XmlNode exception in exceptionList)
                {
                    exceptionMessage = exceptionMessage + String.Format("Eccezione: {0} descrizione: {1}; ",
                        GetSingleNodeValue(exception, "ExceptionCode"),
                        GetSingleNodeValue(exception, "Description")
                        );
                }

                // Strips the trailing "; ", and also any semicolons or spaces at the end of the
                // last description.
                exceptionMessage = exceptionMessage.TrimEnd(new char[] { ' ', ';' });

                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "X1V1 SOAP FAULT: " + exceptionMessage);
            }

            // A reply flagged as an error but listing no exception node still throws, with the
            // generic message.
            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, GenericErrorMessage);
        }
        #endregion

    }
}
