/*
 * Serializable carrier of a call's results: a Guid, an untyped value, a DataTable, a string list,
 * and a list of by-reference parameters appended in order and read back by index. Serialize and
 * Deserialize convert the whole object to and from XML text with XmlSerializer, which relies on
 * the public parameterless constructor. Dispose(true) empties the by-ref list; the finalizer
 * passes false and so leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Data;

namespace Barcode.Client
{
    public class RGRegoleFuncProt : IDisposable
    {
        /// <summary>
        /// The by-ref list is created here because ParametersByRef has no setter and
        /// ParamByRefCount reads its Count; RetTable and RetStringList start as null.
        /// </summary>
        public RGRegoleFuncProt()
        {
            this.m_retValue = null;
            this.m_iParamByRef = 0;
            this.m_lstParametersByRef = new List<object>();
        }
        #region Funzioni Serializzazione
        /// <summary>
        /// Any serializer failure, for example when RetValue or a by-ref parameter holds a type the
        /// serializer cannot write, is rethrown as InvalidOperationException with the same message
        /// and the original as inner exception.
        /// </summary>
        public string Serialize()
        {
            XmlSerializer xs = new XmlSerializer(typeof(RGRegoleFuncProt));

            using (StringWriter xmlout = new StringWriter())
            {
                try
                {
                    xs.Serialize(xmlout, this);
                }
                catch (Exception exc)
                {
                    string Error = string.Empty + exc.Message;
                    throw new InvalidOperationException(Error, exc);
                }
                return xmlout.ToString();
            }
        }

        /// <summary>
        /// Throws if the buffer is not XML for this type. The by-ref list is refilled from the XML,
        /// and ParamByRefCount, which counts the list, with it.
        /// </summary>
        public static RGRegoleFuncProt Deserialize(string buffer)
        {
            XmlSerializer xs = new XmlSerializer(typeof(RGRegoleFuncProt));

            using (StringReader xmlin = new StringReader(buffer))
            {
                return (RGRegoleFuncProt)xs.Deserialize(xmlin);
            }
        }
        #endregion

        #region Variabili Proprietà
        private Guid m_GuidRet;
        public Guid RetGuid
        {
            get
            {
                return m_GuidRet;
            }
            set { m_GuidRet = value; }
        }

        private object m_retValue;
        public object RetValue
        {
            get
            {
                return m_retValue;
            }
            set { m_retValue = value; }
        }

        private DataTable m_retDataTable;
        public DataTable RetTable
        {
            get
            {
                return m_retDataTable;
            }
            set { m_retDataTable = value; }
        }

        private List<string> m_retStringList;
        public List<string> RetStringList
        {
            get
            {
                return m_retStringList;
            }
            set { m_retStringList = value; }
        }

        private int m_iParamByRef;
        /// <summary>
        /// Computed from the list, so it follows AddParamByRef, Dispose and deserialization; having
        /// no setter, it is not written to the XML.
        /// </summary>
        public int ParamByRefCount
        {
            get
            {
                return m_lstParametersByRef.Count;
            }
        }

        private List<Object> m_lstParametersByRef;
        public List<Object> ParametersByRef
        {
            get
            {
                return m_lstParametersByRef;
            }
        }
        #endregion

        #region Funzioni Gestione Parametri By_Ref
        public void AddParamByRef(Object param)
        {
            this.m_lstParametersByRef.Add(param);
            this.m_iParamByRef++;
        }

        /// <summary>
        /// Index is zero-based in the order of AddParamByRef calls; an index outside
        /// 0..ParamByRefCount-1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public Object GetParamByRef(int iparam)
        {
            return this.m_lstParametersByRef[iparam];
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only clears the list, so after Dispose the object stays usable with ParamByRefCount at
        /// 0; the other Ret properties keep their values.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_lstParametersByRef.Clear();
            }
        }

        /// <summary>
        /// Passes false, so finalization does not touch the list, which may already have been
        /// collected.
        /// </summary>
        ~RGRegoleFuncProt()
        {
            this.Dispose(false);
        }
        #endregion
    }
}
