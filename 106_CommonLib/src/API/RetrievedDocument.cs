using System;
using System.Collections.Generic;

namespace CommonLib.API
{
    /// <summary>
    /// Represents a retrieved document.
    /// </summary>
    [Serializable()]
    public class RetrievedDocument 
    {

        private string _id;

        /// <summary>
        /// Gets or sets the unique identifier of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Creator, Modifier, ClassName and RootDocumentID may be null; CopyData carries null
        /// across unchanged.
        /// </summary>
        protected string _Creator = null;

        /// <summary>
        /// Gets or sets the creator of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Creator")]
        public string Creator
        {
            get { return _Creator; }
            set { _Creator = value; }
        }

        protected DateTime _CreationDate;

        /// <summary>
        /// Gets or sets the creation date of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CreationDate")]
        public DateTime CreationDate
        {
            get { return _CreationDate; }
            set { _CreationDate = value; }
        }

        protected string _Modifier = null;

        /// <summary>
        /// Gets or sets the modifier of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Modifier")]
        public string Modifier
        {
            get { return _Modifier; }
            set { _Modifier = value; }
        }

        private DateTime _modifyDate;

        /// <summary>
        /// Gets or sets the modification date of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ModifyDate")]
        public DateTime ModifyDate
        {
            get { return _modifyDate; }
            set { _modifyDate = value; }
        }

        private int _majorVersion;

        /// <summary>
        /// Gets or sets the major version number of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MajorVersion")]
        public int MajorVersion
        {
            get { return _majorVersion; }
            set { _majorVersion = value; }
        }

        private int _minorVersion;

        /// <summary>
        /// Gets or sets the minor version number of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MinorVersion")]
        public int MinorVersion
        {
            get { return _minorVersion; }
            set { _minorVersion = value; }
        }

        /// <summary>
        /// ContentRets, Properties and Contents are serialized as wrapped arrays whose items use
        /// the element names given on each property.
        /// </summary>
        protected List<RetrievedContent> _ContentRets = null;

        /// <summary>
        /// Gets or sets the list of retrieved content associated with the document.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "ContentItem")]
        public List<RetrievedContent> ContentRets
        {
            get { return _ContentRets; }
            set { _ContentRets = value; }
        }

        protected List<Property> _Properties = null;

        /// <summary>
        /// Gets or sets the list of properties associated with the document.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Property")]
        public List<Property> Properties
        {
            get { return _Properties; }
            set { _Properties = value; }
        }

        protected List<Content> _Contents = null;

        /// <summary>
        /// Gets or sets the list of content associated with the document.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Content")]
        public List<Content> Contents
        {
            get { return _Contents; }
            set { _Contents = value; }
        }

        protected string _ClassName = null;

        /// <summary>
        /// Gets or sets the class name of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ClassName")]
        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }

        protected string _RootDocumentID = null;

        /// <summary>
        /// Gets or sets the root document ID of the document.
        /// </summary>
        [System.Xml.Serialization.XmlElement("RootDocumentID")]
        public string RootDocumentID
        {
            get { return _RootDocumentID; }
            set { _RootDocumentID = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrievedDocument"/> class.
        /// </summary>
        public RetrievedDocument()
        {
            // Both dates start at the current local time, not the default DateTime, so a document
            // that is never filled in still carries real dates.
            _CreationDate = DateTime.Now;
            _modifyDate = DateTime.Now;
            // The lists start empty rather than null so callers and CopyData can add to them
            // without checks; the setters can still replace them with null.
            _ContentRets = new List<RetrievedContent>();
            _Properties = new List<Property>();
            _Contents = new List<Content>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrievedDocument"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public RetrievedDocument(RetrievedDocument item)
        {
            _CreationDate = DateTime.Now;
            _modifyDate = DateTime.Now;
            _ContentRets = new List<RetrievedContent>();
            _Properties = new List<Property>();
            _Contents = new List<Content>();
            // CopyData appends to the lists created just above, so those lists must exist before
            // this call; a null item leaves a fresh document whose dates are the current time.
            this.CopyData(item);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public RetrievedDocument Clone()
        {
            // Produces a deep copy through the copy constructor: strings, dates and versions are
            // copied and every list element is cloned.
            return new RetrievedDocument(this);
        }

        /// <summary>
        /// Copies the data.
        /// </summary>
        /// <param name="item">The item.</param>
        protected void CopyData(RetrievedDocument item)
        {
            // A null source is ignored, so the target keeps whatever it already held.
            if (item == null)
                return;

            // Null string fields stay null instead of throwing, so a partly filled source can
            // still be copied.
            this._id = (item._id == null) ? null : String.Copy(item._id);
            this._minorVersion = item._minorVersion;
            this._majorVersion = item._majorVersion;
            this._Creator = (item._Creator == null) ? null : String.Copy(item._Creator);
            // Dates and version numbers are value types, so plain assignment already gives the
            // copy its own values.
            this._CreationDate = item._CreationDate;
            this._Modifier = (item._Modifier == null) ? null : String.Copy(item._Modifier);
            this._modifyDate = item._modifyDate;
            this._ClassName = (item._ClassName == null) ? null : String.Copy(item._ClassName);
            this._RootDocumentID = (item._RootDocumentID == null) ? null : String.Copy(item._RootDocumentID);
            // Each list element is cloned rather than shared, so editing content or properties on
            // the copy leaves the source untouched; a null source list contributes nothing.
            if (item._ContentRets != null)
            {
                foreach (RetrievedContent ret in item._ContentRets)
                {
                    // A null element inside a source list throws here when Clone is called on it.
                    this._ContentRets.Add(ret.Clone());
                }
            }

            if (item._Properties != null)
            {
                foreach (Property property in item._Properties)
                {
                    this._Properties.Add(property.Clone());
                }
            }

            if (item._Contents != null)
            {
                foreach (Content content in item._Contents)
                {
                    this._Contents.Add(content.Clone());
                }
            }


        }
        
    }

}
