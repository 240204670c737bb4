/*
 * Describes one detail entry held in Apierror.subErrors, with each property backed directly by a
 * private field and no checks.
 */
namespace Eu.Teltaza.MilleDemat
{
    public class SubError
    {
        private string _object;
        private string _field;
        private object _rejectedValue;
        private string _message;

        /// <summary>
        /// The @ prefix is needed to use the keyword object as a member name, and callers still see
        /// the member as object.
        /// </summary>
        public string @object
        {
            get { return _object; }
            set { _object = value; }
        }

        public string @field
        {
            get { return _field; }
            set { _field = value; }
        }

        public object rejectedValue
        {
            get { return _rejectedValue; }
            set { _rejectedValue = value; }
        }

        public string message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
