/*
 * Holds the URL, SOAP version and send timeout of one service endpoint; the parameterless
 * constructor leaves Url null, Version at its default and SendTimeout at 60000.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Classe dedicata alla descrizione degli endpoint
    /// </summary>
    public class EndpointConfiguration 
    {
        public SoapVersion  Version;
        public string       Url;
        public int          SendTimeout;

        public EndpointConfiguration()
        {
            SendTimeout = 60000;
        }

        public EndpointConfiguration(string SetUrl, SoapVersion Ver, int SendTout)
        {
            Url            = SetUrl;
            Version        = Ver;
            SendTimeout    = SendTout;
        }

        /// <summary>
        /// Copies the three fields from SourceConfig into this instance rather than returning a new
        /// object; SourceConfig must not be null.
        /// </summary>
        public void Clone(EndpointConfiguration SourceConfig)
        {
            Url              = SourceConfig.Url;
            Version          = SourceConfig.Version;
            SendTimeout      = SourceConfig.SendTimeout;

        }
    }
}
