/*
 * Plugs a SoleWS client into the DEMAT_BASE prescription workflow. Init creates the client, or
 * reuses the one stored in the session dictionary, and every later override calls that shared
 * m_Sole, so Init must run first. Prescriptions and cancellations go through the same path: the
 * internal XML is turned into the external form by XSLT, an Auth2F element is added when one is
 * set, the result is sent with PD_SendMessageWrap under the prescriber's or current user's
 * credentials, and the reply is parsed. ProcessResponseCore chooses the SSN or non-SSN parser
 * through find_nonSsn. Each parser returns OK, KO or TimeoutOrConnectivityKO and fills the notify
 * and internal messages.
 */
using System;
using System.Text;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Utility.MIME;
using Eu.Teltaza.MilleCommons.SOLE;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
namespace Eu.Teltaza.MilleDemat
{
   public class DEMAT_SOLE : DEMAT_BASE
   {
      /// <summary>
      /// The SoleWS client held in the session dictionary. Every instance that shares the
      /// dictionary refers to the same object, so a ProjectId written by any one Init is seen by
      /// all of them.
      /// </summary>
      SoleWS m_Sole;

      /// <summary>
      /// Runs base.Init first, sets the queue-handling flags, and then attaches this instance to a
      /// SoleWS client. Any failure is logged and thrown again, so the caller sees the Init error.
      /// </summary>
      public override void Init(string projectId, Dictionary<string, object> sessionParameters)
      {
         try
         {
            base.Init(projectId, sessionParameters);
            // These flags tell the base class to queue prescriptions asynchronously, and on a
            // connection error to resubmit them to the server and change the NORVATEC server.
            asyncNorvatecQueueManagment = true;
            projectChooseTypesOnConnectionError = AsyncQueueManagementChoiceType.RiproponiRicettaAlServerIntegrabileECambiaNORVATECServer;
				   // The client is cached under a fixed key, so only the first Init on a given
				   // dictionary creates and starts one. Later calls pick up that same object.
				   if (!sessionParameters.ContainsKey(Strings.DEMAT_SOLE.SoleWS))
				   {
				      //prima volta che viene invocata questa dll
                  m_Sole = new SoleWS();
					   // PD_Init must be called before PD_Start. When PD_Start returns false the
					   // client is never stored, so the next Init on the same dictionary builds
					   // and starts a new one instead of reusing a failed one.
					   m_Sole.PD_Init(projectId);
					   if (m_Sole.PD_Start())
                  {
					      sessionParameters.Add(Strings.DEMAT_SOLE.SoleWS, m_Sole);
                  }
					   else
                  {
					      throw new Exception(Strings.DEMAT_SOLE.Error_SoleNotServing);
                  }
				   }
				   else
				   {
				      //dll invocata piu volte(per la stessa demat o un altra)
                  m_Sole = (SoleWS)sessionParameters[Strings.DEMAT_SOLE.SoleWS];
                  // The reused client takes this call's projectId and overwrites the previous
                  // value. Because the object is shared, the most recent Init decides the
                  // ProjectId for every user of it.
                  m_Sole.ProjectId = projectId;
				   }
         }
         catch (Exception ex)
         {
            LogError(Strings.DEMAT_SOLE.Error + ex.Message, ex);
            throw (ex);
         }

      }

      /// <summary>
      /// Reads the prescription's model type and the send setting returned by PD_GetDemaConfig,
      /// then maps them to a yes or no. A setting of 0 allows nothing. A setting of 1 allows only
      /// Model2. A setting of 2 allows anything except Model2. Any other value, for example 3,
      /// allows everything. For example, with setting 2 and a Model2 prescription the result is
      /// false.
      /// </summary>
      protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription)
      {
         string modelType = string.Empty;
         bool ret = false;
         try
         {
            //Modello1 o Modello2?
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlMwPrescription);
            modelType = MilleUtils.GetValue(doc, Strings.DEMAT_SOLE.PrescriptionModelType);

            int sole_sender_config = m_Sole.PD_GetDemaConfig();
            // A value of -1 is logged together with the value and then treated as 0, so an
            // uninitialised setting disables sending instead of failing the call.
            if (sole_sender_config == -1) //tabella non inizializzata
            {
               LogError(Strings.DEMAT_SOLE.DemaConfInitError + sole_sender_config.ToString() + Strings.DEMAT_SOLE.DemaConfInitErrorMessageClosing, null);
               sole_sender_config = 0; //la lascio disabilitata
            }

            if (sole_sender_config == 0)
            {
               ret = false;
            }
            else if (sole_sender_config == 1) //solo modello 2
            {
               ret = (modelType == Strings.DEMAT_SOLE.Model2);
            }
            else if (sole_sender_config == 2) //solo modello 1
            {
               ret =  (modelType != Strings.DEMAT_SOLE.Model2);
            }
            else //sempre
            {
               ret =  true;
            }
            return ret;
         }
         catch (Exception ex)
         {
            // A malformed prescription XML or a SoleWS failure is logged here and the method
            // returns false. The prescription is then treated as not allowed, and no exception
            // reaches the caller.
            LogError(Strings.DEMAT_SOLE.Error + ex.Message, ex);
         }
         return ret;
      }

      protected override bool IsLoginRequested()
      {
         return false;
      }

      /// <summary>
      /// Returning true asks the base class for a cancellation after a prescription timeout.
      /// SendDematCancellation reports a cancellation with the PrescritionTimeout genesis as OK
      /// without parsing the reply.
      /// </summary>
      protected override bool IsCancellationRequiredOnPrescriptionTimeout()
      {
         return true;
      }

      protected override bool IsIupRequiredForDemat()
      {
         return true;
      }

      protected override bool IsIupRequiredForRed()
      {
         return true;
      }

      protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
      {
         return false;
      }

      /// <summary>
      /// Asks the client for the code that belongs to the current user's CodiceAsl. A null or empty
      /// result is returned as it is, after internalMessage is set and the problem is logged. If
      /// the call throws, the error is logged and the initial empty string is returned.
      /// notifyMessage stays empty on every path.
      /// </summary>
      protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
      {
         notifyMessage = string.Empty;
         internalMessage = string.Empty;
         string pin = string.Empty;

         try
         {
            pin = m_Sole.PD_GetCodiceSOLE(utenteCorrente.CodiceAsl);
            if (string.IsNullOrEmpty(pin))
            {
               internalMessage = Strings.DEMAT_SOLE.EmptyPin;
               LogError(Strings.DEMAT_SOLE.Error_NoSolecode, null);
            }
         }
         catch (Exception ex)
         {
            LogError(Strings.DEMAT_SOLE.Error + ex.Message, ex);
         }
         return pin;
      }

      protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
      {
         notifyMessage = string.Empty;
         internalMessage = string.Empty;
         string externalPrescription = string.Empty;
         // The stylesheet is loaded outside the try block, so a failure here reaches the caller. A
         // failure inside the try block is only logged and returns whatever externalPrescription
         // holds at that point.
         var xslt = MilleUtils.GetXsl(Strings.DEMAT_SOLE.XSL_TRASFORM);
         try
         {
            //Dichiarazione (necessita output UTF8)
            var startTag = MilleUtils.DocumentElement(xmlMwPrescription);
            // The root element name from DocumentElement plus a fixed path suffix locate the
            // element that receives the metadata version. This happens before the transform runs,
            // so the XSLT reads the updated input.
            xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription,
                                                   $"{startTag}{Strings.DEMAT_SOLE.PrescriptionTransforationVersion}",
                                                   readOnlyMetadata.SOLE_prepopolamentoVersione);
            externalPrescription =
                        MilleUtils.TransformXml(xmlMwPrescription, xslt, null);
            // The Auth2F value is added only when the transform returned something and Auth2F is
            // not blank. The element is inserted as the next sibling of the first descendant whose
            // local name is cda, taken in document order. If no cda element exists, the document
            // is still parsed and serialised again without the insert.
            if (externalPrescription != null && !string.IsNullOrWhiteSpace(Auth2F))
            {
               //aggiungi Auth
               var externalPrescriptionXDocument = XDocument.Parse(externalPrescription);
               var reference = externalPrescriptionXDocument
                     .Descendants()
                     .FirstOrDefault(d => d.Name.LocalName == "cda");
               if (reference != null)
               {
                  // Using the cda element's default namespace places the new element in the same
                  // namespace as its neighbours. Without it, the element would have no namespace.
                  var newElement = new XElement(reference.GetDefaultNamespace() + Strings.DEMAT_SOLE.Models_Auth,
                     Auth2F);
                  reference.AddAfterSelf(newElement);
               }
              externalPrescription = externalPrescriptionXDocument.ToString();
            }
         }
         catch (Exception ex)
         {
            // If XDocument.Parse fails, the transform output already assigned is returned without
            // the Auth2F element. If the transform itself fails, the empty string is returned.
            LogError(Strings.DEMAT_SOLE.Error + ex.Message, ex);
         }
         return externalPrescription;
      }

      protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
      {
         notifyMessage = string.Empty;
         internalMessage = string.Empty;
         string externalCancellation = string.Empty;
         var xslt = MilleUtils.GetXsl(Strings.DEMAT_SOLE.XSL_TRASFORM_ANNULLA);

         try
         {
            // The resolver lets the cancellation stylesheet load external references from this
            // assembly's embedded resources. The prescription transform passes null instead. This
            // path injects no version value before the transform.
            var reosolver = new XmlEmbeddedResourcesResolver(Properties.Resources.ResourceManager);
            externalCancellation = MilleUtils.TransformXml(xmlMwCancellation, xslt, reosolver);
            // Same Auth2F insertion as in the prescription path: after the first cda element, in
            // that element's default namespace. It is skipped when Auth2F is blank.
            if (externalCancellation != null && !string.IsNullOrWhiteSpace(Auth2F))
            {
               //aggiungi Auth
               var externalCancellationXDocument = XDocument.Parse(externalCancellation);
               var reference = externalCancellationXDocument
                        .Descendants()
                        .FirstOrDefault(d => d.Name.LocalName == "cda");
               if (reference != null)
               {
                  var newElement = new XElement(reference.GetDefaultNamespace() + Strings.DEMAT_SOLE.Models_Auth,
                     Auth2F);
                  reference.AddAfterSelf(newElement);
               }
               externalCancellation = externalCancellationXDocument.ToString();
            }

		   }
         catch (Exception ex)
         {
            // A failure is logged and the method returns the empty string, or the raw transform
            // output if only the Auth2F step failed.
            LogError(Strings.DEMAT_SOLE.Error + ex.Message, ex);
         }
         return externalCancellation;
      }

      protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
      {
         var xmlServerResponse = string.Empty;
         var status = ServerResponseStatusType.None;
         xmlInternalResponse = string.Empty;
         notifyMessage = string.Empty;
         internalMessage = string.Empty;

         // Prescriptions are sent with the prescription holder's fiscal code, region and ASL.
         // Cancellations use the current user instead. A missing fiscal code or ASL returns KO
         // with both messages set, and nothing is sent.
         var doctor = intestatarioRicetta;
         if (doctor.CodiceFiscale == string.Empty)
         {
            LogError(Strings.DEMAT_SOLE.Missing_prescriber_doctor_FC, null);
            notifyMessage = Strings.DEMAT_SOLE.Missing_prescriber_doctor_FC_User;
            internalMessage = Strings.DEMAT_SOLE.Missing_prescriber_doctor_FC_Server;

            return ServerResponseStatusType.KO;
         }
         if (doctor.CodiceAsl == string.Empty)
         {
            LogError(Strings.DEMAT_SOLE.Missing_prescriber_doctor_ASL, null);
            notifyMessage = Strings.DEMAT_SOLE.Missing_prescriber_doctor_ASL_User;
            internalMessage = Strings.DEMAT_SOLE.Missing_prescriber_doctor_ASL_Server;

            return ServerResponseStatusType.KO;
         }

         try
         {
            // The non-SSN model is used only when find_nonSsn is true and DataSetVersion starts
            // with the 1.0 constant. A non-SSN prescription with any other dataset version is sent
            // with the standard model. The final argument is fixed at true here, while
            // cancellations pass askNotify.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith(Strings.DEMAT_BASE.DataSetVersion1_0))
               xmlServerResponse = m_Sole.PD_SendMessageWrap(Strings.DEMAT_SOLE.Models_InvioRicettaNonSsn, doctor.CodiceFiscale, doctor.CodiceRegione, doctor.CodiceAsl,
                                                                                                       xmlExternalPrescription, true);
            else
               xmlServerResponse = m_Sole.PD_SendMessageWrap(Strings.DEMAT_SOLE.Models_InvioRicetta1, doctor.CodiceFiscale, doctor.CodiceRegione, doctor.CodiceAsl,
                                                                                                       xmlExternalPrescription, true);
            // An empty reply leaves the status at None and all out values empty, so the base class
            // receives None instead of a parsed result.
            if (string.Empty != xmlServerResponse)
            {
               status = ProcessPrescriptionResponse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
         }
         catch (Exception ex)
         {
            // Exceptions from the send, and from ProcessResponseCore's checks that run before its
            // try block, end up here. An exception is mapped to TimeoutOrConnectivityKO only when
            // its lower-cased message contains the timeout text. Every other exception is thrown
            // again.
            if (ex.Message != null && ex.Message.ToLower().Contains(Strings.DEMAT_BASE.Timeout))
            {
               return ServerResponseStatusType.TimeoutOrConnectivityKO;
            }
            else
            {
               throw ex;
            }
         }

         return status;
      }

      protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
      {
         var xmlServerResponse = string.Empty;
         // A cancellation caused by a prescription timeout is sent with askNotify false. Every
         // other genesis passes true.
         var askNotify = genesisType != GenesisType.PrescritionTimeout ? true : false;
         var status = ServerResponseStatusType.None;
         xmlInternalResponse = string.Empty;
         notifyMessage = string.Empty;
         internalMessage = string.Empty;

         // The cancellation uses the current user's credentials and runs the same empty-field
         // checks as the prescription path, each returning KO before anything is sent.
         var doctor = utenteCorrente;
         if (doctor.CodiceFiscale == string.Empty)
         {
            LogError(Strings.DEMAT_SOLE.Missing_user_doctor_FC, null);
            notifyMessage = Strings.DEMAT_SOLE.Missing_user_doctor_FC_User;
            internalMessage = Strings.DEMAT_SOLE.Missing_user_doctor_FC_Server;

            return ServerResponseStatusType.KO;
         }
         if (doctor.CodiceAsl == string.Empty)
         {
            LogError(Strings.DEMAT_SOLE.Missing_user_doctor_ASL, null);
            notifyMessage = Strings.DEMAT_SOLE.Missing_user_doctor_ASL_User;
            internalMessage = Strings.DEMAT_SOLE.Missing_user_doctor_ASL_Server;

            return ServerResponseStatusType.KO;
         }

         // The model is chosen the same way as for prescriptions. This method has no try block, so
         // an exception from the send reaches the caller without being mapped to a status.
         if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith(Strings.DEMAT_BASE.DataSetVersion1_0))
            xmlServerResponse = m_Sole.PD_SendMessageWrap(Strings.DEMAT_SOLE.Models_EsitoAnnullamentoNonSsn, doctor.CodiceFiscale, doctor.CodiceRegione, doctor.CodiceAsl, xmlExternalCancellation,askNotify);
         else
            xmlServerResponse = m_Sole.PD_SendMessageWrap(Strings.DEMAT_SOLE.Models_EsitoAnnullamento1, doctor.CodiceFiscale, doctor.CodiceRegione, doctor.CodiceAsl, xmlExternalCancellation, askNotify);

         // For a timeout genesis the reply is not parsed, the status is OK and the out values stay
         // empty. For any other genesis, an empty reply leaves the status at None.
         if (genesisType == GenesisType.PrescritionTimeout)
         {
            status = ServerResponseStatusType.OK;
         }
         else if (xmlServerResponse != string.Empty)
         {
            status = ProcessCancellationResponse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
         }

         return status;
      }

      protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
      {
         // The send used the ...1 or NonSsn model names, but parsing is keyed on
         // Models_InvioRicetta. That key is what makes the parsers build xmlInternalResponse for
         // prescriptions.
         return ProcessResponseCore(Strings.DEMAT_SOLE.Models_InvioRicetta, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
      }

      protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
      {
         return ProcessResponseCore(Strings.DEMAT_SOLE.Models_EsitoAnnullamento, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
      }

      /// <summary>
      /// Rejects an empty reply with a plain exception and the timeout constant with
      /// DematTimeoutException. Both are thrown before the try block, so they reach the caller.
      /// Otherwise it passes the reply to the non-SSN or SSN parser using find_nonSsn alone,
      /// without the dataset-version test the send paths apply.
      /// </summary>
      protected ServerResponseStatusType ProcessResponseCore(string applicationService, string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
      {
         var status = ServerResponseStatusType.OK;
         xmlInternalResponse = string.Empty;
         notifyMessage = string.Empty;
         internalMessage = string.Empty;

         if (xmlServerResponse == string.Empty)
         {
            internalMessage = Strings.DEMAT_SOLE.Unreadable;
            throw new Exception(internalMessage);
         }
         if (xmlServerResponse == Strings.DEMAT_SOLE.Timeout)
         {
            internalMessage = Strings.DEMAT_SOLE.TimeoutMessage;
            throw new DematTimeoutException();
         }

         try
         {
            if (find_nonSsn())
            {
               status = ProcessResponseCoreNonSsn(applicationService, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
            else
            {
               status = ProcessResponseCoreSsn(applicationService, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }
         }
         catch (Exception ex)
         {
            // Both parsers catch their own exceptions, so this catch is a last fallback. It forces
            // KO and a generic user message.
            status = ServerResponseStatusType.KO;
            notifyMessage = Strings.DEMAT_SOLE.Error_User;
            LogError(Strings.DEMAT_SOLE.Error + internalMessage, ex);
         }
         return status;
      }

      /// <summary>
      /// Parses an SSN reply. It loads the XML, reads the application result code, fails on an
      /// error, warning, info or timeout code, and for a prescription extracts the number, result,
      /// emission date and attached document into xmlInternalResponse. Each failing step records
      /// its own internalMessage before throwing, so the outer catch logs the cause and returns KO.
      /// </summary>
      protected ServerResponseStatusType ProcessResponseCoreSsn(string applicationService, string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
      {
         var status = ServerResponseStatusType.OK;
         xmlInternalResponse = string.Empty;
         notifyMessage = string.Empty;
         internalMessage = string.Empty;

         try
         {
            var doc = new XmlDocument();
            try
            {
               doc.LoadXml(xmlServerResponse);
            }
            catch (Exception ex)
            {
               internalMessage = Strings.DEMAT_SOLE.Unreadable;
               throw ex;
            }

            string applicationResultCode;
            try
            {
               applicationResultCode = MilleUtils.GetValue(doc, Strings.DEMAT_SOLE.Application_ResultCode);
            }
            catch (Exception ex)
            {
               internalMessage = Strings.DEMAT_SOLE.ApplicationResultInvalid;
               throw ex;
            }
            // Warning and info codes are treated as failures, just like error codes. The timeout
            // code also goes through the plain exception below, so it ends as KO, not
            // TimeoutOrConnectivityKO.
            if (applicationResultCode == Strings.DEMAT_SOLE.Result_Code_Error
                || applicationResultCode == Strings.DEMAT_SOLE.Result_Code_Warning
                || applicationResultCode == Strings.DEMAT_SOLE.Result_Code_Info
                || applicationResultCode == Strings.DEMAT_SOLE.Result_Code_Timeout)
            {
               string applicationResultMessage = MilleUtils.GetValue(doc, Strings.DEMAT_SOLE.Application_ResultMessage);
               if (applicationResultMessage != string.Empty)
               {
                  // The separator is added only in front of a non-empty message, so an empty
                  // message does not leave a bare separator at the end of internalMessage.
                  applicationResultMessage = Strings.DEMAT_SOLE.Separator + applicationResultMessage;
               }

               // The whole reply is logged in indented form before the message is built, so the
               // raw server text can be found in the log.
               LogError(doc.ToIndentedXml(), null);

               internalMessage = Strings.DEMAT_SOLE.ListErrors_Key + applicationResultCode +
                                 Strings.DEMAT_SOLE.ListErrors_KO +
                                 applicationResultMessage;

               notifyMessage = internalMessage; //grida la messaggistica su version riepilogo Ricetta => SendResultState

               throw new Exception(internalMessage);
            }

            try
            {
               if (applicationService == Strings.DEMAT_SOLE.Models_InvioRicetta)
               {
                  var namespaceManager = new System.Xml.XmlNamespaceManager(doc.NameTable);
                  string ns = Strings.DEMAT_SOLE.Ns;

                  // The fixed prefix is bound to whatever namespace the root element uses. The
                  // XPath expressions below then match whatever namespace URI the server sends.
                  namespaceManager.AddNamespace(ns, doc.DocumentElement.NamespaceURI);

                  MilleUtils.GetValue(doc, namespaceManager,
                                      string.Concat(Strings.DEMAT_SOLE.GetValue1, ns, Strings.DEMAT_SOLE.GetValue2, doc.DocumentElement.Name, Strings.DEMAT_SOLE.GetValue3,
                                                                  ns, Strings.DEMAT_SOLE.GetValue4, doc.DocumentElement.Name, Strings.DEMAT_SOLE.GetValue5,
                                                                  ns, Strings.DEMAT_SOLE.GetValue6, ns, Strings.DEMAT_SOLE.GetValue7, ns, Strings.DEMAT_SOLE.GetValue8));

                  var applicationResult = MilleUtils.GetValue(doc, namespaceManager, Strings.DEMAT_SOLE.GetValue9 + ns + Strings.DEMAT_SOLE.GetValue10 + doc.DocumentElement.Name + Strings.DEMAT_SOLE.GetValue11 + ns + Strings.DEMAT_SOLE.GetValue12 + doc.DocumentElement.Name + Strings.DEMAT_SOLE.GetValue13
                                                          + ns + Strings.DEMAT_SOLE.GetValue14 + ns + Strings.DEMAT_SOLE.GetValue15 + ns + Strings.DEMAT_SOLE.GetValue16);

                  var emissionDate = MilleUtils.GetValue(doc, namespaceManager,
                                      string.Concat(Strings.DEMAT_SOLE.GetValue17, ns, Strings.DEMAT_SOLE.GetValue18, doc.DocumentElement.Name, Strings.DEMAT_SOLE.GetValue19,
                                                                  ns, Strings.DEMAT_SOLE.GetValue20, doc.DocumentElement.Name, Strings.DEMAT_SOLE.GetValue21,
                                                                  ns, Strings.DEMAT_SOLE.GetValue22, ns, Strings.DEMAT_SOLE.GetValue23, ns, Strings.DEMAT_SOLE.GetValue24));

                  var prescriptionNumber = MilleUtils.GetValue(doc, namespaceManager,
                                      string.Concat(Strings.DEMAT_SOLE.GetValue25, ns, Strings.DEMAT_SOLE.GetValue26,
                                                                  ns, Strings.DEMAT_SOLE.GetValue27,
                                                                  ns, Strings.DEMAT_SOLE.GetValue28, ns, Strings.DEMAT_SOLE.GetValue29));


                  var mimeBody = MilleUtils.GetValue(doc, namespaceManager, Strings.DEMAT_SOLE.GetValue30 + ns + Strings.DEMAT_SOLE.GetValue31 + ns + Strings.DEMAT_SOLE.GetValue32 + ns + Strings.DEMAT_SOLE.GetValue33 + ns + Strings.DEMAT_SOLE.GetValue34);


                  // The MIME body is split into parts. The content of the first application part
                  // becomes the document value. Any further application parts are logged and
                  // ignored. If there is none, the value stays empty.
                  var mim = new MimeMessage();
                  mim.LoadBody(mimeBody);
                  var bl = new ArrayList();
                  mim.GetBodyPartList(bl);
                  string base64UploadPdf = string.Empty;
                  for (int i = 0; i < bl.Count; i++)
                  {
                     var mb = (MimeBody)bl[i];
                     if (mb.IsApplication())
                     {
                        if (base64UploadPdf == string.Empty)
                        {
                           base64UploadPdf = mb.GetContent();
                        }
                        else
                        {
                           LogError(Strings.DEMAT_SOLE.WarningMoreApplicationContentsInMimeBody + projectId + Strings.DEMAT_SOLE.WarningMoreApplicationContentsInMimeBody2, null);
                        }
                     }
                  }

                  // If the date text does not match the format, emissionDateTime keeps its default
                  // value, DateTime.MinValue, and processing continues.
                  DateTime.TryParseExact(emissionDate, Strings.DEMAT_SOLE.dateFormat, null, System.Globalization.DateTimeStyles.None, out DateTime emissionDateTime);

                  xmlInternalResponse = MilleUtils.GetXmlInternalResponse(prescriptionNumber, applicationResult, emissionDateTime, base64UploadPdf, string.Empty, string.Empty);
               }
               else if (applicationService == Strings.DEMAT_SOLE.Models_EsitoAnnullamento)
               {
                  // DO NOTHING
               }
               else
               {
                  // An unknown service name is only logged. The status stays OK and
                  // xmlInternalResponse stays empty.
                  LogError(Strings.DEMAT_SOLE.Error + applicationService + Strings.DEMAT_SOLE.UnknownServiceName, null);
               }
            }
            catch (Exception ex)
            {
               // Any extraction failure is wrapped in a plain exception with ex.Message appended.
               // Because of that wrap, even a DematTimeoutException from inside is reported as KO.
               internalMessage = Strings.DEMAT_SOLE.GetXmlInternalResponseError + ex.Message;
               throw new Exception(internalMessage);
            }

         }
         catch (DematTimeoutException ex)
         {
            status = ServerResponseStatusType.TimeoutOrConnectivityKO;
            // A notify message already set by the result-code branch is kept. The generic timeout
            // text fills it only when it is empty.
            if (String.IsNullOrEmpty(notifyMessage))
            {
               notifyMessage = Strings.DEMAT_SOLE.Timeout_User;
            }
            LogError(Strings.DEMAT_SOLE.Error + internalMessage, ex);
         }
         catch (Exception ex)
         {
            status = ServerResponseStatusType.KO;
            // The generic user error is used only when no server message was copied into
            // notifyMessage earlier.
            if (String.IsNullOrEmpty(notifyMessage))
            {
               notifyMessage = Strings.DEMAT_SOLE.Error_User;
            }
            LogError(Strings.DEMAT_SOLE.Error + internalMessage, ex);
         }
         return status;
      }
		/// <summary>
		/// Parses a non-SSN reply. It reads the result code, gathers every message text, fails on
		/// the same four codes, and for a prescription packs the extracted values into a keyed
		/// internal response. The operation name prefixes the failure message and stays empty for
		/// an unknown service.
		/// </summary>
		protected ServerResponseStatusType ProcessResponseCoreNonSsn(string applicationService, string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
		{
			var status = ServerResponseStatusType.OK;
			xmlInternalResponse = string.Empty;
			notifyMessage = string.Empty;
			internalMessage = string.Empty;

         var operationName = string.Empty;

         if (applicationService.Equals(Strings.DEMAT_SOLE.Models_InvioRicetta))
         {
            operationName = Strings.DEMAT_BASE.ResultConsolidation;
         }
         else if (applicationService.Equals(Strings.DEMAT_SOLE.Models_EsitoAnnullamento))
         {
            operationName = Strings.DEMAT_SOLE.NonSsnOperationName;
         }

			try
			{
				var doc = new XmlDocument();
				try
				{
					doc.LoadXml(xmlServerResponse);
				}
				catch (Exception ex)
				{
					internalMessage = Strings.DEMAT_SOLE.Unreadable;
					throw ex;
				}

				var namespaceManager = new System.Xml.XmlNamespaceManager(doc.NameTable);
				var ns = Strings.DEMAT_SOLE.Ns;
				namespaceManager.AddNamespace(ns, doc.DocumentElement.NamespaceURI);

				string resultCode;
				try
				{
					resultCode = MilleUtils.GetValue(doc, namespaceManager, Strings.DEMAT_SOLE.NonSsnResultRoot + ns + Strings.DEMAT_SOLE.NonSsnResultElement + ns + Strings.DEMAT_SOLE.NonSsnResultCodeElement);
				}
				catch (Exception ex)
				{
					// A result code that cannot be read sets internalMessage to the Null constant
					// before the error is thrown again.
					internalMessage = Strings.DEMAT_SOLE.Null;
					throw ex;
				}

				var elementName = Strings.DEMAT_SOLE.NonSsnMessagesPath;
				// XPath indices start at 1, so the loop runs from 1 to the occurrence count. Blank
				// values are skipped. Each kept value ends with a line break from AppendLine.
				var occurrences = MilleUtils.GetOccurrences(doc, namespaceManager, elementName);
				var all_messages = new StringBuilder();
				var path_message = Strings.DEMAT_SOLE.MessageSeparator;
				for (int occurrence = 1; occurrence <= occurrences; occurrence++)
				{
					var elementPath = elementName + Strings.DEMAT_SOLE.IndexOpen + occurrence.ToString() + Strings.DEMAT_SOLE.IndexClose;
					var elementValue = MilleUtils.GetValue(doc, namespaceManager, elementPath);
					if (!string.IsNullOrWhiteSpace(elementValue))
					{
						// Only the last index drops the separator. For three occurrences "A", "B"
						// and an empty one, both "A" and "B" keep their separator because the
						// empty third value is skipped.
						if (occurrence == occurrences) path_message = String.Empty;
						all_messages.AppendLine(elementValue + path_message);
					}
				}

				if (resultCode == Strings.DEMAT_SOLE.Result_Code_Error || resultCode == Strings.DEMAT_SOLE.Result_Code_Warning || resultCode == Strings.DEMAT_SOLE.Result_Code_Info || resultCode == Strings.DEMAT_SOLE.Result_Code_Timeout)
            {
                  LogError(doc.ToIndentedXml(), null);
					// The collected messages are appended after ListErrors_Separator only when
					// they are not blank. The same text is used as both the internal and the
					// notify message.
					internalMessage = operationName + Strings.DEMAT_SOLE.ListErrors_Key + resultCode + Strings.DEMAT_SOLE.ListErrors_KO + (!string.IsNullOrWhiteSpace(all_messages.ToString()) ? Strings.DEMAT_SOLE.ListErrors_Separator + all_messages.ToString() : string.Empty);
					notifyMessage = internalMessage;     //grida la messaggistica su version riepilogo Ricetta => SendResultState

					throw new Exception(internalMessage);
				}

				try
				{
					if (applicationService.Equals(Strings.DEMAT_SOLE.Models_InvioRicetta))
					{
						MilleUtils.GetValue(doc, namespaceManager,
						string.Concat(
							Strings.DEMAT_SOLE.NonSsnGetValue1, ns, Strings.DEMAT_SOLE.NonSsnGetValue2, doc.DocumentElement.Name, Strings.DEMAT_SOLE.NonSsnGetValue3,
							ns, Strings.DEMAT_SOLE.NonSsnGetValue4, doc.DocumentElement.Name, Strings.DEMAT_SOLE.NonSsnGetValue5,
							ns, Strings.DEMAT_SOLE.NonSsnGetValue6, ns, Strings.DEMAT_SOLE.NonSsnGetValue7, ns, Strings.DEMAT_SOLE.NonSsnGetValue8));

						// The emission date is kept as raw text here, unlike the SSN path, which
						// parses it into a DateTime.
						var documentsEmissionDate = MilleUtils.GetValue(doc, namespaceManager,
						string.Concat(Strings.DEMAT_SOLE.NonSsnGetValue9, ns, Strings.DEMAT_SOLE.NonSsnGetValue10, doc.DocumentElement.Name, Strings.DEMAT_SOLE.NonSsnGetValue11,
						ns, Strings.DEMAT_SOLE.NonSsnGetValue12, doc.DocumentElement.Name, Strings.DEMAT_SOLE.NonSsnGetValue13,
						ns, Strings.DEMAT_SOLE.NonSsnGetValue14, ns, Strings.DEMAT_SOLE.NonSsnGetValue15, ns, Strings.DEMAT_SOLE.NonSsnGetValue16));

						var documentMetadataXsd = MilleUtils.GetValue(doc, namespaceManager,
							string.Concat(Strings.DEMAT_SOLE.NonSsnGetValue17, ns, Strings.DEMAT_SOLE.NonSsnGetValue18, ns, Strings.DEMAT_SOLE.NonSsnGetValue19,
							ns, Strings.DEMAT_SOLE.NonSsnGetValue20, ns, Strings.DEMAT_SOLE.NonSsnGetValue21));

						var dsErrors = MilleUtils.GetValue(doc, namespaceManager,
							string.Concat(Strings.DEMAT_SOLE.NonSsnGetValue22, ns, Strings.DEMAT_SOLE.NonSsnGetValue23, doc.DocumentElement.Name, Strings.DEMAT_SOLE.NonSsnGetValue24,
							ns, Strings.DEMAT_SOLE.NonSsnGetValue25, doc.DocumentElement.Name, Strings.DEMAT_SOLE.NonSsnGetValue26,
							ns, Strings.DEMAT_SOLE.NonSsnGetValue27, ns, Strings.DEMAT_SOLE.NonSsnGetValue28, ns, Strings.DEMAT_SOLE.NonSsnGetValue29));

						MilleUtils.GetValue(doc, namespaceManager,
							string.Concat(Strings.DEMAT_SOLE.NonSsnGetValue30, ns, Strings.DEMAT_SOLE.NonSsnGetValue31, ns, Strings.DEMAT_SOLE.NonSsnGetValue32,
							ns, Strings.DEMAT_SOLE.NonSsnGetValue33, ns, Strings.DEMAT_SOLE.NonSsnGetValue34));

						var mimeBody = MilleUtils.GetValue(doc, namespaceManager,
							Strings.DEMAT_SOLE.NonSsnGetValue35 + ns + Strings.DEMAT_SOLE.NonSsnGetValue36 + ns + Strings.DEMAT_SOLE.NonSsnGetValue37 + ns + Strings.DEMAT_SOLE.NonSsnGetValue38 + ns + Strings.DEMAT_SOLE.NonSsnGetValue39);

						// Same attachment rule as the SSN path: the first application part is used
						// and any later ones are logged.
						var mimeMessage = new MimeMessage();
						mimeMessage.LoadBody(mimeBody);
						var al = new ArrayList();
						mimeMessage.GetBodyPartList(al);
						string file_base64 = string.Empty;
						for (int i = 0; i < al.Count; i++)
						{
							var mb = (MimeBody)al[i];
							if (mb.IsApplication())
							{
								if (file_base64 == string.Empty)
								{
									file_base64 = mb.GetContent();
								}
								else
								{
									LogError(Strings.DEMAT_SOLE.MoreFiles + projectId + Strings.DEMAT_SOLE.Execution_Anomaly, null);
								}
							}
						}

						// The values are passed by key, and the collected server messages travel
						// as the notify message even when the call succeeds.
						var externalValues = new Dictionary<string, string>
                  {
                     { Strings.DEMAT_SOLE.Documents_Emission_Date ,documentsEmissionDate },
                     { Strings.DEMAT_SOLE.Document_XSD ,documentMetadataXsd },
                     { Strings.DEMAT_SOLE.DS_Errors , dsErrors},
                     { Strings.DEMAT_SOLE.File ,file_base64 },
                     { Strings.DEMAT_BASE.NotifyMessage , all_messages.ToString()}
                  };

						xmlInternalResponse = MilleUtils.GetXmlInternalResponse(externalValues);
					}
					else if (applicationService == Strings.DEMAT_SOLE.Models_EsitoAnnullamento)
					{
						// DO NOTHING                       
					}
					else
					{
						LogError(Strings.DEMAT_SOLE.Error + applicationService + Strings.DEMAT_SOLE.UnknownServiceName, null);
					}
				}
				catch (Exception ex)
				{
					internalMessage = Strings.DEMAT_SOLE.GetXmlInternalResponseError + ex.Message;
					throw new Exception(internalMessage);
				}
			}
			catch (DematTimeoutException ex)
			{
				status = ServerResponseStatusType.TimeoutOrConnectivityKO;
				if (String.IsNullOrEmpty(notifyMessage))
				{
					notifyMessage = Strings.DEMAT_SOLE.Timeout_User;
				}
				// Unlike the SSN parser, internalMessage is logged here without the Error prefix.
				LogError(internalMessage, ex);
			}
			catch (Exception ex)
			{
				status = ServerResponseStatusType.KO;
				if (String.IsNullOrEmpty(notifyMessage))
				{
					notifyMessage = Strings.DEMAT_SOLE.Error_User;
				}
				LogError(internalMessage, ex);
			}
			return status;
		}
   }
}
