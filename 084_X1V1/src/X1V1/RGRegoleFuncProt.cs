/*
 * Carries one remote function call as XML. Positional inputs and outputs sit in ParametersByRef,
 * alongside a return value, an optional table and an optional string list. A request is parsed
 * with Deserialize. Handlers read and overwrite slots by index, set RetValue and send back the
 * output of Serialize. Both directions use XmlSerializer over this type, so its public properties,
 * including the get-only list, form the wire format.
 */
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Data;

namespace X1V1
{
	public class RGRegoleFuncProt : IDisposable
	{
        Guid _RetGuid;
        public Guid RetGuid
        {
            get { return _RetGuid; }
            set { _RetGuid = value; }
        }

        object _RetValue;
        public object RetValue
        {
            get { return _RetValue; }
            set { _RetValue = value; }
        }	// RetValue

        DataTable _RetTable;
        public DataTable RetTable
        {
            get { return _RetTable; }
            set { _RetTable = value; }
        }

        List<string> _RetStringList;
        public List<string> RetStringList
        {
            get { return _RetStringList; }
            set { _RetStringList = value; }
        }

        int _ParamByRefCount;
        /// <summary>
        /// The list's Count, so direct changes to ParametersByRef and deserialisation are counted
        /// too.
        /// </summary>
        public int ParamByRefCount
        {
            get { return _ParametersByRef.Count; }
        }

        /// <summary>
        /// Created in the constructor and exposed without a setter. XmlSerializer fills a get-only
        /// list property by adding to the existing instance, so deserialised entries land here in
        /// document order.
        /// </summary>
        List<object> _ParametersByRef;
        public List<object> ParametersByRef
        {
            get { return _ParametersByRef; }
        }

        public RGRegoleFuncProt()
		{
            _RetValue = null;
            _ParamByRefCount = 0;
            _ParametersByRef = new List<object>();
        }	// RGRegoleFuncProt



		#region Serialization


		/// <summary>
		/// Serialisation errors are thrown as InvalidOperationException, so no empty or partial
		/// string is returned.
		/// </summary>
		public string Serialize()
		{
			XmlSerializer xmlToSerialize = new XmlSerializer(typeof(RGRegoleFuncProt));

            using (StringWriter xmlString = new StringWriter())
            {
                try
                {
                    xmlToSerialize.Serialize(xmlString, this);
                }
                catch (Exception exp)
                {
                    string sMessage = string.Empty + exp.Message;
                    throw new InvalidOperationException(sMessage, exp);
                }

                return xmlString.ToString();
            }
		}	// Serialize

        /// <summary>
        /// 
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static RGRegoleFuncProt Deserialize(string buffer)
		{
			XmlSerializer xmlToSerialize = new XmlSerializer(typeof(RGRegoleFuncProt));

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // A document carrying a DTD makes deserialisation fail instead of being processed.
            // With no resolver, nothing outside the buffer is fetched.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;

            using (StringReader xmlString = new StringReader(buffer))
            using (XmlReader xmlReader = XmlReader.Create(xmlString, readerSettings))
            {
                // Malformed XML, or a root that does not match this type, fails with
                // InvalidOperationException from XmlSerializer.
                return (RGRegoleFuncProt)xmlToSerialize.Deserialize(xmlReader);
            }
		}	// Deserialize


		#endregion Serialization



        public void AddParamByRef(object param)
        {
            _ParametersByRef.Add(param);
            _ParamByRefCount++;
        }	// AddParamByRef

        /// <summary>
        /// Reads by position. An index at or past the list's count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object GetParamByRef(int iparam)
        {
            return _ParametersByRef[iparam];
        }	// GetParamByRef





        #region IDisposable Members

        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }	// Dispose

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose clears the parameter list; the finalizer path skips it. The
            // handlers dispose through using blocks after serialising, so the reply is built
            // before the list is emptied.
            if (disposing)
            {
                // release other resources
                _ParametersByRef.Clear();
            }
            // Indicate that the instance has been disposed.
            disposed = true;   
		}	// Dispose

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalisation.
        /// </summary>
        ~RGRegoleFuncProt()
        {  
            Dispose(false);  
        }	// ~RGRegoleFuncProt


		#endregion IDisposable Members



	}	// RGRegoleFuncProt
}
