using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace DRASARIO
{
    /// <summary>
    /// Risposta Protocollo SimplRpc
    /// </summary>
    public class RGRegoleFuncProt : IDisposable
    {
        /// <summary>
        /// Codice di esecuzione
        /// </summary>
        public Guid RetGuid { get; set; }
        /// <summary>
        /// Valore di ritorno di ExeFun
        /// </summary>
        public object RetValue { get; set; }
        /// <summary>
        /// DataTable di ritorno
        /// </summary>
        public DataTable RetTable { get; set; }
        /// <summary>
        /// Lista di stringhe di ritorno
        /// </summary>
        public List<string> RetStringList { get; set; }
        /// <summary>
        /// Numero righe lista passaggio parametri per riferimento
        /// </summary>
        public int ParamByRefCount { get { return _ParametersByRef.Count; } }
        /// <summary>
        /// Lista dei parametri da passare per riferimento
        /// </summary>
        public List<object> ParametersByRef { get { return _ParametersByRef; } }

        /// <summary>
        /// Costruttore di default, inizializza le strutture dati
        /// </summary>
        public RGRegoleFuncProt()
        {
            RetValue = null;
            _ParamByRefCount = 0;
            // The list exists from construction on, so AddParamByRef never finds it null.
            _ParametersByRef = new List<object>();
        }

        /// <summary>
        /// Serializza la classe in stringa
        /// </summary>
        /// <returns>string serializzata</returns>
        public string Serialize()
        {
            // Every public property is written, including the read-only count and by-ref list and
            // the DataTable. RetValue is read back as a JSON value, not as its original runtime
            // type.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// DeSerializza da stringa la classe
        /// </summary>
        /// <returns>RGRegoleFuncProt</returns>
        public static RGRegoleFuncProt Deserialize(string buffer)
        {
            return (RGRegoleFuncProt)Newtonsoft.Json.JsonConvert.DeserializeObject<RGRegoleFuncProt>(buffer);
        }

        /// <summary>
        /// Aggiunge un parametro da passare in modalita' by ref.
        /// </summary>
        /// <param name="param">Parametro da passare in modalita' by ref.</param>
        public void AddParamByRef(object param)
        {
            // The list and the count change together only here, so parameters should be added
            // through this method to keep them in step.
            _ParametersByRef.Add(param);
            _ParamByRefCount++;
        }

        /// <summary>
        /// Ottiene un parametro ByRef.
        /// </summary>
        /// <param name="iparam">indice del parametro da ottenere.</param>
        /// <returns>Parametro passato by ref.</returns>
        public object GetParamByRef(int iparam)
        {
            // Valid indexes run from 0 to ParamByRefCount - 1, in the order the parameters were
            // added; an index outside that range throws.
            return _ParametersByRef[iparam];
        }

        #region membri di IDisposable
        /// <summary>
        /// Libera le risorse usate.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementa Dispose.
        /// </summary>
        /// <param name="disposing">boolean di disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The list is emptied only on an explicit Dispose call. The finalizer passes false
            // because other managed objects may already be finalized when it runs.
            if (disposing) _ParametersByRef.Clear();
            disposed = true;
        }

        ~RGRegoleFuncProt()
        {
            Dispose(false);
        }
        #endregion

        #region Private members

        /// <summary>
        /// ParamByRef
        /// </summary>
        private int _ParamByRefCount;
        /// <summary>
        /// Lista dei parametri di tipo out/ref
        /// </summary>
        private List<object> _ParametersByRef = new List<object>();
        /// <summary>
        /// flag di disposizione
        /// </summary>
        private bool disposed = false;
        #endregion
    }
}
