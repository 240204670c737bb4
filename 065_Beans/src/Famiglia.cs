/*
 * A family entry holding an Id, free-form Info, an external id and the date it was last updated.
 */
using System;

namespace Beans
{
    public class Famiglia
    {
        /// <summary>
        /// No field has an initial value, so the three strings are null and DataAggiornamento has
        /// no value until assigned.
        /// </summary>
        private string _id;
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        private string _info;
        public string Info
        {
            get { return this._info; }
            set { this._info = value; }
        }
        private string _idEsterno;
        public string IdEsterno
        {
            get { return this._idEsterno; }
            set { this._idEsterno = value; }
        }
        private DateTime? _dataAggiornamento;
        public DateTime? DataAggiornamento
        {
            get { return this._dataAggiornamento; }
            set { this._dataAggiornamento = value; }
        }
    }
}
