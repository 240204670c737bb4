/*
 * Exception that carries an identifier in AccorpatosuId; every constructor stores its patiendId
 * argument there, optionally alongside a message and an inner exception.
 */
using System;

namespace SyncMLContract
{
    public class SyncMLMergeException : Exception
    {
        public string AccorpatosuId { get; set; }
        /// <summary>
        /// Leaves Message at the base Exception default.
        /// </summary>
        public SyncMLMergeException(string patiendId)
        {
            this.AccorpatosuId = patiendId;
        }
        public SyncMLMergeException(string message, string patiendId)
            : base(message)
        {
            this.AccorpatosuId = patiendId;
        }

        public SyncMLMergeException(string message, string patiendId, Exception inner)
            : base(message, inner)
        {
            this.AccorpatosuId = patiendId;
        }
    }
}
