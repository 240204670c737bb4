using System;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// A gate error with two texts: Message for the logs and NotifyMessage for the user
    /// (the form Elvetia.NORVATEC.Gate.DematException has for the older gates).
    /// </summary>
    public class DematException : Exception
    {
        public DematException(string message, string notifyMessage) : base(message)
        {
            NotifyMessage = notifyMessage;
        }

        public string NotifyMessage { get; }
    }
}
