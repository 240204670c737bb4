/*
 * Reads, writes and clears string key-value objects held remotely per user, by exchanging SOAP 1.2
 * messages. SetValue, GetValue and ClearAllValue each build an XML body by concatenating escaped
 * text and put it into an envelope template that was first passed through HandleSecurity. Each
 * then sends it with SendSoapMessage to WebServiceEndpoint and checks the status attribute of the
 * matching response element. Failures surface as X1V1GatewayException: transport errors with
 * origin X1V1, response-processing errors with origin Internal, and server-reported errors through
 * GetReturnedErrorsAndThrow. The typed Set and Get helpers wrap a single object in a list and call
 * these three operations. They store values as UTF-8 base64 text tagged with a .NET type name, and
 * decode and convert the value on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Oggetto contenuto in X1V1SessionContext. Al momento è costituti da una coppia chiave-valore 
    /// gestibili sotto forma di stringhe. In questa serie di operazioni non è previsto il controllo di ownership
    /// o altri controlli di sicurezza in quanto possono essere letti e scritti in contesto da tutti.
    /// </summary>
    [Serializable]
    public class X1V1ContextObject
    {
        /// <summary>
        /// the name of the object to set or null
        /// </summary>
        public string ObjectName;
        /// <summary>
        /// The XSD type of the object value
        /// </summary>
        public string ObjectType;
        /// <summary>
        /// the value
        /// </summary>
        public string ObjectValue;

        /// <summary>
        /// Stores the three strings as given, without validation. GetX1V1ContextObject also uses
        /// this constructor, with null type and value, to describe an object that was not found.
        /// </summary>
        public X1V1ContextObject(string name, string objectType, string objectValue)
        {
            this.ObjectName = name;
            this.ObjectType = objectType;
            this.ObjectValue = objectValue;
        }
    }

    /// <summary>
    /// Nothing in this class caches values, so each getter call makes its own request to
    /// WebServiceEndpoint.
    /// </summary>
    public class X1V1ContextManager: X1V1GatewayClientBase
    {
        /// <summary>
        /// Imposta 1 o più coppie chiave-valore sotto forma di oggetti X1V1ContextObject
        /// </summary>
        /// <param name="userId">Nome dell'utente assegnatario del contesto. ATTENZIONE! Fondamentale per l'univocità del contesto e la condizione di ownership sul contesto</param>
        /// <param name="contextObjectList">la lista degli oggetti</param>
        public void SetValue(string userId, List<X1V1ContextObject> contextObjectList)
        {

            // HandleSecurity runs on the template before the body is substituted by the Replace
            // below, so the body text itself never passes through it.
            string envelope = HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));

            // A null userId yields an empty userId element, because EscapeXmlText returns null and
            // concatenating null adds nothing.
            string actualBodyRequest = "<x1v1:setValueRequest xmlns:x1v1=\"urn:eu:teltaza:x1v1:contextManager\">"
                    + "<x1v1:userId>"
                    + EscapeXmlText(userId)
                    + "</x1v1:userId>";

            // Each object becomes one contextObject element with name, type and value in that
            // order. A null list throws NullReferenceException here before anything is sent, and
            // an empty list sends only the userId.
            foreach (X1V1ContextObject contextObject in contextObjectList)
            {
                string contextObj = "<x1v1:contextObject>";
                contextObj += "<x1v1:objectName>" + EscapeXmlText(contextObject.ObjectName) + "</x1v1:objectName>";
                contextObj += "<x1v1:objectType>" + EscapeXmlText(contextObject.ObjectType) + "</x1v1:objectType>";
                contextObj += "<x1v1:objectValue>" + EscapeXmlText(contextObject.ObjectValue) + "</x1v1:objectValue>";
                contextObj += "</x1v1:contextObject>";
                actualBodyRequest += contextObj;
            }
            actualBodyRequest += "</x1v1:setValueRequest>";
            // String.Replace substitutes every occurrence of the marker, not just the first.
            envelope = envelope.Replace("PLACEHOLDER_BODY", actualBodyRequest);
            string gwsoapAction = "urn:eu:teltaza:x1v1:setValue";

            string contextResponse;
            // The first catch lets gateway exceptions from SendSoapMessage pass unchanged. Without
            // it the general catch would log them and wrap them a second time.
            try
            {
                contextResponse = SendSoapMessage(envelope, gwsoapAction, WebServiceEndpoint);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella richiesta al server", ex);
            }

            XmlDocument respDoc = new XmlDocument();

            try
            {
                // Unparseable XML, a missing setValueResponse element or a missing status
                // attribute each raise XmlException or NullReferenceException. The general catch
                // below rethrows these as an Internal-origin gateway exception.
                respDoc.LoadXml(contextResponse);

                // The element is matched by local name at any depth under the root, so namespace
                // prefixes and envelope nesting do not matter.
                XmlNode respNode = respDoc.DocumentElement.SelectSingleNode(".//*[local-name()='setValueResponse']");

                // The status test ignores case and matches a substring: "success" or
                // "PartialSuccess" pass, while "OK" or an empty status go on to the error path.
                if (!respNode.Attributes["status"].Value.ToUpper().Contains("SUCCESS"))
                {
                     // GetReturnedErrorsAndThrow never returns normally. Its gateway exception
                     // passes through the first catch below without being rewrapped.
                     GetReturnedErrorsAndThrow(respDoc);
                }

            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", ex);
            }
        }

        /// <summary>
        /// Ritorna il valore (sotto forma di X1V1ContextObject) di 1 o più coppie chiave-valore 
        /// </summary>
        /// <param name="userId">Nome dell'utente assegnatario del contesto</param>
        /// <param name="contextObjectNames">la lista dei nomi degli oggetti da ricercare</param>
        /// <returns>oggetti trovati</returns>
        public List<X1V1ContextObject> GetValue(string userId, List<string> contextObjectNames)
        {
            // This list stays empty unless the whole response list is parsed. A failure partway
            // through the inner block therefore returns no entries at all, not partial results.
            List<X1V1ContextObject> contextObjectList = new List<X1V1ContextObject>();

            string envelope = HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));

            string actualBodyRequest = " <x1v1:getValueRequest xmlns:x1v1=\"urn:eu:teltaza:x1v1:contextManager\">"
                + "<x1v1:userId>"
                + EscapeXmlText(userId)
                + "</x1v1:userId>";

            // Only names are sent. A null list throws before any request is made. An empty list
            // sends a request holding just the userId, which the GetValue(string) overload relies
            // on.
            foreach (string contextObjectName in contextObjectNames)
            {
                string contextObj = "<x1v1:contextObject>";
                contextObj += "<x1v1:objectName>" + EscapeXmlText(contextObjectName) + "</x1v1:objectName>";
                contextObj += "</x1v1:contextObject>";
                actualBodyRequest += contextObj;
            }
            actualBodyRequest += "</x1v1:getValueRequest>";

            envelope = envelope.Replace("PLACEHOLDER_BODY", actualBodyRequest);
            string gwsoapAction = "urn:eu:teltaza:x1v1:getValue";

            string contextResponse;
            try
            {
                contextResponse = SendSoapMessage(envelope, gwsoapAction, WebServiceEndpoint);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella richiesta al server", ex);
            }

            XmlDocument respDoc = new XmlDocument();

            try
            {
                respDoc.LoadXml(contextResponse);

                // Same lookup, status test and failure mapping as in SetValue, here for
                // getValueResponse.
                XmlNode respNode = respDoc.DocumentElement.SelectSingleNode(".//*[local-name()='getValueResponse']");
                if (!respNode.Attributes["status"].Value.ToUpper().Contains("SUCCESS"))
                {
                    GetReturnedErrorsAndThrow(respDoc);
                }
                else
                {
                    try
                    {
                        List<X1V1ContextObject> glist = new List<X1V1ContextObject>();
                        // The search is limited to descendants of the response element, at any
                        // depth. Each match is read through GetSingleNodeValue for its objectName,
                        // objectType and objectValue children.
                        XmlNodeList nl = respNode.SelectNodes(".//*[local-name()='contextObject']");
                        if (nl != null)
                        {
                            foreach (XmlNode node in nl)
                            {
                                string contextObjName = GetSingleNodeValue(node, "objectName");
                                string contextObjType = GetSingleNodeValue(node, "objectType");
                                string contextObjValue = GetSingleNodeValue(node, "objectValue");
                                glist.Add(new X1V1ContextObject(contextObjName, contextObjType, contextObjValue));
                            }
                        }
                        contextObjectList = glist;
                    }
                    catch //in caso di errori usciamo subito con un ritorno vuoto
                    { }
                }
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", ex);
            }
            // Nothing checks the returned entries against the requested names or their count. The
            // single-object and typed getters below use only the first entry.
            return contextObjectList;
        }

        /// <summary>
        /// Wraps one name in a list. The result is still a list, since nothing limits how many
        /// contextObject elements the response may carry.
        /// </summary>
        public List<X1V1ContextObject> GetValue(string userId, string contextObjectName)
        {
            List<string> contextObjectNames = new List<string>();
            contextObjectNames.Add(contextObjectName);
            return GetValue(userId, contextObjectNames);
        }

        /// <summary>
        /// Sends a request that names no objects. The result is whatever contextObject elements the
        /// response contains.
        /// </summary>
        public List<X1V1ContextObject> GetValue(string userId)
        {
            return GetValue(userId, new List<string>());
        }

        /// <summary>
        /// Follows the same request, send and status-check sequence as SetValue. Its body carries
        /// only the userId and no object elements.
        /// </summary>
        public void ClearAllValue(string userId)
        {

            string envelope = HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));

            string actualBodyRequest = "<x1v1:clearAllValueRequest xmlns:x1v1=\"urn:eu:teltaza:x1v1:contextManager\">"
                    + "<x1v1:userId>"
                    + EscapeXmlText(userId)
                    + "</x1v1:userId>"
                    + "</x1v1:clearAllValueRequest> ";

            envelope = envelope.Replace("PLACEHOLDER_BODY", actualBodyRequest);
            string gwsoapAction = "urn:eu:teltaza:x1v1:clearAllValue";

            string contextResponse;
            try
            {
                contextResponse = SendSoapMessage(envelope, gwsoapAction, WebServiceEndpoint);
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella richiesta al server", ex);
            }

            XmlDocument respDoc = new XmlDocument();

            try
            {
                respDoc.LoadXml(contextResponse);

                XmlNode respNode = respDoc.DocumentElement.SelectSingleNode(".//*[local-name()='clearAllValueResponse']");

                if (!respNode.Attributes["status"].Value.ToUpper().Contains("SUCCESS"))
                {
                    GetReturnedErrorsAndThrow(respDoc);
                }

            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", ex);
            }
        }



        #region private
        /// <summary>
        /// Controlla che vi siano errori di sistema e solleva una eccezione con il contenuto degli errori
        /// </summary>
        /// <param name="respXML"></param>
        private void GetReturnedErrorsAndThrow(XmlDocument respXML)
        {
            string errorMessage = string.Empty;

            //controlliamo se il server ha ritornato errori
            XmlNodeList errorErrList = respXML.DocumentElement.SelectNodes("//*[local-name()='error']");

            if (errorErrList != null && errorErrList.Count > 0)
            {
                // For two errors with codes 10 and 20 and details a and b, the message becomes
                // "Errori ritornati: 2. \nError Code 10: a; Error Code 20: b", after TrimEnd
                // strips the final "; ".
                errorMessage = string.Format("Errori ritornati: {0}. \n", errorErrList.Count);

                foreach (XmlNode errNode in errorErrList)
                {
                    errorMessage += string.Format("Error Code {0}: {1}; ", GetSingleNodeValue(errNode, "code"), GetSingleNodeValue(errNode, "detail"));
                }
                errorMessage = errorMessage.TrimEnd(new char[] { ' ', ';' });

                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il server ha risposto con errori. " + errorMessage);
            }
            else
            {
                // This branch is reached when the status was not a success yet no error elements
                // were found. Both branches throw, so callers never continue after this call.
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Il messaggio ricevuto dal server presenta un formato non valido");
            }
        }

        /// <summary>
        /// Rende un valore utilizzabile come contenuto testuale di un elemento XML
        /// </summary>
        private static string EscapeXmlText(string value)
        {
            // SecurityElement.Escape replaces <, >, &, quote and apostrophe with XML entities and
            // returns null for null input. This keeps user-supplied text from breaking the
            // concatenated body.
            return System.Security.SecurityElement.Escape(value);
        }

        #endregion

        #region operations on a single object

        /// <summary>
        /// imposta uno specific object in contesto
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="name"></param>
        /// <param name="objectType"></param>
        /// <param name="objectValue"></param>
        public void SetX1V1ContextObject(string userid, string name, string objectType, string objectValue)
        {
            // One object goes through SetValue, so failures and exceptions are exactly those of
            // SetValue.
            X1V1ContextObject co = new X1V1ContextObject(name, objectType, objectValue);
            List<X1V1ContextObject> lst = new List<X1V1ContextObject>();
            lst.Add(co);
            this.SetValue(userid, lst);
        }

        /// <summary>
        /// Get il valore di un X1V1 contextobject. Ritorna un X1V1 context object describitivo altrimenti
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public X1V1ContextObject GetX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            // The default result carries the requested name with null type and value. It is
            // returned when nothing is found and ReturnExceptionNotFoundObject is false, so
            // callers must test ObjectValue for null rather than the returned reference.
            X1V1ContextObject resObj = new X1V1ContextObject(contextObjectName, null, null);
            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            // Only the first returned entry is used, even when the response holds several.
            if (lst.Count > 0)
                resObj = lst[0];
            else
            {
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto");
            }
            return resObj;
        }


        public X1V1ContextObject GetX1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false, so a missing object yields the
            // descriptive object instead of an exception.
            return this.GetX1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion operations on a single object

        #region Int32
        /// <summary>
        /// imposta il valore di una riga di contesto di tipo Int32 con name, [value]; codifica base64 automatica
        /// </summary>
        public void SetInt32X1V1ContextObject(string userid, string name, string objectValue)
        {
            // The text is UTF-8 encoded and base64 wrapped before sending, so "42" is stored as
            // "NDI=". Nothing checks that the text is a valid Int32. A null objectValue makes
            // GetBytes throw ArgumentNullException before any request is made.
            this.SetX1V1ContextObject(userid, name,
                "System.Int32",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(objectValue))
                );
        }


        /// <summary>
        /// Get il valore di un X1V1 contextobject che deve essere un Int32 o null se non presente
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public Nullable<Int32> GetInt32X1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            // Stays null when nothing is found and no exception was requested.
            Nullable<Int32> idUtenteChiamante = null;

            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            if (lst.Count > 0)
            {
                X1V1ContextObject contextObj = lst[0];

                // Base64 decoding runs outside the try below. An invalid or null ObjectValue
                // therefore raises FormatException or ArgumentNullException directly, not wrapped
                // in X1V1GatewayException.
                String strValue = System.Text.UTF8Encoding.UTF8.GetString(Convert.FromBase64String(contextObj.ObjectValue));
                try
                {
                    // Convert.ToInt32 parses with the current culture and allows surrounding
                    // whitespace. "3000000000" overflows and "12a" or "" fail as format errors.
                    // Both are rethrown with a message showing the still-encoded ObjectValue.
                    idUtenteChiamante = Convert.ToInt32(strValue);
                }
                catch (OverflowException)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Eccezione OverflowException per l'oggetto " + contextObjectName + " ricercato, valore: " + contextObj.ObjectValue);
                }
                catch (FormatException)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Eccezione FormatException per l'oggetto " + contextObjectName + " ricercato, valore: " + contextObj.ObjectValue);
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella conversione del valore dell'oggetto", ex);
                }

            }
            else
            {
                // With the flag set, a missing object throws with origin Client. Otherwise null is
                // returned, the same as for a lookup with no result.
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto");
            }
            return idUtenteChiamante;
        }

        public Nullable<Int32> GetInt32X1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false, so a missing object returns null.
            return this.GetInt32X1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion Int32

        #region String
        /// <summary>
        /// imposta il valore di una riga di contesto di tipo String con name, [value]; codifica base64 automatica
        /// </summary>
        public void SetStringX1V1ContextObject(string userid, string name, string objectValue)
        {
            // Same encoding as the other setters, so "abc" is stored as "YWJj". The type tag is
            // the only thing that differs.
            this.SetX1V1ContextObject(userid, name,
                "System.String",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(objectValue))
                );
        }


        /// <summary>
        /// Get il valore di un X1V1 contextobject che deve essere una String o null se non presente
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public string GetStringX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            string idUtenteChiamante = null;

            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            if (lst.Count > 0)
            {
                X1V1ContextObject contextObj = lst[0];
                // The decoded text is returned without conversion. Only decoding can fail here,
                // and that failure is not wrapped.
                idUtenteChiamante = System.Text.UTF8Encoding.UTF8.GetString(Convert.FromBase64String(contextObj.ObjectValue));
            }
            else
            {
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto", new Exception("."));
            }
            return idUtenteChiamante;
        }

        public string GetStringX1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false, so a missing object returns null.
            return this.GetStringX1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion String

        #region DateTime
        /// <summary>
        /// imposta il valore di una riga di contesto di tipo DateTime con name, [value]; codifica base64 automatica
        /// </summary>
        public void SetDateTimeX1V1ContextObject(string userid, string name, string objectValue)
        {
            // The text is stored as given. The getter later parses it with Convert.ToDateTime
            // under the reader's current culture, so day and month order depends on that culture.
            this.SetX1V1ContextObject(userid, name,
                "System.DateTime",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(objectValue))
                );
        }


        /// <summary>
        /// Get il valore di un X1V1 contextobject che deve essere un DateTime o null se non presente
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public Nullable<DateTime> GetDateTimeX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            Nullable<DateTime> idUtenteChiamante = null;

            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            if (lst.Count > 0)
            {
                X1V1ContextObject contextObj = lst[0];
                String strValue = System.Text.UTF8Encoding.UTF8.GetString(Convert.FromBase64String(contextObj.ObjectValue));
                try
                {
                    // Parse failures are swallowed. An unparseable value therefore returns null,
                    // just like a missing one when the flag is false, and no conversion error
                    // reaches the caller.
                    idUtenteChiamante = Convert.ToDateTime(strValue);
                }catch (Exception)
                {
                }
            }
            else
            {
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto");
            }
            return idUtenteChiamante;
        }

        public Nullable<DateTime> GetDateTimeX1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false.
            return this.GetDateTimeX1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion DateTime

        #region Int64
        /// <summary>
        /// imposta il valore di una riga di contesto di tipo Int64 con name, [value]; codifica base64 automatica
        /// </summary>
        public void SetLongX1V1ContextObject(string userid, string name, string objectValue)
        {
            // Stores the tag System.Int64 and uses the same UTF-8 base64 encoding as the Int32
            // setter.
            this.SetX1V1ContextObject(userid, name,
                "System.Int64",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(objectValue))
                );
        }


        /// <summary>
        /// Get il valore di un X1V1 contextobject che deve essere un Int64 o null se non presente
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public Nullable<Int64> GetLongX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            Nullable<Int64> idUtenteChiamante = null;

            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            if (lst.Count > 0)
            {
                X1V1ContextObject contextObj = lst[0];
                String strValue = System.Text.UTF8Encoding.UTF8.GetString(Convert.FromBase64String(contextObj.ObjectValue));
                try
                {
                    // Handled as in the Int32 getter but over the Int64 range. "3000000000" is
                    // accepted here, and only values beyond about 9.2e18 overflow.
                    idUtenteChiamante = Convert.ToInt64(strValue);
                }
                catch (OverflowException)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Eccezione OverflowException per l'oggetto " + contextObjectName + " ricercato, valore: " + contextObj.ObjectValue);
                }
                catch (FormatException)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Eccezione FormatException per l'oggetto " + contextObjectName + " ricercato, valore: " + contextObj.ObjectValue);
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella conversione del valore dell'oggetto", ex);
                }
            }
            else
            {
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto");
            }
            return idUtenteChiamante;
        }

        public Nullable<Int64> GetLongX1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false.
            return this.GetLongX1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion Int64

        #region Char
        /// <summary>
        /// imposta il valore di una riga di contesto di tipo Char con name, [value]; codifica base64 automatica
        /// </summary>
        public void SetCharX1V1ContextObject(string userid, string name, string objectValue)
        {
            // Any string is accepted. The getter succeeds only if the decoded text is exactly one
            // UTF-16 character.
            this.SetX1V1ContextObject(userid, name,
                "System.Char",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(objectValue))
                );
        }


        /// <summary>
        /// Get il valore di un X1V1 contextobject che deve essere un Char o null se non presente
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public Nullable<Char> GetCharX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            Nullable<Char> idUtenteChiamante = null;

            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            if (lst.Count > 0)
            {
                X1V1ContextObject contextObj = lst[0];
                String strValue = System.Text.UTF8Encoding.UTF8.GetString(Convert.FromBase64String(contextObj.ObjectValue));
                try
                {
                    // Convert.ToChar(string) needs exactly one character. "A" converts, while ""
                    // or "AB" raise FormatException. A character outside the Basic Multilingual
                    // Plane decodes to two UTF-16 units and also fails.
                    idUtenteChiamante = Convert.ToChar(strValue);
                }
                catch (FormatException)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Eccezione FormatException per l'oggetto " + contextObjectName + " ricercato, valore: " + contextObj.ObjectValue);
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella conversione del valore dell'oggetto", ex);
                }
            }
            else
            {
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto");
            }
            return idUtenteChiamante;
        }

        public Nullable<Char> GetCharX1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false.
            return this.GetCharX1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion Char

        #region Bool
        /// <summary>
        /// imposta il valore di una riga di contesto di tipo Boolean con name, [value]; codifica base64 automatica
        /// </summary>
        public void SetBoolX1V1ContextObject(string userid, string name, string objectValue)
        {
            // For the getter to convert the value, it must read as True or False.
            this.SetX1V1ContextObject(userid, name,
                "System.Boolean",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(objectValue))
                );
        }


        /// <summary>
        /// Get il valore di un X1V1 contextobject che deve essere un Bool o null se non presente
        /// </summary>
        /// <param name="contextObjectName"></param>
        /// <returns></returns>
        public Nullable<Boolean> GetBoolX1V1ContextObject(string userid, string contextObjectName, bool ReturnExceptionNotFoundObject)
        {
            Nullable<Boolean> idUtenteChiamante = null;

            List<X1V1ContextObject> lst = this.GetValue(userid, contextObjectName);
            if (lst.Count > 0)
            {
                X1V1ContextObject contextObj = lst[0];
                String strValue = System.Text.UTF8Encoding.UTF8.GetString(Convert.FromBase64String(contextObj.ObjectValue));
                try
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, with
                    // surrounding whitespace. "1", "yes" or "" fail and are wrapped as a
                    // conversion error with the original as inner exception.
                    idUtenteChiamante = Convert.ToBoolean(strValue);
                }
                catch (Exception ex)
                {
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Errore nella conversione del valore dell'oggetto", ex);
                }
            }
            else
            {
                if (ReturnExceptionNotFoundObject)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Oggetto " + contextObjectName + " non in contesto");
            }
            return idUtenteChiamante;
        }

        public Nullable<Boolean> GetBoolX1V1ContextObject(string userid, string contextObjectName)
        {
            // Defaults ReturnExceptionNotFoundObject to false, so a missing object returns null.
            return this.GetBoolX1V1ContextObject(userid, contextObjectName, false);
        }
        #endregion Bool

    }

}
