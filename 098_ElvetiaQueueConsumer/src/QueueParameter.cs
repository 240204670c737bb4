/*
 * Holds one named parameter, which QueueUtils reads from the parameters XML and writes back into
 * it.
 */
using System.Collections.Generic;
using Utility;

namespace Elvetia.Queue.Consumer
{
    /// <summary>
    /// Parametro della coda
    /// </summary>
    public class QueueParameter
    {
        private string _name;
        private string _value;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <param name="Name">Nome parametro</param>
        /// <param name="Value">Valore parametro</param>
        public QueueParameter(string Name, string Value)
        {
            // Both values are stored as given, with no check for null or empty. Value can be
            // replaced later, as QueueUtils.AddParameter does for an existing name.
            this._name = Name;
            this._value = Value;
        }
    }
}
