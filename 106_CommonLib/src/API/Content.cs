/*
 * Holds a file's payload and metadata (MIME type, file name, extension, length, raw bytes and a
 * separate-upload flag) in a class that XmlSerializer reads and writes through its public
 * properties. Copying goes through the copy constructor, which calls the virtual CopyData so that
 * a subclass can add fields. Clone is a shorthand for that constructor. Each copy gets its own
 * byte array, so changing bytes in a clone leaves the source unchanged.
 */
using System;
using System.Linq;

namespace CommonLib.API
{
    [Serializable]
    public class Content
    {
        protected string _MimeType;
        protected string _FileName;
        protected string _Extension;
        /// <summary>
        /// Stored as given; nothing here checks it against the length of _Bytes, so the two can
        /// differ.
        /// </summary>
        protected long _Lenght;
        protected Byte[] _Bytes;
        protected bool _UseSeparateUpload;
        public Content()
        {
            _MimeType = string.Empty;
            _FileName = string.Empty;
            _Extension = string.Empty;
        }

        /// <summary>
        /// With a null item CopyData returns at once, so the result keeps the empty strings set
        /// here, Lenght at zero, Bytes null and UseSeparateUpload false.
        /// </summary>
        public Content(Content item)
        {
            _MimeType = string.Empty;
            _FileName = string.Empty;
            _Extension = string.Empty;
            CopyData(item);
        }

        /// <summary>
        /// Called through a Content reference to a RetrievedContent, this still returns a plain
        /// Content without the ID, because RetrievedContent declares its own Clone with new rather
        /// than overriding this one.
        /// </summary>
        public Content Clone()
        {
            return new Content(this);
        }
        /// <summary>
        /// Virtual and called from the Content copy constructor; RetrievedContent reaches it
        /// through base.CopyData rather than overriding it.
        /// </summary>
        protected virtual void CopyData(Content item)
        {
            if (item == null)
            {
                return;
            }
            _MimeType = item._MimeType == null ? null : String.Copy(item._MimeType);
            _FileName = item._FileName == null ? null : String.Copy(item._FileName);
            _Extension = item._Extension == null ? null : String.Copy(item._Extension);
            _UseSeparateUpload = item._UseSeparateUpload;
            _Lenght = item._Lenght;
            // ToArray makes a new array, so a 3-byte source gives a separate 3-byte copy; a null
            // array stays null rather than becoming empty.
            if (item._Bytes == null)
                _Bytes = null;
            else
                _Bytes = item._Bytes.ToArray<byte>();
        }

        [System.Xml.Serialization.XmlElement("ContentMimeType")]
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
        [System.Xml.Serialization.XmlElement("ContentFileName")]
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
        [System.Xml.Serialization.XmlElement("ContentExtension")]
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
        [System.Xml.Serialization.XmlElement("ContentLenght")]
        public long Lenght
        {
            get
            {
                return _Lenght;
            }
            set
            {
                _Lenght = value;
            }
        }
        [System.Xml.Serialization.XmlElement("ContentBytes")]
        public byte[] Bytes
        {
            get
            {
                return _Bytes;
            }
            set
            {
                _Bytes = value;
            }
        }

        [System.Xml.Serialization.XmlElement("UseSeparateUpload")]
        public bool UseSeparateUpload
        {
            get
            {
                return _UseSeparateUpload;
            }
            set
            {
                _UseSeparateUpload = value;
            }
        }
    }
}
