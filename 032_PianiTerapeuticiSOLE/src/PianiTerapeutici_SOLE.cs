/*
 * Connects the therapeutic-plan operations to the SOLE service through a DRASARIO delegated port
 * held in a static field and started on first use. Each public operation checks the user's fiscal,
 * region and ASL codes and splits the incoming protocol string into header filters. It builds the
 * request with GetXmlRequest, sends it with PD_SendMessageWrap, and loads the reply, mapped by
 * GetXmlResponse, into the caller's XmlDocument. VisualizzaPT caches the newest plan it has read
 * in static fields, which ModifyXmlData later uses to fill gaps when a type 97 plan is sent. New
 * plan codes take a per-user counter kept as a user option in the database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Beans;
using Utility;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility.MIME;
using MimeKit;
using Beans.Interface;
using PianiTerapeuticiCom;
using MilleBridge.DBModel;
using DRASARIO;

namespace PianiTerapeutici_SOLE
{
    public class PianiTerapeutici_SOLE : IServiceManager
    {
        /*******************************************
         ****** SOLE PIANI TERAPEUTICI ONLINE ******
         *******************************************/

        private static readonly string projectId = "SOLE";
        /// <summary>
        /// Shared by every instance and call; stays null until GetIstance starts the port, and is
        /// set back to null if the start fails so the next call retries.
        /// </summary>
        private static DRASARIO.DRASARIO DRASARIO;

        /// <summary>
        /// Read once, when the port is first started, and written into every request header by
        /// GetXmlRequest; it is not refreshed while the port instance lives.
        /// </summary>
        private static string versionePrepopolamento;

        /// <summary>
        /// Protocol and plan XML of the most recent plan kept by VisualizzaPT; ModifyXmlData reads
        /// the XML as a fallback source of therapy fields.
        /// </summary>
        private static string _ultimoProtocollo;
        private static string _ultimoXmlData;

        /// <summary>
        /// Returns the shared port, creating and starting it on the first call only, so later calls
        /// skip init, log wiring and the option lookup.
        /// </summary>
        private static DRASARIO.DRASARIO GetIstance(IUser utente)
        {
            if (DRASARIO == null)
            {
                DRASARIO = new DRASARIO.DRASARIO();
                // PD_Init must run before PD_Start; both take the fixed project id that also names
                // the request XSLT resources and log files.
                DRASARIO.PD_Init(projectId);

                if (!DRASARIO.PD_Start())
                {
                    // Eseguo il return di una eccezione che interrompe l'esecuzione del WS ma fa restituire la risposta al Client.
                    DRASARIO = null;
                    // The field was cleared just above, so a failed start leaves no half-started
                    // port behind and the next call tries again from scratch.
                    throw new Exception("Avvio porta delegata SOLE fallito.");
                }

                //Imposto i delegati di log
                MilleUtils.DelegateLogFunction = GetLogFunction;
                // The log delegates are installed only when the port is created, at the same time
                // as the option is read.
                MilleUtils.DelegateLogFileFunction = GetLogFileFunction(projectId);

                // Queries the options with a filter on the name and picks the matching entry; if
                // it is absent, the version stays null and is passed that way to the header
                // setter.
                versionePrepopolamento = PianiTerapeutici.GetListaOpzioni(utente, " opzione in ('SOLE_prepopolamento_versione')")
                            .FirstOrDefault(p => p.opzione.Equals("SOLE_prepopolamento_versione"))
                            ?.valore;
            }

            return DRASARIO;
        }

        #region InviaPiano
        /// <summary>
        /// Sends a new or updated plan with action SATPIT and returns xdResponseMw filled with the
        /// mapped reply; lockCredenziali is always false here.
        /// </summary>
        public XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
        {
            lockCredenziali = false;
            DRASARIO = GetIstance(utente);

            string action = "SATPIT";

            // These three checks sit outside the try, so their exceptions reach the caller
            // directly instead of being rewrapped below.
            if (String.IsNullOrWhiteSpace(utente.CodiceFiscale))
            {
                throw new Exception("Codice fiscale mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceRegione))
            {
                throw new Exception("Codice regione mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceAsl))
            {
                throw new Exception("Codice ASL mancante per l'utente corrente");
            }

            try
            {
                string protoRichiesto = string.Empty;
                // A protocol such as "P-C" is split at the first dash into protocollo "P" and
                // requested plan code "C"; without a dash the whole string stays the protocol and
                // no code is requested.
                int protIndex = protocollo.IndexOf("-");
                if (protIndex >= 0)
                {
                    protoRichiesto = protocollo.Substring(protIndex + 1);
                    protocollo = protocollo.Substring(0, protocollo.IndexOf("-"));
                }

                // With no code after the dash, a fresh code is made, which also advances and saves
                // the user's stored counter before anything is sent.
                string codiceUnivocoPianoTerapeutico = !String.IsNullOrWhiteSpace(protoRichiesto) ? protoRichiesto : CreateCodiceUnivocoPianoTerapeutico(utente);

                // Keys are paths under the request root; GetXmlRequest prefixes them with the root
                // name. The age is the year difference, minus one when the birth day-of-year is
                // later than today's: year gap 40, birth day 200, today day 150 gives 39. Without
                // a birth date the age is empty.
                Dictionary<string, string> filtri = new Dictionary<string, string>
                {
                    { "/Intestazione/tipoScheda", tipoScheda },
                    { "/Intestazione/protocollo", protocollo },
                    { "/Intestazione/codiceUnivocoPianoTerapeutico", codiceUnivocoPianoTerapeutico },
                    { "/Elenco_pazienti/PAZIENTE/PERSONA/NASCITA/eta_in_anni", paziente.DataNascita.HasValue ? (((DateTime.Today.Year - paziente.DataNascita?.Year) ?? 0) - (((paziente.DataNascita?.DayOfYear ?? 0) <= DateTime.Today.DayOfYear) ? 0 : 1)).ToString() : String.Empty }
                };

                // Must run before xml_MIME is added, because for type 97 it rewrites the plan XML
                // and adds further filters that the MIME part and the request depend on.
                xmlData = ModifyXmlData(paziente, tipoPiano, xmlData, xmlDatiAggiuntivi, filtri);
                // The possibly rewritten plan XML travels as a MIME-encoded string inside the
                // header, not as nested XML.
                filtri.Add("/Intestazione/xml_MIME", Utility.Tools.MimeEncode(xmlData, "application/xml"));

                // Additional data is passed on so GetXmlRequest can append its root element under
                // the request root.
                string xmlRequest = GetXmlRequest($"TODO_SOLE_MW_to_{action}.xsl", utente, paziente, filtri, xmlDatiAggiuntivi);
                // An empty or whitespace reply is treated as a connection failure just below; a
                // non-empty reply is mapped through the XSLT named after the same action.
                string xmlResponseExt = DRASARIO.PD_SendMessageWrap(action, utente.CodiceFiscale, utente.CodiceRegione,  utente.CodiceAsl, xmlRequest, true);

                if (!String.IsNullOrWhiteSpace(xmlResponseExt))
                {
                    string xmlResponse = GetXmlResponse($"TODO_SOLE_{action}_to_MW.xsl", xmlResponseExt);
                    xdResponseMw.LoadXml(xmlResponse);
                    // The mapped reply is written to a fixed file name with the overwrite flag
                    // set.
                    LogFile("SOLE", xdResponseMw.InnerXml, "SOLE_InviaPiano.xml", true);
                }
                else
                {
                    throw new Exception("problemi di connessione");
                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try, including the connection error, leaves as a new
                // plain Exception carrying only the original message.
                throw new Exception(ex.Message ?? "");
            }

            return xdResponseMw;
        }

        /// <summary>
        /// Changes the plan XML only for plan type 97; any other type returns xmlData untouched and
        /// adds no filters. tipoPiano must not be null.
        /// </summary>
        private static string ModifyXmlData(IPaziente paziente, string tipoPiano, string xmlData, string xmlDatiAggiuntivi, Dictionary<string, string> filters)
        {
            if (tipoPiano.Equals("97"))
            {
                var xDoc = XDocument.Parse(xmlData);

                // Builds "street number|postcode|town|province". Street and number are joined by a
                // space with blanks dropped, so a missing number gives
                // "street|postcode|town|province". Null parts become empty slots, so the three
                // pipes are always present.
                var address = string.Join("|", new[] { string.Join(" ", (new[] { paziente.Residenza?.Via, paziente.Residenza?.Numero }).Where(s => !string.IsNullOrWhiteSpace(s))), paziente.Residenza?.Cap, paziente.Residenza?.Comune?.Nome, paziente.Residenza?.Provincia });
                // An existing residenzaPaziente element is overwritten; otherwise a new one is
                // added as the last child of the first element under the root.
                var residenzaField = xDoc.Descendants("residenzaPaziente").FirstOrDefault();
                if (residenzaField != null)
                {
                    residenzaField.Value = address;
                }
                else
                {
                    xDoc.Root.Descendants().First().Add(new XElement("residenzaPaziente", address));
                }


                // The therapy fields are copied into the header only when the additional data has
                // no principioAttivo element; xmlDatiAggiuntivi must then be parseable XML.
                if (XDocument.Parse(xmlDatiAggiuntivi).Descendants("principioAttivo").FirstOrDefault() == null)
                {

                    // Without a cached plan an empty document is used, so every fallback lookup on
                    // it yields null.
                    var xDocLastPT = !String.IsNullOrWhiteSpace(_ultimoXmlData) ? XDocument.Parse(_ultimoXmlData) : new XDocument();

                    // For each field the value in the plan being sent wins, and the last plan read
                    // by VisualizzaPT is used only when the element is missing.
                    var propStrategTerap = xDoc.Descendants("propStrategTerap").FirstOrDefault()?.Value ?? xDocLastPT.Descendants("propStrategTerap").FirstOrDefault()?.Value;
                    // Strategy "A" forces an empty dosage. Otherwise the first dosage found wins,
                    // checking the A, D, E and R elements in the current plan and then the same
                    // four in the cached plan.
                    var posolPrescr =
                        "A".Equals(propStrategTerap)
                        ? ""
                        :
                        xDoc.Descendants("posolPrescrA").FirstOrDefault()?.Value ??
                        xDoc.Descendants("posolPrescrD").FirstOrDefault()?.Value ??
                        xDoc.Descendants("posolPrescrE").FirstOrDefault()?.Value ??
                        xDoc.Descendants("posolPrescrR").FirstOrDefault()?.Value ??
                        xDocLastPT.Descendants("posolPrescrA").FirstOrDefault()?.Value ??
                        xDocLastPT.Descendants("posolPrescrD").FirstOrDefault()?.Value ??
                        xDocLastPT.Descendants("posolPrescrE").FirstOrDefault()?.Value ??
                        xDocLastPT.Descendants("posolPrescrR").FirstOrDefault()?.Value;
                    var nonDoacVb = xDoc.Descendants("specifNaoDoac").FirstOrDefault()?.Value ?? xDocLastPT.Descendants("specifNaoDoac").FirstOrDefault()?.Value;
                    var avkV = xDoc.Descendants("specifAvk").FirstOrDefault()?.Value ?? xDocLastPT.Descendants("specifAvk").FirstOrDefault()?.Value;

                    // Each key is new to the dictionary built in InviaPiano; Add would throw if
                    // one of these paths were already present.
                    filters.Add("/Intestazione/propStrategTerap", propStrategTerap);
                    filters.Add("/Intestazione/specifNaoDoac", nonDoacVb);
                    filters.Add("/Intestazione/specifAvk", avkV);
                    filters.Add("/Intestazione/posolPrescr", posolPrescr);
                    // Spaces are removed from the doctor's phone, as GetXmlRequest also does for
                    // the user's phone numbers.
                    filters.Add("/datiAggiuntivi/telefMedico", xDoc.Descendants("telefMedico").FirstOrDefault()?.Value?.Replace(" ", ""));
                    filters.Add("/datiAggiuntivi/specializzazioneClinica", xDoc.Descendants("specializzazioneClinica").FirstOrDefault()?.Value);
                    filters.Add("/datiAggiuntivi/dataFollowUp", xDoc.Descendants("dataFollowUp").FirstOrDefault()?.Value);
                }

                // The XML is re-serialised only on the type 97 path, so callers get the text with
                // the residence and any other edits in place.
                xmlData = xDoc.ToString();
            }

            return xmlData;
        }
        #endregion InviaPiano

        #region AnnullaPT
        /// <summary>
        /// Cancels a plan with action SAAPIT; the protocol must carry a plan code after a dash or
        /// the request is refused before anything is sent.
        /// </summary>
        public XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            lockCredenziali = false;

            DRASARIO = GetIstance(utente);

            string action = "SAAPIT";

            if (String.IsNullOrWhiteSpace(utente.CodiceFiscale))
            {
                throw new Exception("Codice fiscale mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceRegione))
            {
                throw new Exception("Codice regione mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceAsl))
            {
                throw new Exception("Codice ASL mancante per l'utente corrente");
            }

            try
            {
                string protoRichiesto = string.Empty;
                int protIndex = protocollo.IndexOf("-");
                if (protIndex >= 0)
                {
                    protoRichiesto = protocollo.Substring(protIndex + 1);
                    protocollo = protocollo.Substring(0, protocollo.IndexOf("-"));
                }
                else
                {
                    // Without a dash there is no plan code to cancel; the codes made locally by
                    // InviaPiano are the ones that travel after the dash.
                    throw new Exception("Impossibile eliminare il Piano Terapeutico:" + Environment.NewLine + "è possibile eliminare solo Piani inviati precedentemente dalla stessa postazione.");
                }

                Dictionary<string, string> filtri = new Dictionary<string, string>
                {
                    { "/Intestazione/protocollo", protocollo },
                    { "/Intestazione/codiceUnivocoPianoTerapeutico", protoRichiesto }
                };

                string xmlRequest = GetXmlRequest($"TODO_SOLE_MW_to_{action}.xsl", utente, paziente, filtri);
                string xmlResponseExt = DRASARIO.PD_SendMessageWrap(action, utente.CodiceFiscale, utente.CodiceRegione, utente.CodiceAsl, xmlRequest, true);

                if (!String.IsNullOrWhiteSpace(xmlResponseExt))
                {
                    // The cancellation reply is mapped with the SATPIT response stylesheet, so
                    // action is switched before the name is built.
                    action = "SATPIT";
                    string xmlResponse = GetXmlResponse($"TODO_SOLE_{action}_to_MW.xsl", xmlResponseExt);
                    xdResponseMw.LoadXml(xmlResponse);
                    LogFile("SOLE", xdResponseMw.InnerXml, "SOLE_AnnullaPT.xml", true);
                }
                else
                {
                    throw new Exception("problemi di connessione");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message ?? "");
            }

            return xdResponseMw;
        }
        #endregion AnnullaPT

        #region VisualizzaPT
        /// <summary>
        /// Reads one plan with action SARPITcompleto and query type TS, adds its XML and PDF
        /// content to the reply, and may update the cached last plan.
        /// </summary>
        public XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            lockCredenziali = false;
            DRASARIO = GetIstance(utente);

            string action = "SARPITcompleto";

            if (String.IsNullOrWhiteSpace(utente.CodiceFiscale))
            {
                throw new Exception("Codice fiscale mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceRegione))
            {
                throw new Exception("Codice regione mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceAsl))
            {
                throw new Exception("Codice ASL mancante per l'utente corrente");
            }

            try
            {
                string protoRichiesto = string.Empty;
                int protIndex = protocollo.IndexOf("-");
                if (protIndex >= 0)
                {
                    protoRichiesto = protocollo.Substring(protIndex + 1);
                    protocollo = protocollo.Substring(0, protocollo.IndexOf("-"));
                }

                Dictionary<string, string> filtri = new Dictionary<string, string>
                {
                    { "/Intestazione/tipoInterrogazione", "TS" },
                    { "/Intestazione/protocollo", protocollo },
                    { "/Intestazione/codiceUnivocoPianoTerapeutico", protoRichiesto }
                };

                string xmlRequest = GetXmlRequest($"TODO_SOLE_MW_to_{action}.xsl", utente, paziente, filtri);
                string xmlResponseExt = DRASARIO.PD_SendMessageWrap(action, utente.CodiceFiscale, utente.CodiceRegione, utente.CodiceAsl, xmlRequest, true);

                if (!String.IsNullOrWhiteSpace(xmlResponseExt))
                {
                    string xmlResponse = GetXmlResponse($"TODO_SOLE_{action}_to_MW.xsl", xmlResponseExt);
                    xdResponseMw.LoadXml(xmlResponse);

                    // The plan content comes back as a MIME string in this node; without the node,
                    // the reply is returned as mapped, with no extra elements, no caching and no
                    // log.
                    XmlNode mimeNode = xdResponseMw.SelectSingleNode("ElencoPianiTerapeutici/MIME");

                    if (mimeNode != null)
                    {
                        // The node text is turned back into UTF-8 bytes and split into parts; when
                        // no parts come back, nothing more is added.
                        List<MimePart> mimeList = MimeManager.GetMimePartList(UTF8Encoding.UTF8.GetBytes(mimeNode.InnerText));

                        if (mimeList.Count > 0)
                        {
                            string xmlData = string.Empty;
                            string pdfData = string.Empty;

                            foreach (MimePart part in mimeList)
                            {
                                // Parts are chosen by subtype only; when several parts share a
                                // subtype, the last one wins.
                                var mediaSubType = part?.ContentType?.MediaSubtype;
                                if (mediaSubType.Equals("xml"))
                                {
                                    xmlData = ((TextPart)part).Text;
                                }
                                else if (mediaSubType.Equals("pdf"))
                                {
                                    // The PDF part's content stream is read as UTF-8 text and
                                    // stored as it is read.
                                    using (var reader = new StreamReader(part.Content.Stream, Encoding.UTF8))
                                    {
                                        pdfData = reader.ReadToEnd();
                                    }
                                }
                            }

                            // Empty content adds no element, so callers must allow for the
                            // xmlPianoTerapeutico or pdfPianoTerapeutico node being absent.
                            if (!String.IsNullOrEmpty(xmlData))
                            {
                                var newNode = xdResponseMw.CreateElement("xmlPianoTerapeutico");
                                newNode.InnerText = xmlData;
                                xdResponseMw.DocumentElement.AppendChild(newNode);
                            }

                            if (!String.IsNullOrEmpty(pdfData))
                            {
                                var newNode = xdResponseMw.CreateElement("pdfPianoTerapeutico");
                                newNode.InnerText = pdfData;
                                xdResponseMw.DocumentElement.AppendChild(newNode);
                            }

                            // The first 18 characters of the protocol are compared, then the
                            // 3-digit number after them. Same prefix, cached 004 and new 005
                            // replaces the cache; 003 keeps it; a different prefix always replaces
                            // it. With no cache, the prefix test is already true, so the number is
                            // not parsed. The protocol needs at least 21 characters.
                            if (!protocollo.Substring(0, 18).Equals(_ultimoProtocollo?.Substring(0, 18)) || int.Parse(protocollo.Substring(18, 3)) > int.Parse(_ultimoProtocollo?.Substring(18, 3)))
                            {
                                _ultimoProtocollo = protocollo;
                                _ultimoXmlData = xmlData;
                            }

                            LogFile("SOLE", xdResponseMw.InnerXml, "SOLE_VisualizzaPT.xml", true);
                        }
                    }

                }
                else
                {
                    throw new Exception("problemi di connessione");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message ?? "");
            }

            return xdResponseMw;
        }
        #endregion VisualizzaPT

        #region ElencoPT
        /// <summary>
        /// Lists plans with the same action as VisualizzaPT, filtered by plan type, plan list and
        /// date range, and returns the doubly mapped listing.
        /// </summary>
        public XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali)
        {
            lockCredenziali = false;
            DRASARIO = GetIstance(utente);

            string action = "SARPITcompleto";

            if (String.IsNullOrWhiteSpace(utente.CodiceFiscale))
            {
                throw new Exception("Codice fiscale mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceRegione))
            {
                throw new Exception("Codice regione mancante per l'utente corrente");
            }

            if (String.IsNullOrWhiteSpace(utente.CodiceAsl))
            {
                throw new Exception("Codice ASL mancante per l'utente corrente");
            }

            try
            {
                // A null date formats as an empty string, leaving that bound empty in the request.
                Dictionary<string, string> filtri = new Dictionary<string, string>
                {
                    { "/Intestazione/tipoInterrogazione", "TS" },
                    { "/Intestazione/tipoPiano", tipoPiano },
                    { "/Intestazione/listaPiani", listaPiani },
                    { "/Intestazione/dataDa", $"{dataDa:yyyy-MM-dd}" },
                    { "/Intestazione/dataA", $"{dataA:yyyy-MM-dd}" }
                };

                string xmlRequest = GetXmlRequest($"TODO_SOLE_MW_to_{action}.xsl", utente, paziente, filtri);
                string xmlResponseExt = DRASARIO.PD_SendMessageWrap(action, utente.CodiceFiscale, utente.CodiceRegione, utente.CodiceAsl, xmlRequest, true);

                if (!String.IsNullOrWhiteSpace(xmlResponseExt))
                {
                    string xmlResponse = GetXmlResponse($"TODO_SOLE_{action}_to_MW.xsl", xmlResponseExt);
                    xdResponseMw.LoadXml(xmlResponse);

                    XmlNode mimeNode = xdResponseMw.SelectSingleNode("ElencoPianiTerapeutici/MIME");

                    // An absent or blank MIME node leaves the first mapped reply as the result,
                    // with no log written.
                    if (!String.IsNullOrWhiteSpace(mimeNode?.InnerText))
                    {
                        List<MimePart> mimeList = MimeManager.GetMimePartList(UTF8Encoding.UTF8.GetBytes(mimeNode.InnerText));

                        if (mimeList.Count > 0)
                        {
                            // Only the first MIME part is used, and it is cast to a text part.
                            string xmlData = ((TextPart)(mimeList[0])).Text;
                            var xmlFrag = xdResponseMw.CreateDocumentFragment();

                            xmlFrag.InnerXml = xmlData;
                            // The fragment is parsed from the listing text, and its first node
                            // that is not an XML declaration is appended under the response root.
                            xdResponseMw.DocumentElement.AppendChild(xmlFrag.ChildNodes.OfType<XmlNode>().Where(x => x.NodeType != XmlNodeType.XmlDeclaration).FirstOrDefault());

                            // The combined document goes through the same response stylesheet a
                            // second time, so that stylesheet must accept both the raw reply and
                            // its own output with the listing added.
                            xmlResponse = GetXmlResponse($"TODO_SOLE_{action}_to_MW.xsl", xdResponseMw.InnerXml);
                            xdResponseMw.LoadXml(xmlResponse);
                            LogFile("SOLE", xdResponseMw.InnerXml, "SOLE_ElencoPT.xml", true);
                        }
                    }
                }
                else
                {
                    throw new Exception("problemi di connessione");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message ?? "");
            }

            return xdResponseMw;
        }
        #endregion ElencoPT

        #region InterrompiPT
        /// <summary>
        /// Interrupting a plan is not offered for this service: every call throws.
        /// </summary>
        public XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Utility
        /// <summary>
        /// Builds a plan code from region, ASL, the literal "00", the two-digit year, the fiscal
        /// code and a four-digit counter, and saves the counter at once.
        /// </summary>
        private static string CreateCodiceUnivocoPianoTerapeutico(IUser utente)
        {
            string lastProg;
            using (var dbm = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
            {
                // A missing or non-numeric stored value restarts the counter at 1.
                var nextPg = int.TryParse(dbm.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'SOLE_PT_progressivo'").FirstOrDefault()?.valore, out int i) ? i + 1 : 1;
                // D4 pads to at least four digits: a stored "0041" gives "0042", and 9999 gives
                // "10000", which is five digits.
                lastProg = nextPg.ToString("D4");
                // The counter is written before any send, so each call uses up a number even if
                // the plan is never accepted.
                dbm.SetUserOpzioni(utente.IdMw.IdStr, lastProg, "SOLE_PT_progressivo");
            }
            return $"{utente.CodiceRegione}{utente.CodiceAsl}00{DateTime.Today.ToString("yy")}{utente.CodiceFiscale}{lastProg}";
        }

        /// <summary>
        /// Builds the outgoing XML in two stages, each logging and rethrowing its own error: first
        /// the fixed header, patient, doctors and filters, then the XSLT given by xsltName.
        /// </summary>
        private static string GetXmlRequest(string xsltName, IUser utente, IPaziente paziente, Dictionary<string, string> filtri, string xmlDatiAggiuntivi = "")
        {
            XmlDocument xdRequest;
            string strXmlRequest;

            try
            {
                // The base document comes from the patient and user demat beans; every later path
                // is written relative to its root element name.
                var dematPaziente = paziente.GetPazienteDemat("SOLE");
                var dematUtente = utente.GetUserDemat();
                string xmlString = Eu.Teltaza.MilleCommons.Beans.PazienteDematExtensionMethods.GetXmlMw_Publ_Paziente_TRUE(dematPaziente, dematUtente);

                xdRequest = new XmlDocument();
                xdRequest.LoadXml(xmlString);

                // Header paths are built as root plus the filter key, so filter keys must begin
                // with "/".
                var root = xdRequest.DocumentElement.Name;
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/Progetto", projectId);
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/data_trasmissione", DateTime.Now.ToString("yyyy-MM-dd"));
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/ora_trasmissione", DateTime.Now.ToString("HH:mm:ss"));

                // A null version is passed on to the setter as it is.
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/SOFTWARE_INVIANTE/versione_prepopolamento", versionePrepopolamento);


                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/ruolo", PianiTerapeutici.GetSpecializzazione(utente));
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/e-mail", utente?.Email);
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/telefono_cellulare", utente?.Cellulare?.Replace(" ", ""));
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/telefono", utente?.Telefono?.Replace(" ", ""));

                // The patient's own doctor is the current user when the ids match; otherwise that
                // user is loaded from the database by id.
                var pazTitolareBean = paziente.IDTitolare.IdEsa.Equals(utente.IdMw.IdEsa) ? utente : new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())).GetUserFromId(paziente.IDTitolare.IdStr);
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_TITOLARE/MMG/PERSONA/codice_fiscale", pazTitolareBean?.CodiceFiscale);
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_TITOLARE/MMG/PERSONA/cognome", pazTitolareBean?.Cognome);
                xdRequest = MilleUtils.SetValue(xdRequest, $"{root}/Intestazione/MEDICO_TITOLARE/MMG/PERSONA/nome_persona", pazTitolareBean?.Nome);

                // The machine identifier is read from the nation resources under OPZIONI and used
                // to fill the sending-software block.
                var mcchn_idntfctr = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr");
                xdRequest = MilleUtils.AddSoftwareInvianteToMwPrescriptionXd_NOT_SAFE(xdRequest, mcchn_idntfctr);

                // Filters are written after the fixed header values, so a filter on the same path
                // overwrites what was set above.
                foreach (var f in filtri)
                {
                    xdRequest = MilleUtils.SetValue(xdRequest, $"{root}{f.Key}", f.Value);
                }

                // The additional-data document's root element is imported and appended as the last
                // child of the request root, after all filters.
                if (!String.IsNullOrWhiteSpace(xmlDatiAggiuntivi))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlDatiAggiuntivi);
                    XmlNode node = xdRequest.ImportNode(doc.DocumentElement, true);
                    xdRequest.DocumentElement.AppendChild(node);
                }
            }
            catch (Exception ex1)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg($"eccezione nella creazione request ({ex1.Message})", Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR);
                throw;
            }

            try
            {
                var xsltFile = ManagerProxy.getInstance().XsltManager.getResource(xsltName);
                strXmlRequest = MilleUtils.TransformXml(xdRequest.InnerXml, xsltFile, ManagerProxy.getInstance().XmlResolver);
            }
            catch (Exception ex2)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg($"eccezione nella traformazione request ({ex2.Message})", Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR);
                throw;
            }

            return strXmlRequest;
        }

        /// <summary>
        /// Parses the external reply, so non-well-formed XML fails here, then maps it with the
        /// named stylesheet; errors are logged and rethrown.
        /// </summary>
        private string GetXmlResponse(string xsltName, string xmlResponseExt)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlResponseExt);

                var xsltFile = ManagerProxy.getInstance().XsltManager.getResource(xsltName);
                return MilleUtils.TransformXml(doc.InnerXml, xsltFile, ManagerProxy.getInstance().XmlResolver);
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg($"eccezione nella traformazione response ({ex.Message})", Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR);
                throw;
            }
        }
        #endregion

        /// <summary> Accesso al delegato per gestione dei log di tipo <see cref="LogExFunction"/> tramite <see cref="ManagerProxy"/>.<para/> 
        /// </summary>
        public static LogExFunction GetLogFunction
        {
            // Each read asks DaoTools for the delegate again, under this class's logger name.
            get { return DaoTools.GetLogFunction("PianiTerapeutici_SOLE"); }
        }

        /// <summary> Accesso al delegato per gestione dei log di tipo <see cref="LogFileFunction"/> tramite <see cref="ManagerProxy"/>.<para/> 
        /// </summary> 
        public static LogFileFunction GetLogFileFunction(string projectId)
        {
            return DaoTools.GetLogFileFunction(projectId);
        }

        /// <summary>
        /// Fetches the file-log delegate on every call and does nothing when none is available.
        /// </summary>
        internal static void LogFile(string projectId, string logString, string relFileName, bool bOverwriteMode)
        {
            var logFun = GetLogFileFunction(projectId);
            logFun?.Invoke(logString, relFileName, bOverwriteMode);
        }
        internal static void LogDebug(string logString, Exception ex = null, string loggerName = "")
        {
            // When no loggerName is given, the calling method's name, read from the stack frame,
            // is used; the other level methods below work the same way.
            GetLogFunction?.Invoke(logString, LogLevel.DEBUG, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex);
        }

        internal static void LogInfo(string logString, Exception ex = null, string loggerName = "")
        {
            GetLogFunction?.Invoke(logString, LogLevel.INFO, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex);
        }

        internal static void LogWarn(string logString, Exception ex = null, string loggerName = "")
        {
            GetLogFunction?.Invoke(logString, LogLevel.WARN, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex);
        }

        internal static void LogError(string logString, Exception ex = null, string loggerName = "")
        {
            GetLogFunction?.Invoke(logString, LogLevel.ERROR, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex);
        }

        internal static void LogFatal(string logString, Exception ex = null, string loggerName = "")
        {
            GetLogFunction?.Invoke(logString, LogLevel.FATAL, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex);
        }
    }
}
