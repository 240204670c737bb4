/*
 * Wraps a gateway client behind the document service interface. Init creates the client for a
 * region, LoginFull authenticates by whatever mode the gateway reports, and SendDocument forwards
 * a document and attachment and returns the raw reply. SendDocumentAndCheckResponse adds
 * TestAllDown, which parses that reply as XML and turns every reply except one recognised outcome
 * into a typed exception. The gateway client, the current region and the gateway's logged username
 * are shared state that later calls read, so Init must run first. Each send writes the document,
 * the attachment and any non-empty reply to two named loggers set up in the constructor.
 */
namespace X1V1
{
    using System;
    using X1V1Gateway;
    using Elvetia.Log;

    //Implementazione diretta dell'interfaccia di comunicazione con X1V1.
    public class X1V1Direct : IAslDocumentService
    {
        /// <summary>
        /// Class-wide error logger, assigned once by the static constructor and used by both send
        /// methods when a send or the reply check fails.
        /// </summary>
        private static log4net.ILog log;
        /// <summary>
        /// Logger for outgoing document and attachment payloads. It is static but reassigned by
        /// every instance constructor, so all instances share whichever logger was fetched last.
        /// </summary>
        private static log4net.ILog slog = null;
        /// <summary>
        /// Logger for gateway replies, written only when a reply is non-empty; shared across
        /// instances in the same way as slog.
        /// </summary>
        private static log4net.ILog sslog = null;

        private string CurrentProjectId { get; set; }
        /// <summary>
        /// Region given to Init; it is attached to every log entry SendDocument writes.
        /// </summary>
        private string CurrentRegionCode { get; set; }

        /// <summary>
        /// Gateway client created by Init. It stays null until then, so every other public method
        /// dereferences null if it is called before Init. Its LoggedUsername is read when sends are
        /// logged and is overwritten by IsLoginExpired.
        /// </summary>
        private IX1V1Direct _x1v1GatewayCls = null;

        public X1V1Direct()
        {
            // Builds the logging configuration path as base directory, then a subfolder, then a
            // file name, all taken from decoded constants; the file's existence is not checked
            // here.
            string configFilename = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, StringHelpers.StringDecoder.Nc3ATr2UYj(-608853068 ^ -608835228)), StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-1860901428 + -15408140) ^ -1876327648));
            // Registers that configuration file with the logging helper under a decoded name,
            // ahead of the two logger lookups below.
            Elvetia.Log.LoggerManager.AddToLogger(StringHelpers.StringDecoder.Nc3ATr2UYj(-1696705752 ^ -1625511491 ^ 96645225), new System.IO.FileInfo(configFilename));

            // Fetches the payload logger by repository name and logger name rather than by type,
            // so it is addressed separately from the class-wide log.
            slog = log4net.LogManager.GetLogger(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(-1688082245)) ^ 1688100281), StringHelpers.StringDecoder.Nc3ATr2UYj(-927457141 ^ -927437949));
            // Same kind of lookup for the reply logger, with its own repository and logger names.
            sslog = log4net.LogManager.GetLogger(StringHelpers.StringDecoder.Nc3ATr2UYj(755904647 ^ 343463898 ^ 964079009), StringHelpers.StringDecoder.Nc3ATr2UYj(~-1729738363 ^ 1729756490));
        }

        /// <summary>
        /// Initialises the type-named error logger once, before the first instance is created or
        /// any static member is used.
        /// </summary>
        static X1V1Direct()
        {
            log = log4net.LogManager.GetLogger(typeof(X1V1Direct));
        }

        /// <summary>
        /// Mette in comunicazione l'utente e la stazione di lavoro con l'Asl
        /// opportuna.
        /// questa funzione  dovrebbe essere sempre la prima ad essere chiamata.
        /// </summary>
        /// <param name="projectId">Project Id of the software requesting the token</param>
        /// <param name="regionCode">string in the form "IT-2"</param>
        public bool Init(string projectId, string regionCode)
        {
            // Stores the identifiers before the client is built; the region is later attached to
            // the send log entries.
            CurrentProjectId = projectId;
            CurrentRegionCode = regionCode;

            // Each call builds a fresh client and replaces the previous one, so state held by an
            // earlier client, such as its logged username, is no longer used.
            _x1v1GatewayCls = new X1V1Gateway.GatewayClient();

            // The client receives the region, for example "IT-2" as documented above, before any
            // login or send.
            _x1v1GatewayCls.init(regionCode);

            // Returns true on every path that reaches here; a caller can never get false from this
            // method.
            return true;
        }

        /// <summary>
        /// Questa funzione effettua il login su x1v1.
        /// </summary>
        /// <param name="Username">Username per l'autenticazione</param>
        /// <param name="Password">Password per il login</param>
        public LoginResponse LoginFull(string Username, string Password)
        {
            // Asks the gateway which authentication mode applies. Auto and any unlisted mode
            // return Ok without using the credentials. UsernamePassword passes both values through
            // and returns the gateway's own response. Pincode uses only Password, as the pin, and
            // maps the boolean result to Ok or AuthenticationFailed.
            switch (this._x1v1GatewayCls.GetLoginMethod())
            {
                case (LoginMode.Auto):
                    return LoginResponse.Ok;
                case (LoginMode.UsernamePassword):
                    return this._x1v1GatewayCls.LoginExtended(Username, Password);
                // Username is ignored in this mode.
                case (LoginMode.Pincode):
                    if (!this._x1v1GatewayCls.Login(Password))
                    {
                        return LoginResponse.AuthenticationFailed;
                    }
                    else
                    {
                        return LoginResponse.Ok;
                    }
                // Unrecognised modes count as success, so a mode the gateway reports that is not
                // listed here returns Ok with no credential check.
                default:
                    return LoginResponse.Ok;
            }
        }

        public string SendDocument(string servizio, string documento, string allegato, string parametroChiamataAsl, string relatedDocumentEntryUniqueId)
        {
            // Starts empty so the finally block can tell whether a reply arrived; it stays empty
            // when SendMsg throws.
            string response = string.Empty;

            try
            {
                allegato.StartsWith(StringHelpers.StringDecoder.Nc3ATr2UYj(902907656 ^ 902892352));
                // The reply is returned as received, with no validation; the last argument is
                // always an empty string.
                response = _x1v1GatewayCls.SendMsg(parametroChiamataAsl, documento, allegato, relatedDocumentEntryUniqueId, "");

                return response;
            }
            catch (Exception ex)
            {
                // response is still empty here when SendMsg itself threw, because the assignment
                // never happened.
                log.Error(response);
                log.Error(ex);

                // Rethrows the original exception. SendDocumentAndCheckResponse catches and logs
                // it a second time.
                throw;
            }
            finally
            {
                // Runs on success and failure alike. The document and the attachment are each
                // logged with the gateway's current username and the region, so a username set
                // earlier through IsLoginExpired is the one recorded here.
                LoggerObject lo = new Elvetia.Log.LoggerObject(documento, _x1v1GatewayCls.LoggedUsername, CurrentRegionCode);
                slog.Debug(lo);
                lo = new Elvetia.Log.LoggerObject(allegato, _x1v1GatewayCls.LoggedUsername, CurrentRegionCode);
                slog.Debug(lo);

                // The reply goes to the separate reply logger only if it is non-empty, which
                // excludes every failed send and any empty reply.
                if (!string.IsNullOrEmpty(response))
                {
                    lo = new Elvetia.Log.LoggerObject(response, _x1v1GatewayCls.LoggedUsername, CurrentRegionCode);
                    sslog.Debug(lo);
                }
            }
        }

        /// <summary>
        /// Verifica se la tupla corrente di login è di livello "pincode"
        /// e quindi se la password deve essere ri-inserita manualmente.
        /// </summary>
        public bool IsLoginExpired(string cfIntestatarioCredenziali)
        {
            // Overwrites the gateway's logged username with cfIntestatarioCredenziali before
            // asking, so this call also changes the username recorded by later sends.
            this._x1v1GatewayCls.LoggedUsername = cfIntestatarioCredenziali;

            return this._x1v1GatewayCls.IsLoginExpired();
        }

        /// <summary>
        /// Invia un documento e lancia un eccezione se la risposta non corrisponde in
        /// pieno ai parametri attesi.
        /// </summary>
        /// <exception cref="X1V1.X1V1GatewayAccessException"></exception>
        /// <exception cref="X1V1.X1V1ConnectionException"></exception>
        /// <exception cref="X1V1.X1V1IHEException"></exception>
        public void SendDocumentAndCheckResponse(string servizio, string documento, string allegato, string parametroChiamataAsl, string relatedDocumentEntryUniqueId)
        {
            // Starts as null so the catch can log whatever reply was received before TestAllDown
            // rejected it.
            string response = null;

            try
            {
                // Errors from the send itself are logged once inside SendDocument and again by the
                // catch below.
                response = SendDocument(servizio, documento, allegato, parametroChiamataAsl, relatedDocumentEntryUniqueId);

                // The method returns normally only if TestAllDown accepts the reply; otherwise
                // TestAllDown's exception passes through the catch.
                TestAllDown(response);
            }
            catch (Exception ex)
            {
                // When TestAllDown throws, response holds the rejected reply; when the send threw,
                // response is still null.
                log.Error(response);
                log.Error(ex);

                throw ex;
            }
        }

        /// <summary>
        /// Classifies the gateway's XML reply. It returns only when the root element carries the
        /// outcome attribute and that attribute's text contains the success token. Every other
        /// reply ends in an exception: malformed XML, a reply without the attribute, or an
        /// unmatched outcome. Most of these exceptions carry the full reply text in their inner
        /// exception.
        /// </summary>
        private void TestAllDown(string response)
        {
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            System.Xml.XmlDataDocument xmlData = new System.Xml.XmlDataDocument();

            try
            {
                // Non-XML or empty replies become a connection exception; the parser's own error
                // is dropped, and the reply is appended to the inner message.
                xmldoc.LoadXml(response);
            }
            catch
            {
                throw new X1V1ConnectionException(StringHelpers.StringDecoder.Nc3ATr2UYj(-1823743873 ^ -1823744255), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1537532355 ^ -1354400771 ^ 186538550) + response));
            }

            // Namespace manager bound to this document's name table, used only for the
            // business-status lookup below.
            System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(xmldoc.NameTable);
            nsmgr.AddNamespace(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(1552478516)) ^ -1552462112), StringHelpers.StringDecoder.Nc3ATr2UYj(-33210445 << 3 ^ -265699922));
            nsmgr.AddNamespace(string.Empty, StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(1390088875 - -496311196) ^ 1886416497));

            // The presence of this root attribute selects between the newer outcome format and the
            // older receipt format handled in the region below.
            System.Xml.XmlNode xnIHEX1V1Error = xmldoc.DocumentElement.Attributes.GetNamedItem(StringHelpers.StringDecoder.Nc3ATr2UYj(1837895448 << 6 ^ 1661175438));

            if (xnIHEX1V1Error == null)
            {
                #region Vecchia gestione errori X1V1
                // Legacy path: the reply is parsed a second time into another document, and
                // elements are matched by tag name at any depth.
                xmlData.LoadXml(response);
                System.Xml.XmlNodeList xNodes = xmlData.GetElementsByTagName(StringHelpers.StringDecoder.Nc3ATr2UYj(-1364800482 ^ -1364816768));

                // Every branch of this legacy path throws, so it never returns normally. No
                // matching element, or a first match with no children, gives a connection
                // exception; otherwise only the first match's children are examined.
                if (xNodes.Count > 0)
                {
                    if (xNodes.Item(0).ChildNodes.Count > 0)
                    {
                        //then assign XmlNodeList to the ChildNodes of the found elements
                        xNodes = xNodes.Item(0).ChildNodes;

                        //then loop through returned elements
                        foreach (System.Xml.XmlNode xnVecchiaRicevuta in xNodes)
                        {
                            #region GESTIONE ERRORI X1V1
                            // Only children with one of two local names are inspected; all others
                            // are skipped. Each inspected child's text is tested against the pairs
                            // below in order. The first pair whose two substrings are both present
                            // chooses the gateway-access message, so the order matters wherever
                            // substrings overlap.
                            if (xnVecchiaRicevuta.LocalName == StringHelpers.StringDecoder.Nc3ATr2UYj(~-329708351 ^ 329692034) ||
                                xnVecchiaRicevuta.LocalName == StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(1440478377)) ^ -1440461921))
                            {
                                if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(1100160146 ^ 1100176460)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1024659718 >> 6 ^ -15994031)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(1624600257 << 2 ^ -2091516936), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(1863465107 ^ 787855155 ^ 1105702998) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-443533207 >> 6 ^ -6946451)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1892289697 ^ -1892305995)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(1834136917)) ^ -1834153165), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1892289697 ^ -1892299607) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-2078742840 - -889287564 ^ -1189472182)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-(-1605874644) ^ 1605890878)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(-1194211958 ^ -1194227808), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1087622739 ^ -1087631781) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(1440478377)) ^ -1440462443)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-404458259 ^ -1426819389 ^ 1292911300)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(-1537532355 ^ -1354400771 ^ 186525454), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-927457141 ^ -927457411) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(441549371 ^ 441565539)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-458941345 ^ -458924875)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(1902304962 ^ 1902288294), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-321356389 ^ -321371539) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(632935805)) ^ -632919701)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-903548831 ^ -903565173)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(-781352308 << 5 ^ 766513780), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(~774755936 ^ -774760855) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1808333240 ^ 946561285 ^ -1403247825)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(1803760020 >> 3 ^ 225453784)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(-1221635970 ^ -1221651440), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(413541502 ^ 413539208) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1438470425 ^ -312463076 ^ 1193466669)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1644402187 ^ -1644418785)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(1810331264 ^ 1810313826), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(755904647 ^ 343463898 ^ 964090027) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1756339124 ^ -1756356318)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(1803760020 >> 3 ^ 225453784)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(902907656 ^ 902890098), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1409905464 ^ -1409895618) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(537386800 ^ 537369288)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-443533207 >> 6 ^ -6946805)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(-1967542028 ^ -1967524112), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(453357511 ^ 453349425) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(188235593 >> 5 ^ 5867402)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(2072529765 ^ 2072513423)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(-1236781488 ^ -1236766676), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(296634138)) ^ -296646896) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-766056185 ^ -766070809)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1409905464 ^ -1409889246)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(1803760020 >> 3 ^ 225452254), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-2138595059 ^ -2138595589) + response));
                                }
                                else if (xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-240847391 ^ -240864557)) && xnVecchiaRicevuta.InnerText.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-1140953883 ^ -1140970575)))
                                {
                                    throw new X1V1GatewayAccessException(StringHelpers.StringDecoder.Nc3ATr2UYj(1921182381 ^ 1921166795), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1194211958 ^ -1194198404) + response));
                                }
                            }
                            #endregion                            
                        }
                        // Reached when no inspected child matched any pair; the reply is treated
                        // as a connection failure.
                        throw new X1V1ConnectionException(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(1902148310)) ^ -1902134700), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(-718589062)) ^ 718599024) + response));
                    }
                    else
                    {
                        throw new X1V1ConnectionException(StringHelpers.StringDecoder.Nc3ATr2UYj(-2138595059 ^ -2138595725), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(537386800 ^ 537387206) + response));
                    }
                }
                // Reached when no element has the tag at all; it uses the same inner message as
                // the childless case above.
                throw new X1V1ConnectionException(StringHelpers.StringDecoder.Nc3ATr2UYj(324509 ^ 314595), new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(537386800 ^ 537387206) + response));
                #endregion
            }
            else
            {
                // Newer format: the attribute's text is the outcome. Matches use Contains, and the
                // success token is tested first, so it wins if both tokens appear.
                string esitoRespond = xnIHEX1V1Error.InnerText;

                if (esitoRespond.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(-580928422 ^ -580912242)))
                {
                    // This is the only normal return from the method.
                    return;
                }
                else if (esitoRespond.Contains(StringHelpers.StringDecoder.Nc3ATr2UYj(188235593 >> 5 ^ 5867036)))
                {
                    // For the failure outcome, the business status is read with an XPath
                    // expression relative to the root element, with its prefix resolved through
                    // nsmgr.
                    System.Xml.XmlNode xnBusinessStatus = xmldoc.DocumentElement.SelectSingleNode(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-1178069267 + -1057396459) ^ 2059520056), nsmgr);

                    // Each known status gives an X1V1IHEException. Its message is the status text
                    // itself, and its inner message joins a fixed description with the full reply.
                    if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(84783432 ^ 84802026))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-404458259 ^ -1426819389 ^ 1292910040) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(1834136917)) ^ -1834155393))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1915975670 >> 3 ^ -239489289) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(1629025382 ^ 1629011102))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1227592411 ^ -1227599149) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(1905613803 ^ -1933208029 ^ -45054742))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(2081504041)) ^ -2081490143) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(-1299450378 ^ -1299465056))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(1905613803 ^ -1933208029 ^ -45026754) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(~774755936 ^ -774741995))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(755904647 ^ 343463898 ^ 964090027) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(-786094467 >> 2 ^ -196542379))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(-1688082245)) ^ 1688086707) + response));
                    }
                    else if (xnBusinessStatus.InnerText == StringHelpers.StringDecoder.Nc3ATr2UYj(1803760020 >> 3 ^ 225455150))
                    {
                        throw new X1V1IHEException(xnBusinessStatus.InnerText, new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(unchecked(-(-202930861)) ^ 202917211) + response));
                    }

                    // A status not in this list still fails, but as a plain Exception carrying
                    // only the status text, without the reply.
                    throw new Exception(xnBusinessStatus.InnerText);
                }

                // Outcome text that matches neither token gives a plain Exception with a fixed
                // prefix followed by the outcome text.
                throw new Exception(StringHelpers.StringDecoder.Nc3ATr2UYj(-1756339124 ^ -1756355660) + esitoRespond);
            }
        }
    }
}
