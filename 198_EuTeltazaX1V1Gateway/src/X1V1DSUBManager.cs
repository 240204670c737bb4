/*
 * Drives the subscription and pull-point side of a notification exchange over SOAP 1.2:
 * SubscribeRequest returns the subscription id that UnsubscribeRequest, CreatePullPoint,
 * DestroyPullPoint and GetMessages then take. Each of these five methods loads the same envelope
 * template, passes it through HandleSecurity, fills PLACEHOLDER_ tokens by string replacement,
 * posts it with SendSoapMessage and parses the reply as XML. Pull-point calls append the
 * subscription id to the shared WebServiceEndpoint URL and subscribe and unsubscribe put the base
 * URL back, so calls on one instance affect each other through that mutable URL.
 * GetMessagesAndDocuments chains GetMessages with one repository retrieval per notified document.
 */
using System;
using System.Collections.Generic;
using DK = It.Eim.Logging;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Data.OleDb;
using System.Globalization;
using Eu.Teltaza.X1V1Gateway;

namespace Eu.Teltaza.X1V1Gateway
{
	public class X1V1DSUBManager : X1V1GatewayClientBase
	{
		/// <summary>
		/// Esegue una sottoscrizione e ritorna l'identificativo della sottoscrizione
		/// </summary>
		/// <param name="ConsumerReference"></param>
		/// <param name="TopicExpression"></param>
		/// <param name="DocumentFilter"></param>
		/// <param name="QueryId"></param>
		/// <param name="SubscriptionPolicy"></param>
		/// <param name="InitialTerminationTime"></param>
		/// <returns></returns>
		public string SubscribeRequest(string ConsumerReference, DSUBTopicExpression TopicExpression,  XDSbStoredQueryFilter DocumentFilter, string QueryId, X1V1SubscriptionPolicy SubscriptionPolicy, DateTime? InitialTerminationTime = null)
		{
			// The outer try converts failures from the steps the inner try does not cover, such as
			// template lookup, security handling, placeholder replacement and XML loading; an
			// X1V1GatewayException, including those raised further down, passes through unchanged.
			try
			{
				// The body template is fetched separately so it can be spliced into the generic
				// SOAP 1.2 envelope below.
				string body = X1V1SoapResourceManager.Get("DSUBSubscribeRequestBody");

				string Header = this.HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));
				// Inserting the body first means the later Replace calls also reach any
				// placeholders that the body template carries.
				Header = Header.Replace("PLACEHOLDER_BODY", body);
                // QueryId is checked only after both templates are loaded; a null or empty value
                // goes to ThrowMissingParameterException before anything is sent.
                if (String.IsNullOrEmpty(QueryId)) 
                    ThrowMissingParameterException("SubscribeRequest", "QueryId");

                string topicExpressionDialect = String.Empty;
				// Plain maps to the literal dialect "x1v1:plain"; every other value uses its enum
				// name with an "ihe:" prefix, so MinimalDocumentEntry becomes
				// "ihe:MinimalDocumentEntry".
				switch(TopicExpression)
				{
					case DSUBTopicExpression.Plain:
						topicExpressionDialect = "x1v1:plain";
						break;
					default:
						topicExpressionDialect = "ihe:" + TopicExpression.ToString();
						break;
				}
				Header = Header.Replace("PLACEHOLDER_TOPICEXPRESSION", topicExpressionDialect);

                // A null or DateTime.MinValue time yields an empty string, which drops the
                // InitialTerminationTime element from the request; any other value is written with
                // UTCDATETIMEFORMATTEMPLATE as given, with no time-zone conversion here.
                string initTerminationTime = InitialTerminationTime == null || InitialTerminationTime == DateTime.MinValue ? String.Empty :
                    String.Format("<wsnt:InitialTerminationTime>{0}</wsnt:InitialTerminationTime>", InitialTerminationTime.Value.ToString(UTCDATETIMEFORMATTEMPLATE));
                Header = Header.Replace("PLACEHOLDER_INITIALTERMINATIONTIME", initTerminationTime);

				//Imposta header policy
				Header = Header.Replace("PLACEHOLDER_POLICYUSERID", SubscriptionPolicy.UserId);
				// A null SubscriptionPolicy already fails on the UserId replacement above and ends
				// up wrapped as a SubscribeRequest Exception; a null property just removes its
				// placeholder, since String.Replace treats a null replacement as empty.
				Header = Header.Replace("PLACEHOLDER_POLICYROLE", SubscriptionPolicy.Role);
				Header = Header.Replace("PLACEHOLDER_POLICYSOURCEID", SubscriptionPolicy.SourceId);
				
                //Imposta consumer reference
                Header = Header.Replace("PLACEHOLDER_CONSUMERREFERENCE", ConsumerReference);

				// The document filter is rendered as stored-query slot XML by the static
				// X1V1XDSbManager.GenerateQueryFilters and fills PLACEHOLDER_STOREDQUERYSLOTS next
				// to the query id.
				string storedQuerySlots = X1V1XDSbManager.GenerateQueryFilters(DocumentFilter, false);

                // nella bozza del profilo viene previsto che si possa indicare direttamente l'id della query da sottoscrivere
                // e non una AdhocQuery (anche se quel caso è esplicitamente menzionato)
                Header = Header.Replace("PLACEHOLDER_ADHOCQUERY", QueryId);
                Header = Header.Replace("PLACEHOLDER_STOREDQUERYSLOTS", storedQuerySlots);

				//Azione in esecuzione
				string action = @"http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest";
				// Restores the base URL if a previous pull-point call on this instance extended
				// it, so the subscription goes to the base endpoint rather than to one ending in
				// an old subscription id.
				ResetWebServiceEndpoint();

				string result = string.Empty;
				// Gateway exceptions from the transport pass through as they are; any other
				// failure is logged and rewrapped with origin X1V1.
				try
				{
					result = SendSoapMessage(Header, action, WebServiceEndpoint);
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

				//Restituisce il risultato ottenuto dal server
				XmlDocument xmlResult = new XmlDocument();
				// An empty or malformed reply makes LoadXml throw, which the outer catch logs and
				// wraps as a SubscribeRequest Exception.
				xmlResult.LoadXml(result);

                string subscriptionId = X1V1GatewayClientBase.GetSingleNodeValue(xmlResult, @"SubscribeResponse/SubscriptionReference/ReferenceParameters/SubscriptionId");

                // A reply without a subscription id counts as failure, so callers never receive
                // null or an empty string from this method.
                if (String.IsNullOrEmpty(subscriptionId))
					throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Nessun SubscriptionId ritornato");

				return subscriptionId;
			}
			catch (X1V1GatewayException)
			{
				throw;
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new X1V1GatewayException("SubscribeRequest Exception", ex);
			}
		}	


  		/// <summary>
		/// Esegue la richiesta di Unsubscribe ad un sistema
		/// </summary>
		public void UnsubscribeRequest(string subscriptionId)
		{
			try
			{
                string header = this.HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));

                // The subscription id travels only as a SOAP header marked IsReferenceParameter; a
                // null id formats to an empty element, since string.Format renders null as empty.
                string additionalHeaders = 
                    string.Format(@"<ihe:SubscriptionId xmlns:ihe=""urn:ihe:iti:dsub:2009"" a:IsReferenceParameter=""true"">{0}</ihe:SubscriptionId>", 
                        subscriptionId);

                // The Unsubscribe body is empty because the target subscription is named in the
                // header above.
                string body = "<wsnt:Unsubscribe xmlns:wsnt=\"http://docs.oasis-open.org/wsn/b-2\"></wsnt:Unsubscribe>";
                
                header = header.Replace("PLACEHOLDER_BODY", body);
                header = header.Replace("PLACEHOLDER_ADDITIONALHEADERS", additionalHeaders);
                                
                //Azione in esecuzione
				string action = @"http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest";
				// Like SubscribeRequest, this first restores any URL extended by a pull-point
				// call, so the request goes to the base endpoint.
				ResetWebServiceEndpoint();

				string result = string.Empty;
				try
				{
					result = SendSoapMessage(header, action, WebServiceEndpoint);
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

				XmlDocument xmlResult = new XmlDocument();
				// The reply is parsed only to confirm it is well-formed XML; its content is not
				// examined, so a malformed reply surfaces as an UnsubscribeRequest Exception while
				// any well-formed reply returns normally.
				xmlResult.LoadXml(result);

            }
			catch (X1V1GatewayException)
			{
				throw;
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new X1V1GatewayException("UnsubscribeRequest Exception", ex);
			}
		}


        /// <summary>
        /// Asks the server to create a pull point, sending to the base URL extended with the
        /// subscription id and leaving that URL in place afterwards; failure is signalled only by
        /// exception. A null id fails inside CheckWebServiceEndpoint and is wrapped as a
        /// CreatePullPoint Exception.
        /// </summary>
        public void CreatePullPoint(string subscriptionId)
        {
            try
            {
                string header = this.HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));
                
                // The request body carries no parameters; the subscription is identified only by
                // the endpoint URL.
                string body = "<wsnt:CreatePullPoint xmlns:wsnt=\"http://docs.oasis-open.org/wsn/b-2\"></wsnt:CreatePullPoint>";

                header = header.Replace("PLACEHOLDER_BODY", body);

                // This changes the shared WebServiceEndpoint.Url until the next pull-point call or
                // a Subscribe/Unsubscribe on this instance restores it.
                CheckWebServiceEndpoint(subscriptionId);

                //Azione in esecuzione
                string action = @"http://docs.oasis-open.org/wsn/bw-2/PullPoint/CreatePullPointRequest";

                string result = string.Empty;
                try
                {
                    result = SendSoapMessage(header, action, WebServiceEndpoint);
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

                //Restituisce il risultato ottenuto dal server
                XmlDocument xmlResult = new XmlDocument();
                try
                {
                    xmlResult.LoadXml(result);
                    // The local-name() test matches the element whatever namespace prefix the
                    // server uses, anywhere below the root.
                    XmlNode createPullPointResponse = xmlResult.DocumentElement.SelectSingleNode(".//*[local-name()='CreatePullPointResponse']");
                    // Without a CreatePullPointResponse the call failed: an
                    // UnableToCreatePullPointFault contributes its ErrorCode and Description to
                    // the message, otherwise a generic error is raised.
                    if (createPullPointResponse == null)
                    {
                        XmlNode faultNode = xmlResult.DocumentElement.SelectSingleNode(".//*[local-name()='UnableToCreatePullPointFault']");
                        if (faultNode != null)
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1,
                                String.Format("UnableToCreatePullPointFault: Code = {0}, Description = {1}",
                                    X1V1GatewayClientBase.GetSingleNodeValue(faultNode, "ErrorCode"),
                                    X1V1GatewayClientBase.GetSingleNodeValue(faultNode, "Description")));
                        else
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "CreatePullPoint: undefined error");
                    }
                }
                catch (X1V1GatewayException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Failures while reading the reply, such as malformed XML, are logged and
                    // wrapped with origin Internal to set them apart from transport errors.
                    LogException(ex);
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Errore nell'elaborazione della risposta del server", ex);
                }
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException("CreatePullPoint Exception", ex);
            }
        }


        /// <summary>
        /// Removes the pull point using the same extended URL as CreatePullPoint, and treats
        /// anything but a DestroyPullPointResponse as failure.
        /// </summary>
        public void DestroyPullPoint(string subscriptionId)
        {
            // This check sits outside the try, so an empty id throws at once without being logged
            // or rewrapped.
            if (String.IsNullOrEmpty(subscriptionId))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Specificare una SubscriptionId valida");

            try
            {
                string header = this.HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));

                string body = "<wsnt:DestroyPullPoint xmlns:wsnt=\"http://docs.oasis-open.org/wsn/b-2\"/>";

                header = header.Replace("PLACEHOLDER_BODY", body);
                
                // Extends the endpoint URL with the subscription id, or leaves it unchanged if it
                // already ends with that id.
                CheckWebServiceEndpoint(subscriptionId);

                //Azione in esecuzione
                string action = @"http://docs.oasis-open.org/wsn/bw-2/PullPoint/DestroyPullPointRequest";

                string result = string.Empty;
                try
                {
                    result = SendSoapMessage(header, action, WebServiceEndpoint);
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

                //Restituisce il risultato ottenuto dal server
                XmlDocument xmlResult = new XmlDocument();
                try
                {
                    xmlResult.LoadXml(result);
                    XmlNode destroyPullPointResponse = xmlResult.DocumentElement.SelectSingleNode(".//*[local-name()='DestroyPullPointResponse']");
                    if (destroyPullPointResponse == null)
                    {
                        // A ResourceUnknownFault supplies its ErrorCode and Description for the
                        // message; any other reply without DestroyPullPointResponse gives a
                        // generic error.
                        XmlNode faultNode = xmlResult.DocumentElement.SelectSingleNode(".//*[local-name()='ResourceUnknownFault']");
                        if (faultNode != null)
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1,
                                String.Format("ResourceUnknownFault: Code = {0}, Description = {1}",
                                    X1V1GatewayClientBase.GetSingleNodeValue(faultNode, "ErrorCode"),
                                    X1V1GatewayClientBase.GetSingleNodeValue(faultNode, "Description")));
                        else
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "DestroyPullPoint: undefined error");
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
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException("DestroyPullPoint Exception", ex);
            }
        }


        /// <summary>
        /// Pulls notifications through GetMessages and then fetches each notified document from the
        /// given repository, returning them in notification order, one retrieved document per
        /// notified entry.
        /// </summary>
        public List<XDSbDocument> GetMessagesAndDocuments(string subscriptionId, EndpointConfiguration XDSbRepositoryEndpoint, DSUBTopicExpression SubscriptionTopic, int MaximumNumber = 1)
        {
            
            List<XDSbDocument> docList = new List<XDSbDocument>();
            
            // The repository endpoint is validated before any message is pulled; this exception is
            // thrown directly, outside any try.
            if (XDSbRepositoryEndpoint == null || String.IsNullOrEmpty(XDSbRepositoryEndpoint.Url))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Endpoint di Retrieve non correttamente configurato");
            // The messages are fetched after the repository endpoint is validated.
            List<XDSbDocument> notifiedDocuments = this.GetMessages(subscriptionId, SubscriptionTopic, MaximumNumber);


            // No notifications, or a topic GetMessages does not parse, yields an empty list and no
            // repository call.
            if(notifiedDocuments == null || notifiedDocuments.Count == 0)
                return docList;

            try
            {
                // A separate XDS.b manager does the retrieval; it shares this instance's security
                // token but points at the repository endpoint, so this manager's own endpoint URL
                // is not touched.
                X1V1XDSbManager wsm = new X1V1XDSbManager();
                wsm.SecurityToken = SecurityToken;
                wsm.WebServiceEndpoint = XDSbRepositoryEndpoint;

                foreach (XDSbDocument elem in notifiedDocuments)
                {
                    // Both ids are needed for a retrieval; the first entry missing either aborts
                    // the whole call, and documents already retrieved are not returned.
                    if (String.IsNullOrEmpty(elem.RepositoryUniqueId) || String.IsNullOrEmpty(elem.DocumentUniqueId))
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "X1V1DSUBManager.GetMessagesAndDocuments: impossibile recuperare il documento, informazioni ritornate insufficienti");
                    docList.Add(wsm.RetrieveDocumentSet(elem.DocumentUniqueId, elem.RepositoryUniqueId));
                }
                return docList;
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
        /// Pulls up to MaximumNumber notifications from the subscription's pull point and turns
        /// each Message into an XDSbDocument describing, but not containing, the notified document.
        /// Only the MinimalDocumentEntry and FullDocumentEntry topics produce entries; for any
        /// other topic the messages are read but the list stays empty.
        /// </summary>
        public List<XDSbDocument> GetMessages(string subscriptionId, DSUBTopicExpression SubscriptionTopic, int MaximumNumber = 1)
        {
            // An empty id is rejected before the try, so it is neither logged nor rewrapped.
            if(String.IsNullOrEmpty(subscriptionId))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "Specificare una SubscriptionId valida");

            List<XDSbDocument> docList = new List<XDSbDocument>();

            try
            {
                string header = this.HandleSecurity(X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12"));

                // MaximumNumber is written as given; the default of 1 asks for at most one
                // notification per call.
                string body = @"<wsnt:GetMessages xmlns:wsnt=""http://docs.oasis-open.org/wsn/b-2"">" +
                    String.Format(@"   <wsnt:MaximumNumber>{0}</wsnt:MaximumNumber>", MaximumNumber) +
                    @"</wsnt:GetMessages>";

                header = header.Replace("PLACEHOLDER_BODY", body);

                // Sends to the pull-point URL: the base endpoint URL followed by "/" and the
                // subscription id, so a base ending in "/pull" with id "abc" becomes
                // ".../pull/abc".
                CheckWebServiceEndpoint(subscriptionId);
                                
                //Azione in esecuzione
                string action = @"http://docs.oasis-open.org/wsn/bw-2/PullPoint/GetMessagesRequest";

                string result = string.Empty;
                try
                {
                    result = SendSoapMessage(header, action, WebServiceEndpoint);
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

                //Restituisce il risultato ottenuto dal server
                XmlDocument xmlResult = new XmlDocument();
                try
                {
                    xmlResult.LoadXml(result);
                    // Only the first NotificationMessage in the reply is read; a reply with none
                    // is treated as an empty queue and returns an empty list rather than failing.
                    XmlNode notificationMessage = xmlResult.DocumentElement.SelectSingleNode(".//*[local-name()='NotificationMessage']");
                    if (notificationMessage == null)
                    {
                        LogMessage("X1V1DSUBManager.GetMessages: no messages");
                        return docList;
                    }

                    XmlNodeList messages = notificationMessage.SelectNodes(".//*[local-name()='Message']");
                    // A NotificationMessage with no Message element is treated as an error and
                    // throws.
                    if (messages == null || messages.Count == 0)
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "X1V1DSUBManager.GetMessages: mancano nodi Message");

                    foreach (XmlNode elem in messages)
                    {
                        switch (SubscriptionTopic)
                        {
                            case DSUBTopicExpression.MinimalDocumentEntry:
                                // For the minimal topic only the repository and document unique
                                // ids are taken, from the RetrieveDocumentSetRequest in the
                                // message; they are stored as GetSingleNodeValue returns them and
                                // checked only by GetMessagesAndDocuments.
                                string repositoryUniqueId = X1V1GatewayClientBase.GetSingleNodeValue(elem, "RetrieveDocumentSetRequest/DocumentRequest/RepositoryUniqueId");
                                string documentUniqueId = X1V1GatewayClientBase.GetSingleNodeValue(elem, "RetrieveDocumentSetRequest/DocumentRequest/DocumentUniqueId");
                                XDSbDocument doc = new XDSbDocument();
                                doc.RepositoryUniqueId = repositoryUniqueId;
                                doc.DocumentUniqueId = documentUniqueId;
                                docList.Add(doc);
                                break;
                            case DSUBTopicExpression.FullDocumentEntry:
                                XDSbDocument doc2 = new XDSbDocument();

                                // The document unique id comes from the ExternalIdentifier whose
                                // grandchild has value XDSDocumentEntry.uniqueId, the repository
                                // id from the repositoryUniqueId slot; if either is absent
                                // SelectSingleNode returns null, the dereference throws and the
                                // whole batch fails with origin Internal.
                                doc2.DocumentUniqueId = elem.SelectSingleNode(".//*[local-name()='ExternalIdentifier'][*/*/@value='XDSDocumentEntry.uniqueId']")
                                    .Attributes["value"].Value;
                                doc2.RepositoryUniqueId = elem.SelectSingleNode(".//*[local-name()='Slot'][@name='repositoryUniqueId']/*[local-name()='ValueList']/*[local-name()='Value']")
                                    .InnerText.Trim();

                                // The creationTime slot is required in the same way.
                                string dateString = elem.SelectSingleNode(".//*[local-name()='Slot'][@name='creationTime']/*[local-name()='ValueList']/*[local-name()='Value']")
                                    .InnerText.Trim();
                                // ISO8601 times in XDS get generate from a conformant CDA with creationTime element
                                // in other cases the documents don't have quite the same format (B2B: just dates; XDSb test kit: not separated)
                                string[] formats = { SIMPLEDATEFORMATTEMPLATE, "yyyyMMddHHmm", BIRTHDATEFORMATTEMPLATE };
                                DateTime dateTime;
                                // The string must match one of the three formats exactly, for
                                // instance twelve digits from year to minute for "yyyyMMddHHmm";
                                // if none matches, creationTime keeps whatever XDSbDocument set.
                                if (DateTime.TryParseExact(dateString, formats, new CultureInfo("en-US"), DateTimeStyles.None, out dateTime))
                                {
                                    doc2.creationTime = dateTime;
                                }

                                string documentExtPatId = null;

                                // The patient id is optional: a missing ExternalIdentifier with
                                // this identification scheme throws inside the try, is logged, and
                                // leaves documentExtPatId null.
                                try
                                {
                                    documentExtPatId = elem.SelectSingleNode(".//*[local-name()='ExternalIdentifier'][@identificationScheme='urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427']")
                                    .Attributes["value"].Value;
                                }
                                catch (Exception)
                                {
                                    LogMessage("X1V1DSUBManager.GetMessages: no XDSDocumentEntry.patientId");
                                }
                                if (!string.IsNullOrEmpty(documentExtPatId))
                                {
                                    // ID^^^&lt;Assigning Authority Namespace ID&gt;&amp;lt;Assigning Authority Universal ID&gt;&amp;lt;Assigning Authority UniversalIdType&gt;&lt;^PatI^^&amp;gt;&amp;2.16.840.1.113883.2.9.2.20.3.1.2&amp;ISO
                                    string[] documentExtPatIdComponents = documentExtPatId.Split('^');
                                    if (documentExtPatIdComponents.Length > 0)
                                    {
                                        // The first '^' component is the patient's own id, e.g.
                                        // "123".
                                        doc2.patientId.ID = documentExtPatIdComponents[0];
                                    }
                                    // The fourth '^' component holds the assigning authority, and
                                    // the text between its first and last '&' becomes
                                    // AuthorityDomainId. For "123^^^&1.2.3&ISO", i is 1 and length
                                    // is 6 - 1 = 5, giving "1.2.3". With fewer than two '&' the
                                    // length is negative, Substring throws and the batch fails
                                    // with origin Internal.
                                    if (documentExtPatIdComponents.Length > 3)
                                    {
                                        string uniqueID = documentExtPatIdComponents[3];
                                        int i = uniqueID.IndexOf('&') + 1;
                                        int length = uniqueID.LastIndexOf('&') - i;
                                        doc2.patientId.AuthorityDomainId = documentExtPatIdComponents[3].Substring(i, length);
                                    }
                                }
                                // Each affinity-domain metadata entry already on the new document
                                // is looked up by its classification scheme; entries without a
                                // matching Classification keep their values.
                                foreach (AffinityDomainMetadataValue val in doc2.AffinityDomainMetadata.Values)
                                {
                                    XmlNode classification = elem.SelectSingleNode(".//*[local-name()='Classification'][@classificationScheme='" + val.ClassificationScheme + "']");
                                    if (classification != null)
                                    {
                                        // A matched Classification must carry a nodeRepresentation
                                        // attribute and a codingScheme slot or the batch fails;
                                        // the localized display name below is optional and only
                                        // logged when missing.
                                        val.Value = classification.Attributes["nodeRepresentation"].Value;
                                        val.codingScheme = classification.SelectSingleNode("./*[local-name()='Slot'][@name='codingScheme']/*[local-name()='ValueList']/*[local-name()='Value']")
                                            .InnerText.Trim();
                                        try
                                        {
                                            val.DisplayName = classification.SelectSingleNode("./*[local-name()='Name']/*[local-name()='LocalizedString']")
                                                .Attributes["value"].Value;
                                        }
                                        catch (Exception) { LogMessage("X1V1DSUBManager.GetMessages: no LocalizedString for Classification: " + val.ClassificationScheme); }
                                    }
                                }

                                docList.Add(doc2);
                                break;
                        }
                    }
                    return docList;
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
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new X1V1GatewayException("GetMessages Exception", ex);
            }            
        }
        
        /// <summary>
        /// Record which endpoint object CheckWebServiceEndpoint extended and its URL before and
        /// after, so ResetWebServiceEndpoint can undo only its own change; extendedEndpoint is null
        /// when nothing is pending.
        /// </summary>
        private object extendedEndpoint;
        private string extendedEndpointBaseUrl;
        private string extendedEndpointUrl;

        /// <summary>
        /// Puts back the base URL only when the recorded endpoint is still the assigned
        /// WebServiceEndpoint and its URL is still the one set here, so a URL or endpoint replaced
        /// by the caller meanwhile is left alone; the record is cleared either way.
        /// </summary>
        private void ResetWebServiceEndpoint()
        {
            if (extendedEndpoint != null && ReferenceEquals(extendedEndpoint, WebServiceEndpoint) && WebServiceEndpoint.Url == extendedEndpointUrl)
                WebServiceEndpoint.Url = extendedEndpointBaseUrl;
            extendedEndpoint = null;
        }

        /// <summary>
        /// Resets first so extensions never stack, then appends the id unless the URL already ends
        /// with it: base ".../pull" and id "abc" give ".../pull/abc", and a base already ending in
        /// "/" gets no second slash. An empty id always matches EndsWith, and a URL already ending
        /// with the id is left unchanged and unrecorded.
        /// </summary>
        private void CheckWebServiceEndpoint(string subscriptionId)
        {
            ResetWebServiceEndpoint();
            if (!WebServiceEndpoint.Url.EndsWith(subscriptionId))
            {
                extendedEndpoint = WebServiceEndpoint;
                extendedEndpointBaseUrl = WebServiceEndpoint.Url;
                if (!WebServiceEndpoint.Url.EndsWith("/"))
                    WebServiceEndpoint.Url += "/";

                WebServiceEndpoint.Url += subscriptionId;
                extendedEndpointUrl = WebServiceEndpoint.Url;
            }
        }
 	}
}
