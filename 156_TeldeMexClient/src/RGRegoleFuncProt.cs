/*
 * Carries one remote call as a JSON envelope: a function name, an ordered list of positional
 * parameters and a return value, turned to and from text by Json.NET through
 * RGRegoleFuncProtSerializer. A caller fills ParametersByRef in order, serializes, sends, then
 * deserializes the reply into a fresh instance and reads RetValue and any rewritten positions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace TeldeMex.Client
{
    public class RGRegoleFuncProt : IDisposable
    {
        #region Private Members
        private string funcName;
        private bool asyncCall;
        private object retValue;
        private List<Object> _ParametersByRef;
        private int paramByRefCount;
        private string JsonC;
        #endregion

        #region Public Methods
        public string FuncName
        {
            get { return funcName; }
            set { funcName = value; }
        }
        public string JsonConnectionParameters
        {
            get { return JsonC; }
            set { JsonC = value; }
        }

        public bool AsynCall
        {
            get { return asyncCall; }
            set { asyncCall = value; }
        }

        public Object RetValue
        {
            get { return retValue; }
            set { retValue = value; }
        }
        /// <summary>
        /// The list's Count, so items added to ParametersByRef directly, as the client does, are
        /// counted too.
        /// </summary>
        public int ParamByRefCount
        {
            get { return _ParametersByRef.Count; }
        }

        /// <summary>
        /// Getter only. Json.NET fills this existing list when deserializing. Because items are
        /// typed object, integers come back as Int64 and callers must convert them.
        /// </summary>
        public List<Object> ParametersByRef
        {
            get { return _ParametersByRef; }
        }
        /// <summary>
        /// Deserialize builds replies through this parameterless constructor, which leaves the list
        /// non-null for the incoming parameters.
        /// </summary>
        public RGRegoleFuncProt()
        {
            funcName = string.Empty;
            JsonC = string.Empty;
            retValue = null;
            paramByRefCount = 0;
            _ParametersByRef = new System.Collections.Generic.List<object>();
        }
        public RGRegoleFuncProt(string func_name)
        {
            funcName = string.Empty;
            JsonC = string.Empty;
            funcName = func_name;
            retValue = null;
            paramByRefCount = 0;
            _ParametersByRef = new System.Collections.Generic.List<object>();
        }
        public RGRegoleFuncProt(string func_name, bool async_call)
        {
            funcName = string.Empty;
            JsonC = string.Empty;
            funcName = func_name;
            asyncCall = async_call;
            retValue = null;
            paramByRefCount = 0;
            _ParametersByRef = new System.Collections.Generic.List<object>();
        }


        public void AddParamByRef(Object param)
        {
            _ParametersByRef.Add(param);
            paramByRefCount++;
        }

        public void RemoveAtParamByRef(int index)
        {
            _ParametersByRef.RemoveAt(index);
            paramByRefCount--;
        }

        /// <summary>
        /// Zero-based, in order of addition; an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Object GetParamByRef(int iparam)
        {
            return _ParametersByRef[iparam];
        }

        #region Dispose methods...

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only an explicit Dispose clears the list; the finalizer passes false and touches
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ParametersByRef.Clear();
            }
        }

        ~RGRegoleFuncProt()
        {
            Dispose(false);
        }

        #endregion
        #endregion
    }

    public class RGRegoleFuncProtSerializer
    {
        #region Public Methods

        /// <summary>
        /// Every public property is written, ParamByRefCount included; on reading back that
        /// getter-only count is skipped and comes from the list.
        /// </summary>
        public string Serialize(RGRegoleFuncProt prot)
        {
            return JsonConvert.SerializeObject(prot);
        }

        public RGRegoleFuncProt Deserialize(string buffer)
        {
            return JsonConvert.DeserializeObject<RGRegoleFuncProt>(buffer);
        }
        #endregion
    }
    public class Utf8StringWriter : StringWriter
    {
        /// <summary>
        /// StringWriter reports UTF-16 by default; reporting UTF-8 makes an XmlWriter built on it
        /// declare utf-8.
        /// </summary>
        public override System.Text.Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }
    }
}
