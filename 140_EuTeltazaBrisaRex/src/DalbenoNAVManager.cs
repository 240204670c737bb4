/*
 * Reads notification e-mails from a POP3 mailbox and turns each XML body into a
 * DalbenoNotification. It can also store them in a local OLE DB database, fetch the XDS.b
 * documents they reference, or delete acknowledged messages. Public entry points validate and log,
 * then go through FetchNotifications or straight to ProcessMailbox. ProcessMailbox opens one POP3
 * session per call and hands it to ReadNotifications or DeleteNotifications. The POP3 settings,
 * connection string and both endpoints are instance state that must be set before the calls that
 * check them. Errors reaching the public methods are logged and rethrown as BrisaRexException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Xml;
using OpenPop.Mime;
using OpenPop.Mime.Header;
using OpenPop.Pop3;
using OpenPop.Pop3.Exceptions;

namespace Eu.Teltaza.BrisaRex
{
	public class DalbenoNAVManager : BrisaRexClientBase
	{
		/// <summary>
		/// Upper bound shared by FetchNotifications, for the number of messages read, and by
		/// Notifications_AcknowledgeNotifications, for the number of ids accepted.
		/// </summary>
		internal const int Notifications_MaxNotificationsLimit = 100;

		private DbConnectionStringBuilder localDbConnectionStringBuilder;

		private string pop3Address;

		private int pop3PortNumber;

		private bool pop3UseSsl;

		private string pop3AccountName;

		private string pop3Password;

		/// <summary>
		/// Endpoint for the query that turns a document entry UUID into metadata;
		/// RepositoryEndpoint is then used to retrieve the document content.
		/// </summary>
		public EndpointConfiguration RegistryEndpoint;

		public EndpointConfiguration RepositoryEndpoint;

		internal DbConnectionStringBuilder Notifications_LocalDbConnectionStringBuilder
		{
			get
			{
				return this.localDbConnectionStringBuilder;
			}
			set
			{
				this.localDbConnectionStringBuilder = value;
			}
		}

		public string Pop3Address
		{
			get
			{
				return this.pop3Address;
			}
			set
			{
				this.pop3Address = value;
			}
		}

		public int Pop3PortNumber
		{
			get
			{
				return this.pop3PortNumber;
			}
			set
			{
				this.pop3PortNumber = value;
			}
		}

		public bool Pop3UseSSL
		{
			get
			{
				return this.pop3UseSsl;
			}
			set
			{
				this.pop3UseSsl = value;
			}
		}

		public string Pop3AccountName
		{
			get
			{
				return this.pop3AccountName;
			}
			set
			{
				this.pop3AccountName = value;
			}
		}

		public string Pop3Password
		{
			get
			{
				return this.pop3Password;
			}
			set
			{
				this.pop3Password = value;
			}
		}

		public string LocalDbConnectionString
		{
			get
			{
				if (this.Notifications_LocalDbConnectionStringBuilder == null)
				{
					return null;
				}
				return this.Notifications_LocalDbConnectionStringBuilder.ConnectionString;
			}
			set
			{
				// A null or empty value leaves the current builder untouched, so this setter
				// cannot clear it. Otherwise the builder is replaced before the string is parsed,
				// and a parse failure surfaces as BrisaRexException.
				if (!string.IsNullOrEmpty(value))
				{
					this.Notifications_LocalDbConnectionStringBuilder = new DbConnectionStringBuilder();
					try
					{
						this.Notifications_LocalDbConnectionStringBuilder.ConnectionString = value;
					}
					catch (Exception innerException)
					{
						throw new BrisaRexException("Errore LocalDbConnectionString: ", innerException);
					}
				}
			}
		}

		/// <summary>
		/// Both endpoints start as empty configurations; Notifications_GetNotificationsAndDocuments
		/// refuses to run until both Url values are set.
		/// </summary>
		public DalbenoNAVManager()
		{
			this.RegistryEndpoint = new EndpointConfiguration();
			this.RepositoryEndpoint = new EndpointConfiguration();
		}

		public Collection<DalbenoNotification> GetNotifications(int maxNotifications, bool persistOnDatabase)
		{
			return this.Notifications_GetNotifications(maxNotifications, persistOnDatabase);
		}

		public Collection<DalbenoNotification> Notifications_GetNotifications(int maxNotifications, bool persistOnDatabase)
		{
			try
			{
				// The log line records the mailbox settings but leaves out Pop3Password.
				string logText = string.Format("GetNotifications() - [maxNotifications={0},persistOnDatabase={1}] parameters passed:[Pop3Address={2},Pop3PortNumber={3},Pop3UseSSL={4},Pop3AccountName={5}]", new object[6]
				{
					maxNotifications,
					persistOnDatabase,
					this.Pop3Address,
					this.Pop3PortNumber,
					this.Pop3UseSSL,
					this.Pop3AccountName
				});
				this.LogMessage(logText, LoggingLevel.Info, null);
				Collection<DalbenoNotification> collection = this.FetchNotifications(maxNotifications, persistOnDatabase);
				// After the fetch, the log lists the count and then each MessageId on its own
				// line.
				string text = string.Format("Current notifications count:{0}\r\n", collection.Count);
				foreach (DalbenoNotification item in collection)
				{
					text = text + item.MessageId + "\r\n";
				}
				this.LogMessage(text, LoggingLevel.Info, null);
				return collection;
			}
			catch (Exception ex)
			{
				this.LogException(ex);
				throw new BrisaRexException(ex.Message, ex);
			}
		}

		[Obsolete("Usare Notifications_GetNotificationsAndDocuments()", false)]
		public Collection<DalbenoNotification> GetNotificationsAndDocuments(int maxNotifications, bool persistOnDatabase, DalbenoSecurityToken securityToken)
		{
			return this.Notifications_GetNotificationsAndDocuments(maxNotifications, persistOnDatabase, securityToken);
		}

		public Collection<DalbenoNotification> Notifications_GetNotificationsAndDocuments(int maxNotifications, bool persistOnDatabase, DalbenoSecurityToken securityToken)
		{
			try
			{
				LogMessage(string.Format("GetNotificationsAndDocument() - [maxNotifications={0},persistOnDatabase={1}] parameters passed:[Pop3Address={2},Pop3PortNumber={3},Pop3UseSSL={4},Pop3AccountName={5},securityToken={6}]", new object[7]
				{
					maxNotifications,
					persistOnDatabase,
					Pop3Address,
					Pop3PortNumber,
					Pop3UseSSL,
					Pop3AccountName,
					((securityToken != null) ? "valid" : "not valid")
				}), LoggingLevel.Info, null);
				// Endpoints and token are checked before the mailbox is touched, so a missing
				// setting neither reads nor persists any message.
				if (string.IsNullOrEmpty(RegistryEndpoint.Url) || string.IsNullOrEmpty(RepositoryEndpoint.Url))
				{
					throw new BrisaRexException("Endpoints non impostati. Impossibile completare l'operazione.");
				}
				if (securityToken == null)
				{
					throw new BrisaRexException("securityToken non impostato. Impossibile completare l'operazione.");
				}
				// When persistence is requested it happens inside this fetch, before any document
				// is retrieved, so stored rows remain even if a later retrieval fails.
				Collection<DalbenoNotification> val = FetchNotifications(maxNotifications, persistOnDatabase);
				if (val == null)
				{
					throw new BrisaRexException("notificationsList is null");
				}
				new WebServiceConfig().Version = SoapVersion.SOAP12;
				// One filter is reused for every document; only its entry UUID is overwritten
				// before each query.
				XDSbStoredQueryFilter obj = new XDSbStoredQueryFilter();
				foreach (DalbenoNotification item in val)
				{
					Collection<DalbenoNotification.NotificationDocument> documentList = item.DocumentList;
					if (documentList == null)
					{
						throw new BrisaRexException("documents is null");
					}
					foreach (DalbenoNotification.NotificationDocument item2 in documentList)
					{
						obj.XDSDocumentEntryEntryUUID = item2.XDSDocumentEntryEntryUUID;
						DalbenoXDSbManager dalbenoXDSbManager = null;
						// A new XDS.b manager is created per document and disposed after it. Clone
						// with RegistryEndpoint precedes GetDocuments, and Clone with
						// RepositoryEndpoint precedes RetrieveDocumentSet, so the two steps must
						// keep this order.
						using (dalbenoXDSbManager = new DalbenoXDSbManager())
						{
							dalbenoXDSbManager.WebServiceEndpoint.Clone(RegistryEndpoint);
							dalbenoXDSbManager.SecurityToken = securityToken;
							XDSbDocumentMetadata documents = dalbenoXDSbManager.GetDocuments(obj);
							// A null metadata result, like a null document list above, aborts the
							// whole call, so no partly filled collection is returned.
							if (documents == null)
							{
								throw new BrisaRexException("metaInfo is null");
							}
							dalbenoXDSbManager.WebServiceEndpoint.Clone(RepositoryEndpoint);
							XDSbDocument xDSbDocument = dalbenoXDSbManager.RetrieveDocumentSet(documents.DocumentUniqueId, documents.repositoryUniqueId);
							// The retrieved document is attached in place to the notification
							// entry it came from.
							item2.XDSbDocument = xDSbDocument;
						}
					}
				}
				string text = string.Format("Current notifications count:{0}\r\n", val.Count);
				foreach (DalbenoNotification item3 in val)
				{
					text = text + item3.MessageId + "\r\n";
				}
				LogMessage(text, LoggingLevel.Info, null);
				return val;
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new BrisaRexException(ex.Message, ex);
			}
		}

		[Obsolete("Usare Notifications_AcknowledgeNotifications()", false)]
		public void AcknowledgeNotifications(Collection<string> notificationIdList)
		{
			this.Notifications_AcknowledgeNotifications(notificationIdList);
		}

		public void Notifications_AcknowledgeNotifications(Collection<string> notificationIdList)
		{
			try
			{
				string text = string.Format("AcknowledgeNotifications() - parameters passed:[Pop3Address={0},Pop3PortNumber={1},Pop3UseSSL={2},Pop3AccountName={3}]", new object[4]
				{
					Pop3Address,
					Pop3PortNumber,
					Pop3UseSSL,
					Pop3AccountName
				});
				// The ids are appended to the log before validation, so a rejected list is still
				// recorded.
				if (notificationIdList != null)
				{
					text += "[";
					foreach (string notificationId in notificationIdList)
					{
						text = text + notificationId + "-";
					}
				}
				LogMessage(text, LoggingLevel.Info, null);
				if (notificationIdList == null)
				{
					throw new BrisaRexException("notificationIdList is null");
				}
				// Valid sizes are 1 to 100 inclusive; for example, 101 ids are rejected before any
				// POP3 connection is opened.
				if (notificationIdList.Count == 0 || notificationIdList.Count > Notifications_MaxNotificationsLimit)
				{
					throw new BrisaRexException(string.Format("notificationIdList.Count e' {0}, deve pero' essere compreso fra 1 e {1}", notificationIdList.Count, Notifications_MaxNotificationsLimit));
				}
				// maxNotifications and persistOnDatabase play no part on this path; the non-null
				// id list is what selects deletion inside ProcessMailbox.
				ProcessMailbox(0, false, notificationIdList);
			}
			catch (Exception ex)
			{
				this.LogException(ex);
				throw new BrisaRexException(ex.Message, ex);
			}
		}

		private Collection<DalbenoNotification> FetchNotifications(int maxNotifications, bool persistOnDatabase)
		{
			// Port 0 counts as unset; Pop3UseSSL is not checked because false is a valid choice.
			if (string.IsNullOrEmpty(this.Pop3Address) || this.Pop3PortNumber == 0 || string.IsNullOrEmpty(this.Pop3AccountName) || string.IsNullOrEmpty(this.Pop3Password))
			{
				throw new BrisaRexException("Dati utente/connessione POP3 non impostati. Impossibile completare l'operazione.");
			}
			// Only the upper bound is enforced. Zero or a negative value passes and yields an
			// empty collection, because ReadNotifications reads min(message count,
			// maxNotifications) messages.
			if (maxNotifications > Notifications_MaxNotificationsLimit)
			{
				throw new BrisaRexException(string.Format("maxNotifications e' {0}, deve pero' essere minore o uguale a {1}", maxNotifications, Notifications_MaxNotificationsLimit));
			}
			return this.ProcessMailbox(maxNotifications, persistOnDatabase, null);
		}

		/// <summary>
		/// Runs one POP3 session for a single operation: a null id list means read, anything else
		/// means delete, in which case null is returned.
		/// </summary>
		private Collection<DalbenoNotification> ProcessMailbox(int maxNotifications, bool persistOnDatabase, Collection<string> notificationIdsToDelete)
		{
			Pop3Client pop3Client = null;
			try
			{
				pop3Client = new Pop3Client();
				if (pop3Client.Connected)
				{
					pop3Client.Disconnect();
				}
				pop3Client.Connect(this.Pop3Address, this.Pop3PortNumber, this.Pop3UseSSL);
				pop3Client.Authenticate(this.Pop3AccountName, this.Pop3Password);
				if (notificationIdsToDelete == null)
				{
					return this.ReadNotifications(pop3Client, maxNotifications, persistOnDatabase);
				}
				this.DeleteNotifications(pop3Client, notificationIdsToDelete);
				return null;
			}
			catch (InvalidLoginException innerException)
			{
				throw new BrisaRexException("Nome utente o password errati o disabilitati", innerException);
			}
			catch (PopServerNotFoundException innerException2)
			{
				throw new BrisaRexException("Server POP3 non raggiungibile", innerException2);
			}
			catch (PopServerLockedException innerException3)
			{
				throw new BrisaRexException("Il server POP3 ha il blocco. Se vuoi disabilitarlo contatta il fornitore del servizio di posta.", innerException3);
			}
			catch (LoginDelayException innerException4)
			{
				throw new BrisaRexException("Non ti e' consentito di effettuare il login per un altro po'. Attendi e riprova in seguito.", innerException4);
			}
			catch (Exception ex)
			{
				throw new BrisaRexException(ex.Message, ex);
			}
			finally
			{
				// The session is closed whenever it is still connected. In POP3, messages marked
				// for deletion are removed only when the session ends with QUIT, so acknowledged
				// messages disappear at this point.
				if (pop3Client != null && pop3Client.Connected)
				{
					pop3Client.Disconnect();
				}
			}
		}

		private Collection<DalbenoNotification> ReadNotifications(Pop3Client pop3Client, int maxNotifications, bool persistOnDatabase)
		{
			// The connection string is checked up front so the mailbox is not read when the
			// results could not be stored.
			if (persistOnDatabase && Notifications_LocalDbConnectionStringBuilder == null)
			{
				throw new BrisaRexException("Impossibile persistere su database. Stringa di connessione non impostata");
			}
			Collection<DalbenoNotification> val = new Collection<DalbenoNotification>();
			// POP3 message numbers start at 1. With 7 messages on the server and maxNotifications
			// 5, messages 1 to 5 are read, always from the start of the mailbox.
			int val2 = pop3Client.GetMessageCount();
			val2 = Math.Min(val2, maxNotifications);
			int num = 0;
			for (int num2 = 1; num2 <= val2; num2++)
			{
				try
				{
					Message message = pop3Client.GetMessage(num2);
					num++;
					// Only single-part text bodies are accepted. The body bytes are loaded as XML
					// with byte-order-mark encoding detection and no XmlResolver, so external
					// references are not fetched.
					if (message.MessagePart.IsMultiPart || !message.MessagePart.IsText)
					{
						throw new BrisaRexException(string.Format("Il messaggio {0} non corrisponde al formato previsto", message.Headers.MessageId));
					}
					MemoryStream stream = new MemoryStream(message.MessagePart.Body);
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.XmlResolver = null;
					using (StreamReader reader = new StreamReader(stream, true))
					{
						xmlDocument.Load(reader);
					}
					// The parser fills the notification from the XML. The mail headers then supply
					// id, date and subject, and the type is fixed to Document.
					DalbenoMailMessageParser dalbenoMailMessageParser = new DalbenoMailMessageParser();
					DalbenoNotification dalbenoNotification = dalbenoMailMessageParser.parse(xmlDocument);
					dalbenoNotification.MessageId = message.Headers.MessageId;
					dalbenoNotification.MessageDatetime = message.Headers.DateSent;
					dalbenoNotification.MessageSubject = message.Headers.Subject;
					dalbenoNotification.MessageType = DalbenoNotification.NotificationType.Document;
					// The whole raw mail is kept as UTF-8 text, logged at Trace level, and stored
					// in RAW_MESSAGE when persisting.
					dalbenoNotification.RawMessage = Encoding.UTF8.GetString(message.RawMessage);
					val.Add(dalbenoNotification);
					LogMessage("RawMessage:" + dalbenoNotification.RawMessage, LoggingLevel.Trace, null);
					if (persistOnDatabase)
					{
						// Each notification is saved in its own transaction right after parsing.
						// If a later message fails, the earlier ones stay in the database while
						// the call still throws.
						SaveNotification(dalbenoNotification);
					}
				}
				catch (Exception ex)
				{
					throw new BrisaRexException("Errore durante l'elaborazione dei messaggi. Operazione interrotta:" + Environment.NewLine + ex.Message, ex);
				}
			}
			return val;
		}

		private void DeleteNotifications(Pop3Client pop3Client, Collection<string> notificationIdsToDelete)
		{
			// A copy of the ids is taken up front because matched ids are removed from the
			// caller's own collection as they are found.
			string[] array = new string[notificationIdsToDelete.Count];
			notificationIdsToDelete.CopyTo(array, 0);
			int num = 0;
			int messageCount = pop3Client.GetMessageCount();
			// Message headers are scanned from number 1, and the scan stops early once every id
			// has been matched. Ids with no matching message are left in the collection without an
			// error.
			for (int i = 1; i <= messageCount; i++)
			{
				try
				{
					MessageHeader messageHeaders = pop3Client.GetMessageHeaders(i);
					LogMessage("DeleteMessage() - DELETING HEADER MESSAGEID:" + messageHeaders.MessageId + "[ i]", LoggingLevel.Trace, null);
					// Each message is compared with the remaining ids from last to first. The
					// first equal non-empty id deletes the message and is removed, so a duplicated
					// id leaves one copy that can match another message with the same MessageId.
					for (num = notificationIdsToDelete.Count - 1; num >= 0; num--)
					{
						string text = notificationIdsToDelete[num];
						if (!string.IsNullOrEmpty(text) && text == messageHeaders.MessageId)
						{
							pop3Client.DeleteMessage(i);
							notificationIdsToDelete.Remove(text);
							break;
						}
					}
					if (notificationIdsToDelete.Count == 0)
					{
						break;
					}
				}
				catch (Exception innerException)
				{
					string failedId = (num >= 0 && num < array.Length) ? array[num] : null;
					throw new BrisaRexException(string.Format("Errore gestione acknowledgment notifica per message id {0}", failedId), innerException);
				}
			}
		}

		private void SaveNotification(DalbenoNotification notificationMessage)
		{
			OleDbCommand oleDbCommand = null;
			try
			{
				OleDbConnection oleDbConnection = new OleDbConnection(this.LocalDbConnectionString);
				if (oleDbConnection == null)
				{
					throw new BrisaRexException("null OleDbConnection");
				}
				bool flag = false;
				// Providers MSDASQL.1 and SQLOLEDB.1, compared ignoring case, read the new id with
				// SCOPE_IDENTITY(); any other provider uses IDENT_CURRENT('NOTIFICATION').
				if (string.Compare(oleDbConnection.Provider, "MSDASQL.1", true) == 0 || string.Compare(oleDbConnection.Provider, "SQLOLEDB.1", ignoreCase: true) == 0)
				{
					flag = true;
				}
				oleDbConnection.Open();
				oleDbCommand = oleDbConnection.CreateCommand();
				// The notification row and all its document rows share one transaction, committed
				// only after every insert succeeds.
				oleDbCommand.Transaction = oleDbConnection.BeginTransaction();
				oleDbCommand.CommandText = "INSERT INTO NOTIFICATION (MESSAGE_ID,MESSAGE_DATE_TIME,MESSAGE_SUBJECT,MESSAGE_TYPE,RECOMMENDED_REGISTRY,RAW_MESSAGE) VALUES (?,?,?,?,?,?)";
				// OleDb binds ? placeholders by position, not by name, so the Add order must match
				// the column list.
				oleDbCommand.Parameters.Add(new OleDbParameter("MESSAGE_ID", (object)notificationMessage.MessageId));
				oleDbCommand.Parameters.Add(new OleDbParameter("MESSAGE_DATE_TIME", (object)notificationMessage.MessageDatetime));
				oleDbCommand.Parameters.Add(new OleDbParameter("MESSAGE_SUBJECT", (object)notificationMessage.MessageSubject));
				oleDbCommand.Parameters.Add(new OleDbParameter("MESSAGE_TYPE", (object)notificationMessage.MessageType));
				oleDbCommand.Parameters.Add(new OleDbParameter("RECOMMENDED_REGISTRY", (object)notificationMessage.RecommendedRegistry));
				oleDbCommand.Parameters.Add(new OleDbParameter("RAW_MESSAGE", (object)notificationMessage.RawMessage));
				// Each insert must report exactly one affected row.
				if (oleDbCommand.ExecuteNonQuery() != 1)
				{
					throw new BrisaRexException("Errore durante l'inserimento sul database");
				}
				// Parameters are cleared before the command text is reused so earlier values are
				// not bound to the next statement.
				oleDbCommand.Parameters.Clear();
				if (flag)
				{
					oleDbCommand.CommandText = "SELECT SCOPE_IDENTITY()";
				}
				else
				{
					oleDbCommand.CommandText = "SELECT IDENT_CURRENT('NOTIFICATION')";
				}
				notificationMessage.DatabaseId = Convert.ToInt64(oleDbCommand.ExecuteScalar());
				if (!notificationMessage.DatabaseId.HasValue)
				{
					throw new BrisaRexException("Errore acquisizione id notifica dopo inserimento su database");
				}
				foreach (DalbenoNotification.NotificationDocument document in notificationMessage.DocumentList)
				{
					// Each document row links the new DatabaseId to one document entry UUID.
					oleDbCommand.CommandText = "INSERT INTO NOTIFICATION_DOCUMENT (DATABASE_ID,XDS_DOCUMENT_ENTRY_ENTRY_UUID) VALUES (?,?)";
					oleDbCommand.Parameters.Add(new OleDbParameter("DATABASE_ID", (object)notificationMessage.DatabaseId));
					oleDbCommand.Parameters.Add(new OleDbParameter("XDS_DOCUMENT_ENTRY_ENTRY_UUID", (object)document.XDSDocumentEntryEntryUUID));
					if (oleDbCommand.ExecuteNonQuery() != 1)
					{
						throw new BrisaRexException("Errore durante l'inserimento del documento sul database");
					}
					oleDbCommand.Parameters.Clear();
				}
				oleDbCommand.Transaction.Commit();
				oleDbConnection.Close();
			}
			catch (Exception ex)
			{
				// Any failure rolls back the open transaction and is rethrown with a generic
				// insert message, keeping the cause as InnerException.
				if (oleDbCommand != null && oleDbCommand.Transaction != null)
				{
					oleDbCommand.Transaction.Rollback();
				}
				throw new BrisaRexException("Errore durante l'inserimento sul database", ex);
			}
		}

		/// <summary>
		/// Recursively builds a text dump of a MIME part tree. Each body is decoded as ASCII and an
		/// empty body is written as &lt;EMPTY PART&gt;. Children are numbered from 1 within each
		/// level, so a part with two children emits Part:1 and Part:2 before each child's own text.
		/// </summary>
		private void AppendMessagePartText(MessagePart messagePart, ref string allPartText)
		{
			if (messagePart.Body == null)
			{
				allPartText += "<EMPTY PART>";
			}
			else
			{
				allPartText = allPartText + "----START PART BODY ASCII\r\n" + Encoding.ASCII.GetString(messagePart.Body);
			}
			if (messagePart.MessageParts == null)
			{
				return;
			}
			int num = 0;
			foreach (MessagePart messagePart2 in messagePart.MessageParts)
			{
				allPartText += "---Assembling Part:" + ++num + "\r\n";
				AppendMessagePartText(messagePart2, ref allPartText);
			}
		}
	}
}
