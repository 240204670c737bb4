using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;

namespace Utility
{
    /// <summary>
    /// Sends a NOTIFICA_EVENTO request as JSON to a service on the local machine and returns the
    /// RetValue of the reply as a string.
    /// </summary>
    public class NorvatecNotificationHelper
    {
        const string _cmd_Func = "/bs/osm/Func.do?";
        public static string NotificaEvento(string s_nome_evento, string s_dati_xml, string s_rg_regole_stream, int timeout = 10000)
        { 
            try
            {
                BReq httpLib = new BReq();
                NorvatecNotificationMessage message = new NorvatecNotificationMessage("NOTIFICA_EVENTO");

                // The flag is read before the suffix is stripped. For example, "SAVE_ASYNC" gives
                // AsynCall true and the event name "SAVE". A null event name throws here.
                message.AsynCall = s_nome_evento.EndsWith("_ASYNC");
                s_nome_evento = s_nome_evento.Replace("_ASYNC", "");

                // The three values are sent as a single JSON string, added as the only by-ref
                // parameter, so the request body carries JSON text inside JSON.
                JObject sParams = new JObject();
                sParams.Add("s_nome_evento", s_nome_evento);
                sParams.Add("s_dati_xml", s_dati_xml);
                sParams.Add("s_rg_regole_stream", s_rg_regole_stream);

                message.AddParamByRef(sParams.ToString());

                string strUrl = HostBusSettings.Url;
                strUrl += _cmd_Func;

                // A new GUID on every call means no session id is shared between notifications.
                Cookie noncedCookie = new Cookie("__tiny_sessid", Guid.NewGuid().ToString());

                // An empty reply deserializes to null, and then the next line throws. A null
                // RetValue becomes an empty string through Convert.ToString.
                NorvatecNotificationMessage output = JsonConvert.DeserializeObject<NorvatecNotificationMessage>(httpLib.HttpPostImproved(strUrl, JsonConvert.SerializeObject(message), "application/json", "", noncedCookie, timeout, null));
                return Convert.ToString(output.RetValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Envelope serialized with Json.NET. Its public properties become the fields of both the
    /// request and the reply.
    /// </summary>
    public class NorvatecNotificationMessage : IDisposable
    {
        /// <summary>
        /// Nome funzione
        /// </summary>
        private String _func_name = string.Empty;

        public string FuncName
        {
            get { return _func_name; }
            set { this._func_name = value; }
        }

        /// <summary>
        /// Stringa JSON per la connessione con il datasource
        /// </summary>
        private String _jsonConnectionParameters = string.Empty;

        public string JsonConnectionParameters
        {
            get { return this._jsonConnectionParameters; }
            set { this._jsonConnectionParameters = value; }
        }

        /// <summary>
        /// Specifica se si vuole chiamare o no una funzione in modo asincrono
        /// </summary>
        private bool _async_call;

        public bool AsynCall
        {
            get { return this._async_call; }
            set { this._async_call = value; }
        }

        /// <summary>
        /// Valore di ritorno della funzione richiesta
        /// </summary>
        private Object _ret_value;

        public Object RetValue
        {
            get { return this._ret_value; }
            set { this._ret_value = value; }
        }

        /// <summary>
        /// Contatore dei parametri passati per ref
        /// </summary>
        private int _n_parameter_by_ref;

        /// <summary>
        /// The list's Count, so it matches the list however it was filled.
        /// </summary>
        public int ParamByRefCount
        {
            get { return this._parameters_by_ref.Count; }
        }

        /// <summary>
        /// Collezione di parametri passati per ref
        /// </summary>
        private List<object> _parameters_by_ref;

        public List<object> ParametersByRef
        {
            get { return this._parameters_by_ref; }
        }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public NorvatecNotificationMessage()
        {
            this._ret_value = null;
            this._n_parameter_by_ref = 0;
            this._parameters_by_ref = new List<object>();

        }

        /// <summary>
        /// Costruttore della classe che permette di specificare il nome della funzione che verra richiamata
        /// </summary>
        /// <param name="func_name">Nome della funzione</param>
        public NorvatecNotificationMessage(String func_name)
        {
            this._func_name = func_name;
            this._ret_value = null;
            this._n_parameter_by_ref = 0;
            this._parameters_by_ref = new List<object>();

        }

        /// <summary>
        /// Costruttore della classe che permette di specificare il nome della funzione e se la chiamata è asincrona
        /// </summary>
        /// <param name="func_name">Nome della funzione</param>
        /// <param name="async_call">Chiamata asincrona</param>
        public NorvatecNotificationMessage(String func_name, bool async_call)
        {
            this._func_name = func_name;
            this._async_call = async_call;
            this._ret_value = null;
            this._n_parameter_by_ref = 0;
            this._parameters_by_ref = new List<object>();

        }

        /// <summary>
        /// Procedura che consente di inserire i parametri(valori) che la funzione riceverà per riferimento
        /// </summary>
        public void AddParamByRef(Object param)
        {
            this._parameters_by_ref.Add(param);
            this._n_parameter_by_ref++;

        }

        /// <summary>
        /// Procedura che consente di rimuovere un parametro passato per riferimento
        /// </summary>
        public void RemoveAtParamByRef(int index)
        {
            // RemoveAt throws on an invalid index before the counter is decremented, so the count
            // stays in step.
            this._parameters_by_ref.RemoveAt(index);
            this._n_parameter_by_ref--;
        }

        /// <summary>
        /// Funzione che dato un indice, ritorna il valore del parametro
        /// </summary>
        /// <param name="iparam">Indice nella collezione dei parametri da restituire</param>
        /// <returns>Valore del parametro</returns>
        public object GetParamByRef(int iparam)
        {
            return this._parameters_by_ref[iparam];
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the managed list is cleared. The finalizer passes false, so on that path nothing is
        /// done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._parameters_by_ref.Clear();
            }
        }

        ~NorvatecNotificationMessage()
        {
            Dispose(false);
        }

        #endregion
    }
}
