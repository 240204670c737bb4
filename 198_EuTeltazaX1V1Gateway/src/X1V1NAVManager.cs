using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using It.Eim.Logging;
using OpenPop.Mime;
using OpenPop.Mime.Header;
using OpenPop.Pop3;
using OpenPop.Pop3.Exceptions;
using Eu.Teltaza.X1V1Gateway.DAL;

namespace Eu.Teltaza.X1V1Gateway
{
	#region ========================= class X1V1NAVManager =========================

	/// <summary>
	/// Reads document notifications from a POP3 mailbox and can store them in a local OleDb
	/// database. It can also fetch the linked documents through XDSb, and acknowledges
	/// notifications by deleting their mails.
	/// </summary>
	public class X1V1NAVManager : X1V1GatewayClientBase
	{
		/// <summary>
		/// Caps both reading and acknowledging per call. Acknowledging also needs at least one id.
		/// </summary>
		internal const int Notifications_MaxNotificationsLimit= 30;

		/// <summary>
		/// Stays null until LocalDbConnectionString is set, and persistOnDatabase requires it to be
		/// set.
		/// </summary>
		internal DbConnectionStringBuilder Notifications_LocalDbConnectionStringBuilder { get; set; }

		public EndpointConfiguration RegistryEndpoint;
		public EndpointConfiguration RepositoryEndpoint;

		public string Pop3Address
		{ get; set;}
		public int Pop3PortNumber
		{ get; set; }
		public bool Pop3UseSSL
		{ get; set; }

		public string Pop3AccountName
		{ get; set; }
		public string Pop3Password
		{ get; set; }

		/// <summary>
		/// Stringa di connessione al DB locale, opzionale.
		/// </summary>
		public string LocalDbConnectionString
		{
			get
			{
				if (Notifications_LocalDbConnectionStringBuilder == null)
					return null;

				return Notifications_LocalDbConnectionStringBuilder.ConnectionString;
			}
			// Null or empty values are rejected, so the setting cannot be cleared through this
			// property.
			set
			{
				if (String.IsNullOrEmpty(value))
				{
					throw new X1V1GatewayException(
						"Errore: la stringa di connessione al database locale e` vuota."
					);
				}
				// The new builder replaces the old one before the value is parsed. If parsing
				// fails, the getter returns the empty builder's string, not the previous value.
				Notifications_LocalDbConnectionStringBuilder= new DbConnectionStringBuilder();
				try
				{
					Notifications_LocalDbConnectionStringBuilder.ConnectionString= value;
				}
				catch (Exception ex)
				{
					throw new X1V1GatewayException(
						"Stringa di connessione al database locale non corretta", ex);
				}
			}
		}

		#region ____ Costruttori ____

		/// <summary>
		/// Both endpoints start without a Url, and GetNotificationsAndDocuments refuses to run
		/// until both are set.
		/// </summary>
		public X1V1NAVManager()
		{
			RegistryEndpoint= new EndpointConfiguration();
			RepositoryEndpoint = new EndpointConfiguration();
		}
		#endregion // Costruttori


		#region ____ Pubblici ____

		[Obsolete("Usare GetNotifications()")]
		public Collection<X1V1Notification> Notifications_GetNotifications(int maxNotifications, bool persistOnDatabase)
		{
			return GetNotifications(maxNotifications, persistOnDatabase);
		}

		/// <summary>
		/// Ricezione delle notifiche di nuovi documenti firmati salvati sul repository. 
		/// Il flusso serve per avvisare che un nuovo documento e` stato reso disponibile e puo` essere scaricato.
		/// Le notifiche inviate ancora non “lette” o “riconosciute” dal client verranno continuamente rinviate ai client in gestione. 
		/// Per leggere la notifica e` necessario inviare il riconoscimento alla ricezione della notifica (vedi metodo AcknowledgeNotifications)
		/// Le notifiche vengono cancellate dopo un grace period pari al numero di giorni configurato lato server.
		/// </summary>
		/// <param name="maxNotifications"></param>
		/// <param name="persistOnDatabase"></param>
		/// <returns></returns>
		public Collection<X1V1Notification> GetNotifications(int maxNotifications, bool persistOnDatabase)
		{
			try
			{
				// The log line names address, port, SSL flag and account, but not the password.
				LogMessage($"Invocata GetNotifications({maxNotifications},{persistOnDatabase}) verso il server POP3: IP={Pop3Address}, porta={Pop3PortNumber}, SSL={Pop3UseSSL}, account={Pop3AccountName}", LoggingLevel.Info);
				// Leggi le notifiche
				Collection<X1V1Notification> notificationList= InnerGetNotifications(maxNotifications, persistOnDatabase);
				// Scrivi nel LOG le informazioni di risposta
				string reply= $"GetNotifications ha ritornato {notificationList.Count} notifiche; lista degli id: ";
				foreach (var notification in notificationList) reply += notification.MessageId + ", ";
				LogMessage(reply, LoggingLevel.Info);

				return notificationList;
			}
			catch (Exception ex)
			{
				LogException(ex);
				// Every failure is logged and wrapped again, including X1V1GatewayException raised
				// inside, so callers see one more layer carrying the same message.
				throw new X1V1GatewayException(ex.Message, ex);
			}
		}


		[Obsolete("Usare GetNotificationsAndDocuments()")]
		public Collection<X1V1Notification> Notifications_GetNotificationsAndDocuments(int maxNotifications, bool persistOnDatabase, X1V1SecurityToken securityToken)
		{
			return GetNotificationsAndDocuments(maxNotifications, persistOnDatabase, securityToken);
		}

		/// <summary>
		/// Ricezione delle notifiche di nuovi documenti firmati salvati sul repository.
		/// Il flusso serve per avvisare che un nuovo documento e` stato reso disponibile e puo` essere scaricato.
		/// Questo metodo estende GetNotifications(): per ciascuna notifica ritorna anche i documenti associati, scaricandoli
		/// con il token SAML.
		/// </summary>
		/// <param name="maxNotifications"></param>
		/// <param name="persistOnDatabase"></param>
		/// <param name="securityToken"></param>
		/// <returns></returns>
		public Collection<X1V1Notification> GetNotificationsAndDocuments(int maxNotifications, bool persistOnDatabase, X1V1SecurityToken securityToken)
		{
			try
			{
				LogMessage($"Invocata GetNotificationsAndDocuments({maxNotifications},{persistOnDatabase},{(securityToken == null ? "<null>" : "<SAML>")}) verso il server POP3: IP={Pop3Address}, porta={Pop3PortNumber}, SSL={Pop3UseSSL}, account={Pop3AccountName}", LoggingLevel.Info);

				// Se le url non sono configurate, dai errore
				if (String.IsNullOrEmpty(RegistryEndpoint.Url) || String.IsNullOrEmpty(RepositoryEndpoint.Url))
				{
					string errorMessage = "Le URL di RegistryStoredQuery e DocumentRepositoryRetrieveDocumentSet devono essere configurate per poter usare questo metodo.";
					throw new X1V1GatewayException(errorMessage);
				}

				// Se non e` stata passata la SAML assertion, dai errore
				if (securityToken == null)
				{
					string errorMessage = "La SAML assertion (security token) non e` stata valorizzata.";
					throw new X1V1GatewayException(errorMessage);
				}

				// Leggi le notifiche
				Collection<X1V1Notification> notificationList = InnerGetNotifications(maxNotifications, persistOnDatabase);
				if (notificationList==null)
				{
					string errorMessage = "Errore durante la lettura delle notifiche: GetNotifications() ha ritornato null.";
					throw new X1V1GatewayException(errorMessage);
				}

				// Recupera i documenti associati a ciascuna notifica
				WebServiceConfig config = new WebServiceConfig();
				config.Version = SoapVersion.SOAP12;
				// One filter is reused for every document; only the entry UUID changes between
				// queries.
				XDSbStoredQueryFilter filter = new XDSbStoredQueryFilter();
				foreach (var notification in notificationList)
				{
					var documentList=notification.DocumentList;
					if (documentList == null)
					{ 
						string errorMessage = "Errore durante la lettura delle notifiche: DocumentList e` null.";
						throw new X1V1GatewayException(errorMessage);
					}

					foreach (var document in documentList)
					{
						// Definizione del filtro
						filter.XDSDocumentEntryEntryUUID = document.XDSDocumentEntryEntryUUID;

						// Invocazione della StoredQuery RegistryStoredQuery
						using (X1V1XDSbManager xdsbManager = new X1V1XDSbManager())
						{
							// The same manager first queries the registry and is then pointed at
							// the repository, so GetDocuments must run before the second Clone.
							// Clone leaves the manager's certificate as it was.
							xdsbManager.WebServiceEndpoint.Clone(RegistryEndpoint);
							xdsbManager.SecurityToken = securityToken;

							// A null result aborts the whole call. Documents already retrieved for
							// earlier notifications are not returned, and no mail has been
							// deleted.
							XDSbDocumentMetadata metadataList = xdsbManager.GetDocuments(filter, null, XDSbQueryReturnType.LeafClass);

							if (metadataList == null)
							{
								string errorMessage = "Errore durante la lettura dei documenti: docIdList e` null o vuota.";
								throw new X1V1GatewayException(errorMessage);
							}

							xdsbManager.WebServiceEndpoint.Clone(RepositoryEndpoint);
							var xDSbDocument=xdsbManager.RetrieveDocumentSet(metadataList.DocumentUniqueId, metadataList.repositoryUniqueId);
							// The retrieved document is stored on the notification entry, so the
							// returned list carries both.
							document.XDSbDocument = xDSbDocument;
						}
					}
				}


				// Scrivi nel LOG le informazioni di risposta
				string reply= $"GetNotificationsAndDocuments ha ritornato {notificationList.Count} notifiche; lista degli id: ";
				foreach (var notification in notificationList) reply += notification.MessageId + ", ";
				LogMessage(reply, LoggingLevel.Info);

				return notificationList;
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new X1V1GatewayException(ex.Message, ex);
			}
		}



		[Obsolete("Usare AcknowledgeNotifications()")]
		public void Notifications_AcknowledgeNotifications(Collection<string> notificationIdList)
		{
			AcknowledgeNotifications(notificationIdList);
		}

		/// <summary>
		/// Riconoscimento delle notifiche di nuovi documenti firmati salvati sul repository
		/// e per le quali sono stati scaricati tutti i documenti.
		/// </summary>
		/// <param name="notificationIdList"></param>
		public void AcknowledgeNotifications(Collection<string> notificationIdList)
		{
			try
			{
				// Scrivi nel LOG le informazioni di richiesta
				string request = $"Invocata AcknowledgeNotifications verso il server POP3: IP={Pop3Address}, porta={Pop3PortNumber}, SSL={Pop3UseSSL}, account={Pop3AccountName}";
				if (notificationIdList != null)
				{
					request += "; lista degli id: ";
					foreach (var notificationId in notificationIdList) request += notificationId + ", ";
				}
				LogMessage(request, LoggingLevel.Info);

				// Checked after logging, so a rejected call still leaves a log line.
				if (notificationIdList == null)
				{
					string errorMessage = "La lista delle notifiche e` null.";
					throw new X1V1GatewayException(errorMessage);
				}
				// Evita l'utilizzo di questa funzione se non ci sono messaggi o se sono stati richiesti troppi messaggi
				if (notificationIdList.Count == 0 || notificationIdList.Count > Notifications_MaxNotificationsLimit)
				{
					string errorMessage = String.Format(
						"Sono state richieste {0} notifiche. E` possibile richiedere da 1 a {1} notifiche alla volta.",
						notificationIdList.Count, Notifications_MaxNotificationsLimit);
					throw new X1V1GatewayException(errorMessage);
				}

				// The non-null id list selects the acknowledge path; the first two arguments are
				// not used there.
				MailExceptionWrapper(0, false, notificationIdList);
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new X1V1GatewayException(ex.Message, ex);
			}
		}
		#endregion ____ Pubblici ____


		#region ____ Utilita` interne ____

		/// <summary>
		/// Ricezione delle notifiche
		/// </summary>
		/// <param name="maxNotifications"></param>
		/// <param name="persistOnDatabase"></param>
		/// <returns></returns>
		private Collection<X1V1Notification> InnerGetNotifications(int maxNotifications, bool persistOnDatabase)
		{
			// Verifica che i parametri siano tutti impostati correttamente
			if (!(
				!String.IsNullOrEmpty(Pop3Address) &&
				Pop3PortNumber != 0 &&
				!String.IsNullOrEmpty(Pop3AccountName) &&
				!String.IsNullOrEmpty(Pop3Password))
			)
			{
				// Port 0 counts as unconfigured. Pop3UseSSL is not checked.
				string errorMessage = "Errore: gli estremi per la connessione al mail server non sono configurati correttamente.";
				throw new X1V1GatewayException(errorMessage);
			}

			// Evita l'utilizzo di questa funzione se sono stati richiesti troppi messaggi
			if (maxNotifications>Notifications_MaxNotificationsLimit)
			{ 
				// Only the upper bound is checked. Zero or a negative value gives an empty list,
				// because the read loop runs up to Math.Min(count, max).
				string errorMessage = String.Format(
					"Sono state richieste {0} notifiche. E` possibile richiedere al massimo {1} notifiche alla volta.",
					maxNotifications, Notifications_MaxNotificationsLimit);
				throw new X1V1GatewayException(errorMessage);
			}

			// Connesso alla mail, leggi le mail
			return MailExceptionWrapper(maxNotifications, persistOnDatabase, null);
		}

		private static bool certificateValidator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors)
		{
			return true;
		}

		/// <summary>
		/// Wrapper per gestire le eccezioni specifiche generate dalla connessione al mail server.
		/// Identifica la richiesta e fa partire l'apposita sequenza di azioni verso il server.
		/// 
		/// Ritorna null se notificationIdList!=null, altrimenti ritorna la lista delle notifiche.
		/// </summary>
		private Collection<X1V1Notification> MailExceptionWrapper(int maxNotifications, bool persistOnDatabase, Collection<string> notificationIdList)
		{
			Pop3Client pop3Client = null;
			try
			{
				// The session closes at the end of this block. Under POP3, messages marked by
				// DeleteMessage are removed only when the session ends normally.
				using (pop3Client = new Pop3Client())
				{
					// Se la connessione e` gia` aperta, chiudila
					if (pop3Client.Connected)
						pop3Client.Disconnect();

					// When SSLCertificateValidation is false, the connection uses
					// certificateValidator, which returns true for every certificate. Connect and
					// receive timeouts are then both 60000.
					if (!SSLCertificateValidation)
					{
						pop3Client.Connect(Pop3Address, Pop3PortNumber, Pop3UseSSL, 60000, 60000, certificateValidator);
					}
					else
					{
						pop3Client.Connect(Pop3Address, Pop3PortNumber, Pop3UseSSL);
					}
					pop3Client.Authenticate(Pop3AccountName, Pop3Password);

					// Ricezione delle notifiche
					if (notificationIdList == null)
					{
						return ReceiveNotificationsFromServer(pop3Client, maxNotifications, persistOnDatabase);
					}
					// Riconoscimento delle notifiche
					else
					{
						SendAcknowledgeToServer(pop3Client, notificationIdList);
						// Null marks the acknowledge path; the read path always gets a list.
						return null;
					}
				} // using()
			}
			catch (InvalidLoginException ex)
			{
				string reply = "The server did not accept the user credentials! (POP3 Server Authentication)";
				throw new X1V1GatewayException(reply, ex);
			}
			catch (PopServerNotFoundException ex)
			{
				string reply = "The server could not be found. (POP3 Retrieval)";
				throw new X1V1GatewayException(reply, ex);
			}
			catch (PopServerLockedException ex)
			{
				string reply = "The mailbox is locked. It might be in use or under maintenance. Are you connected elsewhere? (POP3 Account Locked)";
				throw new X1V1GatewayException(reply, ex);
			}
			catch (LoginDelayException ex)
			{
				string reply = "Login not allowed. Server enforces delay between logins. Have you connected recently? (POP3 Account Login Delay)";
				throw new X1V1GatewayException(reply, ex);
			}
			catch (Exception ex)
			{ 
				// Known POP3 failures get specific messages. Anything else, including errors
				// already wrapped by the helpers, is wrapped once more with its own message.
				throw new X1V1GatewayException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Reads messages 1 to min(count, max). One bad message aborts the read and returns
		/// nothing, but notifications already stored stay in the database, because each is
		/// committed separately.
		/// </summary>
		private Collection<X1V1Notification> ReceiveNotificationsFromServer(Pop3Client pop3Client, int maxNotifications, bool persistOnDatabase)
		{
			// Verifica che i parametri siano tutti impostati correttamente, a seconda di cosa e` stato richiesto:
			// se e` richiesta la scrittura su DB locale, verifica che la stringa di conn sia valorizzata.
			if (persistOnDatabase && Notifications_LocalDbConnectionStringBuilder == null)
			{
				string errorMessage = "Errore: e` stato richiesto il salvataggio su DB locale ma non e` stata configurata la stringa di connessione.";
				throw new X1V1GatewayException(errorMessage);
			}

			Collection<X1V1Notification> notificationList = new Collection<X1V1Notification>();

			// Ottieni il numero di tutti i messaggi
			int messageCount = pop3Client.GetMessageCount();
			// Riduci il numero di messaggi se richiesto
			messageCount = Math.Min(messageCount, maxNotifications);

			// Ricezione delle mail dal mail server
			int realCount = 0;
			// POP3 message numbers start at 1. Example: 45 on the server and max 30 means messages
			// 1 to 30 are read.
			for (int i = 1; i <= messageCount; i++)
			{
				try 
				{
					Message message = pop3Client.GetMessage(i);

					realCount++;

					// Content-Type: multipart/mixed
					if (!message.MessagePart.ContentType.MediaType.StartsWith("multipart/mixed"))
					{
						string errorMessage = String.Format(
							"Errore: la mail con MessageId={0} non e` nel formato richiesto multipart/mixed.",
							message.Headers.MessageId);
						throw new X1V1GatewayException(errorMessage);
					}
					if (message.MessagePart.MessageParts==null)
					{
						string errorMessage = String.Format(
							"Errore: la mail con MessageId={0} non contiene sezioni MIME.",
							message.Headers.MessageId);
						throw new X1V1GatewayException(errorMessage);
					}

					bool notificationFound = false;
					foreach (var messagePart in message.MessagePart.MessageParts)
					{
						// Only the first application/xml part is used; the break below skips any
						// later one.
						if (messagePart.ContentType.MediaType.StartsWith("application/xml"))
						{
							notificationFound = true;

							// Lettura di tutto il messaggio
							byte[] msgPart = messagePart.Body;
							MemoryStream msgStream = new MemoryStream(msgPart);
							XmlDocument msgXmlDoc = new XmlDocument();
							msgXmlDoc.Load(msgStream);
							XmlNamespaceManager nsmgr = new XmlNamespaceManager(msgXmlDoc.NameTable);
							// The prefix "a" maps the XML-DSig namespace for the XPath queries
							// below.
							nsmgr.AddNamespace("a", "http://www.w3.org/2000/09/xmldsig#");
							// Recupero di informazioni specifiche
							XmlNode node = msgXmlDoc.SelectSingleNode("/a:Signature/a:Object/a:SignatureProperties/a:SignatureProperty[@Id=\"recommendedRegistry\"]", nsmgr);
							// If the recommendedRegistry property is missing, node is null. The
							// resulting exception is caught below and reported as a generic read
							// error.
							string recommendedRegistry = node.InnerText.Trim();

							// Inserimento nella lista
							X1V1Notification notificationRow = new X1V1Notification();
							notificationRow.MessageId = message.Headers.MessageId;

							notificationRow.MessageDatetime = message.Headers.DateSent;
							notificationRow.MessageSubject = message.Headers.Subject;
							notificationRow.MessageType = X1V1Notification.NotificationType.Document; // ad oggi l'unica possibile
							notificationRow.RecommendedRegistry = recommendedRegistry;
							// The raw mail is decoded as UTF-8 whatever charset it declares.
							notificationRow.RawMessage = System.Text.Encoding.UTF8.GetString(message.RawMessage);
							LogMessage("Messaggio originale:\r\n\r\n" + notificationRow.RawMessage, LoggingLevel.Trace);

							// Inserimento della lista di documenti
							XmlNodeList documentList = msgXmlDoc.SelectNodes("/a:Signature/a:Object/a:Manifest/a:Reference", nsmgr);
							foreach (XmlNode node2 in documentList)
							{
								// Each Manifest Reference URI is taken as the entry UUID. A
								// Reference without URI throws and aborts the whole read.
								string XDSDocumentEntryEntryUUID = node2.Attributes["URI"].Value;

								X1V1Notification.NotificationDocument documentRow = new X1V1Notification.NotificationDocument();
								documentRow.XDSDocumentEntryEntryUUID = XDSDocumentEntryEntryUUID;

								notificationRow.DocumentList.Add(documentRow);
							}

							notificationList.Add(notificationRow);

							// Scrittura su DB
							if (persistOnDatabase)
								WriteNotificationOnLocalDatabase(notificationRow);

							// Trovata la parte che interessava, non andare avanti con le altre parti
							break;
						}
					}
					// Validazione
					if (!notificationFound)
					{
						string errorMessage = String.Format(
							"Errore: la mail con MessageId={0} non contiene la sezione richiesta application/xml.",
								message.Headers.MessageId);
						throw new X1V1GatewayException(errorMessage);
					}
				}
				catch (Exception ex)
				{
					// Every per-message error, including the format checks above, gets this
					// generic message; the specific one is kept as inner exception.
					string reply = "Errore: durante la lettura delle mail dal server.";
					throw new X1V1GatewayException(reply, ex);
				}
			} // end for

			return notificationList;
		}

		/// <summary>
		/// Deletes each mail whose Message-Id is in the list. Matched ids are removed from the
		/// caller's collection, so afterwards it holds only the ids that were not found.
		/// </summary>
		private void SendAcknowledgeToServer(Pop3Client pop3Client, Collection<string> notificationIdList)
		{
			// The copy keeps the original order for the error message, since the live list shrinks
			// as ids are matched.
			string[] notificationIdArray = new string[notificationIdList.Count];
			notificationIdList.CopyTo(notificationIdArray, 0);

			int j = 0;
			// Ottieni il numero di tutti i messaggi
			int messageCount = pop3Client.GetMessageCount();

			// Riconoscimento dei messaggi
			for (int i = 1; i <= messageCount; i++)
			{
				try
				{
					MessageHeader messageHeaders = pop3Client.GetMessageHeaders(i);

					// After a Remove the loop breaks at once, so the index shift in the live list
					// is never used.
					for (j = notificationIdList.Count - 1; j >= 0; j--)
					{
						// Se ho trovato il messaggio da riconoscere, cancellalo e passa al messaggio successivo
						string messageId = notificationIdList[j];
						if (!String.IsNullOrEmpty(messageId) && messageId == messageHeaders.MessageId)
						{
							pop3Client.DeleteMessage(i);
							notificationIdList.Remove(messageId);
							break;
						}
					}

					// Tutte le notifiche riconosciute, interrompi il ciclo
					if (notificationIdList.Count == 0) return;
				}
				catch (Exception ex)
				{
					// j is where the inner loop stopped. It is -1 if no id matched, which gives
					// null.
					string failedMessageId = (j >= 0 && j < notificationIdArray.Length) ? notificationIdArray[j] : null;
					string reply = String.Format("Errore durante la cancellazione della mail con MessageId={0}", failedMessageId);
					throw new X1V1GatewayException(reply, ex);
				}
			} // end for
		}

		/// <summary>
		/// Inserisce una notifica ricevuta via mail all'interno del registro locale.
		/// </summary>
		/// <param name="notification"></param>
		private void WriteNotificationOnLocalDatabase(X1V1Notification notification)
		{
			// Both inserts and the id read run in one transaction, so a notification and its
			// details commit together or not at all.
			OleDbCommand cmd = null;
			try
			{
				OleDbConnection conn = new OleDbConnection(LocalDbConnectionString);
				if (conn == null)
				{
					string errorMessage = "Errore durante la connessione al DB locale.";
					throw new X1V1GatewayException(errorMessage);
				}

				// The provider decides how the new id is read back: sequence CURRVAL for the two
				// Oracle providers, @@Identity otherwise.
				bool databaseIsOracle = false;
				if (
					String.Compare(conn.Provider, "MSDAORA.1", true) == 0 ||
					String.Compare(conn.Provider, "OraOLEDB.Oracle.1", true) == 0)
					databaseIsOracle = true;

				conn.Open();
				cmd = conn.CreateCommand();

				cmd.Transaction = conn.BeginTransaction();

				// Notification header
				cmd.CommandText = "INSERT INTO X1V1Notifications ( MessageId," +
					"MessageDatetime," +
					"MessageSubject," +
					"MessageType," +
					"RecommendedRegistry," +
					"RawMessageBody) VALUES ( ?,?,?,?,?,?)";
				// OleDb binds ? placeholders by position, so parameter order must match the column
				// list, not the names.
				cmd.Parameters.Add(new OleDbParameter("@MessageId", notification.MessageId));
				cmd.Parameters.Add(new OleDbParameter("@MessageDatetime", notification.MessageDatetime));
				cmd.Parameters.Add(new OleDbParameter("@MessageSubject", notification.MessageSubject));
				cmd.Parameters.Add(new OleDbParameter("@MessageType", notification.MessageType));
				cmd.Parameters.Add(new OleDbParameter("@RecommendedRegistry", notification.RecommendedRegistry));
				cmd.Parameters.Add(new OleDbParameter("@RawMessageBody", notification.RawMessage));

				// Verifica dello stato di esecuzione
				if (cmd.ExecuteNonQuery() != 1)
				{
					string reply = "Errore durante la scrittura sulla tabella X1V1Notifications: ExecuteNonQuery()!=1.";
					throw new X1V1GatewayException(reply);
				}

				// Estrapola l'id assegnato automaticamente in fase di INSERT
				cmd.Parameters.Clear();
				if (databaseIsOracle)
					cmd.CommandText = "SELECT X1V1Notifications_S.CURRVAL FROM DUAL";
				else
					cmd.CommandText = "SELECT @@Identity AS Id";
				// Must run on the same connection right after the insert, because both CURRVAL and
				// @@Identity refer to the current session.
				notification.DatabaseId = Convert.ToInt64(cmd.ExecuteScalar());
				// Se non c'e` stato problemi, e` stato scritto la notifica quindi prosegui con il dettaglio
				if (notification.DatabaseId==null)
				{
					string errorMessage = "Errore durante la scrittura su DB locale: id univoco del record non trovato.";
					throw new X1V1GatewayException(errorMessage);
				}

				// Inserisci i documenti della notifica
				foreach (X1V1Notification.NotificationDocument document in notification.DocumentList)
				{
					cmd.CommandText = "INSERT INTO X1V1NotificationsDetails ( NotificationId," +
						"XDSDocumentEntryEntryUUID) VALUES ( ?,?)";
					cmd.Parameters.Add(new OleDbParameter("@NotificationId", notification.DatabaseId));
					cmd.Parameters.Add(new OleDbParameter("@XDSDocumentEntryEntryUUID", document.XDSDocumentEntryEntryUUID));

					// Verifica dello stato di esecuzione
					if (cmd.ExecuteNonQuery() != 1)
					{
						string reply = "Errore durante la scrittura sulla tabella X1V1NotificationsDetails: ExecuteNonQuery()!=1.";
						throw new X1V1GatewayException(reply);
					}

					// Cleared per row; leftover parameters would shift the positional binding of
					// the next insert.
					cmd.Parameters.Clear();
				}

				cmd.Transaction.Commit();

				conn.Close();

			}
			catch (Exception ex)
			{
				// Rolls back only if the transaction was started; failures before BeginTransaction
				// have nothing to undo.
				if (cmd != null && cmd.Transaction != null)
					cmd.Transaction.Rollback();

				string reply = "Errore durante la scrittura su DB locale.";
				throw new X1V1GatewayException(reply, ex);
			}
		}

		/// <summary>
		/// 
		/// Funzioni di debug
		/// 
		/// </summary>
		/// <param name="messagePart"></param>
		/// <param name="body"></param>
		void ReadMailTree(MessagePart messagePart, ref string body)
		{
			// Debug dump: appends every part body as ASCII, recursing into sub-parts and numbering
			// them per level.
			if (messagePart.Body == null)
				body += "\r\n\r\n*** BODY=null\r\n\r\n";
			else
				body += "\r\n\r\n*** BODY:\r\n\r\n" + System.Text.Encoding.ASCII.GetString(messagePart.Body);

			if (messagePart.MessageParts != null)
			{
				int contatore = 0;
				foreach (var subMimePart in messagePart.MessageParts)
				{
					body += "\r\n\r\n*** PARTE " + (++contatore).ToString() + " ***\r\n\r\n";

					ReadMailTree(subMimePart, ref body);
				}
			}
		}

		#endregion // Utilita` interne

	}
	#endregion // X1V1NAVManager

}
