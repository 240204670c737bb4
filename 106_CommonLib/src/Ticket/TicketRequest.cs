/*
 * Login request holding only a user name and a password, serialized as UserName and Password
 * elements, with a copy constructor and a virtual Clone that give the copy its own strings.
 */
using System;

namespace CommonLib.Ticket
{
    [Serializable]
    public class TicketRequest
    {
        protected string _UserName;
        protected string _Password;
        public TicketRequest()
        {
        }

        /// <summary>
        /// A null item leaves both fields null.
        /// </summary>
        public TicketRequest(TicketRequest item)
        {
            CopyData(item);
        }

        public virtual TicketRequest Clone()
        {
            return new TicketRequest(this);
        }
        /// <summary>
        /// Not virtual; a subclass copy constructor calls this and then copies its own fields
        /// itself.
        /// </summary>
        protected void CopyData(TicketRequest item)
        {
            if (item == null)
            {
                return;
            }
            _UserName = item._UserName == null ? null : String.Copy(item._UserName);
            _Password = item._Password == null ? null : String.Copy(item._Password);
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

    }
}
