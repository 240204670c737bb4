/*
 * Prepares queued document rows, logs in and sends them through an X1V1 client, recording each
 * outcome on the row with UpdateRow. PrepareSend picks one of three preparation branches from
 * TIPO_DP, XML_TYPE and whether row.Data is empty. A successful branch stores the encoded,
 * enriched parameters in row.DataSend. A failing branch clears row.Data, records an error status
 * and returns false. Login and the failure counter share the inherited base timer: a success
 * restores the short polling interval, while repeated failures lengthen it with a random offset.
 * SendDocument takes its request text from row.Data or row.Blob, and the two Modify overrides
 * regionalize CDA XML.
 */
using log4net;
using System;
using System.Collections.Generic;
using Beans;
using X1V1;
using Elvetia.Millewin.Contract;
using Beans.Commons;
using DAO;
using DAO.Millewin;
using CredenzialiManager = DAO.CredenzialiManager;
using System.Data;
using Eu.Teltaza.MilleCommons.Beans;
using System.Reflection;

namespace Elvetia.Queueconsumer.Plugins
{
    /// <summary>
    /// This is a class for creating a plugin of Queuegen application.
    /// </summary>
    public abstract class PluginBaseX1V1 : PluginBASE
    {
        #region Network_Variables

        /// <summary>
        /// Log4net logger
        /// </summary>
        private static ILog LOGGER = LogManager.GetLogger(typeof(PluginBaseX1V1));

        /// <summary>
        /// Created in the constructor, used by Login and SendDocument, and disposed in Stop; if the
        /// constructor throws before creating it, the field stays null.
        /// </summary>
        protected X1V1.X1V1 _x1v1;

        /// <summary>
        /// Counts consecutive login failures: Login resets it to 0 on success and raises it by one
        /// per failure only while it is at most _max_falilure_valid, so it tops out at
        /// _max_falilure_valid + 1.
        /// </summary>
        private int n_Falilure = 0;

        #endregion

        /// <summary>
        /// Base constructor of the class.
        /// </summary>
        public PluginBaseX1V1()
            : base()
        {
            // Any exception while reading settings or creating the client is only logged as a
            // stack trace, so construction still completes, possibly with _x1v1 left null.
            try
            {
                this.serverName = Properties.Settings.Default.PLUGIN_NAME;

                // Login is requested only when the configured PROJECT_ID differs from the
                // inherited projectId value at this point.
                this.isLoginRequested = !Properties.Settings.Default.PROJECT_ID.Equals(this.projectId);

                this.xsltMwToSATPE = Properties.Settings.Default.Xslt_Mw_to_SATPE;
                this.xsltMwToSATPEF = Properties.Settings.Default.Xslt_Mw_to_SATPEF;
                this.xsltMwToSATCER = Properties.Settings.Default.Xslt_Mw_to_SATCER;

                this._x1v1 = new X1V1.X1V1();
            }
            catch (Exception ee)
            {
                LOGGER.Error(ee.StackTrace);
            }
        }


		/// <summary>
		/// Stop process plugin
		/// </summary>
		public override void Stop()
		{
			try
			{
                // Dispose failures are caught and logged so that base.Stop still runs.
                this._x1v1.Dispose();
			}
			catch(Exception ex)
			{
				LOGGER.Error(ex.StackTrace);
			}
            base.Stop();
		}


        /// <summary>
        /// Fills the three inherited message fields with the texts X1V1Common returns for the given
        /// project, passing an empty string as the second argument each time.
        /// </summary>
        protected void SetUserMessages(string project)
        {
            MSG_SERV_ACCOUNT_LOCKED = X1V1Common.GetUserMessage_AccountLocked(project, string.Empty);
            MSG_SERV_CRED_NOT_VALID = X1V1Common.GetUserMessage_CredNotValid(project, string.Empty);
            MSG_SERV_PASSWORD_EXPIRED = X1V1Common.GetUserMessage_PasswordExpired(project, string.Empty);
        }




        #region Override_Methods

        /// <summary>
        /// Prepare the request for send documents
        /// </summary>
        /// <param name="row">row of queue char</param>
        /// <param name="parametri">all parameters of row</param>
        protected override bool PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            bool ret = true;

            string tipo_dp = parametri.GetParameter(QueueParameter.TIPO_DP);
            string xml_type = parametri.GetParameter(QueueParameter.XML_TYPE);

            // Conditions are tested in order. A row with XML_TYPE CDA always takes the SATPE
            // branch, even when TIPO_DP is CER and row.Data is filled. SATCER needs TIPO_DP CER
            // and non-empty data. Everything else goes to prepareNoQuery. Because parametri is
            // passed here by value, a replacement dictionary assigned by a branch does not reach
            // PrepareSend's caller; the enriched values travel only in row.DataSend.
            if ((tipo_dp == QueueParameter.TIPO_DP_DATA && string.IsNullOrEmpty(row.Data)) || xml_type == QueueParameter.XML_TYPE_CDA)
            {
                ret = prepareSATPE(row, ref parametri);
            }
            else if (tipo_dp == QueueParameter.TIPO_DP_CER && !string.IsNullOrEmpty(row.Data))
            {
                ret = prepareSATCER(row, ref parametri);
            }
            else
            {
                // Nessuna richiesta da fare => Aggiorno i dati della richiesta
                ret = prepareNoQuery(row, ref parametri);
            }

            return ret;
        }

        /// <summary>
        /// Prepara la richiesta per l'invio della SATPE
        /// </summary>
        /// <param name="row">Riga da lavorare</param>
        /// <param name="parametri">Parametri della riga da accodare</param>
        /// <returns>Ritorna l'esito dell'operazione</returns>
        private bool prepareSATPE(QueueEntry row, ref Dictionary<string, QueueParameter> parametri)
        {
            bool ret = true;
            // SATSEL rows are left untouched and reported as prepared (true).
            if (parametri.GetParameter(QueueParameter.XML_TYPE).ToLower() != QueueParameter.XML_TYPE_SATSEL)
            {
                try
                {
                    // The request is built from the parameters by DaoTools.GetCdaVeneto, not from
                    // row.Data, which is overwritten below.
                    string reqSATPE = DaoTools.GetCdaVeneto(parametri, row.ProjectName, Elvetia.Millewin.Contract.Globals.Millewin);
                    LOGGER.Debug("MW to cda/2013-12-02 Xslt_Mw_to_SATPE trasformazione start.");
                    // In developing mode a second request is built with GetRequest_SATPE, and both
                    // are written to debug files only when they differ; this comparison never
                    // changes what is stored on the row.
                    if (ManagerProxy.getInstance().DebugMessageManager.IsGateDeveloping())
                    {
                        string reqSATPEtmp = GetRequest_SATPE(row, parametri);
                        if (!reqSATPEtmp.Equals(reqSATPE))
                        {
                            ManagerProxy.getInstance().DebugLogManager.LogFile(reqSATPE, Properties.Settings.Default.FILE_PREFIX, true);
                            ManagerProxy.getInstance().DebugLogManager.LogFile(reqSATPEtmp, Properties.Settings.Default.FILE_PREFIX, true);
                        }
                    }

                    // GetParametriFull returns the parameter set enriched from the request text,
                    // and it replaces parametri before being encoded into DataSend.
                    parametri = X1V1Common.GetParametriFull(parametri, false, row.ProjectName, reqSATPE, 0, Elvetia.Millewin.Contract.Globals.Millewin);
                    LOGGER.Debug("MW to cda/2013-12-02 Xslt_Mw_to_SATPE trasformazione end.");

                    row.Data = reqSATPE;
                    row.DataSend = parametri.EncodeParameters();
                    LOGGER.Debug("MW to cda Aggiornato dati riga accodamento richiesta end.");

                    ret = true;
                }
                catch (X1V1CommonDataException ex)
                {
                    // X1V1CommonDataException uses the client-error status with the exception text
                    // as the internal message. Any other exception uses BOMW_FAILURE with its
                    // configured message. Both clear row.Data so no half-built request stays on
                    // the row.
                    row.Data = string.Empty;
                    UpdateRow(row, Properties.Settings.Default.X1V1_CLIENT_ERROR, "MW to cda Errore: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.NotifyType.ErrorCondition, ex.Message);
                    LOGGER.Error(ex);
                    ret = false;
                }
                catch (Exception ex)
                {
                    row.Data = string.Empty;
                    UpdateRow(row, Properties.Settings.Default.BOMW_FAILURE, "MW to cda Errore: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.NotifyType.ErrorCondition, Properties.Settings.Default.BOMW_FAILURE_MSG);
                    LOGGER.Error(ex);
                    ret = false;
                }
            }
            return ret;
        }


        /// <summary>
        /// Prepara la richiesta per l'invio del certificato medico
        /// </summary>
        /// <param name="row">Riga da lavorare</param>
        /// <param name="parametri">Parametri della riga da accodare</param>
        /// <returns>Ritorna l'esito dell'operazione</returns>
        private bool prepareSATCER(QueueEntry row, ref Dictionary<string, QueueParameter> parametri)
        {
            bool ret = true;
            try
            {
                // The certificate request is built from the row and its parameters by
                // GetRequest_SATCER.
                string reqSATCER = GetRequest_SATCER(row, parametri);
                LOGGER.Debug("MW to cda Trasformazione SATCER end.");

                // Adding ID_ESA_MW is best effort. The chain looks up the professional by MW id,
                // the patient by fiscal code, the holder by the patient's CFTitolare and finally
                // the certificate owner, whose IdEsa is stored. Any failure along the chain is
                // logged and preparation continues without the parameter, which ModifyExternalCert
                // later reads.
                try
                {
                    //Aggiungo IDESA
                    IdMwUser idMW = IdMwUser.GetIdMw(parametri.GetParameter(QueueParameter.MW_PROFESSIONISTA));
                    string cf_paziente = parametri.GetParameter(QueueParameter.CF_PAZIENTE);
                    User professionista = Globals.Millewin.GetProfessionista(idMW);
                    Paziente paziente = Globals.Millewin.GetPaziente(cf_paziente);                
                    User titolare = Globals.Millewin.GetProfessionistaByCf(paziente.CFTitolare);
                    User intestatario = Globals.Millewin.GetIntestatarioCertificatoByUserAndTitolare(professionista, titolare);

                    parametri.AddParameter(QueueParameter.ID_ESA_MW, intestatario.IdMw.IdEsa);
                }
                catch (Exception ex)
                {
                    LOGGER.Error(System.Reflection.MethodBase.GetCurrentMethod().ToString() + " Traccio l'errore: " + ex.Message + "C.V.D.S.");
                }

                parametri = X1V1Common.GetParametriFull(parametri, false, row.ProjectName, reqSATCER, 0, Elvetia.Millewin.Contract.Globals.Millewin);
                LOGGER.Debug("MW to cda Aggiornamento riga accodamento richiesta end.");

                row.Data = reqSATCER;
                row.DataSend = parametri.EncodeParameters();
                LOGGER.Debug("MW to cda Aggiornato dati riga accodamento richiesta end.");

                ret = true;
            }
            catch (X1V1CommonDataException ex)
            {
                row.Data = string.Empty;
                UpdateRow(row, Properties.Settings.Default.X1V1_CLIENT_ERROR, "MW to cda Errore: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.NotifyType.ErrorCondition, ex.Message);
                ret = false;
            }
            catch (Exception ex)
            {
                row.Data = string.Empty;
                UpdateRow(row, Properties.Settings.Default.BOMW_FAILURE, "MW to cda Errore: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.NotifyType.ErrorCondition, Properties.Settings.Default.BOMW_FAILURE_MSG);
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// Runs when neither request branch applies: only when XML_FILENAME is empty, the existing
        /// row.Data is taken as the request and DataSend is rebuilt from the enriched parameters;
        /// row.Data itself stays as it was. With a filename present nothing changes and the method
        /// returns true.
        /// </summary>
        private bool prepareNoQuery(QueueEntry row, ref Dictionary<string, QueueParameter> parametri)
        {
            bool ret = true;
            string reqSATPE = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(parametri.GetParameter(QueueParameter.XML_FILENAME)))
                {
                    reqSATPE = row.Data;

                    LOGGER.Debug("MW to cda Aggiornamento riga accodamento richiesta start.");
                    parametri = X1V1Common.GetParametriFull(parametri, false, row.ProjectName, reqSATPE, 0, Elvetia.Millewin.Contract.Globals.Millewin);
                    LOGGER.Debug("MW to cda Aggiornamento riga accodamento richiesta end.");

                    row.DataSend = parametri.EncodeParameters();
                    LOGGER.Debug("MW to cda Aggiornato dati riga accodamento richiesta end.");
                }
                ret = true;
            }
            catch (X1V1CommonDataException ex)
            {
                row.Data = string.Empty;
                UpdateRow(row, Properties.Settings.Default.X1V1_CLIENT_ERROR, "MW to cda Errore: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.NotifyType.ErrorCondition, ex.Message);
                ret = false;
            }
            catch (Exception ex)
            {
                row.Data = string.Empty;
                UpdateRow(row, Properties.Settings.Default.BOMW_FAILURE, "MW to cda Errore: " + ex.Message, Eu.Teltaza.MilleCommons.Beans.NotifyType.ErrorCondition, Properties.Settings.Default.BOMW_FAILURE_MSG);
                ret = false;
            }
            return ret;
        }



        /// <summary>
        /// Method for logging in of the project.
        /// </summary>
        /// <param name="row">queue of plugin</param>
        /// <param name="cr">logging data</param>
        /// <param name="cf_titolare">fiscal code of the holder</param>
        /// <param name="bPluginIsLocked">always false</param>
        /// <returns>false = error; true = = ok</returns>
        protected override bool Login(QueueEntry row, Credenziali cr, string cf_titolare, out bool bPluginIsLocked)
        {
            // Never set to true here, whatever the outcome.
            bPluginIsLocked = false;
            try
            {
                LoginResponse loginResponse = this._x1v1.LoginFull(cr.Username, cr.Password);

                if (loginResponse == LoginResponse.OK)
                {
                    // A successful login records the credentials, stamps the login time, clears
                    // the failure count and returns the base timer to the short polling interval.
                    this._lastUserLogged.Username = cr.Username;
                    this._lastUserLogged.Password = cr.Password;

                    this._LoginTime = DateTime.Now;

                    this.n_Falilure = 0;
                    this._TIMER_BASE.Interval = this._short_interval_check_queue;
                    return true;
                }
                else
                {
					// Every non-OK response is turned into an X1V1LoginException so that one catch
					// block handles all login refusals.
					throw new X1V1LoginException(loginResponse, loginResponse.ToString());
                }
            }
            catch (X1V1LoginException ex)
            {
                
                // For AccountLocked, CanRequestXSAML2 and PasswordNotValid, the stored password
                // for this project and holder fiscal code is deleted, so it is not retried, and
                // the row gets the password-not-valid status. Other refusals get the
                // connection-error status.
                if (ex.ErrorType == LoginResponse.AccountLocked || ex.ErrorType == LoginResponse.CanRequestXSAML2 || ex.ErrorType == LoginResponse.PasswordNotValid)
                {
                    new CredenzialiManager(Globals.Millewin).DeletePassword(projectId, cf_titolare);

                    UpdateRow(row, Properties.Settings.Default.X1V1_PWD_NOT_VALID, ex.Message, NotifyType.ErrorCondition, string.Empty);
                }
                else
                {
                    UpdateRow(row, Properties.Settings.Default.X1V1_CONNECTION_ERROR, ex.Message, NotifyType.ErrorCondition, ex.Message);
                }

                // Backoff: the next interval is the long interval times the failure count plus a
                // random extra from 1 to one less than the long interval. For example, with a long
                // interval of 60000 and a maximum of 3, the first failure gives 60000 plus
                // 1..59999, and the count stops rising at 4, capping the base at 240000.
                // _long_interval_check_queue must be at least 1, or Random.Next throws.
                if (this.n_Falilure <= this._max_falilure_valid)
                {
                    this.n_Falilure++;
                }

                Random rand = new Random();
                int interval = this._long_interval_check_queue * this.n_Falilure + rand.Next(1, this._long_interval_check_queue);

                this._TIMER_BASE.Interval = interval;

                rand = null;

                return false;
                
            }
            catch (Exception)
            {
                // Exceptions other than login refusals are logged and rethrown, with no change to
                // the failure count or the timer.
                LOGGER.Error("Errore durante login");
                throw;
            }
        }


        /// <summary>
        /// Method to perform the submission of the request.
        /// </summary>
        /// <param name="row">row of queue char</param>
        /// <param name="parametri">all parameters of row</param>
        protected override void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            try
            {
                // By default the request is row.Data as stored by PrepareSend.
                string reqSATPE = row.Data;
                // The bytes path is used when row.Data starts with the configured opening tag, or
                // when Data is empty but Blob has content. Tagged text with no Blob is first
                // encoded into Blob, so in both cases the request is decoded from Blob and
                // row.Data is cleared.
                if (row.Data.StartsWith(Properties.Settings.Default.prefix_open_tag) 
                    || ((row.Blob != null && row.Blob.Length != 0) && string.IsNullOrEmpty(row.Data)))
                {
                    if (row.Blob == null || row.Blob.Length == 0)
                    {
                        System.Text.Encoding enc = System.Text.Encoding.GetEncoding(Properties.Settings.Default.ENCODING);
                        row.Blob = enc.GetBytes(row.Data);
                    }
                    // Decoding uses the same ENCODING setting as the encode step above, whatever
                    // the variable name says, so the text round-trips through the same code page.
                    System.Text.Encoding enc_8859_1 = System.Text.Encoding.GetEncoding(Properties.Settings.Default.ENCODING);
                    reqSATPE = enc_8859_1.GetString(row.Blob);

                    row.Data = string.Empty;
                }

                string tipo_dp = parametri.GetParameter(QueueParameter.TIPO_DP);
                // Non-SATSEL rows are sent with their document type, insert mode, request,
                // RICETTA_ELETTRONICA value and priority code through
                // SendDocumentAndCheckResponse.
                if (parametri.GetParameter(QueueParameter.XML_TYPE).ToLower() != QueueParameter.XML_TYPE_SATSEL)
                {
                    string modo_ins = parametri.GetParameter(QueueParameter.MODO_INS);
                    string ar = parametri.GetParameter(QueueParameter.RICETTA_ELETTRONICA);
                    string priorityCode = parametri.GetParameter(QueueParameter.PRIORITY_CODE);

                    if (modo_ins == QueueParameter.MODO_INS_AUTO)
                    {
                        modo_ins = QueueParameter.MODO_INS_AUTO;
                    }
                    else if (modo_ins == QueueParameter.MODO_INS_MANUAL)
                    {
                        modo_ins = QueueParameter.MODO_INS_MANUAL;
                    }

                    LOGGER.Debug("MW to cda require router.debug=true");
                    this._x1v1.SendDocumentAndCheckResponse(tipo_dp, modo_ins, reqSATPE, ar, priorityCode);
                }
                else
                {
                    if (!string.IsNullOrEmpty(reqSATPE))
                    {

                        string model_request_header = string.Empty;
                        string model_Receipt = string.Empty;
                        string type_EvaluationResult = string.Empty;
                        LOGGER.Debug("MW to cda modifica CDA SELF second provision: ri-Allegato");
                        this.ModifyExternalDocument(reqSATPE, parametri, out model_request_header, out model_Receipt, out type_EvaluationResult);
                    }
                }

                // The success status is written after either branch completes without an
                // exception, including SATSEL rows with an empty request.
                UpdateRow(row, Properties.Settings.Default.X1V1_QUERY_SENDED, Properties.Settings.Default.X1V1_QUERY_SENDED_MSG, NotifyType.Success, string.Empty);
            }
            catch (X1V1IHEException ex)
            {
                // Each X1V1 exception type is mapped to a row status by the matching X1V1 static
                // helper from the exception message, with the inner exception's message as the
                // notify text.
                UpdateRow(row, X1V1.X1V1.getStatusFromX1V1IHEException(ex.Message), ex.InnerException.Message, NotifyType.ErrorCondition, ex.Message);
            }
            catch (X1V1GatewayAccessException ex)
            {
                UpdateRow(row, X1V1.X1V1.getStatusFromX1V1GatewayAccessException(ex.Message), ex.InnerException.Message, NotifyType.ErrorCondition, ex.Message);
            }
            catch (X1V1ConnectionException ex)
            {
                UpdateRow(row, X1V1.X1V1.getStatusFromX1V1ConnectionException(ex.Message), ex.InnerException.Message, NotifyType.ErrorCondition, ex.Message);
            }
            catch (Exception ex)
            {
                // Any other exception during sending marks the row with BOMW_FAILURE.
                UpdateRow(row, Properties.Settings.Default.BOMW_FAILURE, ex.Message, NotifyType.ErrorCondition, ex.Message);
            }
        }

        [Obsolete("Non più usata: l'invio DPCM viene effettuato dal Plugin_VENETO",false)]
        private void ModifyExternalDocument(string reqSATPE, Dictionary<string, QueueParameter> parametri, out string model_request_header, out string model_Receipt, out string type_EvaluationResult)
        {
            model_request_header = string.Empty;
            model_Receipt = string.Empty;
            type_EvaluationResult = string.Empty;
        }

        /// <summary>
        /// Modifica la ricetta affinchè i dati della ricetta siano compatibili con la regione.
        /// </summary>
        /// <param name="xmlExternalPrescription">Ricetta XML</param>
        /// <param name="notifyMessage">Messaggio di notifica per errori esterni</param>
        /// <param name="internalMessage">Messaggio al programmatore per errori interni</param>
        /// <param name="parametri">Parametri della ricetta</param>
        protected override string ModifyExternalPrescription(string xmlExternalPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            // The text is parsed as XML and regionalized with the row's TIPO_DOC and ID_ESA_MW,
            // and the regionalized document's InnerXml is returned. Malformed XML makes LoadXml
            // throw, and the exception is not caught here.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string idEsa = parametri.GetParameter(QueueParameter.ID_ESA_MW);
            string tipo_doc = parametri.GetParameter(QueueParameter.TIPO_DOC);

            //PROVVISORIO
            System.Xml.XmlDocument x_doc = new System.Xml.XmlDocument();
            x_doc.LoadXml(xmlExternalPrescription);
            xmlExternalPrescription = DaoTools.RegionalizzaCdaVeneto(x_doc, tipo_doc, idEsa).InnerXml;

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Modifica del certificato esterno affinchè possa passare il controllo schematron regionale.
        /// 
        /// Vr 20.0.0  => Modifiche al Certificati medici
        /// </summary>
        protected override string ModifyExternalCert(string xmlExternalPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            // This works like ModifyExternalPrescription, then fills placeholders in the
            // regionalized text: [CF_INVIO] gets CODICE_FISCALE and [ISODATETIME] gets the current
            // local time. For [ISODATETIME], FFF drops trailing zero fraction digits and zzz
            // appends the local UTC offset.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string idEsa = parametri.GetParameter(QueueParameter.ID_ESA_MW);
            string tipo_doc = parametri.GetParameter(QueueParameter.TIPO_DOC);
            string cf_invio = parametri.GetParameter(QueueParameter.CODICE_FISCALE);

            //PROVVISORIO
            System.Xml.XmlDocument x_doc = new System.Xml.XmlDocument();
            x_doc.LoadXml(xmlExternalPrescription);
            xmlExternalPrescription = DaoTools.RegionalizzaCdaVeneto(x_doc, tipo_doc, idEsa).InnerXml;

            //Regionalizzazione
            xmlExternalPrescription = xmlExternalPrescription.Replace("[CF_INVIO]", cf_invio);

            //Correzione date
            xmlExternalPrescription = xmlExternalPrescription.Replace("[ISODATETIME]", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.FFFZzz"));
            // This placeholder gets the current local time as 14 digits, a dot and 4 fraction
            // digits, always of fixed width because ffff keeps zeros.
            xmlExternalPrescription = xmlExternalPrescription.Replace("[20000101120000.6244]", DateTime.Now.ToString("yyyyMMddHHmmss.ffff"));

            return xmlExternalPrescription;
        }

        #endregion
    }
}
