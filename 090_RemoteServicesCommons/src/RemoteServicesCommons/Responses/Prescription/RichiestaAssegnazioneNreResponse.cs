/*
 * Result of an NRE assignment request: the base response fields plus status, error code and type,
 * RifIdMessaggio, RifTipoRichiestaNre and ElencoNre.
 */
using CommonUtils.Notifications;
using RemoteServicesCommons.Models.Prescription;
using System;
using System.Net.Http;

namespace RemoteServicesCommons.Responses.Prescription
{
    /// <summary>
    /// Risposta della funzione di RichiestaAssegnazioneNre.
    /// </summary>
    public class RichiestaAssegnazioneNreResponse : BaseResponseData
    {

        public ResponseStatus Status { get; set; }
        public String ErrorCode { get; set; }

        /// <summary>
        /// Tipo dell'eventuale errore.
        /// </summary>
        public String ErrorType { get; set; }

        public String RifIdMessaggio { get; set; }
        public String RifTipoRichiestaNre { get; set; }
        
        public ElencoNre ElencoNre { get; set; }


        /// <summary>
        /// Besides the base default Code of "0000", the text fields start empty rather than null.
        /// </summary>
        public RichiestaAssegnazioneNreResponse()
        {
            Code = "0000";
            Message = String.Empty;
            Warning = String.Empty;
            Error = String.Empty;
        }
    }
}
