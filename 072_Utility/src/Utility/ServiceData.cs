/*
 * Describes one service call as the object that MW_SessionParams serializes to JSON and reads back
 * from replies: an operation name, an async flag, a return value and an ordered list of
 * by-reference parameters. Callers construct it with the operation name, append parameters with
 * AddParamByRef in the order the service expects, and read RetValue from the deserialized reply.
 * Disposing empties the parameter list.
 */
using System;
using System.Collections.Generic;

namespace Utility
{
    public class ServiceData: IDisposable
    {
        private string _func_name = string.Empty;
        private bool _async_call;
        private object _ret_value;
        private int _n_parameter_by_ref;
        private List<object> _parameters_by_ref;

        private string _jsonConnectionParameters = string.Empty;

        public String FuncName
        {
            get { return _func_name; }
            set { _func_name = value; }
        }

        public String JsonConnectionParameters
        {
            get { return _jsonConnectionParameters; }
            set { _jsonConnectionParameters = value; }
        }

        public bool AsynCall
        {
            get { return _async_call; }
            set { _async_call = value; }
        }

        public object RetValue
        {
            get { return _ret_value; }
            set { _ret_value = value; }
        }

        /// <summary>
        /// Counts the list itself, so it stays right even when items are added through
        /// ParametersByRef instead of AddParamByRef.
        /// </summary>
        public int ParamByRefCount
        {
            get { return _parameters_by_ref.Count; }
        }

        /// <summary>
        /// Returns the object's own list, so items added or removed through it change what is
        /// serialized and counted.
        /// </summary>
        public List<Object> ParametersByRef
        {
            get { return _parameters_by_ref; }
        }

        public ServiceData(String func_name, bool async_call)
        {
            _func_name = func_name;
            _async_call = async_call;
            _ret_value = null;
            _n_parameter_by_ref = 0;
            _parameters_by_ref = new List<Object>();
        }

        public void AddParamByRef(Object param)
        {
            // Parameters keep insertion order, which is the order they are serialized in.
            _parameters_by_ref.Add(param);
            _n_parameter_by_ref++;
        }

        #region IDisposable pattern - Dispose(bool)

        public void Dispose()
        {
            // Call Dispose(true) to indicate managed reference cleanup.
            Dispose(true);

        }

        /// <summary>
        /// Only the disposing path clears the list; the finalizer passes false, so it touches
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispone anche i miei servizi 
                _parameters_by_ref.Clear();
            }
            
        }

        ~ServiceData()
        {
            // We are finalizing (not disposing), so do not attempt to
            // access fields that are themselves reference objects.
            Dispose(false);
        }
        #endregion        
    }
}
