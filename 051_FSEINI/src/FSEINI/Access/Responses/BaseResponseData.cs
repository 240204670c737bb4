namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti dei servizi <see cref="Requests.BaseRequestData" />
    /// </summary>
    public class BaseResponseData
    {
        /// <summary>
        /// [Obbligatorio] Codice di esito del servizio.
        /// 200 - servizio OK
        /// 400 - bad request - dati in ingresso non conformi
        /// 401 - unauthorized - mancanza o fallimento di autenticazione
        /// 404 - data not found - il dato richiesto non è disponibile
        /// 500 - internal server error - errore non classificato / eccezione</summary>
        /// <see href="https://datatracker.ietf.org/doc/html/rfc7231"> rfc 7231 </see> RFC 7231 -Hypertext Transfer Protocol (HTTP/1.1): Semantics and Content
        public string Code { get; set; }
        /// <summary>
        /// [Facoltativo] Esito dell'esecuzione del servizio - Valorizzato in caso di esito positivo
        /// Esempio: documento dal titolo 'Foglio Unico di Prescrizione (sintesi per SSOL)' pubblicato con successo</summary>
        public string Message { get; set; }
        /// <summary>
        /// [Facoltativo] Avvertimento / Raccomandazione - Valorizzato se ricevuto Warning/Raccomandazioni da EFSE Hub
        /// Esempio:
        /// "Il clienty software non gestisce correttamente i parametri necessari alla pubblicazione"</summary>
        public string Warning { get; set; }
        /// <summary>
        /// [Facoltativo] Esito dell'esecuzione del servizio - Valorizzato in caso di errore
        /// <see cref="Code"/> = 500
        /// Esempio: "Il medico non è titolato ad effettuare la prestazione"</summary>
        public string Error { get; set; }
    }
}
