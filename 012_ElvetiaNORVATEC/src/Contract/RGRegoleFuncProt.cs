using System;
using System.Collections.Generic;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// Describes one function call: name, asynchronous flag, JSON connection parameters,
    /// by-reference arguments and return value. It travels as JSON through
    /// RGRegoleFuncProtSerializer, where the flag is named AsynCall.
    /// </summary>
    public class RGRegoleFuncProt : IDisposable
    {
        private string _func_name = String.Empty;
        public string FuncName
        {
            get { return _func_name; }
            set { _func_name = value; }
        }
        private bool _async_call;
        private string _jsonConnectionParameters = String.Empty;
        public string JsonConnectionParameters
        {
            get { return  _jsonConnectionParameters; }
            set { _jsonConnectionParameters = value; }
        }
        public bool AsynCall
        {
            get { return _async_call; }
            set { _async_call = value; }
        }
        private object _ret_value;
        public object RetValue
        {
            get { return _ret_value; }
            set { _ret_value = value; }
        }
        /// <summary>
        /// This counter is meant to equal _parameters_by_ref.Count. Only AddParamByRef and
        /// RemoveAtParamByRef keep it in step; ParamByRefCount reads the list's Count, so
        /// items added to ParametersByRef directly are counted as well.
        /// </summary>
        private int _n_parameter_by_ref;
        public int ParamByRefCount
        {
            get { return _parameters_by_ref.Count; }
        }
        private List<Object> _parameters_by_ref;
        public List<Object> ParametersByRef
        {
            get { return _parameters_by_ref; }
        }

        public RGRegoleFuncProt()
        {
            _ret_value = null;
            _n_parameter_by_ref = 0;
            _parameters_by_ref = new List<Object>();
        }
        
        public RGRegoleFuncProt(string func_name)
        {
            _func_name = func_name;
            _ret_value = null;
            _n_parameter_by_ref = 0;
            _parameters_by_ref = new List<Object>();
        }

        public RGRegoleFuncProt(string func_name, bool async_call)
        {
            _func_name = func_name;
            _async_call = async_call;
            _ret_value = null;
            _n_parameter_by_ref = 0;
            _parameters_by_ref = new List<Object>();
        }

        public void AddParamByRef(Object param)
        {
            _parameters_by_ref.Add(param);
            _n_parameter_by_ref++;
        }

        /// <summary>
        /// A bad index makes RemoveAt throw before the counter is decremented, so the count stays
        /// consistent.
        /// </summary>
        public void RemoveAtParamByRef(int index)
        {
            _parameters_by_ref.RemoveAt(index);
            _n_parameter_by_ref--; 
        }

        /// <summary>
        /// Indices shift after RemoveAtParamByRef, because later items move down one slot.
        /// </summary>
        public Object GetParamByRef(int iparam)
        {
            return _parameters_by_ref[iparam];
        }

        #region IDisposable interface

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this object and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; <b>false</b>
        /// to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, and then no managed state is touched.
            if (disposing)
            {
                _parameters_by_ref.Clear();

            }
        }
        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before
        /// this object is reclaimed by garbage collection.
        /// </summary>
        /// <remarks>This method overrides System.Object.Finalize.</remarks>
        ~RGRegoleFuncProt()
        {
            Dispose(false);
        }

        #endregion
    }}
