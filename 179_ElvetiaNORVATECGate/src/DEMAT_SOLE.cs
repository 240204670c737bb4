/*
 * Implements a prescription gateway on top of DEMAT_BASE that routes every server call through one
 * DRASARIO object. Init creates that object once per session, starts it and stores it in
 * sessionParameters, or reuses the stored one. The demat_sole field is therefore only usable after
 * Init has run. The overrides use it to read the demat configuration, fetch the IUP code and send
 * prescriptions or cancellations. Outgoing XML is produced by XSL transforms, and every server
 * reply goes through ProcessResponseCore. That method turns the reply into a status plus the
 * notify, internal and internal-response strings the base class works with.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Utility.MIME;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Elvetia.NORVATEC.Gate {
#region Class - DEMAT_SOLE
  public class DEMAT_SOLE : Eu.Teltaza.MilleDemat.DEMAT_BASE {
    #region Attributi
    /// <summary>
    /// Set by Init, either freshly created or taken from sessionParameters; every later override
    /// dereferences it without a null check.
    /// </summary>
    private DRASARIO.DRASARIO         demat_sole = null;
    #endregion
    #region Metodi - MontDB.Contract.IDematGateway
    /// <summary>
    /// The DRASARIO instance is created once per session and kept in sessionParameters. Later calls
    /// reuse it and only update its ProjectId, so PD_Start runs once per session.
    /// </summary>
    public override void Init(String projectId, Dictionary<String, Object> sessionParameters) {
      try {
        // Runs first so that base.projectId and this.sessionParameters are populated before the
        // session lookup below reads them.
        base.Init(projectId, sessionParameters);

        // Attivo la gestione asincrona della coda delle richieste verso il NORVATEC
        asyncNorvatecQueueManagment = true;
        // In caso di errore di connessione relativo alla coda asincrona, non salvo la cronologia
        // e non salvo la ricetta all'interno della coda del Millewin.
        projectChooseTypesOnConnectionError = AsyncQueueManagementChoiceType.NonSaveQueueAndQueueOnMw;
        // --------------------------
        // Procedure di inizializzazione del NORVATEC
        if (!this.sessionParameters.ContainsKey(StringheStandard.GATE_SESSION_INSTANCE)) {
          // PD_Init must precede PD_Start. The instance is stored in the session only when
          // PD_Start returns true, so a failed start leaves no entry and the next Init call tries
          // again with a new instance.
          demat_sole = new DRASARIO.DRASARIO();
          demat_sole.PD_Init(base.projectId);
          if (demat_sole.PD_Start()) {
            this.sessionParameters.Add(StringheStandard.GATE_SESSION_INSTANCE, demat_sole);
          }
          else {
            // Caught just below, logged with GATE_EXCEPTION_02 and rethrown, so the caller sees
            // Init fail.
            throw new Exception(StringheStandard.GATE_EXCEPTION_01);
          }
        }
        else {
          // The stored instance is shared across Init calls in the same session, so only its
          // ProjectId is refreshed to the current project.
          demat_sole = (DRASARIO.DRASARIO) this.sessionParameters[StringheStandard.GATE_SESSION_INSTANCE];
          demat_sole.ProjectId = base.projectId;
        }
      }
      catch (Exception e) {
        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_02 + e.Message, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 110);
        throw e;
      }
    }
    #endregion
    #region Metodi - Eu.Teltaza.MilleDemat.DEMAT_BASE
    /// <summary>
    /// Decides from the demat configuration and the prescription's type id whether to
    /// dematerialize. Any exception (unparsable XML, a failing config call, a null id reaching
    /// Equals) is caught before tsMode is assigned, so a failure yields false.
    /// </summary>
    protected override Boolean IsThisDematPrescriptionAllowed(String xmlMwPrescription) {
      String karymID = String.Empty;
      Int32 karma = 0;
      Boolean 		 tsMode = false;
      
      try {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(xmlMwPrescription);
        karymID = MilleUtils.GetValue(xml, MilleConstants.WnKrmKrmID);
        // A value of -1 is logged and then treated exactly like 0.
        karma = demat_sole.PD_GetDemaConfig();
        if (karma == -1) {
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_03 + karma.ToString() + " PD SOLE", StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 138);
          karma = 0;
        }
        // In the Emilia-Romagna region any value other than 3 is raised to 3. For example, a
        // configuration of 1 or of -1 (already turned into 0) ends as 3, and every prescription is
        // dematerialized.
        if (karma != 3 && (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("MILLEWIN", "REGIONE", "PJ_DEMAT") == StringheStandard.GATE_REGION_EMILIA_ROMAGNA) {
          // In caso di stato -1 a EmiliaRomagna lo uso per la ricetta bianca (standard per EmiliaRomagna)
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_03 + karma.ToString() + StringheStandard.GATE_EXCEPTION_04, LogLevel.Info, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 149);
          karma = 3;
        }
        // The mapping is: 0 gives false; 1 gives true only for GATE_KRM_TP; 2 gives true for
        // everything except GATE_KRM_XX; any other value, including 3, gives true.
        if (karma == 0) {
          // Non devo dematerializzare solo la ricetta bianca
          tsMode = false;
        }
        else if (karma == 1) {
          // Non devo dematerializzare n√© l'esenzione n√© la ricetta bianca
          tsMode = (karymID.Equals(StringheStandard.GATE_KRM_TP) ? true : false);
        }
        else if (karma == 2) {
          // Non devo dematerializzare l'esenzioe - solo la ricetta bianca
          tsMode = (karymID.Equals(StringheStandard.GATE_KRM_XX) ? false : true);
        }
        else {
          // devo dematerializzare tutto
          tsMode = true;
        }
      }
      catch (Exception e) {
        // Logged only; the method still returns, and tsMode is false here because no branch has
        // run.
        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_05 + e.Message, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 178);
      }
      return tsMode;
    }
    /// <summary>
    /// No interactive login is needed before sending, because the NORVATEC session is opened in Init.
    /// </summary>
    protected override Boolean IsLoginRequested() {
      return false;
    }
    /// <summary>
    /// Tells the base class to cancel a prescription whose send timed out.
    /// </summary>
    protected override Boolean IsCancellationRequiredOnPrescriptionTimeout() {
      return true;
    }
    /// <summary>
    /// An IUP code is demanded both for dematerialized prescriptions and, in the next override, for
    /// red ones.
    /// </summary>
    protected override Boolean IsIupRequiredForDemat() {
      return true;
    }
    protected override Boolean IsIupRequiredForRed() {
      return true;
    }
    /// <summary>
    /// Rejected dematerialized prescriptions are not routed to the print-without-sending path.
    /// </summary>
    protected override Boolean IsRejectedDematPrescriptionToBePrintButNotToBeSend() {
      return false;
    }
    protected override String GetIupForDematPrescription(out String notifyMessage, out String internalMessage) {
      notifyMessage = String.Empty;
      internalMessage = String.Empty;
      // -------------------------------------------------------------
      String codiceSole = String.Empty;

      try {
        // The code is looked up with the current user's ASL code, not the prescription owner's.
        codiceSole = demat_sole.PD_GetCodiceSOLE(this.utenteCorrente.CodiceAsl);
        // A null or empty code is not an exception: it sets internalMessage and logs it, leaves
        // notifyMessage empty, and returns the null or empty value as is.
        if (String.IsNullOrEmpty(codiceSole)) {
          internalMessage = StringheStandard.GATE_IUP_MISS;
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_NOTIFYMSG_01 + internalMessage, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 255);
        }
      }
      catch (Exception e) {
        // On an exception both messages stay empty and the method returns String.Empty.
        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_06 + e.Message, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 260);
      }
      // -------------------------------------------------------------
      return codiceSole;
    }
    protected override String GetXmlExternalPrescription(String xmlMwPrescription, out String notifyMessage, out String internalMessage) {
      notifyMessage = String.Empty;
      internalMessage = String.Empty;
      // -------------------------------------------------------------
      String xmlExternalPrescription = String.Empty;
      // Resolved outside the try, so a failure to obtain the XSL type propagates to the caller
      // instead of being logged here.
      Type xlsTransform = MilleUtils.GetXsl(StringheStandard.GATE_MILLE_XSL_IMPEGNATIVA);
      // -------------------------------------------------------------
      try {
       	// Impongo la versione
				String b1 = MilleUtils.DocumentElement(xmlMwPrescription);
				// Before the transform, the version read from readOnlyMetadata is written at the
				// path formed by the root element name plus WnVersionSuffix. The XSL output
				// therefore carries that version regardless of what the input held.
				xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, b1 + StringheStandard.WnVersionSuffix, readOnlyMetadata.SOLE_prepopolamentoVersione );
        // Ottendo l'xml conforme allo standard
        xmlExternalPrescription = MilleUtils.TransformXml(xmlMwPrescription, xlsTransform, null);
      }
      catch (Exception e) {
        // Any failure in setting the version or in the transform is only logged; the caller
        // receives String.Empty with both messages empty.
        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_07 + e.Message, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 292);
      }
      // -------------------------------------------------------------
      return xmlExternalPrescription;
	}
	protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage) {
	  notifyMessage = String.Empty;
	  internalMessage = String.Empty;
	  // -------------------------------------------------------------
	  string 	xmlExternalCancellation     = String.Empty;
	  // -------------------------------------------------------------
	  try {
		// Unlike the prescription path, this uses the named resource through DaoTools and writes
		// no version beforehand.
		xmlExternalCancellation	    = DAO.Millewin.DaoTools.XsltTransform(xmlMwCancellation, "SV_MILLEWIN_XSL_IMPEGNATIVACANCELLAZIONE", false);
	  }
	  catch (Exception e) {
		// On failure the method returns String.Empty and leaves both messages empty.
		DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_08 + e.Message, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 320);
	  }
	  // -------------------------------------------------------------
	  return xmlExternalCancellation;
      }
      /// <summary>
      /// Sends on behalf of the prescription owner (intestatarioRicetta), whereas cancellation uses
      /// the current user. The two validation failures return OnInternalError before any network
      /// call. The send always waits for the reply (last argument true).
      /// </summary>
      protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematPrescription(String xmlExternalPrescription, out String xmlInternalResponse, out String notifyMessage, out String internalMessage) {
        String serverResponse = String.Empty;
        xmlInternalResponse = String.Empty;
        notifyMessage = String.Empty;
        internalMessage = String.Empty;
        Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType serverResponseStatus = ServerResponseStatusType.OnError;
        Practitioner intestatario = this.intestatarioRicetta;

        // Only an exact empty string is rejected here; a null value passes this check.
        if (intestatario.CodiceFiscale == String.Empty) {
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_09, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 352);
          notifyMessage = StringheStandard.GATE_EXCEPTION_10;
          internalMessage = StringheStandard.GATE_EXCEPTION_24;
          return ServerResponseStatusType.OnInternalError;
        }
        if (intestatario.CodiceAsl == String.Empty) {
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_11, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 360);
          notifyMessage = StringheStandard.GATE_EXCEPTION_12;
          internalMessage = StringheStandard.GATE_EXCEPTION_25;
          return ServerResponseStatusType.OnInternalError;
        }

        serverResponse = demat_sole.PD_SendMessageWrap(StringheStandard.GATE_WN_DEMAT_OP_SVP, intestatario.CodiceFiscale, intestatario.CodiceRegione, intestatario.CodiceAsl, xmlExternalPrescription, true);
        // An empty reply skips ProcessPrescriptionResponse and returns the initial OnError.
        // ProcessResponseCore would instead have reported OnInternalError for an empty reply.
        if (serverResponse != String.Empty) {
          serverResponseStatus = ProcessPrescriptionResponse(serverResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }
        return serverResponseStatus;
      }   // protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematPrescription
      protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematCancellation(String xmlExternalCancellation, Eu.Teltaza.MilleCommons.Beans.GenesisType genesisType, out String xmlInternalResponse, out String notifyMessage, out String internalMessage) {
        String serverResponse = String.Empty;
        // The send waits for the reply unless the cancellation originates from
        // GenesisType.FromDemat, in which case sendOnWait is false.
        Boolean sendOnWait = (genesisType == GenesisType.FromDemat ? false : true);
        xmlInternalResponse = String.Empty;
        notifyMessage = String.Empty;
        internalMessage = String.Empty;
        Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType serverResponseStatus = ServerResponseStatusType.OnError;
        Practitioner utente = this.utenteCorrente;

        // Same two checks as the prescription send, but against utenteCorrente and with the
        // GATE_IUP_MISS02 to MISS05 messages.
        if (utente.CodiceFiscale == String.Empty) {
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_13, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 411);
          notifyMessage = StringheStandard.GATE_IUP_MISS02;
          internalMessage = StringheStandard.GATE_IUP_MISS03;
          return ServerResponseStatusType.OnInternalError;
        }
        if (utente.CodiceAsl == String.Empty) {
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_11, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 419);
          notifyMessage = StringheStandard.GATE_IUP_MISS04;
          internalMessage = StringheStandard.GATE_IUP_MISS05;
          return ServerResponseStatusType.OnInternalError;
        }

        serverResponse = demat_sole.PD_SendMessageWrap(StringheStandard.GATE_WN_DEMAT_OP_DMP_DELETE, utente.CodiceFiscale, utente.CodiceRegione, utente.CodiceAsl, xmlExternalCancellation, sendOnWait);
        // As with prescriptions, an empty reply returns OnError without being processed.
        if (serverResponse != String.Empty) {
          serverResponseStatus = ProcessCancellationResponse(serverResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }
        return serverResponseStatus;
      }   // protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematCancellation
      protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType ProcessPrescriptionResponse(String xmlServerResponse, out String xmlInternalResponse, out String notifyMessage, out String internalMessage) {
        // Both Process overrides delegate to ProcessResponseCore, and only the service constant
        // differs. That constant selects which data is extracted from a successful reply.
        return ProcessResponseCore(StringheStandard.GATE_SERV_SVP, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
      }
      protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType ProcessCancellationResponse(String xmlServerResponse, out String xmlInternalResponse, out String notifyMessage, out String internalMessage) {
        return ProcessResponseCore(StringheStandard.GATE_SERV_DMP_DELETE, xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
      }
      /// <summary>
      /// Classifies the reply in a fixed order: empty, timeout sentinel, XML parse, return code
      /// lookup, error codes, then service-specific extraction. The DematTimeoutException path
      /// gives OnTimeout and every other exception gives OnInternalError. Each failure step sets
      /// internalMessage before throwing so the outer catch can log it.
      /// </summary>
      protected Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType ProcessResponseCore(String applicationService, String xmlServerResponse, out String xmlInternalResponse, out String notifyMessage, out String internalMessage) {
        XmlDocument xmlDoc = new XmlDocument();
        String returncode = String.Empty;
        String detail = String.Empty;
        // Starts as OnSuccess, so any reply that passes every check is a success, including
        // cancellations and unknown services where nothing is extracted.
        Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType serverResponseStatus = ServerResponseStatusType.OnSuccess;
        xmlInternalResponse = String.Empty;
        notifyMessage = String.Empty;
        internalMessage = String.Empty;
        try {
          if (xmlServerResponse == String.Empty) {
            internalMessage = StringheStandard.GATE_EXCEPTION_17;
            throw new Exception(internalMessage);
          }
          // The gateway signals a timeout with the GTWTimeout string instead of XML, so this must
          // be checked before LoadXml.
          if (xmlServerResponse == MilleConstants.GTWTimeout) {
            internalMessage = StringheStandard.GATE_EXCEPTION_18;
            throw new DematTimeoutException();
          }
          try {
            xmlDoc.LoadXml(xmlServerResponse);
          }
          catch (Exception e) {
            internalMessage = StringheStandard.GATE_EXCEPTION_19;
            throw e;
          }
          try {
            returncode = MilleUtils.GetValue(xmlDoc, 
                                             StringheStandard.GATE_MILLE_RETURNCODE);
          }
          catch (Exception e) {
            internalMessage = StringheStandard.GATE_EXCEPTION_20;
            throw e;
          }
          // Only these four return codes count as server errors; any other value, including an
          // empty one, falls through to extraction.
          if (returncode == StringheStandard.GATE_MILLE_RCCONTROLS || returncode == StringheStandard.GATE_MILLE_RCSERVICE || returncode == StringheStandard.GATE_MILLE_RCERROR || returncode == StringheStandard.GATE_MILLE_RCSYSTEM2) {
            detail = MilleUtils.GetValue(xmlDoc, StringheStandard.GATE_MILLE_DETAIL);
            if (detail != String.Empty) {
              // A non-empty detail gets a " - " prefix. For example, detail "X" with code C gives
              // GATE_ERRORE_SUFFIX + C + GATE_NOTIFYMSG_02 + " - X".
              detail = " - " + detail;
            }
            DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(Utility.Tools.GetIndentedXml(xmlDoc), StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 543);
            internalMessage = StringheStandard.GATE_ERRORE_SUFFIX + returncode + StringheStandard.GATE_NOTIFYMSG_02 + detail;
            // Copying the text into notifyMessage keeps the outer catch from replacing it with the
            // generic GATE_NOTIFYMSG_03.
            notifyMessage = internalMessage;
            throw new Exception(internalMessage);
          }

          // Any failure while extracting data replaces internalMessage with GATE_EXCEPTION_21 plus
          // the original message and becomes OnInternalError.
          try {
            // Gestione dei messaggi di response rilevati dal server
            if (applicationService == StringheStandard.GATE_SERV_SVP) {
              // -----------------------------------------------
              // Gestione del namespace nella rilevazione dell'xml di ritorno
              XmlNamespaceManager xmlNsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
              String nsmgr = StringheStandard.GATE_PREFIX_N0;
              // The prefix is bound to the root element's namespace URI, so every step of the
              // paths below is looked up in that same namespace.
              xmlNsmgr.AddNamespace(nsmgr, xmlDoc.DocumentElement.NamespaceURI);
              // -----------------------------------------------
              // Detecting Xml data from Sole server response
              String codFiscP = MilleUtils.GetValue(xmlDoc, xmlNsmgr, "/" + nsmgr + ":" + xmlDoc.DocumentElement.Name + "/" + nsmgr + ":Body/" + nsmgr + ":gdspP/" + nsmgr + ":setdataRiceviIEGDSP2011/" + nsmgr + ":CodFiscPaziente");
              String nomCogn = MilleUtils.GetValue(xmlDoc, xmlNsmgr, 
                                                   "/" + 
                                                   nsmgr + 
                                                   ":" + 
                                                   xmlDoc.DocumentElement.Name + 
                                                   "/" + 
                                                   nsmgr + 
                                                   ":Body/" + 
                                                   nsmgr + 
                                                   ":gdspP/" + 
                                                   nsmgr + 
                                                   ":setdataRiceviIEGDSP2011/" + 
                                                   nsmgr + 
                                                   ":NomCogn");
              String dataRice = MilleUtils.GetValue(xmlDoc, xmlNsmgr, 
                                                    "/" + 
                                                    nsmgr + 
                                                    ":" + 
                                                    xmlDoc.DocumentElement.Name + 
                                                    "/" + 
                                                    nsmgr + 
                                                    ":Body/" + 
                                                    nsmgr + 
                                                    ":gdspP/" + 
                                                    nsmgr + 
                                                    ":setdataRiceviIEGDSP2011/" + 
                                                    nsmgr + 
                                                    ":DataRicezione");
              String dataMess = dataRice;
              // -----------------------------------------------
              // Detecting mime attachments associated with post response document and reading form field base64 codified
              MimeMessage mmMessage = new MimeMessage();
              // The MIME message text is read from
              // Body/mimeMessageJBossString/MimeMessageMessaggioMtom and parsed into body parts.
              mmMessage.LoadBody(MilleUtils.GetValue(xmlDoc, xmlNsmgr, 
                                                     "/" + 
                                                     nsmgr + 
                                                     ":" + 
                                                     xmlDoc.DocumentElement.Name + 
                                                     "/" + 
                                                     nsmgr + 
                                                     ":Body/" + 
                                                     nsmgr + 
                                                     ":mimeMessageJBossString/" + 
                                                     nsmgr + 
                                                     ":MimeMessageMessaggioMtom"));
              ArrayList arrayList = new ArrayList();
              mmMessage.GetBodyPartList(arrayList);
              String xmlDocPar = String.Empty;
              Int32 arrIndice;
              MimeBody mimeBody;
              // Only the first application-type part supplies xmlDocPar; each further application
              // part is merely logged, and non-application parts are ignored. With no application
              // part, xmlDocPar stays empty.
              for (arrIndice = 0; arrIndice < arrayList.Count; arrIndice++) {
                mimeBody = (MimeBody) arrayList[arrIndice];
                if (mimeBody.IsApplication()) {
                  if (xmlDocPar == String.Empty) {
                    xmlDocPar = mimeBody.GetContent();
                  }
                  else {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_14 + base.projectId + StringheStandard.GATE_EXCEPTION_26, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 581);
                  }
                }
              }
              DateTime dataReal;
              // The boolean result is ignored: a date that does not match GATE_WNPAT_IN02DMY
              // leaves dataReal at DateTime.MinValue, which is still passed on below. The null
              // provider means the current culture is used.
              DateTime.TryParseExact(dataMess, StringheStandard.GATE_WNPAT_IN02DMY, null, DateTimeStyles.None, out dataReal);
              // Assembles the internal response from the extracted name, fiscal code, date and
              // attachment; the last two arguments are always empty here.
              xmlInternalResponse = MilleUtils.GetXmlInternalResponse(nomCogn, codFiscP, dataReal, xmlDocPar, String.Empty, String.Empty);
            }
            // -----------------------------------------------
            else if (applicationService == StringheStandard.GATE_SERV_DMP_DELETE) {
              // A cancellation reply carries nothing to extract, so the status stays OnSuccess and
              // xmlInternalResponse stays empty.
              Utility.Tools.Nop();
            }
            // -----------------------------------------------
            else {
              // An unrecognized service is only logged; the status still remains OnSuccess.
              DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_15 + applicationService + StringheStandard.GATE_EXCEPTION_16, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 602);
            }
            // -----------------------------------------------
          }
          catch (Exception e) {
            internalMessage = StringheStandard.GATE_EXCEPTION_21 + e.Message;
            throw new Exception(internalMessage);
          }
        }
        catch (DematTimeoutException) {
          serverResponseStatus = ServerResponseStatusType.OnTimeout;
          // The timeout path sets notifyMessage before throwing, so it is still empty here and
          // GATE_PRESCTIMEOUT_MSG is used.
          if (String.IsNullOrEmpty(notifyMessage)) {
            notifyMessage = StringheStandard.GATE_PRESCTIMEOUT_MSG;
          }
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_22 + internalMessage, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 620);
        }
        catch (Exception) {
          serverResponseStatus = ServerResponseStatusType.OnInternalError;
          // The generic message is used only when nothing more specific was set; the return code
          // branch sets notifyMessage itself and so keeps its own text.
          if (String.IsNullOrEmpty(notifyMessage)) {
            notifyMessage = StringheStandard.GATE_NOTIFYMSG_03;
          }
          DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringheStandard.GATE_EXCEPTION_23 + internalMessage, StringheStandard.WnLogLevel, StringheStandard.WnPRCBeg + System.Reflection.MethodInfo.GetCurrentMethod().Name, StringheStandard.WnModName, 630);
        }
        return serverResponseStatus;
      }   // protected Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType ProcessResponseCore(String applicationService, String xmlServerResponse, out String xmlInternalResponse, out String notifyMessage, out String internalMessage)
    #endregion
  }   // public class DEMAT_SOLE : Eu.Teltaza.MilleDemat.DEMAT_BASE
#endregion
}
