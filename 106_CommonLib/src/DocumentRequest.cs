/*
 * Request for one document by its ID, together with a user name and password, shaped for
 * XmlSerializer with public properties over protected fields. The copy constructor and the virtual
 * Clone both go through CopyData, which gives the copy its own string for each field.
 */
using CommonLib;
using System;

namespace CommonLib
{
    [Serializable]
    public class DocumentRequest
    {
        protected string _UserName;
        protected string _Password;
        protected string _DocumentID;
        public DocumentRequest()
        {
        }

        /// <summary>
        /// A null item leaves all three fields null, the same state as the parameterless
        /// constructor.
        /// </summary>
        public DocumentRequest(DocumentRequest item)
        {
            CopyData(item);
        }

        public virtual DocumentRequest Clone()
        {
            return new DocumentRequest(this);
        }
        /// <summary>
        /// Not virtual, so a subclass has to copy its own added fields after calling it.
        /// </summary>
        protected void CopyData(DocumentRequest item)
        {
            if (item == null)
            {
                return;
            }
            _UserName = item._UserName == null ? null : String.Copy(item._UserName);
            _Password = item._Password == null ? null : String.Copy(item._Password);
            _DocumentID = item._DocumentID == null ? null : String.Copy(item._DocumentID);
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

        [System.Xml.Serialization.XmlElement("DocumentID")]
        public string DocumentID
        {
            get
            {
                return _DocumentID;
            }
            set
            {
                _DocumentID = value;
            }
        }

    }
}
