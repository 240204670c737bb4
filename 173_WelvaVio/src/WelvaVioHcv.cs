/*
 * Lets a host application call a regional screening REST service to read programmes, laboratories,
 * contact modes, lots and patients, and to enrol a patient or withdraw one. Most methods follow
 * one pattern. They set the process-wide TLS settings and read an endpoint from the region
 * properties, falling back to a fixed address when it is empty. They then send a GET with a bearer
 * token from WelvaVio.GetToken, log the exchange, and turn the JSON reply into an HTML fragment or
 * a single field. Invia is the write path: it reads a prescription row, builds a signed enrolment
 * or revocation from its XML and posts it, then stores the returned screening-sheet id back on the
 * row and files a receipt PDF to the patient through IMillewin. HashAndSign produces the
 * X-Content-Signature header for each post, using a certificate file found in a files folder one
 * level above the current working directory.
 */
using App.Services.Gateway;
using DAO.Millewin;
using DAO_BASE.Helpers;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Elvetia.Millewin.Contract;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using System.Xml;
using Formatting = Newtonsoft.Json.Formatting;

namespace WelvaVio
{
    /// <summary>
    /// Registered for COM under the ProgId shown; with ClassInterfaceType.None no class interface
    /// is generated, so COM callers reach these methods through IPatientProgramService. The class
    /// holds no fields, so each call rebuilds its client, serializer settings and certificate from
    /// scratch.
    /// </summary>
    [ProgId("WelvaVioHcv")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class WelvaVioHcv : IPatientProgramService
    {
        /// <summary>
        /// Fetches one programme by id and renders it as HTML: a heading, the description, then for
        /// each first-level service its code, name, lot flag and a table of outcome codes and
        /// descriptions. A body without the substring "id" is returned as it came, so callers get
        /// either HTML or the raw response text, and a null body passes through as null.
        /// </summary>
        public string DettaglioProgramma(string idProgramma)
        {
            // ServicePointManager settings are static and process-wide, so they also reach other
            // HTTP code in the process; the callback accepts a server certificate only when the
            // platform reported no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Null JSON values and JSON members with no matching property are skipped, so extra or
            // absent fields in the reply do not fail deserialization.
            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            // The endpoint base comes from the regional properties under ENDPOINT_PREFIX; a null
            // or empty value falls back to the fixed address below.
            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }

            // The id is percent-escaped as a single path segment, and null becomes an empty
            // segment. Example: id "A/1" is sent as "A%2F1", so the slash cannot open a new path
            // level.
            url = url + "/rt/programmi/" + Uri.EscapeDataString(idProgramma ?? string.Empty);
            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            // A token is requested for each call; this class stores none between calls.
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string dati = response.Content;
            // Logging errors are caught and dropped so that a failing debug logger cannot stop the
            // method from returning its result.
            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "DettaglioProgramma", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVioHcv", "DettaglioProgramma", "", false);
            }
            catch (Exception e) { }
            // This is a substring test, not a parse: any body containing "id" is deserialized, and
            // anything else is returned untouched.
            if (dati != null && dati.Contains("id"))
            {
                // DettaglioProgramma here is the response type of the same name, not this method.
                DettaglioProgramma dettaglio = Newtonsoft.Json.JsonConvert.DeserializeObject<DettaglioProgramma>(dati, setting);
                // 400 is only the starting capacity; the builder grows as lines are appended.
                StringBuilder sb = new StringBuilder(400);
                sb.AppendLine("<h1>Programma Tumore Colon-Retto</h1>");
                // Each value passes through Html before it is inserted. Example: a description
                // "Esame <50 anni" is written as "Esame &lt;50 anni".
                sb.AppendLine("<p>" + Html(dettaglio.descrizione) + "</p>");
                foreach (var item in dettaglio.prestazioniPrimoLivello)
                {
                    // Each first-level service gets its own block, closed by a horizontal rule
                    // after its outcome table.
                    sb.AppendLine("<p />");
                    sb.AppendLine("<p><b>" + Html(item.codiceMinisteriale) + "</b></p>");
                    sb.AppendLine("<p>" + Html(item.denominazione) + "</p>");
                    // flagLotto is encoded through Html whatever its type, because Html takes
                    // object and converts it with Convert.ToString.
                    sb.AppendLine(string.Format("<p><b>FIT in lotto: {0}</b></p>", Html(item.flagLotto)));
                    sb.AppendLine("<table>");
                    foreach (var esito in item.esito)
                    {
                        sb.AppendLine("<tr>");
                        sb.AppendLine("<td>" + Html(esito.codiceEsito) + "</td>");
                        sb.AppendLine("<td>" + Html(esito.descrizioneEsito) + "</td>");
                        sb.AppendLine("</tr>");
                    }
                    sb.AppendLine("</table>");
                    sb.AppendLine("<hr />");
                }
                sb.AppendLine("<p />");
                return sb.ToString();
            }
            return dati;
        }

        /// <summary>
        /// Looks up a patient's status in a programme for the given enrolling doctor. It returns
        /// descrizioneStatoProgramma, or the service's apierror message, or an empty string when
        /// the body matches neither test.
        /// </summary>
        public string RicercaAssistiti(string cfPaziente, string cfMedico, string idProgramma)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }

            // Each query value is escaped on its own, and null arguments become empty values.
            // Example: cfMedico "AB C" yields "cfArruolatore=AB%20C".
            url = url + "/rt/paziente?cfArruolatore=" + Uri.EscapeDataString(cfMedico ?? string.Empty) + "&cfAssistito=" + Uri.EscapeDataString(cfPaziente ?? string.Empty) + "&idProgramma=" + Uri.EscapeDataString(idProgramma ?? string.Empty);
            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string result = response.Content;
            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "RicercaAssistiti", "", false);
                // Here the status code is logged ahead of the body, unlike in DettaglioProgramma
                // and RicercaLotti.
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "RicercaAssistiti", "", false);
            }
            catch (Exception e) { }
            // The "id" test runs before the "apierror" test, so a body that contains both
            // substrings takes the first branch.
            if (result != null && result.Contains("id"))
            {
                // RicercaAssistiti here names the response type, not this method.
                RicercaAssistiti risultato = Newtonsoft.Json.JsonConvert.DeserializeObject<RicercaAssistiti>(result, setting);
                return risultato.descrizioneStatoProgramma;
            }
            else if (result != null && result.Contains("apierror"))
            {
                // The error body is read with Json.NET's default settings instead of the lenient
                // ones built above.
                Failure dues = Newtonsoft.Json.JsonConvert.DeserializeObject<Failure>(result);
                return dues.apierror.message;
            }
            // Any other reply, including a null body, is reported as an empty string rather than
            // null.
            result = "";
            return result;
        }

        /// <summary>
        /// Calls the configured base endpoint itself, with no path appended. It returns the pdf
        /// field of the JSON reply as a string, without Base64 decoding, or null when the body
        /// lacks "pdf".
        /// </summary>
        public string Informativa()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }

            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string result = response.Content;
            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "Informativa", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "Informativa", "", false);
            }
            catch (Exception e) { }
            if (result != null && result.Contains("pdf"))
            {
                ResponseInvio dues = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInvio>(result, setting);
                return dues.pdf;
            }
            return null;
        }

        /// <summary>
        /// Sends an enrolment or a revocation for one prescription row and returns true when the
        /// service answers HTTP 200. rowIdPrestazione and codicePazienteMw arrive hex-encoded and
        /// are decoded with HexToString before the lookup. On success it also writes the returned
        /// screening-sheet id into the row's XML, sets the row's STATO to 2 and files a receipt
        /// PDF; failures in those follow-up steps are caught and do not change the result. Outcomes
        /// are shown to the user in message boxes rather than thrown.
        /// </summary>
        public bool Invia(string rowIdPrestazione, string codicePazienteMw, string cfPaziente, string cfArruolatore)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            try
            {
                string url = string.Empty;
                JsonSerializerSettings setting = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };
                // Connection parameters come from the host's DSN string, and the same parameters
                // serve the prescription lookup, the final update and the user lookup.
                Utility.DBConnectionParams dbconnectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
                IAccertamentoPrescrAdapter<Beans.Accertamento> a = new AccertamentoPrescrAdapter(dbconnectionParams);
                Beans.Accertamento accertamento = a.GetAccertamentoByID(Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(rowIdPrestazione), Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(codicePazienteMw));
                XmlDocument documento = new XmlDocument();
                // Risultato must hold well-formed XML. LoadXml throws otherwise, as does a null
                // accertamento, and the outer catch turns either case into the connectivity
                // message.
                documento.LoadXml(accertamento.Risultato);
                // Rilevatore decides both the endpoint and the request type; a missing node gives
                // null, which matches neither special value.
                var stato = documento.SelectSingleNode("//Rilevatore")?.InnerText;

                // Only the exact, case-sensitive text "in attesa" routes to
                // ENDPOINT_PREFIX_COLON_RETTO. Any other value uses ENDPOINT_PREFIX, including a
                // missing node and "al posto di", and both branches share the same fallback
                // address.
                if (string.IsNullOrEmpty(stato) || !stato.Equals("in attesa"))
                {
                    url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX, "");
                    if (string.IsNullOrEmpty(url))
                    {
                        url = "https://screening-front.example/MW";
                    }
                }
                else
                {
                    url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_COLON_RETTO, "");
                    if (string.IsNullOrEmpty(url))
                    {
                        url = "https://screening-front.example/MW";
                    }
                }
                // The certificate file name comes from CERTIFICATE_PATH and defaults to the file
                // named below.
                string certificato = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.CERTIFICATE_PATH, "");
                if (string.IsNullOrEmpty(certificato))
                {
                    certificato = "MWLiveCertificato.pfx";
                }
                // The path is relative, so it resolves against the process's current working
                // directory: a name X means the file ..\files\X one folder above it. A missing
                // file or a wrong password makes the constructor throw, which ends in the
                // connectivity message.
                X509Certificate2 cert = new X509Certificate2("..\\files\\" + certificato, "<CERTIFICATE_PASSWORD>");
                var client = new RestSharp.RestClient(url);
                var request = new RestSharp.RestRequest { Method = Method.Post };
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
                // Both request objects are created up front so that, after the post, idProgramma
                // can be read from whichever one was filled.
                Arruolamento invio = new Arruolamento();
                Revoca revoca = new Revoca();
                // Only the exact text "al posto di" selects the revocation; "in attesa" and any
                // other value send an enrolment.
                bool rinuncia = !string.IsNullOrEmpty(stato) && stato.Equals("al posto di");
                if (!rinuncia)
                {
                    invio.cfArruolatore = cfArruolatore;
                    invio.idAssistito = cfPaziente;
                    // Each field is copied from the first matching element anywhere in the
                    // document. A missing element leaves the property null, and null then appears
                    // as a JSON null in the signed serialization, since default Json.NET settings
                    // keep nulls.
                    invio.idProgramma = documento.SelectSingleNode("//IDProgramma")?.InnerText;
                    invio.codicePrestazione = documento.SelectSingleNode("//IDPrestazione")?.InnerText;
                    invio.lotto = documento.SelectSingleNode("//Lotto")?.InnerText;
                    invio.codiceProdotto = documento.SelectSingleNode("//EAN")?.InnerText;
                    invio.dataScadenzaLotto = documento.SelectSingleNode("//DataScadenza")?.InnerText;
                    invio.codiceEsito = documento.SelectSingleNode("//ConcordantePrimo")?.InnerText;
                    invio.codiceLaboratorioSuggerito = documento.SelectSingleNode("//Laboratorio")?.InnerText;
                    invio.idMotivazioneContatto = documento.SelectSingleNode("//MotivoContatto")?.InnerText;
                    // Consent is "false" only when Consenso reads exactly "NON CONSENTITO"; a
                    // missing node or any other text gives "true". Example: "non consentito" in
                    // lower case yields "true".
                    invio.consensoInformato = (documento.SelectSingleNode("//Consenso")?.InnerText == "NON CONSENTITO" ? "false" : "true");
                    invio.dataEsecuzioneEsame = documento.SelectSingleNode("//DataPrelievo")?.InnerText;
                    // The role is fixed, and the revocation branch sends the same value.
                    invio.ruoloArruolatore = "Op_Interno_MMG";
                    request.AddJsonBody(invio);

                    // The signed bytes are the UTF-8 encoding of the compact Json.NET
                    // serialization of invio, and the Base64 signature travels in
                    // X-Content-Signature.
                    byte[] signature = HashAndSign(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(invio, Formatting.None)), cert);
                    request.AddHeader("X-Content-Signature", Convert.ToBase64String(signature, Base64FormattingOptions.None));
                    try
                    {
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(url + "\r\n" + JsonConvert.SerializeObject(invio, Formatting.None), "WelvaVioHcv", "ArruolamentoAssistito", "", false);
                    }
                    catch (Exception e) { }
                }
                else
                {
                    revoca.cfArruolatore = cfArruolatore;
                    revoca.idAssistito = cfPaziente;
                    revoca.idProgramma = documento.SelectSingleNode("//IDProgramma")?.InnerText;
                    // A revocation sends consent as "false" whatever the XML says, and carries no
                    // lot, product, outcome or laboratory fields.
                    revoca.consensoInformato = "false";
                    revoca.ruoloArruolatore = "Op_Interno_MMG";
                    request.AddJsonBody(revoca);

                    // Signed the same way as the enrolment branch, over the revocation object.
                    byte[] signature = HashAndSign(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(revoca, Formatting.None)), cert);
                    request.AddHeader("X-Content-Signature", Convert.ToBase64String(signature, Base64FormattingOptions.None));
                    try
                    {
                        // The request is logged as RinunciaArruolamentoAssistito, while the
                        // response below is logged as ArruolamentoAssistito for both kinds of
                        // request.
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(url + "\r\n" + JsonConvert.SerializeObject(revoca, Formatting.None), "WelvaVioHcv", "RinunciaArruolamentoAssistito", "", false);
                    }
                    catch (Exception e) { }
                }
                // By default RestSharp's Execute reports HTTP and transport failures in the
                // response object instead of throwing, so the status checks below handle them.
                RestResponse response = client.Execute(request);
                string dati = response.Content;

                try
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "ArruolamentoAssistito", "", false);
                }
                catch (Exception e) { }

                // Only HTTP 200 counts as success; any other code, including other 2xx codes, goes
                // to the error paths.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    String schedaScreening = String.Empty;
                    // The success box is shown before the write-back and receipt steps, so it
                    // appears even if those steps later fail.
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Operazione eseguita correttamente!", "HCV", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // When the reply lacks idSchedaScreening, the whole body text is used as the
                    // sheet id, both for the XML node and for the receipt request.
                    if (dati != null && dati.Contains("idSchedaScreening"))
                    {
                        ResponseInvio risultato = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInvio>(dati, setting);
                        schedaScreening = risultato.idSchedaScreening;
                    }
                    else schedaScreening = dati;

                    try
                    {
                        // The new element is appended to the root of the XML already loaded from
                        // Risultato, so the stored XML keeps every original node plus
                        // idSchedaScreening.
                        XmlNode nodo = documento.CreateNode(XmlNodeType.Element, "idSchedaScreening", "");
                        nodo.InnerText = schedaScreening;
                        documento.DocumentElement.AppendChild(nodo);

                        using (MilleBridge.MilleDbStorage mDbStorage = new MilleBridge.MilleDbStorage(dbconnectionParams))
                        {
                            using (DbConnection cnn = CreateConnection(dbconnectionParams.ConnectionString()))
                            {
                                using (var cmd = cnn.CreateCommand())
                                {
                                    // Single quotes are doubled so that the XML and the key values
                                    // stay inside their SQL string literals. The row is matched on
                                    // RIGA and ID_PAG from the loaded prescription, and it
                                    // receives the extended XML and STATO '2'.
                                    mDbStorage.SqlExecute("update PRESCR_ITEMS set RISULTATO = '" + documento.InnerXml.Replace("'", "''") + "', STATO = '2' where RIGA = '" + accertamento.CodiceAccertamento?.Replace("'", "''") + "' and ID_PAG = '" + accertamento.Id?.Replace("'", "''") + "' ");
                                }
                            }
                        }

                    }
                    catch (Exception){}
                    try
                    {
                        // idProgramma is taken from whichever request object was sent, and
                        // schedaScreening is the id just stored on the row.
                        byte[] dataPdf = RicevutaArruolamento(cfArruolatore, cfPaziente, rinuncia ? revoca.idProgramma : invio.idProgramma, schedaScreening, rinuncia);

                        Elvetia.Millewin.Contract.IMillewin mill = new DAO.Millewin.Millewin();

                        IUserAdapter<Beans.IUser> u = new UserAdapter(dbconnectionParams);
                        // The prescribing doctor's stored user record supplies the credentials for
                        // the Millewin session that files the PDF.
                        Beans.IUser user = u.GetUserFromId(accertamento.IdMedico.IdStr);

                        // A GUID-named path in the temp folder; InserisciPDF appends
                        // "allegato.pdf" to it.
                        string pathTemp = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.pdf");

                        // The session is opened before InserisciPDF and closed after it.
                        mill.Connetti("", "", user.Username, user.Password, null);

                        // The subject text follows the request type, and it is the only part of
                        // the filing that differs between enrolment and revocation.
                        string oggetto = rinuncia ? "Assistito disarruolato dal programma di screening per HCV con revoca del consenso" : "Assistito arruolato al programma di screening per HCV con consenso informato";
                        InserisciPDF(new Beans.IdMwPatient(codicePazienteMw), dataPdf, mill, pathTemp, oggetto);

                        mill.Disconnetti();
                    }
                    catch (Exception){}

                    // Returns true once the service has accepted the request, whatever happened in
                    // the two follow-up blocks.
                    return true;
                }
                else if (dati != null && dati.Contains("apierror"))
                {
                    // A non-200 reply with an apierror body shows the service's message and
                    // returns false; other non-200 replies reach the generic message below.
                    Failure dues = Newtonsoft.Json.JsonConvert.DeserializeObject<Failure>(dati);
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Errore richiesta: " + dues.apierror.message, "HCV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception exe) { }
            // Reached for non-200 replies without apierror and for any exception raised inside the
            // outer try.
            Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Errore di invio. Verificare la connettività.", "HCV", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Builds a connection from the SqlClient provider factory and sets its connection string
        /// without opening it; the caller owns the connection and disposes it.
        /// </summary>
        private static DbConnection CreateConnection(string cnnString)
        {
            DbConnection sqlPCnn = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
            sqlPCnn.ConnectionString = cnnString;
            return sqlPCnn;
        }

        /// <summary>
        /// Converts any value to text with Convert.ToString, where null gives an empty string, and
        /// then HTML-encodes it. Example: "R&amp;D &lt;1&gt;" becomes "R&amp;amp;D
        /// &amp;lt;1&amp;gt;".
        /// </summary>
        private static string Html(object valore)
        {
            return WebUtility.HtmlEncode(Convert.ToString(valore));
        }

        /// <summary>
        /// Requests the enrolment or revocation receipt for a screening sheet. It returns the PDF
        /// bytes decoded from the Base64 pdf field, or null when the body lacks "pdf". The request
        /// is signed as in Invia with the same certificate lookup, and invalid Base64 makes
        /// FromBase64String throw, which Invia catches.
        /// </summary>
        private byte[] RicevutaArruolamento(string cfArruolatore, string cfPaziente, string idProgramma, string idScheda, bool rinuncia = false)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            string _url = string.Empty;
            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            // rinuncia picks the receipt endpoint, ENDPOINT_PREFIX_RICEVUTA for enrolment or
            // ENDPOINT_PREFIX_RICEVUTA_RIVOCA for revocation, each with the same fallback.
            if (!rinuncia)
            {
                _url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_RICEVUTA, "");
                if (string.IsNullOrEmpty(_url))
                {
                    _url = "https://screening-front.example/MW";
                }
            }
            else
            {
                _url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_RICEVUTA_RIVOCA, "");
                if (string.IsNullOrEmpty(_url))
                {
                    _url = "https://screening-front.example/MW";
                }
            }
            var client = new RestSharp.RestClient(_url);
            var request = new RestSharp.RestRequest { Method = Method.Post };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            RicevutaRequest ricevuta = new RicevutaRequest();
            ricevuta.idAssistito = cfPaziente;
            ricevuta.idProgramma = idProgramma;
            ricevuta.cfUtente = cfArruolatore;
            // idSchedaScreening ties the receipt to the sheet returned by the enrolment or
            // revocation call.
            ricevuta.idSchedaScreening = idScheda;
            ricevuta.ruolo = "Op_Interno_MMG";

            request.AddJsonBody(ricevuta);

            string certificado = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.CERTIFICATE_PATH, "");
            if (string.IsNullOrEmpty(certificado))
            {
                certificado = "MWLiveCertificato.pfx";
            }

            X509Certificate2 cert2 = new X509Certificate2("..\\files\\" + certificado, "<CERTIFICATE_PASSWORD>");

            // The signature covers the UTF-8 compact Json.NET serialization of ricevuta and is
            // sent as Base64 in X-Content-Signature.
            byte[] signature = HashAndSign(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(ricevuta, Formatting.None)), cert2);
            request.AddHeader("X-Content-Signature", Convert.ToBase64String(signature, Base64FormattingOptions.None));

            RestResponse response = client.Execute(request);
            string dati = response.Content;
            try
            {
                // Log entries are named after the receipt type so that the two receipt kinds are
                // logged apart.
                string metodo = rinuncia ? "CertificatoAssistitoRevocato" : "CertificatoAssistito";
                ManagerProxy.getInstance().DebugLogManager.LogRequest(_url, "WelvaVioHcv", metodo, "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", metodo, "", false);
            }
            catch (Exception e) { }
            if (dati != null && dati.Contains("pdf"))
            {
                ResponseInvio risultato = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInvio>(dati, setting);
                return Convert.FromBase64String(risultato.pdf);
            }
            return null;
        }

        /// <summary>
        /// Writes the PDF to disk and hands the file to IMillewin as the attachment of a new
        /// certificate entry for the patient, dated now, with oggetto and the fixed label "Lettera
        /// a paziente". In Invia, _millewin is already connected when this runs.
        /// </summary>
        private void InserisciPDF(Beans.Interface.IIdMw idPatient, byte[] dataPDF, IMillewin _millewin, string path, string oggetto)
        {
            // path is used as a prefix, not a folder. Example: path "C:\Temp\g.pdf" gives the file
            // "C:\Temp\g.pdfallegato.pdf".
            string pathToSaveTo = path + "allegato.pdf";
            if (System.IO.File.Exists(pathToSaveTo))
            {
                System.IO.File.Delete(pathToSaveTo);
            }

            // A null dataPDF, which RicevutaArruolamento returns when the reply has no pdf, makes
            // WriteAllBytes throw before anything is filed; Invia catches that.
            System.IO.File.WriteAllBytes(pathToSaveTo, dataPDF);

            _millewin.InserisciCertificatoConAllegato(idPatient, oggetto, "Lettera a paziente", "", pathToSaveTo, DateTime.Now, null, null, null);

        }


        /// <summary>
        /// Fetches the contact-mode list from ENDPOINT_PREFIX_MODCONT and renders a two-column
        /// table of id and description; a body without "id" is returned raw.
        /// </summary>
        public string ListaModalitaContatto()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_MODCONT, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }

            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string dati = response.Content;

            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "ListaModalitaContatto", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "ListaModalitaContatto", "", false);
            }
            catch (Exception e) { }
            if (dati != null && dati.Contains("id"))
            {
                // The body must be a JSON array here; an object body that happens to contain "id"
                // makes DeserializeObject throw, and this method has no catch around it.
                List<Contatto> risultatoContatto = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Contatto>>(dati, setting);
                StringBuilder sb = new StringBuilder(172);
                sb.AppendLine("<table>");
                foreach (var item in risultatoContatto)
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td>" + Html(item.id) + "</td>");
                    sb.AppendLine("<td>" + Html(item.descrizione) + "</td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</table>");
                return sb.ToString();
            }
            return dati;
        }

        /// <summary>
        /// Follows the same pattern against ENDPOINT_PREFIX_PROGRAMMI, rendering a three-column
        /// table with the programme id in bold, its description and its type description.
        /// </summary>
        public string ListaProgrammi()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_PROGRAMMI, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }
            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string dati = response.Content;
            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "ListaProgrammi", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "ListaProgrammi", "", false);
            }
            catch (Exception e) { }
            if (dati != null && dati.Contains("id"))
            {
                List<Programma> risultatoProgrammi = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Programma>>(dati, setting);
                StringBuilder sb = new StringBuilder(172);
                sb.AppendLine("<table>");
                foreach (var item in risultatoProgrammi)
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><b>" + Html(item.id) + "</b></td>");
                    sb.AppendLine("<td>" + Html(item.descrizione) + "</td>");
                    sb.AppendLine("<td>" + Html(item.descrizioneTipologia) + "</td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</table>");
                return sb.ToString();
            }
            return dati;
        }

        /// <summary>
        /// Lists laboratories from ENDPOINT_PREFIX_LABS as a table of bold code and
        /// "description-country". Example: descrizione "Lab A" with nazione "IT" renders as "Lab
        /// A-IT".
        /// </summary>
        public string ListaLaboratori()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_LABS, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }
            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string dati = response.Content;

            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "ListaLaboratori", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "ListaLaboratori", "", false);
            }
            catch (Exception e) { }
            if (dati != null && dati.Contains("id"))
            {
                List<Laboratorio> risultatoLabs = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Laboratorio>>(dati, setting);
                StringBuilder sb = new StringBuilder(172);
                sb.AppendLine("<table>");
                foreach (var item in risultatoLabs)
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><b>" + Html(item.codice) + "</b></td>");
                    sb.AppendLine("<td>" + Html(item.descrizione) + "-" + Html(item.nazione) + "</td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</table>");
                return sb.ToString();
            }
            return dati;
        }

        /// <summary>
        /// Returns the raw response body for one doctor's patients, with no parsing or HTML
        /// rendering. A null or empty cfMedico leaves an empty last path segment.
        /// </summary>
        public string ListaAssistiti(string cfMedico)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Uses its own key, ENDPOINT_PREFIX_PAZ, with the shared fallback address.
            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX_PAZ, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }

            url = url + "/rt/assistiti/" + Uri.EscapeDataString(cfMedico ?? string.Empty);
            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string dati = response.Content;
            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "ListaAssistiti", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + "\r\n" + response.Content, "WelvaVioHcv", "ListaAssistiti", "", false);
            }
            catch (Exception e) { }
            return dati;
        }

        /// <summary>
        /// Lists lots for one service code through the /rt/lotti query on the base endpoint,
        /// rendering product code, lot code and expiry date on each row; the debug log names this
        /// call RicercaLotto.
        /// </summary>
        public string RicercaLotti(string codicePrestazione)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            JsonSerializerSettings setting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ManagerProperties.REGION_CODE, ManagerProperties.PropertyKeys.ENDPOINT_PREFIX, "");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://screening-front.example/MW";
            }

            url = url + "/rt/lotti?codicePrestazione=" + Uri.EscapeDataString(codicePrestazione ?? string.Empty);
            var client = new RestClient(url);
            var request = new RestRequest { Method = Method.Get };
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + WelvaVio.GetToken());
            var response = client.Execute(request);
            string dati = response.Content;
            try
            {
                ManagerProxy.getInstance().DebugLogManager.LogRequest(url, "WelvaVioHcv", "RicercaLotto", "", false);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "WelvaVioHcv", "RicercaLotto", "", false);
            }
            catch (Exception e) { }
            if (dati != null && dati.Contains("id"))
            {
                // As in the other list methods, a JSON array is expected once the body contains
                // "id".
                List<Lotto> risultatoLotti = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Lotto>>(dati, setting);
                StringBuilder sb = new StringBuilder(172);
                sb.AppendLine("<table>");
                foreach (var item in risultatoLotti)
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td>" + Html(item.codiceProdotto) + "</td>");
                    sb.AppendLine("<td>" + Html(item.codiceLotto) + "</td>");
                    sb.AppendLine("<td>" + Html(item.dataScadenza) + "</td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</table>");
                return sb.ToString();
            }
            return dati;
        }

        /// <summary>
        /// Signs data with the certificate's RSA private key: it hashes the bytes with SHA-256,
        /// then signs that hash under the SHA-256 OID, which RSACryptoServiceProvider does in
        /// PKCS#1 v1.5 form. The direct cast throws InvalidCastException when the key is some other
        /// RSA type, and a certificate without a private key gives null and the explicit exception.
        /// </summary>
        public static byte[] HashAndSign(byte[] data, X509Certificate2 cert)
        {
            var privateKey = (RSACryptoServiceProvider)cert.PrivateKey;
            if (privateKey == null)
            {
                throw new Exception("The certificate does not provide a private key.");
            }

            var hasher = new SHA256Managed();

            var hash = hasher.ComputeHash(data);

            return privateKey.SignHash(hash, CryptoConfig.MapNameToOID("SHA256"));
        }

        /// <summary>
        /// Checks a signature of the kind HashAndSign makes against the certificate's public key.
        /// The result is true only when signature matches the SHA-256 hash of signedData, and a
        /// public key that is not an RSACryptoServiceProvider makes the cast throw.
        /// </summary>
        public bool VerifyHash(X509Certificate2 cert, byte[] signedData, byte[] signature)
        {
            RSACryptoServiceProvider rsaCSP = null;
            rsaCSP = (RSACryptoServiceProvider)cert.PublicKey.Key;

            if (rsaCSP == null)
            {
                throw new Exception("Geen privesleutel in het certificaat!");
            }

            // occhio qua: l'hash viene prodotto da RSApKey.VerifyData
            // RSApKey.VerifyHash invece confronta direttamente l'hash ottenuto da
            // un hashing con quello passato come parametro
            var hasher = new SHA256Managed();

            rsaCSP.VerifyData(signedData, CryptoConfig.MapNameToOID("SHA256"), signature);

            // prima faccio l'hash di signedData
            var hash = hasher.ComputeHash(signedData);

            // verifico hash e firma
            return rsaCSP.VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature);
        }

        /// <summary>
        /// Produces the same kind of SHA-256 RSA signature as HashAndSign, but through a new
        /// RSACryptoServiceProvider opened on the key container of the certificate's key rather
        /// than through the key object itself. A certificate with no private key throws the
        /// explicit exception.
        /// </summary>
        public static byte[] Sign(byte[] text, X509Certificate2 cert)
        {
            RSACryptoServiceProvider rsaCSP = null;
            rsaCSP = (RSACryptoServiceProvider)cert.PrivateKey;

            if (rsaCSP == null)
            {
                throw new Exception("Geen privesleutel in het certificaat!");
            }

            // KeyNumber is mapped back to its enum value, Exchange to 1 and Signature to 2, so the
            // reopened provider uses the same key slot in the same container.
            var csp = new RSACryptoServiceProvider(new CspParameters
            {
                KeyContainerName = rsaCSP.CspKeyContainerInfo.KeyContainerName,
                KeyNumber = rsaCSP.CspKeyContainerInfo.KeyNumber == KeyNumber.Exchange ? 1 : 2
            });

            var hasher = new SHA256Managed();
            var data = text;

            var hash = hasher.ComputeHash(data);

            return csp.SignHash(hash, CryptoConfig.MapNameToOID("SHA256"));
        }

    }
}
