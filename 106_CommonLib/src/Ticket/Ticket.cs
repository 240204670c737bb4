/*
 * Holds a user name, a password, a request date and an expiration date for XmlSerializer, with a
 * copy constructor and a virtual Clone that duplicate them. Nothing in the class compares the
 * dates or checks expiry; both dates start at DateTime.MinValue.
 */
using System;

namespace CommonLib.Ticket
{
    [Serializable]
    public class Ticket
    {
        protected string _UserName;
        protected string _Password;
        protected DateTime _RequestDate;
        protected DateTime _ExpirationDate;
        /// <summary>
        /// MinValue equals default(DateTime), so the dates read MinValue until they are set, and
        /// they stay MinValue after deserialization when the XML has no RequestDate or
        /// ExpirationDate.
        /// </summary>
        public Ticket()
        {
            _RequestDate = DateTime.MinValue;
            _ExpirationDate = DateTime.MinValue;
        }

        /// <summary>
        /// A null item leaves both strings null and both dates at MinValue.
        /// </summary>
        public Ticket(Ticket item)
        {
            _RequestDate = DateTime.MinValue;
            _ExpirationDate = DateTime.MinValue;
            CopyData(item);
        }

        public virtual Ticket Clone()
        {
            return new Ticket(this);
        }
        protected void CopyData(Ticket item)
        {
            if (item == null)
            {
                return;
            }
            _UserName = item._UserName == null ? null : String.Copy(item._UserName);
            _Password = item._Password == null ? null : String.Copy(item._Password);
            // DateTime values are structs copied by value, so later changes to the source do not
            // reach the copy.
            _RequestDate = item._RequestDate;
            _ExpirationDate = item._ExpirationDate;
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

        [System.Xml.Serialization.XmlElement("RequestDate")]
        public DateTime RequestDate
        {
            get
            {
                return _RequestDate;
            }
            set
            {
                _RequestDate = value;
            }
        }

        [System.Xml.Serialization.XmlElement("ExpirationDate")]
        public DateTime ExpirationDate
        {
            get
            {
                return _ExpirationDate;
            }
            set
            {
                _ExpirationDate = value;
            }
        }

    }
}
