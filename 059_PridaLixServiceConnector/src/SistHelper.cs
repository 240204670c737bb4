using Newtonsoft.Json;
using System.Net;
using Newtonsoft.Json.Linq;
using Utility;
using System.ServiceModel;
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PridaLix.ServiceConnector
{
    public static class SistHelper
    {
        private const string _cmd_Func = @"/bs/osm/Func.do?";
        private static ServiceCom serviceConnector = null;

        /// <summary>
        /// Metodo per la notifica degli eventi verso il connettore sist
        /// </summary>
        /// <param name="s_nome_evento">Nome dell'evento da notificare</param>
        /// <param name="s_dati_xml">Dati in formato xml da inviare al servizio NotificatoreEventi</param>
        /// <param name="s_rg_regole_stream">Agitator per i dati esterni</param>
        /// <returns>Restituisce l'oggetto serializzato Json dell'esito della notifica.</returns>
        public static string NotificaEvento(string s_nome_evento, string s_dati_xml, string s_rg_regole_stream, int timeout = 10000)
        {
            // Controlla se si può instradare a SistConnector direttamente
            if (Utility.CallSistDirect())
            {
                return ProcessDirectToSistConnector(ref s_nome_evento, s_dati_xml, s_rg_regole_stream, timeout);
            }

            return ProcessHttpNotificationEvent(ref s_nome_evento, s_dati_xml, s_rg_regole_stream, timeout);
        }


        /// <summary>
        /// Gestisce l'instardamento diretto a SistConnector
        /// </summary>
        private static string ProcessDirectToSistConnector(ref string s_nome_evento, string s_dati_xml, string s_rg_regole_stream, int timeout)
        {
            // The connector is created lazily once and shared across calls; the check is not
            // synchronized, so concurrent first calls can each create one.
            if (serviceConnector == null)
                serviceConnector = new ServiceCom();

            return serviceConnector.GetSerializedResult(s_nome_evento, s_dati_xml);
        }

        /// <summary>
        /// Esegue le operazioni necessarie per effettuare la notifica evento
        /// </summary>
        private static string ProcessHttpNotificationEvent(ref string s_nome_evento, string s_dati_xml, string s_rg_regole_stream, int timeout)
        {
            try
            {
                BReq r = new BReq();

                //Prepara il parametro per l'invio all'osm
                NorvatecNotificationMessage ns = new NorvatecNotificationMessage("NOTIFICA_EVENTO");
                // A "_ASYNC" suffix flags an asynchronous call; the suffix is then removed from
                // the event name, and the caller's variable changes too because it is passed by
                // ref.
                ns.AsynCall = s_nome_evento.EndsWith("_ASYNC");

                //Controlla se è una chiamata asincrona, se lo è elimina il blocco ASYNC dal nome evento
                s_nome_evento = s_nome_evento.Replace("_ASYNC", "");

                //Invia i parametri di notifica all'osm
                JObject jNotificaEvento = new JObject();
                jNotificaEvento.Add("s_nome_evento", (JToken)s_nome_evento);
                jNotificaEvento.Add("s_dati_xml", (JToken)s_dati_xml);
                jNotificaEvento.Add("s_rg_regole_stream", (JToken)s_rg_regole_stream);

                // The three values travel as one JSON string in the first by-reference parameter.
                ns.AddParamByRef(jNotificaEvento.ToString());

                // The target is always the local service on loopback port 10101.
                string url = @"http://";
                url += "127.0.0.1";
                url += @":";
                url += "10101";
                url += _cmd_Func;


                // Each call sends a fresh random session cookie, so no server session is reused
                // between notifications.
                Cookie exchangeCookie = new Cookie("__tiny_sessid", Guid.NewGuid().ToString());
                NorvatecNotificationMessage msg = JsonConvert.DeserializeObject<NorvatecNotificationMessage>(r.HttpPost(url,
                                                                                       JsonConvert.SerializeObject(ns),
                                                                                       "application/json",
                                                                                       "",
                                                                                       exchangeCookie,
                                                                                       timeout));


                // A null RetValue yields an empty string, since Convert.ToString of a null object
                // returns String.Empty.
                return Convert.ToString(msg.RetValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
    }

    public class NorvatecNotificationMessage : IDisposable
    {
        private string _func_name = string.Empty;
        private string _jsonConnectionParameters = string.Empty;
        private bool _async_call = false;
        private object _ret_value;
        private int _n_parameter_by_ref;
        private List<object> _parameters_by_ref;

        public string FuncName
        {
            get { return this._func_name; }
            set { this._func_name = value; }
        }

        public string JsonConnectionParameters
        {
            get { return this._jsonConnectionParameters; }
            set { this._jsonConnectionParameters = value; }
        }

        public bool AsynCall
        {
            get { return this._async_call; }
            set { this._async_call = value; }
        }

        public object RetValue
        {
            get { return this._ret_value; }
            set { this._ret_value = value; }
        }

        public int ParamByRefCount
        {
            get { return this._parameters_by_ref.Count; }
        }

        public List<object> ParametersByRef
        {
            get { return this._parameters_by_ref; }
        }

        public NorvatecNotificationMessage()
        {
            this._ret_value = null;
            this._n_parameter_by_ref = 0;
            this._parameters_by_ref = new List<object>();
        }

        public NorvatecNotificationMessage(string func_name)
        {
            this._func_name = func_name;
            this._ret_value = null;
            this._n_parameter_by_ref = 0;
            this._parameters_by_ref = new List<object>();
        }

        public NorvatecNotificationMessage(string func_name, bool async_call)
        {
            this._func_name = func_name;
            this._async_call = async_call;
            this._ret_value = null;
            this._n_parameter_by_ref = 0;
            this._parameters_by_ref = new List<object>();
        }

        public void AddParamByRef(object param)
        {
            this._parameters_by_ref.Add(param);
            _n_parameter_by_ref++;
        }

        public void RemoveAtParamByRef(int index)
        {
            this._parameters_by_ref.RemoveAt(index);
            _n_parameter_by_ref--;
        }

        public object GetParamByRef(int iparam)
        {
            return this._parameters_by_ref[iparam];
        }

        #region Implementazione IDisposable


        // Implementazione dell'utilizzo di IDisposable come da pattern specificato
        public void Dispose()
        {
            Dispose(true);
        }

        //Utilizzato dalla classe per eliminare Managed and Unmanaged  resources e settare
        //l'oggetto in stato di  Dispose 
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so the list is only cleared on an explicit Dispose.
            if (disposing)
            {
                // Elimina la lista parametri
                _parameters_by_ref.Clear();
            }
        }

        ~NorvatecNotificationMessage()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion
    }
}
