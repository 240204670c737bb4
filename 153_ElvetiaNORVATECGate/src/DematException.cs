/*
 * Exception that carries a second message besides the base one, stored at construction and exposed
 * read-only through NotifyMessage.
 */
using System;

namespace Elvetia.NORVATEC.Gate
{
    public class DematException : Exception
    {
        string notifyMessage ;
        /// <summary>
        /// The notify text is kept exactly as passed, so NotifyMessage returns null when null is
        /// given.
        /// </summary>
        public DematException(string message,string notifymessage): base(message)
        {
            this.notifyMessage = notifymessage;    
        }

        public string NotifyMessage
        {
            get { return notifyMessage; }
        }
    }
}
