/*
 * Holds one received notification and the documents it lists as plain data. Each property has a
 * public getter and an internal setter, so only code in the same assembly fills in values. The
 * outer object keeps message-level fields: database id, message id, time, subject, type, registry
 * and raw text. Each NotificationDocument in DocumentList keeps per-document fields plus an
 * optional XDSbDocument. No member parses or validates anything, so the values are whatever the
 * filling code assigns.
 */
using System;
using System.Collections.ObjectModel;
using It.Eim.Logging;
using OpenPop.Mime;
using OpenPop.Mime.Header;

namespace Eu.Teltaza.BrisaRex
{
    public class DalbenoNotification
    {
        /// <summary>
        /// Nullable so that a notification not yet stored has no id; it stays null until the
        /// internal setter assigns one.
        /// </summary>
        private long? _databaseId;
        private string _messageID;
        /// <summary>
        /// Left unset, this is DateTime.MinValue, the default of DateTime.
        /// </summary>
        private DateTime _messageDatetime;
        /// <summary>
        /// Defaults to NotificationType.Document, the enum's only member and value zero, so every
        /// new notification reports Document until it is changed.
        /// </summary>
        private NotificationType _messageType;
        private string _recommendedRegistry;
        private string _rawMessage;
        /// <summary>
        /// Not null after construction unless the internal setter replaces it with null, so callers
        /// may add to or enumerate it directly.
        /// </summary>
        private Collection<NotificationDocument> _documents;

        /// <summary>
        /// Overrides some default values (for instance the "documents" value), that would 
        /// otherwise stay null.
        /// </summary>
        public DalbenoNotification()
        {
            this._documents = new Collection<NotificationDocument>();
        }
        


        public long? DatabaseId
        {
            get { return this._databaseId; }
            internal set { this._databaseId = value; }
        }

        public string MessageId
        {
            get { return this._messageID; }
            internal set { this._messageID = value; }
        }

        public DateTime MessageDatetime
        {
            get { return this._messageDatetime; }
            internal set { this._messageDatetime = value; }
        }

        private string _messageSubject;
        public string MessageSubject
        {
            get { return this._messageSubject; }
            internal set { this._messageSubject = value; }
        }

        public NotificationType MessageType
        {
            get { return this._messageType; }
            internal set { this._messageType = value; }
        }

        public string RecommendedRegistry
        {
            get { return this._recommendedRegistry; }
            internal set { this._recommendedRegistry = value; }
        }

        public string RawMessage
        {
            get { return this._rawMessage; }
            internal set { this._rawMessage = value; }
        }

        public Collection<NotificationDocument> DocumentList
        {
            get { return this._documents; }
            // Assigning here swaps the whole list; a null value would make later enumeration of
            // DocumentList fail.
            internal set { this._documents = value; }
        }

        /// <summary>
        /// Only one member exists, so MessageType cannot yet tell kinds of notification apart.
        /// </summary>
        public enum NotificationType
        {
            Document
        }

        /// <summary>
        /// Per-document entry of a notification; every field, including XDSbDocument, starts null
        /// until the filling code sets it.
        /// </summary>
        public class NotificationDocument
        {
            private string _topic;
            /// <summary>
            /// Kept as text here, while XDSbDocument.creationTime is a DateTime; this class does no
            /// conversion between the two.
            /// </summary>
            private string _creationTime;
            private string _authorPerson;
            private string _authorInstitution;
            private string _authorRole;
            private string _nodeRepresentation;
            private string _repositoryUniqueId;
            private string _documentUniqueId;
            private string _patientId;
            private string _xDSDocumentEntryEntryUUID;
            /// <summary>
            /// Optional full document; it is null unless assigned, so check it before reading its
            /// Metadata.
            /// </summary>
            private XDSbDocument _xDSbDocument;
            
            public string topic
            {
                get { return this._topic; }
                internal set { this._topic = value; }
            }
            
            public string creationTime
            {
                get { return this._creationTime; }
                internal set { this._creationTime = value; }
            }
            
            public string authorPerson
            {
                get { return this._authorPerson; }
                internal set { this._authorPerson = value; }
            }
            
            public string authorInstitution
            {
                get { return this._authorInstitution; }
                internal set { this._authorInstitution = value; }
            }
            
            public string authorRole
            {
                get { return this._authorRole; }
                internal set { this._authorRole = value; }
            }

            public string nodeRepresentation
            {
                get { return this._nodeRepresentation; }
                internal set { this._nodeRepresentation = value; }
            }

            public string repositoryUniqueId
            {
                get { return this._repositoryUniqueId; }
                internal set { this._repositoryUniqueId = value; }
            }

            public string documentUniqueId
            {
                get { return this._documentUniqueId; }
                internal set { this._documentUniqueId = value; }
            }

            public string patientId
            {
                get { return this._patientId; }
                internal set { this._patientId = value; }
            }

            public string XDSDocumentEntryEntryUUID
            {
                get { return this._xDSDocumentEntryEntryUUID; }
                internal set { this._xDSDocumentEntryEntryUUID = value; }
            }

            public XDSbDocument XDSbDocument
            {
                get { return this._xDSbDocument; }
                internal set { this._xDSbDocument = value; }
            }
        }
    }
}
