/*
 * Holds one notification read from mail: header fields, raw text, an optional local database id
 * and the document entries it references. Setters are internal, so only the gateway fills them.
 */
using System;
using System.Collections.ObjectModel;

namespace Eu.Teltaza.X1V1Gateway
{
	#region ========================= class X1V1Notification =========================
	public class X1V1Notification
	{
		#region ===== Nested class =====
		public class NotificationDocument
		{
			public string XDSDocumentEntryEntryUUID { get; internal set; }
			public XDSbDocument XDSbDocument { get;internal set; }
		}
		public enum NotificationType
		{
			Document,
			Patient
		}
		#endregion // Nested class

		/// <summary>
		/// Stays null unless the notification is written to the local database.
		/// </summary>
		public long? DatabaseId { get; internal set; }

		public string MessageId { get; internal set; }

		public DateTime MessageDatetime { get; internal set; }
		public string MessageSubject { get; internal set; }
		public NotificationType MessageType { get; internal set; }
		public string RecommendedRegistry { get; internal set; }

		public string RawMessage { get; internal set; }

		public Collection<NotificationDocument> DocumentList { get; internal set; }

		public X1V1Notification()
		{
			// Created up front so documents can be added without a null check.
			DocumentList = new Collection<NotificationDocument>();
		}
	}

	#endregion // X1V1Notification
}
