using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;
using Beans;
using Beans.Interface;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using MilleBridge.Adapter.Interface;
using BrabeVio.ElencoAnaliticoServiceReference;
using BrabeVio.EsenzioniPatologiaServiceReference;
using BrabeVio.EsenzioniRedditoServiceReference;
using BrabeVio.ListaAssistitiEsentiServiceReference;
using TraceExtension;
using Utility;
using MilleBridge.Adapter;
using BrabeVio.ElencoSinteticoServiceReference;
using BrabeVio.RichiestaLottoServiceReference;

namespace BrabeVio
{
  /// <summary>
  /// This COM entry point for the host program is registered under the BrabeVio ProgId. Each
  /// public method returns an XML string or throws an exception whose message is meant for the
  /// user.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(ICyvinia))]
  [ComVisible(true)]
  [ProgId("BrabeVio")]
  public class Cyvinia : ICyvinia
  {
    /// <summary>
    /// Shared by all instances; assigned once in the static constructor, so it is ready before any
    /// instance method logs.
    /// </summary>
    private static readonly ILog logger;
    /// <summary>
    /// User-facing text thrown when a failure message suggests the service could not be reached;
    /// set per instance in the constructor.
    /// </summary>
    private string ERR_Connessione;

    /// <summary>
    /// Sends one lot request made of the doctor's code, the region code and the lot identifier. It
    /// returns the service receipt serialized with `XmlSerializer`. A non-zero `CodEsito` in the
    /// receipt is turned into an exception carrying the receipt's `Esito` text.
    /// </summary>
    public string AcquisizioneLotti(string CFMedico, string CodRegione, string IdentificativoLotto, string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword)
        {
            // `ServicePointManager` settings are global to the process. This callback accepts a
            // server certificate only when the policy check reports no errors, and it replaces any
            // callback set earlier by other code in the process.
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            // Combines the flags so TLS 1.0, 1.1 and 1.2 can all be negotiated by requests made
            // after this point.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            RichiestaLottoServiceReference.nreRichiestaLottoPort channel = new RichiestaLottoServiceReference.nreRichiestaLottoPort();
            // The registry value wins. The literal below is used only when the registry lookup
            // returns null or an empty string.
            string str = CyviniaUtility.UrlFromRegistry("url_richiesta_lotto_medico");
            if (string.IsNullOrEmpty(str))
                str = "https://servizi-on-line.sistemacyvinia.it/esasWebServiceTest/services/nreRichiestaLotto?wsdl";
            channel.Url = str;
            // A client certificate is attached only when one is found. Otherwise the request goes
            // out with the network and username credentials alone.
            X509Certificate2 SSLCertificateName = CyviniaUtility.GetSSLCertificateName();
            if (SSLCertificateName != null)
                channel.ClientCertificates.Add((X509Certificate)SSLCertificateName);
            // The same username and password are given both as `NetworkCredential` and as the
            // proxy's own `Username` and `Password` properties.
            NetworkCredential networkCredential = new NetworkCredential(username, password);
            channel.Credentials = (ICredentials)networkCredential;
            channel.Username = username;
            channel.Password = password;
            Cyvinia.logger.Debug("richiestaLottoPort.Username" + channel.Username);
            // Timeout is in milliseconds, so a call that has not completed within 30 seconds fails
            // with a timeout exception.
            channel.Timeout = 30000;
            // Sets the process-wide default proxy. When `ProxyServer` is empty, the helper returns
            // null and requests go out with no proxy.
            WebRequest.DefaultWebProxy = (IWebProxy)Cyvinia.BypassProxyOnLocal(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {
                LottoRichiestaNRE input = new LottoRichiestaNRE();
                input.CFMedico = CFMedico;
                input.CodRegione = CodRegione;
                input.IdentificativoLotto = IdentificativoLotto;
                // The receipt is read as the result whatever `CodEsito` holds; only the check
                // below decides whether it counts as a failure.
                LottoRicevutaNRE lottoRicevutaNre = channel.richiestaLotto(input);
                // Only the exact string "0" counts as success. For example, "1" or an empty code
                // throws with the `Esito` text, which then passes through the catch block below.
                if (lottoRicevutaNre.CodEsito != "0")
                    throw new Exception(lottoRicevutaNre.Esito);
                // Serializer is built from the runtime type of the receipt, so the XML root and
                // elements follow that generated class.
                XmlSerializer xmlSerializer = new XmlSerializer(lottoRicevutaNre.GetType());
                using (StringWriter stringWriter = new StringWriter())
                {
                    xmlSerializer.Serialize((TextWriter)stringWriter, (object)lottoRicevutaNre);
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                // The error is logged before any mapping, so the original message and stack are
                // kept in the log even when a different message is thrown.
                Cyvinia.logger.Error(ex);
                if (ex.Message != null)
                {
                    // Checks are made on the lower-cased message. Text such as "Impossibile
                    // connettersi al server remoto" matches the second test and is replaced by
                    // `ERR_Connessione`. A message containing "401" is rethrown with its text
                    // unchanged.
                    if (ex.Message.ToLower().Contains("allocation failed") || ex.Message.ToLower().Contains("impossibile connettersi") || ex.Message.ToLower().Contains("impossibile risolvere"))
                        throw new Exception(this.ERR_Connessione);
                    else if (ex.Message.ToLower().Contains("401"))
                        throw new Exception(ex.Message);
                }
                // Unlike the other methods, this one rethrows the inner exception object itself
                // when there is one, so the caller sees the inner exception's type and message.
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                // `XmlRequest` and `XmlResponse` are read from static members of `TraceExtension`.
                // They are logged only when set, and this runs on success and on failure alike.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "richiestaLottoPort.richiestaLotto", "richiesta_lotto_medico.aspx", "richiestaLotto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "richiestaLottoPort.richiestaLotto", "richiesta_lotto_medico.aspx", "richiestaLotto", false);
            }
        }

    /// <summary>
    /// Lists prescription outcomes either for one protocol or for a date range. It sorts them
    /// newest first and builds a hand-made XML document with one `_rec` element per kept record.
    /// </summary>
    public string ElencoAnaliticoEsitoRicette(string protocollo, string dataDa, string dataA, string username, string password, string pin, string ProxyServer, string ProxyUsername, string ProxyPassword)
    {
      ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback) ((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      // The generated service proxy gets the same certificate, credential, timeout and proxy setup
      // as the lot request.
      ElencoAnaliticoService service = new ElencoAnaliticoService();
      string str = CyviniaUtility.UrlFromRegistry("url_regione_elenco_analitico");
      if (string.IsNullOrEmpty(str))
        str = "https://servizi-on-line.sistemacyvinia.it/app3WebServiceTest/services/elenco_analitico_servizio_rest_service?wsdl";
      service.Url = str;
      X509Certificate2 sslCertificateName = CyviniaUtility.GetSSLCertificateName();
      if (sslCertificateName != null)
        service.ClientCertificates.Add((X509Certificate) sslCertificateName);
      NetworkCredential networkCredential = new NetworkCredential(username, password);
      service.Credentials = (ICredentials) networkCredential;
      service.Username = username;
      service.Password = password;
      service.Timeout = 30000;
      WebRequest.DefaultWebProxy = (IWebProxy) Cyvinia.BypassProxyOnLocal(ProxyServer, ProxyUsername, ProxyPassword);
      try
      {
        ElencoAnaliticoEsitoRicetteDTO esitoRicetteDto1 = new ElencoAnaliticoEsitoRicetteDTO();
        // A non-empty protocol takes precedence. In that case `dataDa` and `dataA` are not read
        // and no date range is sent.
        if (!string.IsNullOrEmpty(protocollo))
        {
          esitoRicetteDto1.protocolloSac = protocollo;
        }
        else
        {
          // `dataA` is parsed with `Convert.ToDateTime`, which uses the current culture, and is
          // moved forward one day. So the range sent ends on the day after the requested end day,
          // written as yyyy-MM-dd. `dataDa` is sent exactly as received.
          DateTime dateTime = Convert.ToDateTime(dataA);
          dateTime = dateTime.AddDays(1.0);
          dataA = dateTime.ToString("yyyy-MM-dd");
          esitoRicetteDto1.dataIniRange = dataDa;
          esitoRicetteDto1.dataFineRange = dataA;
        }
        // Only the PIN is encrypted. The public key of the certificate returned by
        // `GetCriptoCertificateName` is cast to `RSACryptoServiceProvider`, used by
        // `EncryptBase64`, and the Base64 result is sent as `pinCodeIn`.
        RSACryptoServiceProvider key = (RSACryptoServiceProvider) DAO.Millewin.CyviniaUtility.GetCriptoCertificateName().PublicKey.Key;
        esitoRicetteDto1.pinCodeIn = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(key, pin);
        ElencoAnaliticoEsitoRicetteDTO esitoRicetteDto2 = new ElencoAnaliticoEsitoRicetteDTO();
        // When the debug message manager supplies a non-empty exchange file, that XML is
        // deserialized as the response and the service is not called at all.
        string input = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("getElencoAnaliticoResponse", "sgateElencoAnaliticoEsitoRicetteService", true);
        if (!string.IsNullOrEmpty(input))
        {
          XmlSerializer xmlSerializer = new XmlSerializer(esitoRicetteDto2.GetType());
          using (StringReader stringReader = new StringReader(input))
          {
            esitoRicetteDto2 = (ElencoAnaliticoEsitoRicetteDTO) xmlSerializer.Deserialize((TextReader) stringReader);
          }
        }
        else
          esitoRicetteDto2 = service.visualizzaElencoStatoRicette(esitoRicetteDto1);
        // Only the first message decides the outcome. A first `codiceMessaggio` other than "0"
        // throws with the text "ERR_REST_ESITO" followed directly by its description.
        if (esitoRicetteDto2 != null && esitoRicetteDto2.listaMessaggi != null && esitoRicetteDto2.listaMessaggi[0].codiceMessaggio != "0")
        {
          Cyvinia.logger.Debug("comunicazioneServizio");
          Cyvinia.logger.Debug(" get Elenco Analitico  " + esitoRicetteDto2.listaMessaggi[0].descrizioneMessaggio);
          throw new Exception("ERR_REST_ESITO" + esitoRicetteDto2.listaMessaggi[0].descrizioneMessaggio);
        }
        // A null response, a null record array or an empty one all end in the same "no outcome
        // found" exception. That exception reaches the caller through the catch block with its
        // message intact.
        if (esitoRicetteDto2 == null || esitoRicetteDto2.elencoEsitoRicetteRecords == null || esitoRicetteDto2.elencoEsitoRicetteRecords.Length == 0)
        {
          Cyvinia.logger.Debug("comunicazioneServizio");
          throw new Exception("Nessun esito ricetta trovato.");
        }
        List<ElencoEsitoRicetteRecord> list = new List<ElencoEsitoRicetteRecord>((IEnumerable<ElencoEsitoRicetteRecord>) esitoRicetteDto2.elencoEsitoRicetteRecords);
        // Records are sorted in descending order by `dataAccoglienza`, then by `protocolloSac`,
        // comparing both as strings. For two records with the same date and protocols "A" and "B",
        // the comparison gives -1, which is negated to 1, so "B" comes first.
        list.Sort((Comparison<ElencoEsitoRicetteRecord>) ((p1, p2) =>
        {
          int comparison = p1.dataAccoglienza.CompareTo(p2.dataAccoglienza);
          if (comparison == 0)
            comparison = p1.protocolloSac.CompareTo(p2.protocolloSac);
          return -comparison;
        }));
        // The output shape is `elenco_rec`, holding `elencoEsitoRicetteRecords`, holding one
        // `elencoEsitoRicetteRecords_rec` per kept record.
        XmlDocument xmlDocument = new XmlDocument();
        XmlNode node1 = (XmlNode) xmlDocument.CreateElement("elenco_rec");
        XmlNode node2 = (XmlNode) xmlDocument.CreateElement("elencoEsitoRicetteRecords");
        foreach (ElencoEsitoRicetteRecord elencoEsitoRicetteRecord in list)
        {
          // Keep flag for the current record. It starts true and becomes false as soon as any
          // error entry has a null code.
          bool? nullable = new bool?(true);
          XmlNode element1 = (XmlNode) xmlDocument.CreateElement("elencoEsitoRicetteRecords_rec");
          XmlNode element2 = (XmlNode) xmlDocument.CreateElement("dataAccoglienza");
          element2.InnerText = elencoEsitoRicetteRecord.dataAccoglienza;
          element1.AppendChild(element2);
          XmlNode element3 = (XmlNode) xmlDocument.CreateElement("protocolloSac");
          element3.InnerText = elencoEsitoRicetteRecord.protocolloSac;
          element1.AppendChild(element3);
          XmlNode element4 = (XmlNode) xmlDocument.CreateElement("codRicetta");
          element4.InnerText = elencoEsitoRicetteRecord.codRicetta;
          element1.AppendChild(element4);
          // Container for the record's error entries. Each entry is written as a nested element of
          // the same name, `elenco_esiti`, holding `codice` and `descrizione`.
          XmlNode element5 = (XmlNode) xmlDocument.CreateElement("elenco_esiti");
          if (elencoEsitoRicetteRecord.errori != null)
          {
            foreach (Errori errori in elencoEsitoRicetteRecord.errori)
            {
              // A null code is not written out. It marks the whole record as dropped, yet the loop
              // keeps appending the other entries to a container that will then be discarded.
              if (errori.codice == null)
              {
                nullable = new bool?(false);
              }
              else
              {
                XmlNode element6 = (XmlNode) xmlDocument.CreateElement("elenco_esiti");
                XmlNode element7 = (XmlNode) xmlDocument.CreateElement("codice");
                element7.InnerText = errori.codice;
                element6.AppendChild(element7);
                XmlNode element8 = (XmlNode) xmlDocument.CreateElement("descrizione");
                element8.InnerText = errori.descrizione;
                element6.AppendChild(element8);
                element5.AppendChild(element6);
              }
            }
          }
          // For example, a record whose errors hold codes "E1" and null is left out entirely. A
          // record with a null `errori` array is kept, with an empty `elenco_esiti`.
          if (nullable.Value)
          {
            element1.AppendChild(element5);
            node2.AppendChild(element1);
          }
        }
        // When every record was dropped, the result is still a valid document with an empty
        // `elencoEsitoRicetteRecords` element.
        node1.AppendChild(node2);
        xmlDocument.AppendChild(node1);
        Cyvinia.logger.Debug("FINAL xml: " + xmlDocument.InnerXml);
        return xmlDocument.InnerXml;
      }
      catch (Exception ex1)
      {
        // Same message mapping as the other service calls. Connection phrases become
        // `ERR_Connessione`, and "401" keeps its message. Here the exception is logged only when
        // neither case matches.
        if (ex1.Message != null)
        {
          if (ex1.Message.ToLower().Contains("allocation failed") || ex1.Message.ToLower().Contains("impossibile connettersi") || ex1.Message.ToLower().Contains("impossibile risolvere"))
            throw new Exception(this.ERR_Connessione);
          if (ex1.Message.ToLower().Contains("401"))
            throw new Exception(ex1.Message);
        }
        Cyvinia.logger.Error(ex1);
        // Only a message is kept: a new plain `Exception` takes the inner exception's message when
        // there is one, else the outer message. Type and stack are lost to the caller.
        if (ex1.InnerException != null)
          throw new Exception(ex1.InnerException.Message);
        else
          throw new Exception(ex1.Message);
      }
      finally
      {
        // Logged under the names of the outcome-listing page and operation. This runs even when a
        // forced exchange file replaced the service call.
        if (TraceExtension.TraceExtension.XmlRequest != null)
          ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "ElencoAnaliticoService.visualizzaElencoStatoRicette", "elenco_esiti_ko.aspx", "visualizzaElencoStatoRicette", false);
        if (TraceExtension.TraceExtension.XmlResponse != null)
          ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "ElencoAnaliticoService.visualizzaElencoStatoRicette", "elenco_esiti_ko.aspx", "visualizzaElencoStatoRicette", false);
      }
    }

    /// <summary>
    /// Lists the send status of prescriptions by protocol or by date range, sorted newest first.
    /// Unlike the outcome listing, it has no forced-exchange-file path and drops no records.
    /// </summary>
    public string ElencoSintenticoStatoInvii(string protocollo, string dataDa, string dataA, string username, string password, string pin, string ProxyServer, string ProxyUsername, string ProxyPassword)
    {
      ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback) ((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      ElencoSinteticoService service = new ElencoSinteticoService();
      // Registry key and fallback differ from the outcome listing; the client setup that follows
      // is the same.
      string url = CyviniaUtility.UrlFromRegistry("url_regione_elenco_sintetico");
      if (string.IsNullOrEmpty(url))
        url = "https://servizi-on-line.sistemacyvinia.it/app3WebServiceTest/services/Elenco_sinetico_servizio_rest_service?wsdl";
      service.Url = url;
      X509Certificate2 sslCertificateName = DAO.Millewin.CyviniaUtility.GetSSLCertificateName();
      if (sslCertificateName != null)
        service.ClientCertificates.Add((X509Certificate) sslCertificateName);
      NetworkCredential networkCredential = new NetworkCredential(username, password);
      service.Credentials = (ICredentials) networkCredential;
      service.Username = username;
      service.Password = password;
      service.Timeout = 30000;
      WebRequest.DefaultWebProxy = (IWebProxy) Cyvinia.BypassProxyOnLocal(ProxyServer, ProxyUsername, ProxyPassword);
      try
      {
        ElencoSinteticoStatoInviiDTO sinteticoStatoInviiDto1 = new ElencoSinteticoStatoInviiDTO();
        // Same request rules as the outcome listing: a protocol disables the range, and the range
        // end is moved forward one day.
        if (!string.IsNullOrEmpty(protocollo))
        {
          sinteticoStatoInviiDto1.protocolloSac = protocollo;
        }
        else
        {
          DateTime dateTime = Convert.ToDateTime(dataA);
          dateTime = dateTime.AddDays(1.0);
          dataA = dateTime.ToString("yyyy-MM-dd");
          sinteticoStatoInviiDto1.dataIniRange = dataDa;
          sinteticoStatoInviiDto1.dataFineRange = dataA;
        }
        RSACryptoServiceProvider key = (RSACryptoServiceProvider) CyviniaUtility.GetCriptoCertificateName().PublicKey.Key;
        sinteticoStatoInviiDto1.pinCodeIn = MilleUtils.EncryptBase64(key, pin);
        // The service is always called directly; no debug exchange file is consulted here.
        ElencoSinteticoStatoInviiDTO sinteticoStatoInviiDto2 = service.visualizzaElencoStatoInvii(sinteticoStatoInviiDto1);
        if (sinteticoStatoInviiDto2 != null && sinteticoStatoInviiDto2.listaMessaggi != null && sinteticoStatoInviiDto2.listaMessaggi[0].codiceMessaggio != "0")
        {
          Cyvinia.logger.Debug("comunicazioneServizio");
          Cyvinia.logger.Debug(" get Elenco sintetico  " + sinteticoStatoInviiDto2.listaMessaggi[0].descrizioneMessaggio);
          throw new Exception("ERR_REST_ESITO" + sinteticoStatoInviiDto2.listaMessaggi[0].descrizioneMessaggio);
        }
        // Only a null array throws here. An empty array gives an `elenco_rec` with an empty
        // `arrayRecord`, not an error.
        if (sinteticoStatoInviiDto2 == null || sinteticoStatoInviiDto2.arrayRecordStatoInvii == null)
        {
          Cyvinia.logger.Debug("comunicazioneServizio");
          throw new Exception("Nessun invio ricetta trovato.");
        }
        List<ElencoStatoInviiRecord> list = new List<ElencoStatoInviiRecord>((IEnumerable<ElencoStatoInviiRecord>) sinteticoStatoInviiDto2.arrayRecordStatoInvii);
        // Descending by `dataInvio`, then by `protocolloSac`, both compared as strings. The
        // negated result puts the larger value first.
        list.Sort((Comparison<ElencoStatoInviiRecord>) ((p1, p2) =>
        {
          int comparison = p1.dataInvio.CompareTo(p2.dataInvio);
          if (comparison == 0)
            comparison = p1.protocolloSac.CompareTo(p2.protocolloSac);
          return -comparison;
        }));
        // The output shape is `elenco_rec`, holding `arrayRecord`, holding one `arrayRecord_rec`
        // per record with `dataInvio`, `protocolloSac` and `statoInvio`.
        XmlDocument xmlDocument = new XmlDocument();
        XmlNode node1 = (XmlNode) xmlDocument.CreateElement("elenco_rec");
        XmlNode node2 = (XmlNode) xmlDocument.CreateElement("arrayRecord");
        foreach (ElencoStatoInviiRecord statoInviiRecord in list)
        {
          XmlNode element1 = (XmlNode) xmlDocument.CreateElement("arrayRecord_rec");
          XmlNode element2 = (XmlNode) xmlDocument.CreateElement("dataInvio");
          element2.InnerText = statoInviiRecord.dataInvio;
          element1.AppendChild(element2);
          XmlNode element3 = (XmlNode) xmlDocument.CreateElement("protocolloSac");
          element3.InnerText = statoInviiRecord.protocolloSac;
          element1.AppendChild(element3);
          XmlNode element4 = (XmlNode) xmlDocument.CreateElement("statoInvio");
          element4.InnerText = statoInviiRecord.statoInvio;
          element1.AppendChild(element4);
          node2.AppendChild(element1);
        }
        node1.AppendChild(node2);
        xmlDocument.AppendChild(node1);
        Cyvinia.logger.Debug("FINAL xml: " + xmlDocument.InnerXml);
        return xmlDocument.InnerXml;
      }
      catch (Exception ex1)
      {
        // Logged first, then mapped to a user message with the same phrase tests as the other
        // service calls.
        Cyvinia.logger.Error((object) ex1);
        if (ex1.Message != null)
        {
          if (ex1.Message.ToLower().Contains("allocation failed") || ex1.Message.ToLower().Contains("impossibile connettersi") || ex1.Message.ToLower().Contains("impossibile risolvere"))
            throw new Exception(this.ERR_Connessione);
          if (ex1.Message.ToLower().Contains("401"))
            throw new Exception(ex1.Message);
        }
        if (ex1.InnerException != null)
          throw new Exception(ex1.InnerException.Message);
        else
          throw new Exception(ex1.Message);
      }
      finally
      {
        // Request and response XML come from the same static trace members as the other
        // generated-proxy calls.
        if (TraceExtension.TraceExtension.XmlRequest != null)
          ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "elencoSintService.visualizzaElencoStatoInvii", "elenco_invii_sintetico.aspx", "visualizzaElencoStatoInvii", false);
        if (TraceExtension.TraceExtension.XmlResponse != null)
          ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "elencoSintService.visualizzaElencoStatoInvii", "elenco_invii_sintetico.aspx", "visualizzaElencoStatoInvii", false);
      }
    }

    /// <summary>
    /// Fetches the exemption list for the logged-in doctor. It keeps only patients that can be
    /// matched in the local database, groups rows by fiscal code, and returns the grouped list as
    /// XML.
    /// </summary>
    public string ListaAssistitiEsenti(string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword, string idMedico)
    {
      ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback) ((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      try
      {
        // Proxy, URL and binding are set inside the `try`, so failures while building the client
        // pass through the same error mapping as the call itself.
        WebRequest.DefaultWebProxy = (IWebProxy) Cyvinia.BypassProxyOnLocal(ProxyServer, ProxyUsername, ProxyPassword);
        string address = CyviniaUtility.UrlFromRegistry("url_regione_assistiti_esenti");
        if (string.IsNullOrEmpty(address))
          address = "https://servizi-on-line.sistemacyvinia.it/esasWebServiceTest/services/esasListaAssistitiEsenti?wsdl";
        // Credentials travel twice. The binding adds a username token to the SOAP message over a
        // secured transport, and the `Authorization` header below adds HTTP Basic authentication.
        CustomBinding customBinding = new CustomBinding((Binding) new BasicHttpBinding(BasicHttpSecurityMode.TransportWithMessageCredential)
        {
          Security = {
            Message = {
              ClientCredentialType = BasicHttpMessageCredentialType.UserName
            },
            Transport = {
              ClientCredentialType = RalbeVel.Basic
            }
          }
        });
        // Drops the timestamp from the message security header. Only the first
        // `SecurityBindingElement` found in the custom binding is changed.
        customBinding.Elements.Find<SecurityBindingElement>().IncludeTimestamp = false;
        // The header value is "Basic " followed by the Base64 of the UTF-8 bytes of
        // "username:password". For user "a" and password "b", that is Base64 of "a:b", which is
        // "YTpi".
        string authorization = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(username + ":" + password), Base64FormattingOptions.None);
        EndpointAddress to = new EndpointAddress(address);
        ListaAssistitiEsentiSoapClient assistitiEsentiSoapClient = new ListaAssistitiEsentiSoapClient((Binding) customBinding, to);
        assistitiEsentiSoapClient.ClientCredentials.UserName.UserName = username;
        assistitiEsentiSoapClient.ClientCredentials.UserName.Password = password;
        // The message inspector is attached only while gate debugging is on, so normal runs add no
        // extra endpoint behavior.
        if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
          assistitiEsentiSoapClient.ChannelFactory.Endpoint.Behaviors.Add((IEndpointBehavior) new BrabeVio.Message.INSPECTOR());
        ListaAssistitiEsentiServiceReference.Response response = new ListaAssistitiEsentiServiceReference.Response();
        // The scope makes the HTTP header property apply to calls made on this client's channel
        // inside the block. The service call must therefore stay inside the `using` block.
        using (new OperationContextScope((IContextChannel) assistitiEsentiSoapClient.InnerChannel))
        {
          HttpRequestMessageProperty requestMessageProperty = new HttpRequestMessageProperty();
          ((NameValueCollection) requestMessageProperty.Headers)["Authorization"] = authorization;
          OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = (object) requestMessageProperty;
          ListaAssistitiEsentiServiceReference.Request parameters = new ListaAssistitiEsentiServiceReference.Request();
          response = assistitiEsentiSoapClient.ListaAssistitiEsenti(parameters);
        }
        // The local database connection is built once from the connection string and reused for
        // every patient lookup below.
        DBConnectionParams paramsFromMillePs_dsn = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        // Fiscal codes already rejected. Once a code fails the lookup, later rows with that code
        // are skipped without querying again.
        List<string> stringList = new List<string>();
        // The service can return one row per exemption. The rows are folded into one
        // `PazienteConEsenzioni` per fiscal code.
        ListaEsenzioni listaEsenzioni = new ListaEsenzioni();
        listaEsenzioni.CodiceFiscaleMedico = response.body.codiceFiscaleUser;
        foreach (ResponseBodyAssistiti bodyAssistiti in response.body.listaAssistiti)
        {
          ResponseBodyAssistiti f = bodyAssistiti;
          // Only rejected codes are in this list. Accepted codes are looked up again for each
          // further row, and the `Find` below merges them.
          if (!stringList.Contains(f.codiceFiscale))
          {
            IPaziente patientFromCf;
            try
            {
              patientFromCf = ((IPatientAdapter<IPaziente>) new PazienteAdapter(paramsFromMillePs_dsn)).GetPatientFromCF(new IdMwUser(idMedico).IdStr, f.codiceFiscale);
              // A patient counts as unmatched when the lookup returns null, has no `IdMw`, or has
              // an empty `IdEsa`. Such codes are recorded and their rows left out.
              if (patientFromCf == null || ((IPazienteBase) patientFromCf).IdMw == null || string.IsNullOrEmpty(((IPazienteBase) patientFromCf).IdMw.IdEsa))
              {
                stringList.Add(f.codiceFiscale);
                continue;
              }
            }
            catch (Exception)
            {
              // A lookup that throws is treated like a missing patient: the code is recorded as
              // rejected and the error is swallowed.
              stringList.Add(f.codiceFiscale);
              continue;
            }
            // Rows arrive for the same code. For example, rows "A code1", "A code2" and an
            // unmatched "B" give one patient A with two exemptions, and B is left out.
            PazienteConEsenzioni conEsenzioni = listaEsenzioni.Pazienti.Find((Predicate<PazienteConEsenzioni>) (p => p.CodiceFiscale == f.codiceFiscale));
            // Name, surname and id are taken from the first accepted row for a code; later rows
            // for that code add only an exemption.
            if (conEsenzioni == null)
            {
              conEsenzioni = new PazienteConEsenzioni();
              conEsenzioni.CodiceFiscale = f.codiceFiscale;
              conEsenzioni.Cognome = f.cognome;
              conEsenzioni.Nome = f.nome;
              conEsenzioni.Id = f.idAura.ToString();
              listaEsenzioni.Pazienti.Add(conEsenzioni);
            }
            // Each accepted row adds one exemption with start and end dates taken as given. No
            // date filtering is done here, unlike `EsenzioniPerPaziente`.
            conEsenzioni.Esenzioni.Add(new Esenzione(f.codiceEsenzione, f.dataInizio, f.dataFine));
          }
        }
        XmlSerializer xmlSerializer = new XmlSerializer(listaEsenzioni.GetType());
        using (StringWriter stringWriter = new StringWriter())
        {
          xmlSerializer.Serialize((TextWriter) stringWriter, (object) listaEsenzioni);
          // Strips the nil marker from null members. For example, `<X xsi:nil="true" />` becomes
          // `<X />`.
          return stringWriter.ToString().Replace(" xsi:nil=\"true\"", "");
        }
      }
      catch (Exception ex1)
      {
        // Failures from building the client, calling the service and reading the database all
        // reach this block and are mapped the same way.
        Cyvinia.logger.Error((object) ex1);
        if (ex1.Message != null)
        {
          if (ex1.Message.ToLower().Contains("allocation failed") || ex1.Message.ToLower().Contains("impossibile connettersi") || ex1.Message.ToLower().Contains("impossibile risolvere"))
            throw new Exception(this.ERR_Connessione);
          if (ex1.Message.ToLower().Contains("401"))
            throw new Exception(ex1.Message);
        }
        if (ex1.InnerException != null)
          throw new Exception(ex1.InnerException.Message);
        else
          throw new Exception(ex1.Message);
      }
      finally
      {
        // Logs the `MobiliApi` request and response members, not the trace extension values, and
        // does so on both success and failure.
        ManagerProxy.getInstance().DebugLogManager.LogRequest(MobiliApi.REQ_ESENZIONI_MEDICO, "ListaAssistitiEsentiSoapClient.ListaAssistitiEsenti", "AssistitiEsenti.aspx", "ListaAssistitiEsenti", false);
        ManagerProxy.getInstance().DebugLogManager.LogResponse(MobiliApi.RESP_ESENZIONI_MEDICO, "ListaAssistitiEsentiSoapClient.ListaAssistitiEsenti", "AssistitiEsenti.aspx", "ListaAssistitiEsenti", false);
      }
    }

    /// <summary>
    /// Builds one patient record from two lookups, pathology exemptions first and income exemptions
    /// second. Only exemptions with no end date, or with an end date after now, are kept.
    /// </summary>
    public string EsenzioniPerPaziente(string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword, string idMedico, string cfPaziente)
    {
      try
      {
        // Exactly one patient is added to the list, even when both lookups return nothing. In that
        // case the patient has empty fields and no exemptions.
        ListaEsenzioni listaEsenzioni = new ListaEsenzioni();
        PazienteConEsenzioni o = new PazienteConEsenzioni();
        BrabeVio.EsenzioniPatologiaServiceReference.Response response1 = (BrabeVio.EsenzioniPatologiaServiceReference.Response)null;
        // Each lookup checks its own forced exchange file, so in debug one response can come from
        // a file while the other calls the service.
        string input1 = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("callEsenzioniSoapClientCF", "callEsenzioniSoapClientCF", true);
        if (!string.IsNullOrEmpty(input1))
        {
          XmlSerializer xmlSerializer = new XmlSerializer(typeof(BrabeVio.EsenzioniPatologiaServiceReference.Response));
          using (StringReader stringReader = new StringReader(input1))
          {
            response1 = (BrabeVio.EsenzioniPatologiaServiceReference.Response)xmlSerializer.Deserialize((TextReader)stringReader);
          }
        }
        else
          response1 = this.CallEsenzioniSoapClient(username, password, ProxyServer, ProxyUsername, ProxyPassword, idMedico, cfPaziente);
        // Patient and doctor fields are copied only when the response has at least one exemption.
        // A response with an empty list leaves `o` untouched.
        if (response1 != null && response1.body != null && (response1.body.listaEsenzioni != null && response1.body.listaEsenzioni.Count > 0))
        {
          listaEsenzioni.CodiceFiscaleMedico = response1.body.codiceFiscaleRichiedente;
          o.CodiceFiscale = response1.body.codiceFiscaleEsente;
          o.Cognome = response1.body.cognomeEsente;
          o.Nome = response1.body.nomeEsente;
          o.Id = response1.body.idAuraEsente.ToString();
          foreach (EsenzioniPatologiaServiceReference.ResponseBodyEsenzioni bodyEsenzioni in response1.body.listaEsenzioni)
          {
            // The end date is trimmed and parsed with `Convert.ToDateTime`, using the current
            // culture. A blank end date means open-ended and is kept; a parsed date is kept only
            // if it is later than `DateTime.Now`.
            if (string.IsNullOrEmpty(bodyEsenzioni.dataFine.Trim()) || !string.IsNullOrEmpty(bodyEsenzioni.dataFine.Trim()) && Convert.ToDateTime(bodyEsenzioni.dataFine.Trim()) > DateTime.Now)
              o.Esenzioni.Add(new Esenzione(bodyEsenzioni.codice, bodyEsenzioni.dataInizio, bodyEsenzioni.dataFine, bodyEsenzioni.codiceDiagnosi, bodyEsenzioni.descrizioneDiagnosi));
          }
        }
        // Income-based exemptions are looked up second, with the same patient code.
        EsenzioniRedditoServiceReference.Response response2 = (EsenzioniRedditoServiceReference.Response)null;
        string input2 = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("callEsenzioniRedSoapClientCF", "callEsenzioniRedSoapClientCF", true);
        if (!string.IsNullOrEmpty(input2))
        {
          XmlSerializer xmlSerializer = new XmlSerializer(typeof(EsenzioniRedditoServiceReference.Response));
          using (StringReader stringReader = new StringReader(input2))
          {
            response2 = (EsenzioniRedditoServiceReference.Response)xmlSerializer.Deserialize((TextReader)stringReader);
          }
        }
        else
          response2 = this.CallEsenzioniRedSoapClient(username, password, ProxyServer, ProxyUsername, ProxyPassword, idMedico, cfPaziente);
        if (response2 != null && response2.body != null && (response2.body.listaEsenzioni != null && response2.body.listaEsenzioni.Count > 0))
        {
          // When the income lookup returns exemptions, it overwrites the fiscal code, names and id
          // set from the pathology lookup. Its exemptions are appended to the same list.
          o.CodiceFiscale = response2.body.codiceFiscale;
          o.Cognome = response2.body.cognome;
          o.Nome = response2.body.nome;
          o.Id = response2.body.idAura.ToString();
          foreach (EsenzioniRedditoServiceReference.ResponseBodyEsenzioni bodyEsenzioni in response2.body.listaEsenzioni)
          {
            // Same expiry rule as above, applied to `dataFineEse`. Income exemptions carry no
            // diagnosis code or description.
            if (string.IsNullOrEmpty(bodyEsenzioni.dataFineEse.Trim()) || !string.IsNullOrEmpty(bodyEsenzioni.dataFineEse.Trim()) && Convert.ToDateTime(bodyEsenzioni.dataFineEse.Trim()) > DateTime.Now)
              o.Esenzioni.Add(new Esenzione(bodyEsenzioni.codiceEsenzione, bodyEsenzioni.dataInizioEse, bodyEsenzioni.dataFineEse));
          }
        }
        listaEsenzioni.Pazienti.Add(o);
        XmlSerializer xmlSerializer1 = new XmlSerializer(listaEsenzioni.GetType());
        using (StringWriter stringWriter = new StringWriter())
        {
          xmlSerializer1.Serialize((TextWriter) stringWriter, (object) listaEsenzioni);
          // Nil markers are stripped the same way as in the doctor-wide list.
          return stringWriter.ToString().Replace(" xsi:nil=\"true\"", "");
        }
      }
      catch (Exception ex)
      {
        // No message mapping here. The helpers have already turned service failures into user
        // messages, and this block only logs and rethrows.
        Cyvinia.logger.Error((object) ex);
        throw ex;
      }
    }

    /// <summary>
    /// Calls the pathology exemption search for one fiscal code. It uses the same custom binding,
    /// double authentication and error mapping as the doctor-wide exemption list.
    /// </summary>
    private BrabeVio.EsenzioniPatologiaServiceReference.Response CallEsenzioniSoapClient(string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword, string idMedico, string cfPaziente)
    {
      ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback) ((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      try
      {
        WebRequest.DefaultWebProxy = (IWebProxy) Cyvinia.BypassProxyOnLocal(ProxyServer, ProxyUsername, ProxyPassword);
        // URL from the registry key for pathology exemptions, with a fixed fallback when it is
        // empty.
        string address = CyviniaUtility.UrlFromRegistry("url_regione_esenzioni_patologia");
        if (string.IsNullOrEmpty(address))
          address = "https://servizi-on-line.sistemacyvinia.it/esasWebServiceTest/services/esasRicercaEsenzioniPato?wsdl";
        CustomBinding customBinding = new CustomBinding((Binding) new BasicHttpBinding(BasicHttpSecurityMode.TransportWithMessageCredential)
        {
          Security = {
            Message = {
              ClientCredentialType = BasicHttpMessageCredentialType.UserName
            },
            Transport = {
              ClientCredentialType = RalbeVel.Basic
            }
          }
        });
        customBinding.Elements.Find<SecurityBindingElement>().IncludeTimestamp = false;
        // Basic header built from the same username and password as the message credentials.
        string authorization = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(username + ":" + password), Base64FormattingOptions.None);
        EndpointAddress to = new EndpointAddress(address);
        RicercaEsenzioniPatoSoapClient esenzioniPatoSoapClient = new RicercaEsenzioniPatoSoapClient((Binding) customBinding, to);
        esenzioniPatoSoapClient.ClientCredentials.UserName.UserName = username;
        esenzioniPatoSoapClient.ClientCredentials.UserName.Password = password;
        if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
          esenzioniPatoSoapClient.ChannelFactory.Endpoint.Behaviors.Add((IEndpointBehavior) new BrabeVio.Message.INSPECTOR());
        BrabeVio.EsenzioniPatologiaServiceReference.Response response;
        using (new OperationContextScope((IContextChannel) esenzioniPatoSoapClient.InnerChannel))
        {
          HttpRequestMessageProperty requestMessageProperty = new HttpRequestMessageProperty();
          ((NameValueCollection) requestMessageProperty.Headers)["Authorization"] = authorization;
          OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = (object) requestMessageProperty;
          BrabeVio.EsenzioniPatologiaServiceReference.Request parameters = new BrabeVio.EsenzioniPatologiaServiceReference.Request();
          // The only request field set is the patient's fiscal code; `idMedico` is not sent.
          parameters.CF = cfPaziente;
          response = esenzioniPatoSoapClient.RicercaEsenzioniPato(parameters);
        }
        // The response is returned unchecked. The caller decides what an empty or null body means.
        return response;
      }
      catch (Exception ex1)
      {
        // Logged, then mapped to the connection message, kept as-is for "401", or reduced to the
        // inner or outer message.
        Cyvinia.logger.Error((object) ex1);
        if (ex1.Message != null)
        {
          if (ex1.Message.ToLower().Contains("allocation failed") || ex1.Message.ToLower().Contains("impossibile connettersi") || ex1.Message.ToLower().Contains("impossibile risolvere"))
            throw new Exception(this.ERR_Connessione);
          if (ex1.Message.ToLower().Contains("401"))
            throw new Exception(ex1.Message);
        }
        if (ex1.InnerException != null)
          throw new Exception(ex1.InnerException.Message);
        else
          throw new Exception(ex1.Message);
      }
      finally
      {
        // Logged under the patient-exemption page with the `callEsenzioniSoapClientCF` operation
        // name, on success and failure.
        ManagerProxy.getInstance().DebugLogManager.LogRequest(MobiliApi.REQ_ESENZIONI_MEDICO, "RicercaEsenzioniPatoSoapClient.RicercaEsenzioniPato", "EsenzioniPaziente.aspx", "callEsenzioniSoapClientCF", false);
        ManagerProxy.getInstance().DebugLogManager.LogResponse(MobiliApi.RESP_ESENZIONI_MEDICO, "RicercaEsenzioniPatoSoapClient.RicercaEsenzioniPato", "EsenzioniPaziente.aspx", "callEsenzioniSoapClientCF", false);
      }
    }

    /// <summary>
    /// Income-based counterpart of `CallEsenzioniSoapClient`: same setup, error mapping and
    /// logging, with a different registry key, client and operation.
    /// </summary>
    private BrabeVio.EsenzioniRedditoServiceReference.Response CallEsenzioniRedSoapClient(string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword, string idMedico, string cfPaziente)
    {
      ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback) ((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      try
      {
        WebRequest.DefaultWebProxy = (IWebProxy) Cyvinia.BypassProxyOnLocal(ProxyServer, ProxyUsername, ProxyPassword);
        // URL from the registry key for income exemptions, with its own fixed fallback.
        string address = CyviniaUtility.UrlFromRegistry("url_regione_esenzioni_reddito");
        if (string.IsNullOrEmpty(address))
          address = "https://servizi-on-line.sistemacyvinia.it/esasWebServiceTest/services/esasRicercaEsenzioniRed?wsdl";
        CustomBinding customBinding = new CustomBinding((Binding) new BasicHttpBinding(BasicHttpSecurityMode.TransportWithMessageCredential)
        {
          Security = {
            Message = {
              ClientCredentialType = BasicHttpMessageCredentialType.UserName
            },
            Transport = {
              ClientCredentialType = RalbeVel.Basic
            }
          }
        });
        customBinding.Elements.Find<SecurityBindingElement>().IncludeTimestamp = false;
        string authorization = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(username + ":" + password), Base64FormattingOptions.None);
        EndpointAddress to = new EndpointAddress(address);
        RicercaEsenzioniRedSoapClient esenzioniRedSoapClient = new RicercaEsenzioniRedSoapClient((Binding) customBinding, to);
        esenzioniRedSoapClient.ClientCredentials.UserName.UserName = username;
        esenzioniRedSoapClient.ClientCredentials.UserName.Password = password;
        if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging())
          esenzioniRedSoapClient.ChannelFactory.Endpoint.Behaviors.Add((IEndpointBehavior) new BrabeVio.Message.INSPECTOR());
        BrabeVio.EsenzioniRedditoServiceReference.Response response;
        using (new OperationContextScope((IContextChannel) esenzioniRedSoapClient.InnerChannel))
        {
          HttpRequestMessageProperty requestMessageProperty = new HttpRequestMessageProperty();
          ((NameValueCollection) requestMessageProperty.Headers)["Authorization"] = authorization;
          OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = (object) requestMessageProperty;
          BrabeVio.EsenzioniRedditoServiceReference.Request parameters = new BrabeVio.EsenzioniRedditoServiceReference.Request();
          // As with the pathology search, only the patient's fiscal code goes into the request.
          parameters.CF = cfPaziente;
          response = esenzioniRedSoapClient.RicercaEsenzioniRed(parameters);
        }
        return response;
      }
      catch (Exception ex1)
      {
        Cyvinia.logger.Error((object) ex1);
        if (ex1.Message != null)
        {
          if (ex1.Message.ToLower().Contains("allocation failed") || ex1.Message.ToLower().Contains("impossibile connettersi") || ex1.Message.ToLower().Contains("impossibile risolvere"))
            throw new Exception(this.ERR_Connessione);
          if (ex1.Message.ToLower().Contains("401"))
            throw new Exception(ex1.Message);
        }
        if (ex1.InnerException != null)
          throw new Exception(ex1.InnerException.Message);
        else
          throw new Exception(ex1.Message);
      }
      finally
      {
        // Logs the same `MobiliApi` members under the income operation name.
        ManagerProxy.getInstance().DebugLogManager.LogRequest(MobiliApi.REQ_ESENZIONI_MEDICO, "RicercaEsenzioniRedSoapClient.RicercaEsenzioniRed", "EsenzioniPaziente.aspx", "callEsenzioniRedSoapClientCF", false);
        ManagerProxy.getInstance().DebugLogManager.LogResponse(MobiliApi.RESP_ESENZIONI_MEDICO, "RicercaEsenzioniRedSoapClient.RicercaEsenzioniRed", "EsenzioniPaziente.aspx", "callEsenzioniRedSoapClientCF", false);
      }
    }

    /// <summary>
    /// Returns the proxy to install as `WebRequest.DefaultWebProxy`, or null when no proxy server
    /// is given. A null default proxy makes requests go out directly.
    /// </summary>
    private static WebProxy BypassProxyOnLocal(string proxyServer, string proxyUsername, string proxyPassword)
    {
      WebProxy defaultProxy = null;
      if (!string.IsNullOrEmpty(proxyServer))
      {
        // The `true` argument makes local addresses bypass the proxy.
        defaultProxy = new WebProxy(proxyServer, true);
        // Explicit credentials are used only when both username and password are non-empty. If
        // either is missing, the proxy is sent the default credentials of the current user.
        if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword))
          defaultProxy.Credentials = (ICredentials) new NetworkCredential(proxyUsername, proxyPassword);
        else
          defaultProxy.UseDefaultCredentials = true;
      }
      // Null exactly when `proxyServer` is null or empty.
      return defaultProxy;
    }

    public Cyvinia()
    {
      // The connection message is two lines joined with the platform newline; callers see this
      // exact text for the mapped connection failures.
      this.ERR_Connessione = "Servizio Sanita Cyvinia non risponde." + Environment.NewLine + "Riprova piu' tardi.";
    }

    static Cyvinia()
    {
      // Runs once before first use of the type, so every method can log through the static logger.
      Cyvinia.logger = LogManager.GetLogger(typeof(Cyvinia));
    }
  }
}
