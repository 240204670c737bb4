/*
 * Builds, signs and posts JSON requests to a REST prescription service for the three non-SSN
 * operations: sending, cancelling and viewing a prescription. Each public override reads the same
 * regional parameter and passes it to a private worker as the Authorization credential. Every
 * worker follows the same order: pick the endpoint URL, build and serialize the body, load an
 * embedded certificate, sign the exact body bytes into a header, post synchronously, and log the
 * exchange. It then maps the JSON reply onto the service-reference receipt type. Workers read the
 * inherited paziente, utenteCorrente, readOnlyMetadata and responseMetadata state rather than
 * receiving it as arguments.
 */
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleDemat.AnnullaDematNonSsnServiceReference;
using Eu.Teltaza.MilleDemat.InvioDematNonSsnServiceReference;
using Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnServiceReference;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// Overrides the three non-SSN entry points of DEMAT_MELSARIX so that each call goes over HTTP
    /// to the REST service instead of through the passed-in service-reference client.
    /// </summary>
    public class DEMAT_GALVEVIA : DEMAT_MELSARIX
    {
        private string TokenJwt = string.Empty;

        public override InvioPrescrittoRicettaBiancaRicevuta CallPrescriptionServiceCoreNoSSN(demInvioPrescrittoRicettaBianca client, InvioPrescrittoRicettaBiancaRichiesta request)
        {
            // The value read for DemNrbe_GetToken_Url is sent unchanged as the Authorization
            // header parameter, so whatever is stored under that parameter is what the server
            // receives as the credential.
            string key = responseMetadata.RegionalParameters.GetParameter(regRegionalParameter_20_2_Tok.DemNrbe_GetToken_Url);
            return SendPrescriptionGalvevia(request, key);
        }

        public override AnnullaPrescrittoRicettaBiancaRicevuta CallCancellationServiceCoreNoSSN(demAnnullaPrescrittoRicettaBianca client, AnnullaPrescrittoRicettaBiancaRichiesta request)
        {
            // Cancellation uses the same regional parameter as the credential as sending and
            // viewing do.
            string key = responseMetadata.RegionalParameters.GetParameter(regRegionalParameter_20_2_Tok.DemNrbe_GetToken_Url);
            return CancelPrescrizioneSsnGalvevia(request, key);
        }

        public override VisualizzaPrescrittoRicettaBiancaRicevuta CallVisualizationServiceCoreNoSSN(demVisualizzaPrescrittoRicettaBianca client, VisualizzaPrescrittoRicettaBiancaRichiesta request, string urlVisualizzaDemat, string codiceAsl, string cfPazienteInChiaro)
        {
            // Unlike send and cancel, viewing takes its endpoint, ASL code and plain patient
            // fiscal code from the caller instead of from inherited state.
            string key = responseMetadata.RegionalParameters.GetParameter(regRegionalParameter_20_2_Tok.DemNrbe_GetToken_Url);
            return VisualizzaPrescrizioneSsnGalvevia(request, key, urlVisualizzaDemat, codiceAsl, cfPazienteInChiaro);
        }

        private InvioPrescrittoRicettaBiancaRicevuta SendPrescriptionGalvevia(InvioPrescrittoRicettaBiancaRichiesta richiesta, string ApiKey)
        {
            InvioPrescrittoRicettaBiancaRicevuta result = null;

            // A non-empty send test URL in readOnlyMetadata overrides the regional send endpoint.
            // The same emptiness test later picks the signing certificate, so endpoint and
            // certificate switch together.
            string postUrl = readOnlyMetadata.OPZIONE_GALVEVIA_urltest_invio_demat_nssn;
            if (string.IsNullOrEmpty(postUrl)) postUrl = regRegionalParameter_20_2_Tok.invio_demat_non_ssn_new;

            using (HttpClient client = new HttpClient())
            {
                // The header scheme comes from the token_jwt constant and the parameter is the key
                // passed in. The header is set on a client that is created and disposed per call,
                // so no header carries over between requests.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(regRegionalParameter_20_2_Tok.token_jwt, ApiKey);
                List<Prescrizione> lPrescrizioni = new List<Prescrizione>();
                // Each detail becomes one Prescrizione, in the same order. A null detail still
                // adds an entry whose fields are all null except tdl. A null detail array throws
                // NullReferenceException in the foreach.
                foreach (InvioDematNonSsnServiceReference.dettaglioPrescrizioneRicettaBiancaType dettaglio in richiesta.dettaglioPrescrizioneRicettaBianca)
                {
                    // Only tdlType.C maps to the C constant. Any other value, and a null detail,
                    // map to the L constant.
                    Prescrizione prescrizione = new Prescrizione
                    {
                        codProdPrest = dettaglio?.codProdPrest,
                        descrProdPrest = dettaglio?.descrProdPrest,
                        quantita = dettaglio?.quantita,
                        tdl = dettaglio?.tdl == InvioDematNonSsnServiceReference.tdlType.C ? regRegionalParameter_20_2_Tok.C : regRegionalParameter_20_2_Tok.L,
                        descrTestoLiberoNote = dettaglio?.descrTestoLiberoNote,
                        prescrizione1 = dettaglio?.prescrizione1,
                        prescrizione2 = dettaglio?.prescrizione2,
                        posologia = dettaglio?.posologia,
                        durataTrattamento = dettaglio?.durataTrattamento,
                        modalitaImpiego = dettaglio?.modalitaImpiego,
                        preparazFarmaceutica = dettaglio?.preparazFarmaceutica,
                        numRipetibilita = dettaglio?.numRipetibilita,
                        validitaFarm = dettaglio?.validitaFarm
                    };
                    lPrescrizioni.Add(prescrizione);
                }
                // The date string is parsed with the current culture. A null dataCompilazione
                // makes DateTime.Parse throw ArgumentNullException, and an unparsable value throws
                // FormatException, before anything is sent.
                DateTime dataCompilazione = DateTime.Parse(richiesta?.dataCompilazione);
                // pippo holds the parsed date re-rendered with the date pattern stored in the
                // yyyyMMdd constant. It is sent as dataCompilazione.
                string pippo = dataCompilazione.ToString(regRegionalParameter_20_2_Tok.yyyyMMdd);
                // indirMedico packs four '|'-separated parts: address, postal code, town and
                // province. For example, "Via Roma 1|00100|Roma|RM" gives indirMedico "Via Roma
                // 1", cap "00100", comune "Roma" and provincia "RM". Fewer than four parts throws
                // IndexOutOfRangeException, and a null indirMedico or telefMedico throws
                // NullReferenceException. The phone number loses every occurrence of the trattino
                // constant. The ASL code gets the asl prefix.
                Richiesta requestBody = new Richiesta
                {
                    cap = richiesta?.indirMedico.Split(new char[] { '|' })[1],
                    cfMedico = richiesta?.cfMedico,
                    codASLAo = regRegionalParameter_20_2_Tok.asl + richiesta.codASLAo,
                    codiceIdentificativoAssistito = paziente.CodiceFiscale,
                    comune = richiesta?.indirMedico.Split(new char[] { '|' })[2],
                    dataCompilazione = pippo,
                    indirMedico = richiesta?.indirMedico.Split(new char[] { '|' })[0],
                    numIscrizAlbo = richiesta.numIscrizAlbo,
                    provincia = richiesta?.indirMedico.Split(new char[] { '|' })[3],
                    telefMedico = richiesta?.telefMedico.Replace(regRegionalParameter_20_2_Tok.trattino, ""),
                    codDiagnosi = richiesta?.codDiagnosi,
                    descrizioneDiagnosi = richiesta?.descrDiagnosi,
                    specialClinica = richiesta?.specialClinica,
                    prescrizioneRicettaBiancaList = lPrescrizioni
                };

                // Null members are left out of the JSON. The string produced here is both signed
                // and sent, so any change to the body after signing would make the Signature
                // header stop matching.
                string jsonRequestBody = JsonConvert.SerializeObject(requestBody, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // true, meaning no send test URL, selects the first embedded certificate; false
                // selects the second.
                X509Certificate2 cert = GetCertificate(string.IsNullOrEmpty(readOnlyMetadata.OPZIONE_GALVEVIA_urltest_invio_demat_nssn));
                // The signature is computed over the UTF-8 bytes of the same JSON string that
                // StringContent encodes as UTF-8 below.
                byte[] signature = SignData(System.Text.Encoding.UTF8.GetBytes(jsonRequestBody), cert);

                // The signature travels as single-line Base64 in a header named by the Signature
                // constant, on the client's default headers, next to Authorization.
                client.DefaultRequestHeaders.Add(regRegionalParameter_20_2_Tok.Signature, Convert.ToBase64String(signature, Base64FormattingOptions.None));

                // The media type comes from the application_json constant and the charset is
                // UTF-8, matching the encoding that was signed.
                HttpContent content = new StringContent(jsonRequestBody, Encoding.UTF8, regRegionalParameter_20_2_Tok.application_json);

                try
                {
                    HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, postUrl) { Content = content };
                    // Blocks the calling thread until the reply arrives. GetAwaiter().GetResult()
                    // lets network exceptions surface directly instead of wrapped in
                    // AggregateException.
                    HttpResponseMessage response = client.SendAsync(requestMessage).GetAwaiter().GetResult();
                    string responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    // Logging happens before the status is examined, so failed and error replies
                    // are logged too.
                    LoggaChiamata(requestMessage, response, jsonRequestBody, responseContent, regRegionalParameter_20_2_Tok.DemPrescrittoRicettaBianca);
                    // A reply falls into one of three outcomes: success is mapped to a receipt, a
                    // failure body containing the apierror marker becomes a receipt with outcome
                    // E, and any other failure is thrown.
                    if (response.IsSuccessStatusCode)
                    {
                        // The PDF reminder arrives as Base64 and is decoded to bytes, or left null
                        // when empty. FlagPromemoria is turned into text with ToString.
                        InvioResponse invioResponse = JsonConvert.DeserializeObject<InvioResponse>(responseContent);
                        result = new InvioPrescrittoRicettaBiancaRicevuta
                        {
                            codEsitoInserimento = invioResponse.CodEsitoInserimento,
                            cognomeMedico = invioResponse.CognomeMedico,
                            nomeMedico = invioResponse.NomeMedico,
                            dataInserimento = invioResponse.DataInserimento,
                            flagPromemoria = invioResponse.FlagPromemoria.ToString(),
                            nrbe = invioResponse.Nrbe,
                            pdfPromemoria = !string.IsNullOrEmpty(invioResponse.PdfPromemoria) ? Convert.FromBase64String(invioResponse.PdfPromemoria) : null,
                            pinNrbe = invioResponse.PinNrbe,
                            protocolloTransazione = invioResponse.ProtocolloTransazione
                        };

                        return result;
                    }					
					
					else if (responseContent.Contains(regRegionalParameter_20_2_Tok.apierror))
                    {
                        // Service errors are returned as data rather than thrown: the receipt's
                        // outcome code is set to the E constant and the details go into
                        // erroreRicetta.
                        Failure failure = JsonConvert.DeserializeObject<Failure>(responseContent);
                        InvioPrescrittoRicettaBiancaRicevuta invioPrescrittoRicettaBiancaRicevuta = new InvioPrescrittoRicettaBiancaRicevuta();
                        invioPrescrittoRicettaBiancaRicevuta.codEsitoInserimento = regRegionalParameter_20_2_Tok.E;
                        // Without sub-errors exactly one error entry is built; otherwise there is
                        // one entry per sub-error.
                        if (failure.apierror.subErrors == null || failure.apierror.subErrors.Count == 0)
                        {
                            invioPrescrittoRicettaBiancaRicevuta.erroreRicetta = new InvioDematNonSsnServiceReference.erroreRicettaType[1];
                            invioPrescrittoRicettaBiancaRicevuta.erroreRicetta[0] = new InvioDematNonSsnServiceReference.erroreRicettaType();
                            invioPrescrittoRicettaBiancaRicevuta.erroreRicetta[0].codEsito = failure.apierror?.statusCode;
                            // debugMessage is preferred when its text is non-empty. For example, a
                            // debugMessage of "invalid nrbe" with message "Bad Request" yields
                            // esito "invalid nrbe", and an empty debugMessage yields "Bad
                            // Request".
                            invioPrescrittoRicettaBiancaRicevuta.erroreRicetta[0].esito = !string.IsNullOrEmpty(failure.apierror?.debugMessage?.ToString()) ? failure.apierror.debugMessage.ToString() : failure.apierror?.message;
                        }
                        else
                        {
                            // The array is sized to the sub-error count, so two sub-errors give
                            // entries 0 and 1. Each entry uses the field name as codEsito and the
                            // message as esito.
                            invioPrescrittoRicettaBiancaRicevuta.erroreRicetta = new InvioDematNonSsnServiceReference.erroreRicettaType[failure.apierror.subErrors.Count];
                            int contError = 0;
                            foreach (SubError subError in failure.apierror.subErrors)
                            {
                                invioPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError] = new InvioDematNonSsnServiceReference.erroreRicettaType();
                                invioPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError].codEsito = subError.field;
                                invioPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError].esito = subError.message;
                                contError++;
                            }
                        }
                        return invioPrescrittoRicettaBiancaRicevuta;
                    }
                    else
                    {
                        // An unrecognised failure reply is raised with the raw response body as
                        // the exception message. Every exception in this try block reaches the
                        // caller.
                        throw new Exception(responseContent);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        private AnnullaPrescrittoRicettaBiancaRicevuta CancelPrescrizioneSsnGalvevia(AnnullaPrescrittoRicettaBiancaRichiesta richiesta, string ApiKey)
        {
            // A non-empty cancel test URL overrides the AnnullaNrbeSSN endpoint.
            string postUrl = readOnlyMetadata.OPZIONE_GALVEVIA_urltest_annulla_demat_non_ssn;
            if (string.IsNullOrEmpty(postUrl)) postUrl = regRegionalParameter_20_2_Tok.AnnullaNrbeSSN;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(regRegionalParameter_20_2_Tok.token_jwt, ApiKey);
                // The ASL code comes from the current user, not from the request, and the patient
                // code comes from the inherited paziente.
                AnnullaVisualizzaRequest annullaVisualizzaRequest = new AnnullaVisualizzaRequest
                {
                    cfMedico = richiesta?.cfMedico,
                    codASLAo = regRegionalParameter_20_2_Tok.asl + utenteCorrente.CodiceAsl,
                    codiceIdentificativo = paziente.CodiceFiscale,
                    nrbe = richiesta?.nrbe
                };
                string jsonRequestBody = JsonConvert.SerializeObject(annullaVisualizzaRequest, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // This uses the cancel test-URL override read above to pick the certificate, so
                // the certificate matches the endpoint that is called.
                X509Certificate2 cert = GetCertificate(string.IsNullOrEmpty(readOnlyMetadata.OPZIONE_GALVEVIA_urltest_annulla_demat_non_ssn));
                // The signature covers the indented, null-free JSON string that is posted below.
                byte[] signature = SignData(System.Text.Encoding.UTF8.GetBytes(jsonRequestBody), cert);
                client.DefaultRequestHeaders.Add(regRegionalParameter_20_2_Tok.Signature, Convert.ToBase64String(signature, Base64FormattingOptions.None));

                HttpContent content = new StringContent(jsonRequestBody, Encoding.UTF8, regRegionalParameter_20_2_Tok.application_json);

                try
                {
                    HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, postUrl) { Content = content };
                    HttpResponseMessage response = client.SendAsync(requestMessage).GetAwaiter().GetResult();
                    string responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    // The last argument is a label from the message catalog, passed through to the
                    // log helper as the connection name.
                    LoggaChiamata(requestMessage, response, jsonRequestBody, responseContent, TextCatalog.MessageStrings.sFxHhPr8Q8(546));
                    if (response.IsSuccessStatusCode)
                    {
                        // Only the five receipt fields copied here come from the reply. Any other
                        // members of AnnullaResponse are dropped.
                        AnnullaResponse annullaResponse = JsonConvert.DeserializeObject<AnnullaResponse>(responseContent);
                        AnnullaPrescrittoRicettaBiancaRicevuta result = new AnnullaPrescrittoRicettaBiancaRicevuta
                        {
                            nrbe = annullaResponse.nrbe,
                            codEsitoAnnullamento = annullaResponse.codEsitoAnnullamento,
                            dataRicezione = annullaResponse.dataRicezione,
                            pinNrbe = annullaResponse.pinNrbe,
                            protocolloTransazione = annullaResponse.protocolloTransazione
                        };
                        return result;
                    }
                    else if (responseContent.Contains(regRegionalParameter_20_2_Tok.apierror))
                    {
                        // Error replies are handled exactly as when sending, except that the code
                        // goes into codEsitoAnnullamento and the entries use the cancellation
                        // service's error type.
                        Failure failure = JsonConvert.DeserializeObject<Failure>(responseContent);
                        AnnullaPrescrittoRicettaBiancaRicevuta annullaPrescrittoRicettaBiancaRicevuta = new AnnullaPrescrittoRicettaBiancaRicevuta();
                        annullaPrescrittoRicettaBiancaRicevuta.codEsitoAnnullamento = regRegionalParameter_20_2_Tok.E;
                        if (failure.apierror.subErrors == null || failure.apierror.subErrors.Count == 0)
                        {
                            annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta = new AnnullaDematNonSsnServiceReference.erroreRicettaType[1]; ;
                            annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta[0] = new AnnullaDematNonSsnServiceReference.erroreRicettaType();
                            annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta[0].codEsito = failure.apierror?.statusCode;
                            annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta[0].esito = !string.IsNullOrEmpty(failure.apierror?.debugMessage?.ToString()) ? failure.apierror.debugMessage.ToString() : failure.apierror?.message;
                        }
                        else
                        {
                            annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta = new AnnullaDematNonSsnServiceReference.erroreRicettaType[failure.apierror.subErrors.Count];
                            int contError = 0;
                            foreach (SubError subError in failure.apierror.subErrors)
                            {
                                annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError] = new AnnullaDematNonSsnServiceReference.erroreRicettaType();
                                annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError].codEsito = subError.field;
                                annullaPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError].esito = subError.message;
                                contError++;
                            }
                        }
                        return annullaPrescrittoRicettaBiancaRicevuta;
                    }
                    else
                    {
                        throw new Exception(responseContent);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        private VisualizzaPrescrittoRicettaBiancaRicevuta VisualizzaPrescrizioneSsnGalvevia(VisualizzaPrescrittoRicettaBiancaRichiesta richiesta, string ApiKey, string urlVisualizzaDemat, string codiceAsl, string cfPazienteInChiaro)
        {
            // An empty caller URL falls back to the postUrlSsn constant.
            string postUrl = urlVisualizzaDemat;
            if (string.IsNullOrEmpty(postUrl)) postUrl = regRegionalParameter_20_2_Tok.postUrlSsn;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(regRegionalParameter_20_2_Tok.token_jwt, ApiKey);
                // Cancel and view send the same request shape. Here the ASL code and plain patient
                // fiscal code are the caller's arguments.
                AnnullaVisualizzaRequest annullaVisualizzaRequest = new AnnullaVisualizzaRequest
                {
                    cfMedico = richiesta?.cfMedico,
                    codASLAo = regRegionalParameter_20_2_Tok.asl + codiceAsl,
                    codiceIdentificativo = cfPazienteInChiaro,
                    nrbe = richiesta?.nrbe
                };
                string jsonRequestBody = JsonConvert.SerializeObject(annullaVisualizzaRequest, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // The certificate depends on whether urlVisualizzaDemat was empty, the same test
                // that chose the endpoint above.
                X509Certificate2 cert = GetCertificate(string.IsNullOrEmpty(urlVisualizzaDemat));

                byte[] signature = SignData(System.Text.Encoding.UTF8.GetBytes(jsonRequestBody), cert);
                client.DefaultRequestHeaders.Add(regRegionalParameter_20_2_Tok.Signature, Convert.ToBase64String(signature, Base64FormattingOptions.None));

                HttpContent content = new StringContent(jsonRequestBody, Encoding.UTF8, regRegionalParameter_20_2_Tok.application_json);

                try
                {
                    HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, postUrl) { Content = content };
                    HttpResponseMessage response = client.SendAsync(requestMessage).GetAwaiter().GetResult();
                    string responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    LoggaChiamata(requestMessage, response, jsonRequestBody, responseContent, TextCatalog.MessageStrings.sFxHhPr8Q8(748));
                    if (response.IsSuccessStatusCode)
                    {
                        // statoProcesso and codCatRicetta appear only in the view receipt; the
                        // other fields mirror the cancellation reply.
                        VisualizzaResponse visualizzaResponse = JsonConvert.DeserializeObject<VisualizzaResponse>(responseContent);
                        VisualizzaPrescrittoRicettaBiancaRicevuta result = new VisualizzaPrescrittoRicettaBiancaRicevuta
                        {
                            protocolloTransazione = visualizzaResponse.protocolloTransazione,
                            dataRicezione = visualizzaResponse.dataRicezione,
                            nrbe = visualizzaResponse.nrbe,
                            pinNrbe = visualizzaResponse.pinNrbe,
                            statoProcesso = visualizzaResponse.statoProcesso,
                            codEsitoVisualizzazione = visualizzaResponse.codEsitoVisualizzazione,
                            codCatRicetta = visualizzaResponse.codCatRicetta
                        };

                        return result;
                    }
                    else if (responseContent.Contains(regRegionalParameter_20_2_Tok.apierror))
                    {
                        // The error mapping matches the other two operations, with the code stored
                        // in codEsitoVisualizzazione.
                        Failure failure = JsonConvert.DeserializeObject<Failure>(responseContent);
                        VisualizzaPrescrittoRicettaBiancaRicevuta visualizzaPrescrittoRicettaBiancaRicevuta = new VisualizzaPrescrittoRicettaBiancaRicevuta();
                        visualizzaPrescrittoRicettaBiancaRicevuta.codEsitoVisualizzazione = regRegionalParameter_20_2_Tok.E;
                        if (failure.apierror.subErrors == null || failure.apierror.subErrors.Count == 0)
                        {
                            visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta = new VisualizzaDematNonSsnServiceReference.erroreRicettaType[1]; ;
                            visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta[0] = new VisualizzaDematNonSsnServiceReference.erroreRicettaType();
                            visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta[0].codEsito = failure.apierror?.statusCode;
                            visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta[0].esito = !string.IsNullOrEmpty(failure.apierror?.debugMessage?.ToString()) ? failure.apierror.debugMessage.ToString() : failure.apierror?.message;
                        }
                        else
                        {
                            visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta = new VisualizzaDematNonSsnServiceReference.erroreRicettaType[failure.apierror.subErrors.Count];
                            int contError = 0;
                            foreach (SubError subError in failure.apierror.subErrors)
                            {
                                visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError] = new VisualizzaDematNonSsnServiceReference.erroreRicettaType();
                                visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError].codEsito = subError.field;
                                visualizzaPrescrittoRicettaBiancaRicevuta.erroreRicetta[contError].esito = subError.message;
                                contError++;
                            }
                        }
                        return visualizzaPrescrittoRicettaBiancaRicevuta;
                    }
                    else
                    {
                        throw new Exception(responseContent);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Formats the request and the response as text blocks and hands them to DelegateLogHelper.
        /// The request body is logged from the caller's JSON string and the response body from the
        /// string already read, so no HTTP content stream is read again.
        /// </summary>
        private void LoggaChiamata(HttpRequestMessage requestMessage, HttpResponseMessage response, string jsonRequestBody, string responseContent, string connection)
        {
            // Every exception raised while formatting or logging is swallowed, so a logging
            // failure never changes the result of the HTTP call.
            try
            {
                StringBuilder sbRequest = new StringBuilder();
                sbRequest.AppendLine(regRegionalParameter_20_2_Tok.InvoiceTypologyRequestExt);
                sbRequest.AppendLine(string.Format(regRegionalParameter_20_2_Tok.Method_0_2, requestMessage.Method, requestMessage.RequestUri));
                foreach (KeyValuePair<string, IEnumerable<string>> header in requestMessage.Headers)
                {
                    // The Authorization header, matched case-insensitively, is logged as "***".
                    // Other multi-valued headers are joined with the Virgola separator.
                    string headerValue = string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : string.Join(regRegionalParameter_20_2_Tok.Virgola, header.Value);
                    sbRequest.AppendLine(header.Key + regRegionalParameter_20_2_Tok.Duepunti_carattere_spazio + headerValue);
                }
                // The body section is written only when the request has content. The three workers
                // always attach content, so it appears for each of their calls.
                if (requestMessage.Content != null)
                {
                    sbRequest.AppendLine(regRegionalParameter_20_2_Tok.Corpo);
                    sbRequest.AppendLine(jsonRequestBody);
                }
                // When no log helper is set, both log calls are skipped and only the text building
                // runs.
                DelegateLogHelper?.LogRequest(sbRequest.ToString(), connection, TextCatalog.MessageStrings.sFxHhPr8Q8(896));

                StringBuilder sbResponse = new StringBuilder();
                sbResponse.AppendLine(regRegionalParameter_20_2_Tok.InvoiceTypologyResponseExt);
                sbResponse.AppendLine(string.Format(regRegionalParameter_20_2_Tok.StatusCode_0, response.StatusCode));
                // Response headers are written in full, with no masking.
                foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                {
                    sbResponse.AppendLine(header.Key + regRegionalParameter_20_2_Tok.Duepunti_carattere_spazio + string.Join(regRegionalParameter_20_2_Tok.Virgola, header.Value));
                }
                if (response.Content != null)
                {
                    sbResponse.AppendLine(regRegionalParameter_20_2_Tok.Corpo);
                    sbResponse.AppendLine(responseContent);
                }
                DelegateLogHelper?.LogResponse(sbResponse.ToString(), connection, TextCatalog.MessageStrings.sFxHhPr8Q8(896));
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Loads one of two PKCS#12 certificates embedded as manifest resources. ole true selects
        /// the dc3DBNh2jHDCTTqD3 file and false the dQwzOmEWLjK2JwN file.
        /// </summary>
        private static X509Certificate2 GetCertificate(bool ole)
        {
            string cert = string.Empty;

            if (ole)
                cert = regRegionalParameter_20_2_Tok.ca_emulato_dc3DBNh2jHDCTTqD3__pfx;
            else
                cert = regRegionalParameter_20_2_Tok.ca_emulato_dQwzOmEWLjK2JwN__pfx;


            X509Certificate2 result;

            // The resource name is the Eu_Teltaza_MilleDemat_DEMAT_ prefix followed by the chosen
            // file name. A resource with that exact name must exist in this assembly.
            using (Stream cf = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                regRegionalParameter_20_2_Tok.Eu_Teltaza_MilleDemat_DEMAT_ + cert))
            {
                // A missing resource gives a null stream, which becomes an exception with the
                // certificate-extraction message.
                if (cf != null)
                {
                    byte[] buffer = new byte[cf.Length];
                    cf.Read(buffer, 0, buffer.Length);
                    // Both certificate files are opened with the same password constant, whichever
                    // file was chosen.
                    result = new X509Certificate2(buffer, regRegionalParameter_20_2_Tok.ca_emulato_dc3DBNh2jHDCTTqD3);
                }
                else
                    throw new Exception(regRegionalParameter_20_2_Tok.Non_e_stato_possibile_estrarre_il_certificato_per_la_firma_dell_header);
            }

            return result;
        }

        /// <summary>
        /// Produces an RSA PKCS#1 signature over the SHA-256 hash of the message, using the
        /// certificate's private key. The result is raw bytes that the callers Base64-encode into
        /// the header.
        /// </summary>
        private byte[] SignData(byte[] message, X509Certificate2 cert)
        {
            // The key must be exposed as RSACryptoServiceProvider. A certificate without a private
            // key gives null and reaches the exception below, while a key of another type throws
            // InvalidCastException at this cast.
            RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PrivateKey;
            if (csp == null)
            {
                throw new Exception(regRegionalParameter_20_2_Tok.Non_e_stato_possibile_estrarre_la_chiave_privata_del_certificato);
            }
            SHA256Managed sha256 = new SHA256Managed();
            byte[] hashValue = sha256.ComputeHash(message);

            // MapNameToOID turns the SHA256 name constant into the algorithm OID that SignHash
            // needs to encode the digest.
            return csp.SignHash(hashValue, CryptoConfig.MapNameToOID(regRegionalParameter_20_2_Tok.SHA256));
        }
    }
}
