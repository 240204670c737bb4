using System;
using System.Web;
using System.Collections.Generic;
using System.Xml;
using It.Eim.Logging;
using System.Xml.XPath;
using Eu.Teltaza.X1V1Gateway.DAL;
using System.Security.Cryptography.X509Certificates;

namespace Eu.Teltaza.X1V1Gateway
{
    #region METODI UTILIZZATI DALLA GUI PER L'INTERAZIONE UTENTI E RUOLI
    /// <summary>
    /// Questa sottoclasse permette di richiedere le anagrafiche degli utenti di X1V1 ad un webServices del Gateway.
    /// </summary>
    public class X1V1UserManager : X1V1GatewayClientBase
    {
        internal const string LDAP_ROLENAME_ATTRIBUTE = "cn";

        /// <summary>
        /// !! STATO PRELIMINARE !! Permette di recuperare dal server l'elenco di utenti appartenenti ad un determinato ruolo.
        /// Per il client viene ritornata una lista di utenti. Ogni utente ha al suo interno l'elenco di proprietà contenute nel directory LDAP delll'istituzione
        /// L'elenco di ruoli associati all'utente sono mantenuti separati.
        /// </summary>
        /// <param name="RoleValue">E' il distinguishedName identificativo del ruolo</param>
        /// <returns>Ritorna l'elenco degli utenti appartenenti a ruolo specificato</returns>
        public X1V1UserList GetUsersByRole(string RoleValue)
        {
            return RequestUsers(LdapQueryName.GetUsersByRole, LdapResponseOption.properties, LdapQueryParameter.RoleDistinguishedName, new List<string>() { RoleValue });
        }

        /// <summary>
        /// !! STATO PRELIMINARE !! Permette di recuperare dal server l'utente del sistema specificato con il suo DN
        /// </summary>
        /// <param name="DNValue">Contiene il distinguishedName identificativo dell'utente</param>
        /// <returns>Ritorna l'utente identificato</returns>
        public X1V1UserList GetUserByDN(string DNValue)
        {
            return RequestUsers(LdapQueryName.GetUsersByDN, LdapResponseOption.properties, LdapQueryParameter.UserDistinguishedName, new List<string>() { DNValue });
        }

        /// <summary>
        /// !! STATO PRELIMINARE !! Permette di recuperare l'elenco di utenti che verificano i vincoli specificati
        /// </summary>
        /// <param name="FilterValues">Contiene la stringa del filtro LDAP da applicare per selezionare gli utenti</param>
        public X1V1UserList GetUsersByFilter(List<string> FilterValues)
        {
            return RequestUsers(LdapQueryName.GetUsersByFilter, LdapResponseOption.properties, LdapQueryParameter.GenericParameter, FilterValues);
        }

        /// <summary>
        /// !! STATO PRELIMINARE !! Permette di recuperare dal server la lista di ruoli attivi nel sistema ed il loro distinguishedName identificativo
        /// </summary>
        /// <returns>Ritorna l'elenco dei ruoli presenti nel directory service integrato como x1v1</returns>
        public X1V1RoleList GetRoles()
        {
            return RequestRoles();
        }

        /// <summary>
        /// Permette di richiedere il cambio password del medico identificato attraverso il parametro distinguishedName
        /// </summary>
        /// <param name="DistinguishedName">identificativo medico</param>
        /// <param name="OldPassword">password da modificare</param>
        /// <param name="NewPassword">nuova password</param>
        public void ChangePassword(string DistinguishedName, string OldPassword, string NewPassword)
        {
            string strRequest = HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));
            string xmlReqBody = String.Format("<ChangePasswordRequest xmlns=\"urn:eu:teltaza:x1v1:userMgt\">" +
                "     <UserDN>{0}</UserDN>" +
                "    <ActualUserPassword>{1}</ActualUserPassword>" +
                "    <NewUserPassword>{2}</NewUserPassword>" +
                "    <ConfirmUserPassword>{2}</ConfirmUserPassword>" +
               "</ChangePasswordRequest> ", HttpUtility.HtmlEncode(DistinguishedName), HttpUtility.HtmlEncode(OldPassword), HttpUtility.HtmlEncode(NewPassword));
            strRequest = strRequest.Replace("PLACEHOLDER_BODY", xmlReqBody);
            string soapAction = "urn:teltaza:x1v1:ChangePassword";
            //manda la richiesta ed attende le risposta dal web service
            string reply = null;
            XmlDocument replyXml;
            try
            {
                reply = SendSoapMessage(strRequest, soapAction, WebServiceEndpoint, null);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella richiesta al server", exc);
            }
            //elabora la risposta del web service
            replyXml = new XmlDocument();
            try
            {
                replyXml.LoadXml(reply);
                XmlNode ChangePasswordResp = replyXml.DocumentElement.SelectSingleNode(".//*[local-name()='ChangePasswordResponse']");
                // A missing ChangePasswordResponse element or status attribute raises a null
                // reference here. It is reported as an Internal error. Contains means any status
                // text holding "Success" counts as success.
                if (!ChangePasswordResp.Attributes["status"].Value.Contains("Success")) GetReturnedErrorsAndThrow(replyXml);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception err)
            {
                LogException(err);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", err);
            }
        }

        #region METODI PRIVATI

        /// <summary>
        /// Contiene il codice principale di ritrovamento degli utenti secondo un filtro determinato dal server x1v1
        /// </summary>
        /// <param name="queryName">Nome della query che contiene il filtro da passare come parametro</param>
        /// <param name="respOption">Opzione di risposta richiesta al server</param>
        /// <param name="ParameterName">Nome del parametro a contenere il valore del filtro</param>
        /// <param name="Parameters">Valori specifici del filtro. Vengono passati tutti i valori della lista per il campo ParameterName</param>
        private X1V1UserList RequestUsers(LdapQueryName queryName, LdapResponseOption respOption, LdapQueryParameter ParameterName, List<string> Parameters)
        {
            X1V1UserList ret = null; //valore ritornato
            string strRequest = HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));
            string xmlReqBody = "<UsersQueryRequest xmlns=\"urn:eu:teltaza:x1v1:userMgt\">" +
                "  <LdapQuery ResponseOption=\"" + respOption.ToString() + "\"" +
                "  name=\"$" + queryName.ToString() + "\">" +
                "   <parameter name=\"$" + ParameterName.ToString() + "\"> ";
            // Each value is HTML-encoded, so characters such as < and & in a filter cannot break
            // the XML body. An empty list sends a parameter element with no values.
            foreach (string s in Parameters)
                xmlReqBody += "     <value>" + HttpUtility.HtmlEncode(s) + "</value> ";
            xmlReqBody += "   </parameter>" +
                "  </LdapQuery> PLACEHOLDER_RECURSIVEQUERY" +
                "</UsersQueryRequest> ";
            strRequest = strRequest.Replace("PLACEHOLDER_BODY", xmlReqBody);

            //manda la richiesta ed attende le risposta dal web service
            string recursiveQueryTags = string.Empty;
            // Starts at 1 so the loop sends at least one request. Each reply then either resets it
            // from its query element's remainingQuantity or sets it to 0 when no query element is
            // returned.
            int remainingQuantity = 1;
            string soapAction = "urn:teltaza:x1v1:UsersQuery";
            while (remainingQuantity > 0)
            {
                string reply;
                XmlDocument replyXml;
                try
                {
                    // On the first pass the placeholder becomes empty. Later passes put in the
                    // query element echoed by the previous reply, so the server can go on from
                    // where the last page stopped.
                    reply = SendSoapMessage(strRequest.Replace("PLACEHOLDER_RECURSIVEQUERY", recursiveQueryTags), soapAction, WebServiceEndpoint, null);
                }
                catch (X1V1GatewayException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella richiesta al server", exc);
                }

                //elabora la risposta del web service
                replyXml = new XmlDocument();
                try
                {
                    replyXml.LoadXml(reply);
                    XmlNode rootResp = replyXml.DocumentElement.SelectSingleNode(".//*[local-name()='UsersQueryResponse']");
                    XmlNode queryNode = replyXml.DocumentElement.SelectSingleNode(".//*[local-name()='query']");
                    if (queryNode != null)
                    {
                        // The whole query element, tags included, is kept as it arrived and sent
                        // back unchanged in the next request.
                        recursiveQueryTags = queryNode.OuterXml;
                        // If remainingQuantity is missing or not numeric, the conversion throws,
                        // and the catch below turns that into an Internal gateway exception.
                        remainingQuantity = Convert.ToInt32(GetSingleNodeValue(queryNode, "remainingQuantity"));
                    }
                    else
                        remainingQuantity = 0;

                    XmlNodeList usersResultList = replyXml.DocumentElement.SelectNodes(".//*[local-name()='user']");
                    if (usersResultList != null && usersResultList.Count > 0)
                    {
                        // The list is created only when some page holds users. With no users at
                        // all and a Success status, the method returns null, not an empty list.
                        if (ret == null) ret = new X1V1UserList();
                        foreach (XmlNode userNode in usersResultList)
                        {
                            X1V1User answerUser = new X1V1User();
                            answerUser.dn = GetSingleNodeValue(userNode, "dn");
                            //recupera gli elementi lfigli
                            XmlNodeList propertyList = userNode.SelectNodes(".//*[local-name()='property']");
                            foreach (XmlNode prop in propertyList)
                                answerUser.Properties.Add(prop.Attributes["attributeName"].Value, prop.InnerText);
                            propertyList = userNode.SelectNodes(".//*[local-name()='role']");
                            foreach (XmlNode roleNode in propertyList)
                                answerUser.X1V1Roles.Add(new X1V1Role(roleNode.InnerText));

                            ret.Add(answerUser);
                        }
                    }
                    else if (!rootResp.Attributes["status"].Value.Contains("Success")) GetReturnedErrorsAndThrow(replyXml);
                }
                catch (X1V1GatewayException)
                {
                    throw;
                }
                catch (Exception err)
                {
                    LogException(err);
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", err);
                }
            }
            return ret;
        }

        /// <summary>
        /// Contiene il codice principale di ritrovamento dei ruoli dal server x1v1
        /// </summary>
        private X1V1RoleList RequestRoles()
        {
            X1V1RoleList ret = null;
            string strRequest = HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));
            string xmlReqBody = "<RolesQueryRequest xmlns=\"urn:eu:teltaza:x1v1:userMgt\">" +
                "     <LdapQuery name=\"$GetAllRoles\"/>" +
                "</RolesQueryRequest> ";
            strRequest = strRequest.Replace("PLACEHOLDER_BODY", xmlReqBody);

            //manda la richiesta ed attende le risposta dal web service
            string soapAction = "urn:teltaza:x1v1:RolesQuery";
            string reply;
            XmlDocument replyXml;
            try
            {
                reply = SendSoapMessage(strRequest, soapAction, WebServiceEndpoint, null);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella richiesta al server", exc);
            }
            //elabora la risposta del web service
            replyXml = new XmlDocument();
            try
            {
                replyXml.LoadXml(reply);
                XmlNode rootResp = replyXml.DocumentElement.SelectSingleNode(".//*[local-name()='RolesQueryResponse']");
                XmlNodeList rolesResultList = replyXml.DocumentElement.SelectNodes(".//*[local-name()='role']");
                // Roles come from any role element anywhere in the reply. As with users, null is
                // returned when there are none and the status is Success.
                if (rolesResultList != null && rolesResultList.Count > 0)
                {
                    if (ret == null) ret = new X1V1RoleList();
                    //recupera gli elementi lfigli
                    foreach (XmlNode roleNode in rolesResultList)
                    {
                        X1V1Role answerRole = new X1V1Role(roleNode.InnerText);
                        ret.Add(answerRole);
                    }
                }
                else if (!rootResp.Attributes["status"].Value.Contains("Success")) GetReturnedErrorsAndThrow(replyXml);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception err)
            {
                LogException(err);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", err);
            }
            return ret;
        }

        /// <summary>
        /// Gestisce il contenuto dell'errore restituito dal server e compone l'eccezione di sistema
        /// </summary>
        private void GetReturnedErrorsAndThrow(XmlDocument respXML)
        {
            string theMessage = string.Empty;
            // The search starts at the document root ("//"), so error elements anywhere in the
            // reply are collected, not only those under the response element.
            XmlNodeList errorsList = respXML.DocumentElement.SelectNodes("//*[local-name()='error']");
            if (errorsList != null && errorsList.Count > 0)
            {
                theMessage = string.Format("Errori ritornati: {0}. \n", errorsList.Count);
                foreach (XmlNode e in errorsList)
                    theMessage += string.Format("Error Code {0}: {1}; ", GetSingleNodeValue(e, "code"), GetSingleNodeValue(e, "detail"));
                // Trims the final "; " separator. For example, two errors give "Errori ritornati:
                // 2. \nError Code A: x; Error Code B: y".
                theMessage = theMessage.TrimEnd(new char[] { ' ', ';' });
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il server ha risposto con errori. " + theMessage);
            }
            // Reached when the status is not Success but no error element exists. The reply is
            // then reported as badly formed.
            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il messaggio ricevuto dal server presenta un formato non valido");
        }

        #endregion
    }

    #endregion
}
