/*
 * Holds two helpers for the RPC server. A NativeWindow subclass watches its window's messages for
 * one registered message and forwards its WParam to the DeviceVolumeMonitor it was built with.
 * RGRegoleFuncProt is the XML envelope of a remote call. Parameters travel by position in
 * ParametersByRef, results can ride back in RetValue, RetTable or RetStringList, and Serialize and
 * Deserialize turn the whole object into an XML string and back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Utility;

namespace DRASARIO_rpcServer
{
    public class DeviceVolumeMonitorException : ApplicationException
    {
        public DeviceVolumeMonitorException(string aMessage) : base(aMessage)
        {
        }
    }

    internal class _DeviceVolumeMonitor : NativeWindow
    {

        #region Private Fields

        private DeviceVolumeMonitor fMonitor;
        /// <summary>
        /// Zero means not yet registered. RegisterWindowMessage returns zero only on failure, so
        /// WndProc keeps retrying until it gets an id.
        /// </summary>
        private uint queryCancelAutoPlay = 0;

        #endregion

        #region Constructor

        public _DeviceVolumeMonitor(DeviceVolumeMonitor aMonitor)
        {
            fMonitor = aMonitor;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The base class handles every message first. The id is looked up on the first message and
        /// cached, and every process that registers the same string gets the same id.
        /// </summary>
        protected override void WndProc(ref Message aMessage)
        {
            base.WndProc(ref aMessage);

            if (queryCancelAutoPlay == 0)
            {
                queryCancelAutoPlay = RegisterWindowMessage("millewin_event");
            }
            if (aMessage.Msg == queryCancelAutoPlay)
            {
                fMonitor.TriggerEvents(false, (int)aMessage.WParam);
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern uint RegisterWindowMessage(string lpString);

        #endregion
    }

    #region RGRegoleDllParForFunction
    /// <summary>
    /// Parameters are positional, so sender and receiver must agree on the order of
    /// ParametersByRef.
    /// </summary>
    public class RGRegoleFuncProt : IDisposable
    {
        #region PROPERTIES
        private Guid _ret_guid;
        public Guid RetGuid
        {
            get { return _ret_guid; }
            set { _ret_guid = value; }
        }
        private object _ret_value;
        public object RetValue
        {
            get { return _ret_value; }
            set { _ret_value = value; }
        }
        private DataTable _ret_table;
        public DataTable RetTable
        {
            get { return _ret_table; }
            set { _ret_table = value; }
        }
        private List<string> _ret_string_list;
        public List<string> RetStringList
        {
            get { return _ret_string_list; }
            set { _ret_string_list = value; }
        }

        /// <summary>
        /// Counts only AddParamByRef calls and is not serialized; ParamByRefCount reads the
        /// list's Count, so it is right after Deserialize too.
        /// </summary>
        private int _n_parameter_by_ref;
        public int ParamByRefCount
        {
            get { return _parameters_by_ref.Count; }
        }
        private List<object> _parameters_by_ref;
        /// <summary>
        /// This property has no setter. XmlSerializer fills it on Deserialize by adding items to
        /// the list made by the constructor. Items typed as object are written with their runtime
        /// type, so each must be a type the serializer can handle.
        /// </summary>
        public List<object> ParametersByRef
        {
            get { return _parameters_by_ref; }
        }

        #endregion
        #region CONSTRUCTORS
        public RGRegoleFuncProt()
        {
            _ret_value = null;
            _n_parameter_by_ref = 0;
            _parameters_by_ref = new List<object>();
        }
        #endregion

        #region SERIALIZE/DESERIALIZE
        /// <summary>
        /// A new serializer is built on each call. A failure is rethrown as
        /// InvalidOperationException with the same message and the original exception as its inner
        /// exception.
        /// </summary>
        public string Serialize()
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(RGRegoleFuncProt));
            using (StringWriter wri = new StringWriter())
            {
                try
                {
                    xmlSer.Serialize(wri, this);
                }
                catch (Exception e)
                {
                    string _err_string = string.Empty + e.Message;
                    throw new InvalidOperationException(_err_string, e);
                }
                
                return wri.ToString();
            }
        }
        /// <summary>
        /// Empty or malformed XML throws here uncaught, so every caller in the wrapper wraps this
        /// call in try/catch.
        /// </summary>
        public static RGRegoleFuncProt Deserialize(string buffer)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(RGRegoleFuncProt));
            using (StringReader sr = new StringReader(buffer))
            {
                return ((RGRegoleFuncProt)xmlSer.Deserialize(sr));
            }
        }
        #endregion

        #region METHODS
        public void AddParamByRef(object param)
        {
            _parameters_by_ref.Add(param);
            _n_parameter_by_ref++;
        }
        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public object GetParamByRef(int iparam)
        {
            return _parameters_by_ref[iparam];
        }
        #endregion

        #region IDisposable Members
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only an explicit Dispose clears the list. The finalizer path touches no managed state.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _parameters_by_ref.Clear();
            }
            disposed = true;
        }
        ~RGRegoleFuncProt()
        {
            Dispose(false);
        }
        #endregion
    }

    #endregion
}
