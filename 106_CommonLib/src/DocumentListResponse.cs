/*
 * Request and result shapes for listing documents, all plain classes that XmlSerializer maps
 * through their public properties onto the element names in their attributes. DocumentListRequest
 * carries login data plus a user id and a patient id; DocumentListResponse describes one listed
 * document; DocumentNetListResponse describes one with two more string fields, CfPaziente and
 * CfMedicoTitolare. The two response classes are unrelated types with the same shared fields, so
 * code written for one does not accept the other. Each class copies through a copy constructor
 * that calls a non-virtual CopyData, which makes a new string per field and copies CreationDate by
 * value.
 */
using CommonLib;
using System;

namespace CommonLib
{
    /// <summary>
    /// Holds the credentials and identifiers of a list request; every field starts null, and
    /// XmlSerializer leaves a field null when its element is absent.
    /// </summary>
    [Serializable]
    public class DocumentListRequest
    {
        protected string _UserName;
        protected string _Password;
        protected string _UserId;
        protected string _PatientId;
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// sets properties from the XML.
        /// </summary>
        public DocumentListRequest()
        {
        }

        /// <summary>
        /// With a null item CopyData returns at once, so all four strings stay null.
        /// </summary>
        public DocumentListRequest(DocumentListRequest item)
        {
            CopyData(item);
        }

        /// <summary>
        /// Virtual so that a subclass can return a copy of its own type; this version builds a
        /// DocumentListRequest through the copy constructor.
        /// </summary>
        public virtual DocumentListRequest Clone()
        {
            return new DocumentListRequest(this);
        }
        /// <summary>
        /// Not virtual, so a subclass copy constructor that calls it gets only these four fields
        /// and has to copy its own.
        /// </summary>
        protected void CopyData(DocumentListRequest item)
        {
            if (item == null)
            {
                return;
            }
            _UserName = item._UserName == null ? null : String.Copy(item._UserName);
            _Password = item._Password == null ? null : String.Copy(item._Password);
            _UserId = item._UserId == null ? null : String.Copy(item._UserId);
            _PatientId = item._PatientId == null ? null : String.Copy(item._PatientId);
        }

        [System.Xml.Serialization.XmlElement("UserName")]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        /// <summary>
        /// Serialized as an ordinary Password element holding the text as given, and copied by
        /// Clone like the other strings.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Password")]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        [System.Xml.Serialization.XmlElement("UserId")]
        public string UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }

        [System.Xml.Serialization.XmlElement("PatientId")]
        public string PatientId
        {
            get
            {
                return _PatientId;
            }
            set
            {
                _PatientId = value;
            }
        }
    }
    /// <summary>
    /// Describes one document in a list result; Extension, Nota and Descrizione start as empty
    /// strings, the other strings start null and CreationDate starts at default(DateTime).
    /// </summary>
    [Serializable]
    public class DocumentListResponse
    {
        protected string _DocId;
        protected string _ContentName;
        protected DateTime _CreationDate;
        protected string _MimeType;
        protected string _CreatorId;

        protected string _Extension;

        protected string _Nota;

        protected string _Descrizione;

        /// <summary>
        /// Because XmlSerializer runs this constructor first, a response whose XML lacks Nota,
        /// Extension or Descrizione keeps empty strings for them, while a missing DocID stays null.
        /// </summary>
        public DocumentListResponse()
        {
            _Extension = string.Empty;
            _Nota = string.Empty;
            _Descrizione = string.Empty;
        }

        /// <summary>
        /// The defaults are set before CopyData so that a null item gives the same state as the
        /// parameterless constructor; with a non-null item, null fields in the source overwrite
        /// these empty strings with null.
        /// </summary>
        public DocumentListResponse(DocumentListResponse item)
        {
            _Extension = string.Empty;
            _Nota = string.Empty;
            _Descrizione = string.Empty;
            CopyData(item);
        }

        /// <summary>
        /// DocId, ContentName, MimeType, CreatorId, CreationDate, Extension, Nota and Descrizione
        /// are copied.
        /// </summary>
        protected void CopyData(DocumentListResponse item)
        {
            if (item == null)
            {
                return;
            }
            // Each non-null string is replaced by a new instance with the same text, and a null
            // stays null.
            _DocId = item._DocId == null ? null : String.Copy(item._DocId);
            _ContentName = item._ContentName == null ? null : String.Copy(item._ContentName);
            _MimeType = item._MimeType == null ? null : String.Copy(item._MimeType);
            _CreatorId = item._CreatorId == null ? null : String.Copy(item._CreatorId);
            // DateTime is a struct, so plain assignment already copies the value.
            _CreationDate = item._CreationDate;
            _Extension = item._Extension == null ? null : String.Copy(item._Extension);
            _Nota = item._Nota == null ? null : String.Copy(item._Nota);
            _Descrizione = item._Descrizione == null ? null : String.Copy(item._Descrizione);
        }

        /// <summary>
        /// XmlSerializer uses this property, not the protected field, so the element name DocID
        /// comes from this attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DocID")]
        public string DocID
        {
            get
            {
                return _DocId;
            }
            set
            {
                _DocId = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ContentName")]
        public string ContentName
        {
            get
            {
                return _ContentName;
            }
            set
            {
                _ContentName = value;
            }
        }

        /// <summary>
        /// XmlSerializer writes this as an xs:dateTime value; an unset date is written as
        /// DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CreationDate")]
        public DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                _CreationDate = value;
            }
        }

        [System.Xml.Serialization.XmlElement("MimeType")]
        public string MimeType
        {
            get
            {
                return _MimeType;
            }
            set
            {
                _MimeType = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CreatorId")]
        public string CreatorId
        {
            get
            {
                return _CreatorId;
            }
            set
            {
                _CreatorId = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Extension")]
        public string Extension
        {
            get
            {
                return _Extension;
            }
            set
            {
                _Extension = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Nota")]
        public string Nota
        {
            get
            {
                return _Nota;
            }
            set
            {
                _Nota = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Descrizione")]
        public string Descrizione
        {
            get
            {
                return _Descrizione;
            }
            set
            {
                _Descrizione = value;
            }
        }

    }

    /// <summary>
    /// Carries the same document fields as DocumentListResponse plus CfPaziente and
    /// CfMedicoTitolare; it does not derive from DocumentListResponse, so any change to the shared
    /// fields has to be made in both classes.
    /// </summary>
    [Serializable]
    public class DocumentNetListResponse
    {
        protected string _DocId;
        protected string _ContentName;
        protected DateTime _CreationDate;
        protected string _MimeType;
        protected string _CreatorId;

        protected string _Extension;

        protected string _Nota;

        protected string _Descrizione;

        /// <summary>
        /// Private, unlike the other fields, so a subclass reaches this value only through the
        /// CfPaziente property.
        /// </summary>
        private string _CfPaziente;

        private string _CfMedicoTitolare;

        /// <summary>
        /// Five string fields start empty and DocId, ContentName, MimeType and CreatorId start
        /// null; XML elements that are absent leave these starting values.
        /// </summary>
        public DocumentNetListResponse()
        {
            _Extension = string.Empty;
            _Nota = string.Empty;
            _Descrizione = string.Empty;
            _CfMedicoTitolare = string.Empty;
            _CfPaziente = string.Empty;
        }

        /// <summary>
        /// A null item leaves the state of the parameterless constructor.
        /// </summary>
        public DocumentNetListResponse(DocumentNetListResponse item)
        {
            _Extension = string.Empty;
            _Nota = string.Empty;
            _Descrizione = string.Empty;
            _CfMedicoTitolare = string.Empty;
            _CfPaziente = string.Empty;
            CopyData(item);
        }

        /// <summary>
        /// Copies the same fields as DocumentListResponse.CopyData, plus CfPaziente and
        /// CfMedicoTitolare.
        /// </summary>
        protected void CopyData(DocumentNetListResponse item)
        {
            if (item == null)
            {
                return;
            }
            _DocId = item._DocId == null ? null : String.Copy(item._DocId);
            _ContentName = item._ContentName == null ? null : String.Copy(item._ContentName);
            _MimeType = item._MimeType == null ? null : String.Copy(item._MimeType);
            _CreatorId = item._CreatorId == null ? null : String.Copy(item._CreatorId);
            _CreationDate = item._CreationDate;
            _Extension = item._Extension == null ? null : String.Copy(item._Extension);
            _Nota = item._Nota == null ? null : String.Copy(item._Nota);
            _Descrizione = item._Descrizione == null ? null : String.Copy(item._Descrizione);
            // The source's private fields can be read here because C# access checks apply per
            // type, not per instance.
            _CfPaziente = item._CfPaziente == null ? null : String.Copy(item._CfPaziente);
            _CfMedicoTitolare = item._CfMedicoTitolare == null ? null : String.Copy(item._CfMedicoTitolare);
        }

        [System.Xml.Serialization.XmlElement("DocID")]
        public string DocID
        {
            get
            {
                return _DocId;
            }
            set
            {
                _DocId = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ContentName")]
        public string ContentName
        {
            get
            {
                return _ContentName;
            }
            set
            {
                _ContentName = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CreationDate")]
        public DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                _CreationDate = value;
            }
        }

        [System.Xml.Serialization.XmlElement("MimeType")]
        public string MimeType
        {
            get
            {
                return _MimeType;
            }
            set
            {
                _MimeType = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CreatorId")]
        public string CreatorId
        {
            get
            {
                return _CreatorId;
            }
            set
            {
                _CreatorId = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Extension")]
        public string Extension
        {
            get
            {
                return _Extension;
            }
            set
            {
                _Extension = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Nota")]
        public string Nota
        {
            get
            {
                return _Nota;
            }
            set
            {
                _Nota = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Descrizione")]
        public string Descrizione
        {
            get
            {
                return _Descrizione;
            }
            set
            {
                _Descrizione = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CfPaziente")]
        public string CfPaziente
        {
            get
            {
                return _CfPaziente;
            }
            set
            {
                _CfPaziente = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CfMedicoTitolare")]
        public string CfMedicoTitolare
        {
            get
            {
                return _CfMedicoTitolare;
            }
            set
            {
                _CfMedicoTitolare = value;
            }
        }

    }
}
