/*
 * Holds one response history row, meaning a parent reference, an id, a response, a status and an
 * update date, as a plain mutable bean. No property checks or converts its value.
 */
using System;
using System.Collections.Generic;

namespace Elvetia.Queue.Consumer.Dao
{
    /// <summary>
    /// Parent and Id are both plain strings, and this class does not enforce any link between them.
    /// </summary>
    public class ResponseHistoryEntry
    {
        private string _parent;
        private string _id;
        private string _response;
        private string _status;
        private DateTime? _dateUpd;

        public string Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Response
        {
            get { return _response; }
            set { _response = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public DateTime? DateUpd
        {
            get { return _dateUpd; }
            set { _dateUpd = value; }
        }
    }
}
