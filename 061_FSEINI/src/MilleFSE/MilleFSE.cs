/*
 * Turns a CDA XML document into a PDF/A-3 with the CDA embedded, has a remote gateway validate it,
 * signs it, and publishes or replaces it. It also updates document metadata, deletes documents and
 * queries transaction status. The instance methods hold per-sender settings and pass them to
 * static methods. Each static service method packs its inputs into a keyed dictionary for
 * CallFseService, which derives patient and type codes from the CDA and picks the sign and auth
 * certificates. CallFseService then routes region "200" writes to an XDS.b SOAP core and every
 * other call to a REST gateway, with region- and validation-type-dependent JWT tokens. The XDSB_
 * helpers parse SOAP responses into entities, and the static LogHelper and Verbose are shared by
 * all instances and overwritten by every constructor call.
 */
namespace MilleFSE {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Net.Http;
	using System.Net.Security;
	using System.Security.Cryptography.X509Certificates;
	using System.Text;
	using System.Xml.Linq;
	using Eu.Teltaza.MilleCommons.Beans.Beans;
	using Eu.Teltaza.MilleCommons.Utility;
	using FSEINI;
	using Microsoft.CSharp.RuntimeBinder;
	using Millewin.Contract.Resources;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using RestSharp;
	using CoreFactory = FSEINI.CoreFactory;
	using SignedCms = System.Security.Cryptography.Pkcs.SignedCms;

	/// <summary>
	/// Instance state is only configuration: the network work is done by static methods that
	/// receive it as arguments. The _VALIDATE group of settings feeds validation and the status
	/// check after it. The _PUBLISH group feeds publish, replace, metadata update, delete and the
	/// status checks after them.
	/// </summary>
	public class MilleFSE : IMilleFSE {
		/// <summary>
		/// Maps a three-digit region code to a display name. Only XDSB_GetAttributeStatements reads
		/// it, through the indexer, so a practitioner CountyId missing from this table makes that
		/// lookup throw KeyNotFoundException, and a null CountyId throws ArgumentNullException.
		/// </summary>
		internal static readonly Dictionary<String, String> REGION_NAMES = new Dictionary<String, String>() {
			{ "010" , "Regione Cyvinia" },
			{ "020" , "Regione Valle d'Garrovo" },
			{ "030" , "Regione Norneza" },
			{ "041" , "P.A. Evralia" },
			{ "042" , "P.A. Trento" },
			{ "050" , "Regione Veneto" },
			{ "060" , "Regione Friuli Venezia Giulia" },
			{ "070" , "Regione  Obdalin" },
			{ "080" , "Regione Emilia-Romagna" },
			{ "090" , "Regione Toscana" },
			{ "100" , "Regione Umbria" },
			{ "110" , "Regione Calsavio" },
			{ "120" , "Regione Lazio" },
			{ "130" , "Regione Abruzzo" },
			{ "140" , "Regione Molise" },
			{ "150" , "Regione Galvevia" },
			{ "160" , "Regione Telbelia" },
			{ "170" , "Regione Basilicata" },
			{ "180" , "Regione Calabria" },
			{ "190" , "Regione Jalvebex" },
			{ "200" , "Regione Lanvedor" }
		};

		/// <summary>
		/// Static, so one value governs every instance. It starts true, but each constructor
		/// overwrites it with its own verbose argument, which defaults to false. When true, every
		/// instance operation ends with a transaction status query whose result only reaches the
		/// log.
		/// </summary>
		public static Boolean Verbose {
			get;
			set;
		} = true;

		/// <summary>
		/// Static and replaced by each constructor, including with null. Every log call in this
		/// class goes through the null-conditional operator, so a null helper silences logging
		/// instead of failing.
		/// </summary>
		public static DelegateLogHelper LogHelper {
			get;
			set;
		}

		/// <summary>
		/// Together with PadesP12 and PadesDat, it is handed to SignerHelper.SignPdfAuto when the
		/// sender region is not "041". For "041", SignPdf signs through SignHelperEvralia with
		/// RegionalParams, and these three values are not passed.
		/// </summary>
		public X509Certificate2 PadesCertificate {
			get;
			private set;
		}

		public Byte[] PadesP12 {
			get;
			private set;
		}

		public Byte[] PadesDat {
			get;
			private set;
		}

		/// <summary>
		/// A non-null value overrides the certificate that CallFseService would otherwise load from
		/// embedded resources for the sender region. The AUTH counterpart becomes the TLS client
		/// certificate of the REST call.
		/// </summary>
		public X509Certificate2 ForcedSignCertificate_VALIDATE {
			get;
			private set;
		}

		public X509Certificate2 ForcedAuthCertificate_VALIDATE {
			get;
			private set;
		}

		public X509Certificate2 ForcedSignCertificate_PUBLISH {
			get;
			private set;
		}

		public X509Certificate2 ForcedAuthCertificate_PUBLISH {
			get;
			private set;
		}

		/// <summary>
		/// In milliseconds (default 10000). It becomes the RestClientOptions timeout of every
		/// validation-side REST call and of the status query that follows it.
		/// </summary>
		public Int32 Timeout_VALIDATE {
			get;
			private set;
		}

		/// <summary>
		/// Null means GetDefaultUrlBase picks the host by region. ForcedResourceBase_VALIDATE, when
		/// set, replaces the path prefix that the per-service resource path is appended to.
		/// </summary>
		public String ForcedUrlBase_VALIDATE {
			get;
			private set;
		}

		/// <summary>
		/// Audience claim handed to the JWT builders. When left null, GetDefaultAudience supplies
		/// it, and it equals the default URL base followed by the default resource base.
		/// </summary>
		public String ForcedAudience_VALIDATE {
			get;
			private set;
		}

		public String ForcedResourceBase_VALIDATE {
			get;
			private set;
		}

		public Int32 Timeout_PUBLISH {
			get;
			private set;
		}

		public String ForcedUrlBase_PUBLISH {
			get;
			private set;
		}

		public String ForcedAudience_PUBLISH {
			get;
			private set;
		}

		public String ForcedResourceBase_PUBLISH {
			get;
			private set;
		}

		/// <summary>
		/// Its three parts end up as the SubjectApplicationId, Vendor and Version values in SOAP
		/// attribute statements and in the Evralia sign claims.
		/// </summary>
		private (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) SenderApp {
			get;
			set;
		}

		/// <summary>
		/// Cf builds the token subject and the practitioner fiscal code. RegioneSender drives the
		/// SOAP or REST routing, certificate choice, default endpoints and signing path. Asl feeds
		/// the locality claim and attribute.
		/// </summary>
		private (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) Sender {
			get;
			set;
		}

		/// <summary>
		/// The value none makes every validation report success without contacting the service. SAR
		/// and SAR_then_MELSARIX change which token scheme IsService_SAR selects for VALIDATE.
		/// </summary>
		public CommonUtils.Utils.FSEINI.ValidationType ValidationType {
			get;
			private set;
		}

		/// <summary>
		/// Region-specific settings read by GetParameter for the Evralia token, and handed to
		/// CoreFactory and SignHelperEvralia. They may be null for regions that need none of these.
		/// </summary>
		private Dictionary<String, Object> RegionalParams {
			get;
			set;
		}

		/// <summary>
		/// Relative XSLT path that GetPdf turns into an absolute path against the current working
		/// directory, so the process working directory decides which file is loaded.
		/// </summary>
		private String XsltCda2Html {
			get;
			set;
		}

		private Boolean Test {
			get;
			set;
		}

		/// <summary>
		/// Only assigns; nothing is validated or loaded here. Certificates, tokens and endpoints
		/// are resolved on each call.
		/// </summary>
		public MilleFSE(
			(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) SenderApp,
			(String Cf, String RegioneSender, String Asl, String Cognome, String Nome) Sender,
			CommonUtils.Utils.FSEINI.ValidationType validationType = CommonUtils.Utils.FSEINI.ValidationType.SAR_then_MELSARIX,
			Dictionary<String, Object> regionalParams = null,
			DelegateLogHelper logHelper = null,
			X509Certificate2 padesCertificate = null,
			Byte[] padesP12 = null,
			Byte[] padesDat = null,
			X509Certificate2 forcedSignCertificate_VALIDATE = null,
			X509Certificate2 forcedAuthCertificate_VALIDATE = null,
			X509Certificate2 forcedSignCertificate_PUBLISH = null,
			X509Certificate2 forcedAuthCertificate_PUBLISH = null,
			Int32 timeout_VALIDATE = 10000,
			String forcedUrlBase_VALIDATE = null,
			String forcedAudience_VALIDATE = null,
			String forcedResourceBase_VALIDATE = null,
			Int32 timeout_PUBLISH = 10000,
			String forcedUrlBase_PUBLISH = null,
			String forcedAudience_PUBLISH = null,
			String forcedResourceBase_PUBLISH = null,
			String forcedXsltCda2Html = "xslt\\CDAit.xsl",
			Boolean verbose = false,
			Boolean test = false) {

			// These two assignments are process-wide. Example: if instance A is built with verbose
			// true and then instance B with verbose false, A also stops running status queries
			// from then on.
			MilleFSE.LogHelper = logHelper;
			MilleFSE.Verbose = verbose;
			this.SenderApp = SenderApp;
			this.Sender = Sender;
			this.ValidationType = validationType;
			this.RegionalParams = regionalParams;
			this.PadesCertificate = padesCertificate;
			this.PadesP12 = padesP12;
			this.PadesDat = padesDat;
			this.ForcedSignCertificate_VALIDATE = forcedSignCertificate_VALIDATE;
			this.ForcedAuthCertificate_VALIDATE = forcedAuthCertificate_VALIDATE;
			this.ForcedSignCertificate_PUBLISH = forcedSignCertificate_PUBLISH;
			this.ForcedAuthCertificate_PUBLISH = forcedAuthCertificate_PUBLISH;
			this.Timeout_VALIDATE = timeout_VALIDATE;
			this.ForcedUrlBase_VALIDATE = forcedUrlBase_VALIDATE;
			this.ForcedAudience_VALIDATE = forcedAudience_VALIDATE;
			this.ForcedResourceBase_VALIDATE = forcedResourceBase_VALIDATE;
			this.Timeout_PUBLISH = timeout_PUBLISH;
			this.ForcedUrlBase_PUBLISH = forcedUrlBase_PUBLISH;
			this.ForcedAudience_PUBLISH = forcedAudience_PUBLISH;
			this.ForcedResourceBase_PUBLISH = forcedResourceBase_PUBLISH;
			this.XsltCda2Html = forcedXsltCda2Html;
			this.Test = test;
		}

		//
		// instance - calls: cda -> pdf -> pdf+sign = signedPdf ; signedPdf -> service
		public Boolean Validate(String cda, out String unsignedPdfBase64, out String workflowInstanceId, out String errorMessage, out SoapManager.Severity errorSeverity) {
			// The value must be definitely assigned before it is passed by ref. On the REST path,
			// the call replaces it with the workflowInstanceId from the JSON response, or with an
			// empty string when the response has none.
			workflowInstanceId = String.Empty;

			Boolean success;
			// PDF generation runs outside the try, so a failing XSLT transform or PDF build
			// reaches the caller as an exception instead of a false result with errorMessage.
			Byte[] pdfByteArray = MilleFSE.GetPdf(cda, this.XsltCda2Html);
			// Encoded before validation, so the caller gets the unsigned PDF even when validation
			// fails.
			unsignedPdfBase64 = Convert.ToBase64String(pdfByteArray);
			CommonUtils.Utils.FSEINI.ActivityEnum activity = CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN;
			try {
				// The static overload returns true at once for ValidationType none. Otherwise it
				// goes through CallFseService, which logs and rethrows any exception into the
				// catch below.
				success = MilleFSE.ValidatePdf(
					pdfByteArray,
					this.Sender,
					this.SenderApp,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					cda,
					this.ValidationType,
					this.RegionalParams,
					this.Timeout_VALIDATE,
					this.ForcedSignCertificate_VALIDATE,
					this.ForcedAuthCertificate_VALIDATE,
					this.ForcedUrlBase_VALIDATE,
					this.ForcedAudience_VALIDATE,
					this.ForcedResourceBase_VALIDATE,
					activity);
				// Separate try: a failing status query is only logged and never changes success,
				// errorMessage or errorSeverity. Its own error outputs are discarded.
				try {
					if (MilleFSE.Verbose) {
						MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, this.Sender, this.SenderApp, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_VALIDATE, this.ForcedSignCertificate_VALIDATE, this.ForcedAuthCertificate_VALIDATE, this.ForcedUrlBase_VALIDATE, this.ForcedAudience_VALIDATE, this.ForcedResourceBase_VALIDATE);
					}
				} catch (Exception ex2) {
					MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita");
				}
			} catch (Exception ex) {
				// Turns any exception from validation into a false result with Error severity and
				// the exception message, so the caller only has to check the Boolean.
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
        }

		//
		// instance - calls: pdf -> pdf+sign = signedPdf ; signedPdf -> service
		public Boolean ValidatePdf(Byte[] unsignedPdfByteArray, String cda, out String workflowInstanceId, out String errorMessage, out SoapManager.Severity errorSeverity) {
			// Same flow as Validate, but the caller supplies the PDF. If cda is null,
			// CallFseService reads the CDA from the first file embedded in this PDF, so that PDF
			// must carry one.
			workflowInstanceId = String.Empty;

			Boolean success;
			CommonUtils.Utils.FSEINI.ActivityEnum activity = CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN;
			try {
				// Runs validation with the _VALIDATE settings and the fixed VALIDATE_AND_SIGN
				// activity, which goes into the JSON request body.
				success = MilleFSE.ValidatePdf(
					unsignedPdfByteArray,
					this.Sender,
					this.SenderApp,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					cda,
					this.ValidationType,
					this.RegionalParams,
					this.Timeout_VALIDATE,
					this.ForcedSignCertificate_VALIDATE,
					this.ForcedAuthCertificate_VALIDATE,
					this.ForcedUrlBase_VALIDATE,
					this.ForcedAudience_VALIDATE,
					this.ForcedResourceBase_VALIDATE,
					activity);
				// Runs after every validation attempt that did not throw, whether it succeeded or
				// not. Failures are swallowed after logging.
				try {
					if (MilleFSE.Verbose) {
						MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, this.Sender, this.SenderApp, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_VALIDATE, this.ForcedSignCertificate_VALIDATE, this.ForcedAuthCertificate_VALIDATE, this.ForcedUrlBase_VALIDATE, this.ForcedAudience_VALIDATE, this.ForcedResourceBase_VALIDATE);
					}
				} catch (Exception ex2) {
					MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita");
				}
			} catch (Exception ex) {
				// Same conversion as in Validate: the exception message becomes errorMessage with
				// Error severity.
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// instance - calls: cda -> pdf -> pdf+sign = signedPdf ; signedPdf -> service (validate/publish)
		public Boolean ValidateAndPublish(String cda, String visibility, Boolean isSSN, out String signedPdfBase64, out String workflowInstanceId, out String errorMessage, out SoapManager.Severity errorSeverity) {
			// Both outputs start empty, so a failed validation or a thrown exception returns an
			// empty signed PDF and possibly an empty workflow id.
			workflowInstanceId = String.Empty;
			signedPdfBase64 = String.Empty;

			Boolean success;
			// Outside the try, like in Validate: conversion errors propagate to the caller.
			Byte[] pdfByteArray = MilleFSE.GetPdf(cda, this.XsltCda2Html);
			try {
				// Validation uses the _VALIDATE settings. Its workflowInstanceId is later put into
				// the publish request body, which ties the two calls together.
				success = MilleFSE.ValidatePdf(
					pdfByteArray,
					this.Sender,
					this.SenderApp,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					cda,
					this.ValidationType,
					this.RegionalParams,
					this.Timeout_VALIDATE,
					this.ForcedSignCertificate_VALIDATE,
					this.ForcedAuthCertificate_VALIDATE,
					this.ForcedUrlBase_VALIDATE,
					this.ForcedAudience_VALIDATE,
					this.ForcedResourceBase_VALIDATE,
					CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN);
				// Signing and publishing run only after validation succeeded. A false validation
				// result returns with its errorMessage and severity unchanged.
				if (success) {
					// SignPdf picks the signer by sender region. A signing exception lands in the
					// outer catch and the method returns false.
					Byte[] signedPdfByteArray = MilleFSE.SignPdf(pdfByteArray, this.PadesCertificate, this.PadesP12, this.PadesDat, this.Sender.RegioneSender, this.RegionalParams);
					// Set before publishing, so the caller receives the signed PDF even when
					// publication then fails.
					signedPdfBase64 = Convert.ToBase64String(signedPdfByteArray);

					// PublishPdf takes workflowInstanceId by value, so the local variable keeps
					// the id from validation while traceId is replaced by the publish call's trace
					// id.
					success = MilleFSE.PublishPdf(
						signedPdfByteArray,
						workflowInstanceId,
						visibility,
						isSSN,
						this.Sender,
						this.SenderApp,
						out traceId,
						out errorMessage,
						out errorSeverity,
						cda,
						this.RegionalParams,
						this.Timeout_PUBLISH,
						this.ForcedSignCertificate_PUBLISH,
						this.ForcedAuthCertificate_PUBLISH,
						this.ForcedUrlBase_PUBLISH,
						this.ForcedAudience_PUBLISH,
						this.ForcedResourceBase_PUBLISH);
					// The status query uses the _PUBLISH settings. Because ShowTransactionStatus
					// prefers a non-blank workflowInstanceId, it usually asks about the validation
					// workflow id rather than the publish trace id.
					try {
						if (MilleFSE.Verbose) {
							MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, this.Sender, this.SenderApp, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_PUBLISH, this.ForcedSignCertificate_PUBLISH, this.ForcedAuthCertificate_PUBLISH, this.ForcedUrlBase_PUBLISH, this.ForcedAudience_PUBLISH, this.ForcedResourceBase_PUBLISH);
						}
					} catch (Exception ex2) {
						// Unlike the other status catches, this one also hands the exception to
						// the logger.
						MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita", ex2);
					}
				}
			} catch (Exception ex) {
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// instance - calls: pdf -> pdf+sign = signedPdf ; signedPdf -> service (validate/publish)
		public Boolean ValidateAndPublishPdf(Byte[] unsignedPdfByteArray, String visibility, Boolean isSSN, String cda, out String workflowInstanceId, out String errorMessage, out SoapManager.Severity errorSeverity) {
			// Like ValidateAndPublish but with a caller-supplied PDF and no signed PDF output. The
			// signed bytes exist only inside this call.
			workflowInstanceId = String.Empty;

			Boolean success;
			try {
				success = MilleFSE.ValidatePdf(
					unsignedPdfByteArray,
					this.Sender,
					this.SenderApp,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					cda,
					this.ValidationType,
					this.RegionalParams,
					this.Timeout_VALIDATE,
					this.ForcedSignCertificate_VALIDATE,
					this.ForcedAuthCertificate_VALIDATE,
					this.ForcedUrlBase_VALIDATE,
					this.ForcedAudience_VALIDATE,
					this.ForcedResourceBase_VALIDATE,
					CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN);
				// The publish step runs only when validation succeeded.
				if (success) {
					// Signs the caller's bytes directly; the unsigned array is not modified here,
					// and only the returned array is published.
					Byte[] signedPdfByteArray = MilleFSE.SignPdf(unsignedPdfByteArray, this.PadesCertificate, this.PadesP12, this.PadesDat, this.Sender.RegioneSender, this.RegionalParams);
					// Same publish call as in ValidateAndPublish. The CDA is taken from cda or,
					// when that is null, from the signed PDF's first embedded file.
					success = MilleFSE.PublishPdf(
						signedPdfByteArray,
						workflowInstanceId,
						visibility,
						isSSN,
						this.Sender,
						this.SenderApp,
						out traceId,
						out errorMessage,
						out errorSeverity,
						cda,
						this.RegionalParams,
						this.Timeout_PUBLISH,
						this.ForcedSignCertificate_PUBLISH,
						this.ForcedAuthCertificate_PUBLISH,
						this.ForcedUrlBase_PUBLISH,
						this.ForcedAudience_PUBLISH,
						this.ForcedResourceBase_PUBLISH);
					// The status query runs only when validation succeeded, and it uses the
					// _PUBLISH settings.
					try {
						if (MilleFSE.Verbose) {
							MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, this.Sender, this.SenderApp, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_PUBLISH, this.ForcedSignCertificate_PUBLISH, this.ForcedAuthCertificate_PUBLISH, this.ForcedUrlBase_PUBLISH, this.ForcedAudience_PUBLISH, this.ForcedResourceBase_PUBLISH);
						}
					} catch (Exception ex2) {
						MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita", ex2);
					}
				}
			} catch (Exception ex) {
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// instance - calls: cda -> pdf -> pdf+sign = signedPdf ; signedPdf -> service (replace)
		public Boolean ValidateAndReplace(String cda, String visibility, Boolean isSSN, String entryUUIDToUpdate, String uniqueIdToUpdate, out String signedPdfBase64, out String workflowInstanceId, out String errorMessage, out SoapManager.Severity errorSeverity) {
			// entryUUIDToUpdate and uniqueIdToUpdate identify the stored document being replaced.
			// On the REST path, uniqueIdToUpdate becomes the path segment of PUT /documents/{id}.
			workflowInstanceId = String.Empty;
			signedPdfBase64 = String.Empty;

			Boolean success;
			// The CDA is converted before the try, so its errors escape as exceptions.
			Byte[] pdfByteArray = MilleFSE.GetPdf(cda, this.XsltCda2Html);
			try {
				// Replacement is preceded by the same validation as publishing, with the _VALIDATE
				// settings.
				success = MilleFSE.ValidatePdf(
					pdfByteArray,
					this.Sender,
					this.SenderApp,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					cda,
					this.ValidationType,
					this.RegionalParams,
					this.Timeout_VALIDATE,
					this.ForcedSignCertificate_VALIDATE,
					this.ForcedAuthCertificate_VALIDATE,
					this.ForcedUrlBase_VALIDATE,
					this.ForcedAudience_VALIDATE,
					this.ForcedResourceBase_VALIDATE,
					CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN);
				// Signing and replacement happen only after validation succeeded.
				if (success) {
					Byte[] signedPdfByteArray = MilleFSE.SignPdf(pdfByteArray, this.PadesCertificate, this.PadesP12, this.PadesDat, this.Sender.RegioneSender, this.RegionalParams);
					// Filled before ReplacePdf, so the signed PDF is available to the caller even
					// if the replacement fails.
					signedPdfBase64 = Convert.ToBase64String(signedPdfByteArray);

					// Sends the new signed PDF together with both identifiers of the document
					// being replaced, with the _PUBLISH settings.
					success = MilleFSE.ReplacePdf(
						signedPdfByteArray,
						workflowInstanceId,
						visibility,
						isSSN,
						entryUUIDToUpdate,
						uniqueIdToUpdate,
						this.Sender,
						this.SenderApp,
						out traceId,
						out errorMessage,
						out errorSeverity,
						cda,
						this.RegionalParams,
						this.Timeout_PUBLISH,
						this.ForcedSignCertificate_PUBLISH,
						this.ForcedAuthCertificate_PUBLISH,
						this.ForcedUrlBase_PUBLISH,
						this.ForcedAudience_PUBLISH,
						this.ForcedResourceBase_PUBLISH);
					// Same best-effort status query as the other flows: failures are logged
					// without the exception.
					try {
						if (MilleFSE.Verbose) {
							MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, this.Sender, this.SenderApp, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_PUBLISH, this.ForcedSignCertificate_PUBLISH, this.ForcedAuthCertificate_PUBLISH, this.ForcedUrlBase_PUBLISH, this.ForcedAudience_PUBLISH, this.ForcedResourceBase_PUBLISH);
						}
					} catch (Exception ex2) {
						MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita");
					}
				}
			} catch (Exception ex) {
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// instance - calls: pdf -> pdf+sign = signedPdf ; signedPdf -> service (replace)
		public Boolean ValidateAndReplacePdf(Byte[] unsignedPdfByteArray, String visibility, Boolean isSSN, String entryUUIDToUpdate, String uniqueIdToUpdate, String cda, out String workflowInstanceId, out String errorMessage, out SoapManager.Severity errorSeverity) {
			// The replace flow for a caller-supplied PDF. A null cda makes the CDA come from the
			// PDF's first embedded file.
			workflowInstanceId = String.Empty;

			Boolean success;
			try {
				success = MilleFSE.ValidatePdf(
					unsignedPdfByteArray,
					this.Sender,
					this.SenderApp,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					cda,
					this.ValidationType,
					this.RegionalParams,
					this.Timeout_VALIDATE,
					this.ForcedSignCertificate_VALIDATE,
					this.ForcedAuthCertificate_VALIDATE,
					this.ForcedUrlBase_VALIDATE,
					this.ForcedAudience_VALIDATE,
					this.ForcedResourceBase_VALIDATE,
					CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN);
				if (success) {
					// Only the signed copy of the caller's bytes is sent to ReplacePdf.
					Byte[] signedPdfByteArray = MilleFSE.SignPdf(unsignedPdfByteArray, this.PadesCertificate, this.PadesP12, this.PadesDat, this.Sender.RegioneSender, this.RegionalParams);

					// Replace uses the _PUBLISH timeout, certificates and endpoint overrides.
					success = MilleFSE.ReplacePdf(
						signedPdfByteArray,
						workflowInstanceId,
						visibility,
						isSSN,
						entryUUIDToUpdate,
						uniqueIdToUpdate,
						this.Sender,
						this.SenderApp,
						out traceId,
						out errorMessage,
						out errorSeverity,
						cda,
						this.RegionalParams,
						this.Timeout_PUBLISH,
						this.ForcedSignCertificate_PUBLISH,
						this.ForcedAuthCertificate_PUBLISH,
						this.ForcedUrlBase_PUBLISH,
						this.ForcedAudience_PUBLISH,
						this.ForcedResourceBase_PUBLISH);
					// Status logging after replacement, also only when validation succeeded.
					try {
						if (MilleFSE.Verbose) {
							MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, this.Sender, this.SenderApp, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_PUBLISH, this.ForcedSignCertificate_PUBLISH, this.ForcedAuthCertificate_PUBLISH, this.ForcedUrlBase_PUBLISH, this.ForcedAudience_PUBLISH, this.ForcedResourceBase_PUBLISH);
						}
					} catch (Exception ex2) {
						MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita");
					}
				}
			} catch (Exception ex) {
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// instance - calls: service (move/update)
		public Boolean UpdateMetadata(
			String patientCf,
			String visibility,
			Boolean isSSN,
			String versionInfo,
			String classCode,
			String typeCode,
			String entryUUIDToUpdate,
			String uniqueIdToUpdate,
			out String errorMessage,
			out SoapManager.Severity errorSeverity) {

			(String, String, String) sender = this.SenderApp;
			(String, String, String, String, String) senderMills = this.Sender;

			// No PDF or CDA is involved: classCode and typeCode come straight from the caller.
			Boolean success;
			// Starts null instead of empty. On the SOAP path (region "200"), nothing assigns it
			// and traceId also stays empty, so ShowTransactionStatus makes no call.
			String workflowInstanceId = null;
			try {
				// All metadata-update traffic uses the _PUBLISH settings.
				success = MilleFSE.UpdateMetadataPdf(
					patientCf,
					visibility,
					isSSN,
					versionInfo,
					classCode,
					typeCode,
					entryUUIDToUpdate,
					uniqueIdToUpdate,
					senderMills,
					sender,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					this.RegionalParams,
					this.Timeout_PUBLISH,
					this.ForcedSignCertificate_PUBLISH,
					this.ForcedAuthCertificate_PUBLISH,
					this.ForcedUrlBase_PUBLISH,
					this.ForcedAudience_PUBLISH,
					this.ForcedResourceBase_PUBLISH);
				// Failures of the status query are logged and ignored.
				try {
					if (MilleFSE.Verbose) {
						MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, senderMills, sender, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_PUBLISH, this.ForcedSignCertificate_PUBLISH, this.ForcedAuthCertificate_PUBLISH, this.ForcedUrlBase_PUBLISH, this.ForcedAudience_PUBLISH, this.ForcedResourceBase_PUBLISH);
					}
				} catch (Exception ex2) {
					MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita");
				}
			} catch (Exception ex) {
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// instance - calls: service (delete/remove)
		public Boolean Delete(String patientCf, String entryUUIDToUpdate, String uniqueIdToUpdate, out String errorMessage, out SoapManager.Severity errorSeverity) {
			(String, String, String) sender = this.SenderApp;
			(String, String, String, String, String) senderMills = this.Sender;

			// Same shape as UpdateMetadata: a delete needs only the patient fiscal code and the
			// two identifiers of the stored document.
			Boolean success;
			// Stays null for region "200", where the SOAP path does not write it back.
			String workflowInstanceId = null;
			try {
				// Delete uses the _PUBLISH settings. Any exception becomes false with Error
				// severity in the catch below.
				success = MilleFSE.DeletePdf(
					patientCf,
					entryUUIDToUpdate,
					uniqueIdToUpdate,
					senderMills,
					sender,
					ref workflowInstanceId,
					out String traceId,
					out errorMessage,
					out errorSeverity,
					this.RegionalParams,
					this.Timeout_PUBLISH,
					this.ForcedSignCertificate_PUBLISH,
					this.ForcedAuthCertificate_PUBLISH,
					this.ForcedUrlBase_PUBLISH,
					this.ForcedAudience_PUBLISH,
					this.ForcedResourceBase_PUBLISH);
				// With Verbose on, the trace id or workflow id of the delete is looked up
				// afterwards for the log.
				try {
					if (MilleFSE.Verbose) {
						MilleFSE.ShowTransactionStatus(workflowInstanceId, traceId, senderMills, sender, out String errorMessage2, out SoapManager.Severity errorSeverity2, this.RegionalParams, this.Timeout_PUBLISH, this.ForcedSignCertificate_PUBLISH, this.ForcedAuthCertificate_PUBLISH, this.ForcedUrlBase_PUBLISH, this.ForcedAudience_PUBLISH, this.ForcedResourceBase_PUBLISH);
					}
				} catch (Exception ex2) {
					MilleFSE.LogHelper?.LogInfo("ShowTransactionStatus fallita");
				}
			} catch (Exception ex) {
				success = false;
				errorMessage = ex.Message;
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		//
		// static - calls: cda -> pdf
		public static Byte[] GetPdf(string cda, string xslFileName = null) => PdfUtils.PdfA3_GetFromXmlAndInject(cda, Path.GetFullPath(xslFileName ?? @"xslt\CDAit.xsl"), "cda.xml", "Embedded CDA");

		//
		// static - calls: cda -> pdf -> base64 string
		public static String GetPdfBase64(string cda, String xslFileName = null) => Convert.ToBase64String(MilleFSE.GetPdf(cda, xslFileName));

        //
        // static - calls: pdf 
        public static Boolean ValidatePdf(Byte[] unsignedPdfByteArray, (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, ref String workflowInstanceId, out String traceId, out String errorMessage, out SoapManager.Severity errorSeverity, String embeddedCda = null, CommonUtils.Utils.FSEINI.ValidationType validationType = CommonUtils.Utils.FSEINI.ValidationType.SAR_then_MELSARIX, Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000, X509Certificate2 forcedSignCertificate = null, X509Certificate2 forcedAuthCertificate = null, String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null, CommonUtils.Utils.FSEINI.ActivityEnum activity = CommonUtils.Utils.FSEINI.ActivityEnum.VALIDATE_AND_SIGN) {
			// Short-circuits before any CDA parsing, certificate loading or network call, and
			// reports success with empty identifiers and severity None.
			if (CommonUtils.Utils.FSEINI.ValidationType.none.Equals(validationType)) {
				workflowInstanceId = String.Empty;
				traceId = String.Empty;
				errorMessage = String.Empty;
				errorSeverity = SoapManager.Severity.None;
				return true;
			}

            // Enum values are interpolated, so the JSON carries their names. The activity
            // VALIDATE_AND_SIGN becomes the string "VALIDATE_AND_SIGN". This JSON string is later
            // sent as the multipart part named requestBody.
            var jsonRequestBody = JsonConvert.SerializeObject(new {
				healthDataFormat = $"{CommonUtils.Utils.FSEINI.HealthDataFormatEnum.CDA_ORDINARY}",
				injectionMode = $"{CommonUtils.Utils.FSEINI.InjectionModeEnum.none}",
				activity = $"{activity}"
			});

			// validationType travels inside the dictionary because CallFseService reads it back
			// only for VALIDATE. Every other service uses SAR_then_MELSARIX.
			return MilleFSE.CallFseService(
				CommonUtils.Utils.FSEINI.ServiceEnum.VALIDATE,
				sender,
				senderApp,
				ref workflowInstanceId,
				out traceId,
				out errorMessage,
				out errorSeverity,
				new Dictionary<String, Object> {
					{ "pdfByteArray", unsignedPdfByteArray },
					{ "embeddedCda", embeddedCda },
					{ "jsonInputParams", jsonRequestBody },
					{ "validationType", validationType }
				},
				regionalParams,
				timeout,
				forcedSignCertificate,
				forcedAuthCertificate,
				forcedUrlBase,
				forcedAudience,
				forcedResourceBase);
		}

		//
		// static - calls: pdf (publish)
		public static Boolean PublishPdf(Byte[] signedPdfByteArray, String workflowInstanceId, String visibility, Boolean isSSN, (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,	(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, out String traceId, out String errorMessage, out SoapManager.Severity errorSeverity, String embeddedCda = null,	Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000, X509Certificate2 forcedSignCertificate = null,	X509Certificate2 forcedAuthCertificate = null, String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null) {

			// A null embeddedCda is recovered from the signed PDF: the first embedded file is read
			// as a Base64 string and decoded as UTF-8. This assumes the CDA is the first
			// attachment.
			embeddedCda = embeddedCda ?? Encoding.UTF8.GetString(Convert.FromBase64String(PdfUtils.PdfA3_ExtractEmbeddedFiles(signedPdfByteArray)[0]));

			// Produces "root^extension" of the first HL7 id element in the CDA. Example: root "R"
			// and extension "E" give "R^E".
			String uniqueIdToSend = MilleFSE.GetDocumentIdFromCda(XDocument.Parse(embeddedCda));
			
			// Property names of the anonymous object become the JSON keys. repositoryUniqueId and
			// patientDocIdToReplaceOrDelete get a fresh Guid on every call: for RegioneSender
			// "050", they read "…2.9.2.050.4.5.<guid>" and "…2.9.2.050.4.3.<guid>".
			var jsonRequestBody = JsonConvert.SerializeObject(new {
                workflowInstanceId,
				healthDataFormat = $"{CommonUtils.Utils.FSEINI.HealthDataFormatEnum.CDA_ORDINARY}",
				injectionMode = $"{CommonUtils.Utils.FSEINI.InjectionModeEnum.none}",
				confidentiality = "Territorio",
				uniqueDocumentId = uniqueIdToSend,
				repositoryUniqueId = $"2.16.840.1.113883.2.9.2.{sender.RegioneSender}.4.5.{Guid.NewGuid()}",
				tipoDocumentoAltoLivello = $"{CommonUtils.Utils.FSEINI.TipoDocAltoLivEnum.ps_referti}",
				tipoStrutturaSanitaria = "AD_PSC130",
				tipoAttivitaClinica = "CON",
				patientDocIdToReplaceOrDelete = $"2.16.840.1.113883.2.9.2.{sender.RegioneSender}.4.3.{Guid.NewGuid()}"
            });

			// The dictionary keys must match those CallFseService reads for PUBLISH exactly. A
			// missing key throws KeyNotFoundException there, and a value of the wrong type fails
			// its cast.
			return MilleFSE.CallFseService(
				CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH,
				sender,
				senderApp,
				ref workflowInstanceId,
				out traceId,
				out errorMessage,
				out errorSeverity,
				new Dictionary<String, Object> {
					{ "pdfByteArray", signedPdfByteArray },
					{ "visibility", visibility },
					{ "isSSN", isSSN },
					{ "embeddedCda", embeddedCda },
					{ "jsonInputParams", jsonRequestBody },
					{ "uniqueIdToSend", uniqueIdToSend },
				},
				regionalParams,
				timeout,
				forcedSignCertificate,
				forcedAuthCertificate,
				forcedUrlBase,
				forcedAudience,
				forcedResourceBase);
		}

		//
		// static - calls: pdf (replace)
		public static Boolean ReplacePdf(Byte[] signedPdfByteArray, String workflowInstanceId, String visibility, Boolean isSSN, String entryUUIDToUpdate, String uniqueIdToUpdate, (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,	(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, out String traceId, out String errorMessage, out SoapManager.Severity errorSeverity, String embeddedCda = null,	Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000, X509Certificate2 forcedSignCertificate = null,	X509Certificate2 forcedAuthCertificate = null, String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null) {

			// Same CDA recovery as PublishPdf: a replacement PDF must embed the CDA first when no
			// CDA string is passed.
			embeddedCda = embeddedCda ?? Encoding.UTF8.GetString(Convert.FromBase64String(PdfUtils.PdfA3_ExtractEmbeddedFiles(signedPdfByteArray)[0]));

			// The new document's unique id comes from the new CDA. The id being replaced is sent
			// separately in the dictionary below.
			String uniqueIdToSend = MilleFSE.GetDocumentIdFromCda(XDocument.Parse(embeddedCda));

            // Same body as publishing. The REST path identifies the replaced document in the URL
            // rather than in this JSON.
            var jsonRequestBody = JsonConvert.SerializeObject(new {
				workflowInstanceId,
				healthDataFormat = $"{CommonUtils.Utils.FSEINI.HealthDataFormatEnum.CDA_ORDINARY}",
				injectionMode = $"{CommonUtils.Utils.FSEINI.InjectionModeEnum.none}",
				confidentiality = "Territorio",
				uniqueDocumentId = uniqueIdToSend,
				repositoryUniqueId = $"2.16.840.1.113883.2.9.2.{sender.RegioneSender}.4.5.{Guid.NewGuid()}",
				tipoDocumentoAltoLivello = $"{CommonUtils.Utils.FSEINI.TipoDocAltoLivEnum.ps_referti}",
				tipoStrutturaSanitaria = "AD_PSC130",
				tipoAttivitaClinica = "CON",
				patientDocIdToReplaceOrDelete = $"2.16.840.1.113883.2.9.2.{sender.RegioneSender}.4.3.{Guid.NewGuid()}"
			});

			// Beyond the publish keys, REPLACE also needs entryUUIDToUpdateOrDelete and
			// uniqueIdToUpdateOrDelete, which CallFseService reads only for this service.
			return MilleFSE.CallFseService(
				CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE,
				sender,
				senderApp,
				ref workflowInstanceId,
				out traceId,
				out errorMessage,
				out errorSeverity,
				new Dictionary<String, Object> {
					{ "pdfByteArray", signedPdfByteArray },
					{ "visibility", visibility },
					{ "isSSN", isSSN },
					{ "embeddedCda", embeddedCda },
					{ "jsonInputParams", jsonRequestBody },
					{ "uniqueIdToSend", uniqueIdToSend },
					{ "entryUUIDToUpdateOrDelete", entryUUIDToUpdate },
					{ "uniqueIdToUpdateOrDelete", uniqueIdToUpdate },
				},
				regionalParams,
				timeout,
				forcedSignCertificate,
				forcedAuthCertificate,
				forcedUrlBase,
				forcedAudience,
				forcedResourceBase);
		}

		//
		// static - calls: (patientMetadataUpdate) 
		public static Boolean UpdateMetadataPdf(
			String patientCf,
			String visibility,
			Boolean isSSN,
			String versionInfo,
			String classCode,
			String typeCode,
			String entryUUIDToUpdate,
			String uniqueIdToUpdate,
			(String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,
			(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp,
			ref String workflowInstanceId,
			out String traceId, out String errorMessage, out SoapManager.Severity errorSeverity,
			Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000,
			X509Certificate2 forcedSignCertificate = null, X509Certificate2 forcedAuthCertificate = null,
			String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null) {

            // On the REST path, this object becomes the whole JSON body of PUT
            // /documents/{id}/metadata through AddJsonBody. Its patientDocIdToReplaceOrDelete gets
            // a new Guid per call.
            var objInputParams = new {
				confidentiality = "Territorio",
				tipoDocumentoAltoLivello = $"{CommonUtils.Utils.FSEINI.TipoDocAltoLivEnum.ps_referti}",
				tipoStrutturaSanitaria = "AD_PSC130",
				tipoAttivitaClinica = "CON",
				patientDocIdToReplaceOrDelete = $"2.16.840.1.113883.2.9.2.{sender.RegioneSender}.4.3.{Guid.NewGuid()}"
			};

			// Without a CDA, the type and class codes are taken from the caller. CallFseService
			// pairs typeCode with a fixed code system for this service.
			return MilleFSE.CallFseService(
				CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE,
				sender,
				senderApp,
				ref workflowInstanceId,
				out traceId,
				out errorMessage,
				out errorSeverity,
				new Dictionary<String, Object> {
					{ "patientId", patientCf },
					{ "visibility", visibility },
					{ "isSSN", isSSN },
					{ "versionInfo", versionInfo },
					{ "classCode", classCode },
					{ "typeCode", typeCode },
					{ "entryUUIDToUpdateOrDelete", entryUUIDToUpdate },
					{ "uniqueIdToUpdateOrDelete", uniqueIdToUpdate },
					{ "objInputParams", objInputParams }
				},
				regionalParams,
				timeout,
				forcedSignCertificate,
				forcedAuthCertificate,
				forcedUrlBase,
				forcedAudience,
				forcedResourceBase);
		}

		//
		// static - calls: (deletePdf) 
		/// <param name="errorMessage">in caso di esito true senza warning/warning o false senza message/message</param>
		public static Boolean DeletePdf(
			String patientCf,
			String entryUUIDToUpdate,
			String uniqueIdToUpdate,
			(String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,
			(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp,
			ref String workflowInstanceId,
			out String traceId, out String errorMessage, out SoapManager.Severity errorSeverity,
			Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000,
			X509Certificate2 forcedSignCertificate = null, X509Certificate2 forcedAuthCertificate = null,
			String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null) {

			// Only identifiers are sent, so pdf stays null down the call chain, and the Evralia
			// sign claims carry a null attachment_hash.
			return MilleFSE.CallFseService(
				CommonUtils.Utils.FSEINI.ServiceEnum.DELETE,
				sender,
				senderApp,
				ref workflowInstanceId,
				out traceId,
				out errorMessage,
				out errorSeverity,
				new Dictionary<String, Object> {
					{ "patientId", patientCf },
					{ "entryUUIDToUpdateOrDelete", entryUUIDToUpdate },
					{ "uniqueIdToUpdateOrDelete", uniqueIdToUpdate },
				},
				regionalParams,
				timeout,
				forcedSignCertificate,
				forcedAuthCertificate,
				forcedUrlBase,
				forcedAudience,
				forcedResourceBase);
		}

		//
		// static - calls: no pdf
		public static Boolean GetTransactionStatusByWorkflowInstanceId(String workflowInstanceId, (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, out String traceId, out String errorMessage, out SoapManager.Severity errorSeverity, Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000, X509Certificate2 forcedSignCertificate = null, X509Certificate2 forcedAuthCertificate = null, String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null) => MilleFSE.CallFseService(
			CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_WID,
			sender,
			senderApp,
			ref workflowInstanceId,
			out traceId,
			out errorMessage,
			out errorSeverity,
			new Dictionary<String, Object> {
					{ "workflowInstanceId", workflowInstanceId },
				},
			regionalParams,
			timeout,
			forcedSignCertificate,
			forcedAuthCertificate,
			forcedUrlBase,
			forcedAudience,
			forcedResourceBase);

		//
		// static - calls: no pdf
		public static Boolean GetTransactionStatusByTraceId(String traceId, (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, out String errorMessage, out SoapManager.Severity errorSeverity, Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000, X509Certificate2 forcedSignCertificate = null, X509Certificate2 forcedAuthCertificate = null, String forcedUrlBase = null, String forcedAudience = null, String forcedResourceBase = null) {
			// Throwaway variable for the ref parameter. It is not read for STATUS_BY_TID, and the
			// REST response's workflowInstanceId written into it is discarded.
			String dummy = null;
			// The requested traceId goes in through the dictionary. CallFseService copies it into
			// its own traceId before building the /status/search/{traceId} path, and the
			// response's trace id returned in traceId2 is dropped.
			return MilleFSE.CallFseService(
				CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_TID,
				sender,
				senderApp,
				ref dummy,
				out String traceId2,
				out errorMessage,
				out errorSeverity,
				new Dictionary<String, Object> {
					{ "traceId", traceId },
				},
				regionalParams,
				timeout,
				forcedSignCertificate,
				forcedAuthCertificate,
				forcedUrlBase,
				forcedAudience,
				forcedResourceBase);
		}

		/// <summary>
		/// Builds the SAML attribute list for the SOAP path. Action mapping: PUBLISH and REPLACE
		/// map to Create, PATIENT_METADATA_UPDATE to Update, DELETE to Delete, and anything else to
		/// Read. Purpose is PATIENT_CONSENT_OVERRIDE for REPLACE, PATIENT_METADATA_UPDATE and
		/// DELETE, and NORMAL otherwise.
		/// </summary>
		internal static List<(String Key, String Value, String Format, String ValueType)> XDSB_GetAttributeStatements(FSEINI.Entities.Practitioner practitioner, String patientIdentifier, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) SenderApp, CommonUtils.Utils.FSEINI.ServiceEnum service) {
			String format_uri = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri";
			String format_basic = "urn:oasis:names:tc:SAML:2.0:attrname-format:basic";
			String valuetype_string = "http://www.w3.org/2001/XMLSchema#string";

			// Subject and patient are written in the same caret-separated form: fiscal code
			// followed by "^^^&" and the fixed assigning-authority root with "&ISO".
			String subject_id = practitioner.FiscalCode + "^^^&2.16.840.1.113883.2.9.4.3.2&ISO";
			String patient_id = patientIdentifier + "^^^&2.16.840.1.113883.2.9.4.3.2&ISO";
			// Asl.Last() keeps only the final character of the ASL code, while the tail repeats
			// CountyId and the full Asl. Example: Asl "101" and CountyId "050" give
			// "ASL1^^^^^&…&ISO^^^^050101". An empty or null Asl makes Last() throw.
			String locality = $"ASL{practitioner.Asl.Last()}^^^^^&2.16.840.1.113883.2.9.4.1.1&ISO^^^^{practitioner.CountyId}{practitioner.Asl}";
			CommonUtils.Utils.FSEINI.ActionIdEnum action_id = service switch {
				CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH or CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE => CommonUtils.Utils.FSEINI.ActionIdEnum.Create,
				CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE => CommonUtils.Utils.FSEINI.ActionIdEnum.Update,
				CommonUtils.Utils.FSEINI.ServiceEnum.DELETE => CommonUtils.Utils.FSEINI.ActionIdEnum.Delete,
				_ => CommonUtils.Utils.FSEINI.ActionIdEnum.Read
			};
			CommonUtils.Utils.FSEINI.PurposeofUseEnum purpose_of_use = service switch {
				CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE or CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE or CommonUtils.Utils.FSEINI.ServiceEnum.DELETE => CommonUtils.Utils.FSEINI.PurposeofUseEnum.PATIENT_CONSENT_OVERRIDE,
				_ => CommonUtils.Utils.FSEINI.PurposeofUseEnum.NORMAL
			};

			// The role is always "APR" and consent is always "true". organization-id falls back to
			// an empty string for a null CountyId, but the REGION_NAMES lookup on the same
			// CountyId would throw first in that case.
			return new List<(String Key, String Value, String Format, String ValueType)> {
				("urn:oasis:names:tc:xacml:2.0:subject:role"		, "APR", format_uri, valuetype_string),
				("urn:oasis:names:tc:xspa:1.0:environment:locality"	, locality, format_uri, valuetype_string),
				("urn:oasis:names:tc:xspa:1.0:subject:purposeofuse"	, $"{purpose_of_use}", format_uri, valuetype_string),
				("urn:oasis:names:tc:xspa:1.0:subject:organization-id"	, practitioner.CountyId ?? "", format_uri, valuetype_string),
				("urn:oasis:names:tc:xspa:1.0:subject:organization"	, MilleFSE.REGION_NAMES[practitioner.CountyId], format_uri, valuetype_string),
				("urn:oasis:names:tc:xacml:1.0:subject:subject-id"	, subject_id, format_uri, valuetype_string),
				("urn:oasis:names:tc:xacml:1.0:resource:resource-id", patient_id, format_uri, valuetype_string),
				("urn:oasis:names:tc:xacml:1.0:action:action-id"	, $"{action_id}", format_uri, valuetype_string),
				("urn:oasis:names:tc:xspa:1.0:resource:patient:consent", "true", format_uri, valuetype_string),
				("SubjectApplicationId"					, SenderApp.CodiceFormazione, format_basic, valuetype_string),
				("SubjectApplicationVendor"				, SenderApp.RegioneSenderApp, format_basic, valuetype_string),
				("SubjectApplicationVersion"				, SenderApp.VersioneAppToConformanceReg, format_basic, valuetype_string)
			};
		}

		/// <summary>
		/// Parses an AdhocQueryResponse into a document list. It returns null for a blank response
		/// and for a non-success status; in the latter case errorList and warningList are filled.
		/// Malformed XML makes XDocument.Parse throw to the caller.
		/// </summary>
		internal static FSEINI.Entities.DocumentsInfoList XDSB_GetDocumentsInfoList(FSEINI.Entities.Practitioner practitioner, String highDocumentTypeFilter, String middleDocumentTypeFilter, String response, out List<(String, String)> errorList, out List<(String, String)> warningList) {
			errorList = new List<(String, String)>();
			warningList = new List<(String, String)>();
			FSEINI.Entities.DocumentsInfoList documentsInfoList = null;

			// A blank response returns null with both lists empty and nothing logged, which
			// callers cannot tell apart from a parse that found no status.
			if (!String.IsNullOrWhiteSpace(response)) {
				XDocument xDoc = XDocument.Parse(response);
				// Elements are matched by local name only, so any namespace prefix works.
				// Contains("Success") accepts a full status URN ending in Success.
				String status = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "AdhocQueryResponse")?.Attribute("status")?.Value;
				if (status?.Contains("Success") == true) {
					documentsInfoList = new FSEINI.Entities.DocumentsInfoList();
					FSEINI.Utils.DocumentTypeInfo.GetInstance(middleDocumentTypeFilter, practitioner.CountyId);
					// Every ExtrinsicObject anywhere in the response becomes one candidate
					// DocumentInfo, in document order.
					foreach (XElement xeExtrinsicObject in xDoc.Descendants().Where(d => d.Name.LocalName == "ExtrinsicObject")) {
						String nodeRepresentationForUtilization = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Classification" && e.Attribute("classificationScheme")?.Value == "urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f")?.Attribute("nodeRepresentation")?.Value ?? "";
						IEnumerable<String> nodeRepresentationForUtilization1 = xeExtrinsicObject.Descendants().Where(e => e.Name.LocalName == "Classification" && e.Attribute("classificationScheme")?.Value == "urn:uuid:2c6b8cb7-8b2a-4051-b291-b1ae6a575ef4").Select(e => e.Attribute("nodeRepresentation")?.Value).Where(v => !String.IsNullOrEmpty(v));
						// Visibility joins the first classification value with every non-empty
						// value of the second scheme. Example: "V" plus "A" and "B" gives "V|A|B";
						// an absent first value with "A" gives "|A".
						String visibility = nodeRepresentationForUtilization; // Visibility = nodeRepresentationForUtilization
						if (nodeRepresentationForUtilization1.Any()) {
							visibility += "|" + String.Join("|", nodeRepresentationForUtilization1);
						}
						// Each missing element or attribute yields null. Dates must match
						// yyyyMMddHHmmss exactly; otherwise they stay at default(DateTime).
						// AuthorFiscalCode keeps only the text before the first '^'.
						var documentInfo = new FSEINI.Entities.DocumentInfo {
							UniqueDocumentIdentifier = xeExtrinsicObject.Attribute("id")?.Value,
							MimeType = xeExtrinsicObject.Attribute("mimeType")?.Value,
							RepositoryIdentifier = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "repositoryUniqueId")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value,
							DocumentIdentifier = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "ExternalIdentifier" && e.Attribute("identificationScheme")?.Value == "urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab")?.Attribute("value")?.Value,
							MiddleDocumentType = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Classification" && e.Attribute("classificationScheme")?.Value == "urn:uuid:f0306f51-975f-434e-a61c-c59651d33983")?.Attribute("nodeRepresentation")?.Value,
							HighDocumentType = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Classification" && e.Attribute("classificationScheme")?.Value == "urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a")?.Attribute("nodeRepresentation")?.Value,
							LowDocumentType = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Classification" && e.Attribute("classificationScheme")?.Value == "urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d")?.Attribute("nodeRepresentation")?.Value,
							PracticeSetting = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Classification" && e.Attribute("classificationScheme")?.Value == "urn:uuid:cccf5598-8b07-4b77-a05e-ae952c785ead")?.Attribute("nodeRepresentation")?.Value,
							AuthorFiscalCode = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "authorPerson")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value?.Split('^')[0],
							AuthorInstitution = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "authorInstitution")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value,
							AuthorRole = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "authorRole")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value,
							Size = xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "size")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value,
							ServiceStartingDate = DateTime.TryParseExact(xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "serviceStartTime")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out DateTime serviceStartingDate) ? serviceStartingDate : default,
							ValidationDate = DateTime.TryParseExact(xeExtrinsicObject.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && e.Attribute("name")?.Value == "creationTime")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Value")?.Value, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out DateTime creationTime) ? creationTime : default,
							VersionInfo = xeExtrinsicObject.Elements().FirstOrDefault(e => e.Name.LocalName == "VersionInfo")?.Attribute("versionName")?.Value,
							Visibility = visibility
						};
						// The high-level filter wins over the middle-level one, and with neither
						// set every document is kept. Example: high filter "A|B" keeps documents
						// whose HighDocumentType is A or B; a document without that classification
						// is dropped.
						Boolean addDocument = false;
						if (!String.IsNullOrEmpty(highDocumentTypeFilter)) {
							addDocument = highDocumentTypeFilter.Split('|').Contains(documentInfo.HighDocumentType);
						} else if (!String.IsNullOrEmpty(middleDocumentTypeFilter)) {
							addDocument = middleDocumentTypeFilter.Split('|').Contains(documentInfo.MiddleDocumentType);
						} else {
							addDocument = true;
						}
						if (addDocument) {
							documentsInfoList.DocumentsInfo.Add(documentInfo);
						}
					}
					// The OK code is set even when filtering removed every entry, so an empty list
					// with OK still means a successful query.
					documentsInfoList.Code = FSEINI.Cores.AbstractCore.OK_CODE;
				} else {
					// Failure details go to the out lists, and the raw response goes to the error
					// log.
					MilleFSE.XDSB_ManageErrorResponse(xDoc, errorList, warningList);
					MilleFSE.LogHelper?.LogError(response);
				}
			}
			return documentsInfoList;
		}

		/// <summary>
		/// Returns the document from a RetrieveDocumentSet-style response. It returns null for a
		/// blank response, a non-success status, a blank Document element or a detached p7m
		/// signature.
		/// </summary>
		internal static FSEINI.Entities.Document XDSB_GetDocument(String response, out List<(String, String)> errorList, out List<(String, String)> warningList) {
			errorList = new List<(String, String)>();
			warningList = new List<(String, String)>();
			FSEINI.Entities.Document document = null;

			if (!String.IsNullOrWhiteSpace(response)) {
				XDocument xDoc = XDocument.Parse(response);
				// Success is read from the first RegistryResponse status, matched by
				// Contains("Success") as in the list parser.
				String status = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "RegistryResponse")?.Attribute("status")?.Value;
				if (status?.Contains("Success") == true) {
					String content = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "Document")?.Value;
					String mimeType = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "mimeType")?.Value;
					if (!String.IsNullOrWhiteSpace(content)) {
						// Invalid Base64 throws here, outside any try, and reaches the caller.
						byte[] contentBytes = Convert.FromBase64String(content);
						// A CMS envelope is unwrapped when present. A detached signature returns
						// null because the content is not inside it, and bytes that are not CMS
						// fall through unchanged.
						try {
							SignedCms p7m = new SignedCms();
							p7m.Decode(contentBytes);
							if (p7m.Detached) { // p7m detached
								return null;
							} else { // p7m not detached
								contentBytes = p7m.ContentInfo.Content;
							}
						} catch {
							// p7m non dispiegato
						}
						// Content keeps the original Base64 string, which may still be the signed
						// envelope, while contentBytes may hold the unwrapped payload used below.
						document = new FSEINI.Entities.Document() {
							Content = content,
							MimeType = mimeType
						};
						// The mimeType element must be present. Prefix matching lets parameters
						// such as a charset follow the type.
						if (mimeType.ToLower().StartsWith("application/pdf")) {
							try {
								// The bytes are converted to PDF/A-3 and the first embedded file
								// is taken as the CDA, in the Base64 form
								// PdfA3_ExtractEmbeddedFiles returns. The PDF itself is kept as
								// the attachment.
								Byte[] pdfByteArray = PdfUtils.PdfToPdfA3Converter(contentBytes);
								String[] embeddedFiles = PdfUtils.PdfA3_ExtractEmbeddedFiles(pdfByteArray);
								if (embeddedFiles != null && embeddedFiles.Count() > 0) {
									String cda = embeddedFiles[0];
									if (!String.IsNullOrEmpty(cda)) {
										document.Cda = cda;
										document.Attachment = document.Content;
										document.AttachmentMimeType = document.MimeType;
									}
								}
							} catch {
								// non è un pdf con cda incorporato
							}
						} else if (mimeType.ToLower().StartsWith("text/x-cda")) {
							// A bare CDA is also stored Base64-encoded, so Document.Cda has the
							// same form in both branches, and there is no attachment.
							try {
								document.Cda = Convert.ToBase64String(contentBytes);
								document.Attachment = null;
								document.AttachmentMimeType = document.MimeType;
							} catch {
								// non è un cda
							}
						}
						// Reached for every non-blank content, even when neither branch recognised
						// the mime type, in which case Cda stays unset.
						document.Code = FSEINI.Cores.AbstractCore.OK_CODE;
					}
				} else {
					MilleFSE.XDSB_ManageErrorResponse(xDoc, errorList, warningList);
					MilleFSE.LogHelper?.LogError(response);
				}
			}
			return document;
		}

		/// <summary>
		/// Success is detected by ReadConsent parsing as a Boolean ("true" or "false", any case),
		/// not by a status attribute. Anything else is treated as an error response.
		/// </summary>
		internal static FSEINI.Entities.FseStatus XDSB_GetFseStatus(String response, out List<(String, String)> errorList, out List<(String, String)> warningList) {
			errorList = new List<(String, String)>();
			warningList = new List<(String, String)>();
			FSEINI.Entities.FseStatus fSEStatus = null;

			if (!String.IsNullOrWhiteSpace(response)) {
				XDocument xDoc = XDocument.Parse(response);
				String readconsentValue = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "ReadConsent")?.Value;
				String documentIdPSS = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "DocumentIDPSS")?.Value;
				String repositoryIdPSS = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "RepositoryIDPSS")?.Value;
				if (Boolean.TryParse(readconsentValue, out Boolean readConsent)) {
					fSEStatus = new FSEINI.Entities.FseStatus() {
						ReadConsent = readConsent,
						DocumentIDPSS = documentIdPSS,
						RepositoryIDPSS = repositoryIdPSS
					};
				} else {
					MilleFSE.XDSB_ManageErrorResponse(xDoc, errorList, warningList);
					MilleFSE.LogHelper?.LogError(response);
				}
			}
			return fSEStatus;
		}

		/// <summary>
		/// Handles two error shapes. If a Fault exists, every GenericError becomes an error entry
		/// prefixed with the first Value element in the whole document. Otherwise each
		/// RegistryError goes to errors or warnings by severity.
		/// </summary>
		private static void XDSB_ManageErrorResponse(XDocument xDoc, List<(String, String)> errorList, List<(String, String)> warningList) {
			//
			// Fault ------------------------------------------------------------------
			if (xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "Fault") is not null) {
				// Example: first Value "Sender" and ErrorCode "E1" produce the entry ("Sender:
				// E1", description).
				String fc = xDoc.Descendants().FirstOrDefault(d => d.Name.LocalName == "Value")?.Value;

				IEnumerable<XElement> xeGenericErrors = xDoc.Descendants().Where(d => d.Name.LocalName == "GenericError");
				if (xeGenericErrors != null) {
					foreach (XElement xeGenericError in xeGenericErrors) {
						String description = xeGenericError.Descendants().FirstOrDefault(d => d.Name.LocalName == "Description")?.Value;
						String errorCode = xeGenericError.Descendants().FirstOrDefault(d => d.Name.LocalName == "ErrorCode")?.Value;
						errorList.Add((fc + ": " + errorCode, description));
					}
				}
			//
			// RegistryError ---------------------------------------------------------------
			} else {
				IEnumerable<XElement> xeRegistryErrors = xDoc.Descendants().Where(d => d.Name.LocalName == "RegistryError");
				if (xeRegistryErrors != null) {
					foreach (XElement xeRegistryError in xeRegistryErrors) {
						// Severity containing ":Error" counts as an error. Any other or missing
						// severity becomes a warning.
						String severity = xeRegistryError.Attribute("severity")?.Value;
						// codeContext and errorCode must both be present: .Value on a missing
						// attribute throws NullReferenceException.
						String location = xeRegistryError.Attribute("codeContext").Value;
						String errorCode = xeRegistryError.Attribute("errorCode").Value;
						if (severity?.Contains(":Error") == true) {
							errorList.Add((errorCode, location));
						} else {
							warningList.Add((errorCode, location));
						}
					}
				}
			}
		}

		/// <summary>
		/// Region "041" goes to its own gateway and every other region to the national one. The
		/// three defaults stay paired: each audience is its URL base followed by its resource base.
		/// </summary>
		internal static String GetDefaultUrlBase(String regionCode)
			=> "041".Equals(regionCode)
				? "https://mtlscoopapp.prov.bz.it"
				: "https://modipa-val.fse.salute.gov.it";

		internal static String GetDefaultAudience(String regionCode)
			=> "041".Equals(regionCode)
				? "https://mtlscoopapp.prov.bz.it/govway/rest/out/ProvinciaAutonomaEvralia/MinisteroSalute/FSEGateway/v1"
				: "https://modipa-val.fse.salute.gov.it/govway/rest/in/FSE/gateway/v1";

		internal static String GetDefaultResourceBase(String regionCode)
			=> "041".Equals(regionCode)
				? "/govway/rest/out/ProvinciaAutonomaEvralia/MinisteroSalute/FSEGateway/v1"
				: "/govway/rest/in/FSE/gateway/v1";

		/// <summary>
		/// Decides whether the regional (SAR) token and header scheme is used instead of the MELSARIX
		/// one. For VALIDATE it depends on validationType: SAR always, SAR_then_MELSARIX only for region
		/// "041". For every other service it depends only on the region being "041".
		/// </summary>
		private static Boolean IsService_SAR(CommonUtils.Utils.FSEINI.ServiceEnum service, String regionCode, CommonUtils.Utils.FSEINI.ValidationType validationType) {
			// Region "041" is the only code treated as SAR here.
			Boolean IsRegion_SAR(String regCode) => "041".Equals(regCode);

			Boolean service_isSAR = false;
			if (CommonUtils.Utils.FSEINI.ServiceEnum.VALIDATE.Equals(service)) {
				// && binds tighter than ||, so this reads SAR || (SAR_then_MELSARIX && region is
				// "041").
				if (CommonUtils.Utils.FSEINI.ValidationType.SAR.Equals(validationType) || CommonUtils.Utils.FSEINI.ValidationType.SAR_then_MELSARIX.Equals(validationType) && IsRegion_SAR(regionCode)) {
					service_isSAR = true;
				}
			} else {
				service_isSAR = IsRegion_SAR(regionCode);
			}
			return service_isSAR;
		}

		/// <summary>
		/// Returns the Evralia token for SAR services in region "041". In every other case,
		/// including a SAR service in another region, it falls back to the MELSARIX token signed with
		/// signCert.
		/// </summary>
		private static String GetAuthJwtToken(CommonUtils.Utils.FSEINI.ServiceEnum service, String subject, String audience, X509Certificate2 signCert, String regionCode, CommonUtils.Utils.FSEINI.ValidationType validationType, Dictionary<String, Object> regionalParams) {
			String authToken = null;
			if (MilleFSE.IsService_SAR(service, regionCode, validationType)) {
				if ("041".Equals(regionCode)) { // BZ
					authToken = MilleFSE.GetAuthJwtTokenEvralia(regionalParams);
				} else {
					LogHelper?.LogInfo("Servizio dichiarato SAR ma funzione recupero token SAR per AUTH non definita.\r\n\r\nPotrebbe essere che è richiesto url SAR ma token MELSARIX, provo a proseguire con l'authToken MELSARIX");
				}
			}
			// Also covers a null result from the Evralia token request, which falls back to the
			// MELSARIX token as well.
			if (authToken == null) {
				authToken = new JwtTokenMELSARIX(subject, audience, signCert).GetAuthToken(); // MELSARIX
			}
			return authToken;
		}

		/// <summary>
		/// Every missing Evralia parameter is collected into one message, so a single exception
		/// lists them all at once instead of failing on the first. The JwtTokenEvralia request uses
		/// its own fixed 5000 ms timeout, independent of the service timeout.
		/// </summary>
		private static String GetAuthJwtTokenEvralia(Dictionary<String, Object> regionalParams) {
			// Values are cast directly, so an entry of the wrong type throws InvalidCastException
			// before any check runs.
			String auth_token_url = (String)regionalParams.GetParameter("auth_token_url");
			X509Certificate2 auth_token_certificate = (X509Certificate2)regionalParams.GetParameter("auth_token_certificate");
			String auth_username = (String)regionalParams.GetParameter("auth_username");
			String auth_password = (String)regionalParams.GetParameter("auth_password");

			// Starts null: += on a null string treats it as empty, so the first missing item
			// becomes the whole text.
			String esito_parametri = null;

			if (String.IsNullOrWhiteSpace(auth_token_url)) {
				esito_parametri += " - endpoint per servizio getTokenByCredentials()" + Environment.NewLine;
			}
			if (auth_token_certificate == null) {
				esito_parametri += " - certificato ssl per servizio getTokenByCredentials()" + Environment.NewLine;
			}
			if (String.IsNullOrWhiteSpace(auth_username)) {
				esito_parametri += " - username di autenticazione per servizio getTokenByCredentials()" + Environment.NewLine;
			}
			if (String.IsNullOrWhiteSpace(auth_password)) {
				esito_parametri += " - password di autenticazione per servizio getTokenByCredentials()" + Environment.NewLine;
			}

			if (!String.IsNullOrWhiteSpace(esito_parametri)) {
				throw new Exception("Parametri regionali per recupero token Jwt assenti (servizio getTokenByCredentials()):" + Environment.NewLine + esito_parametri);
			}

			return new JwtTokenEvralia(auth_token_url, auth_username, auth_password, auth_token_certificate, MilleFSE.LogHelper, 5000).Get();
		}

		/// <summary>
		/// The header name must pair with the token produced by GetSignJwtToken under the same SAR
		/// decision. A Evralia token under the MELSARIX header name, or the reverse, would not match.
		/// </summary>
		private static String GetSignJwtHeaderName(CommonUtils.Utils.FSEINI.ServiceEnum service, String regionCode, CommonUtils.Utils.FSEINI.ValidationType validationType) {
			// Uses the same IsService_SAR decision as GetSignJwtToken, so the header and the token
			// stay in step for each service and region.
			String headerName = null;
			if (MilleFSE.IsService_SAR(service, regionCode, validationType) && "041".Equals(regionCode)) { // BZ
				headerName = "GovWay-Integration";
			}
			if (headerName == null) {
				headerName = "FSE-JWT-Signature"; // MELSARIX
			}
			return headerName;
		}

		private static String GetSignJwtToken(CommonUtils.Utils.FSEINI.ServiceEnum service, String subject, String audience, X509Certificate2 signCert, String regionCode, CommonUtils.Utils.FSEINI.ValidationType validationType, Dictionary<String, Object> regionalParams, String senderAsl, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, String patientId, String documentType, Byte[] documentData) {
			String signToken = null;
			// Only region "041" has a SAR sign-token builder. Other regions marked SAR log the
			// mismatch and continue with MELSARIX.
			if (MilleFSE.IsService_SAR(service, regionCode, validationType)) {
				if ("041".Equals(regionCode)) { // BZ
					signToken = MilleFSE.GetSignJwtTokenEvralia(subject, audience, signCert, service, regionCode, regionalParams, senderAsl, senderApp, patientId, documentType, documentData);
				} else {
					LogHelper?.LogError("Servizio dichiarato SAR ma funzione recupero token SAR per SIGN non definita.\r\n\r\nPotrebbe essere che è richiesto url SAR ma token MELSARIX, provo a proseguire con il signToken MELSARIX");
				}
			}
			if (signToken == null) {
				signToken = new JwtTokenMELSARIX(subject, audience, signCert).GetSignToken(service, regionCode, senderAsl, senderApp, patientId, documentType, documentData);
			}
			return signToken;
		}

		private static String GetSignJwtTokenEvralia(String subject, String audience, X509Certificate2 signCert, CommonUtils.Utils.FSEINI.ServiceEnum service, String senderRegion, Dictionary<String, Object> regionalParams, String senderAsl, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, String patientId, String documentType, Byte[] documentData) {
			// The "sub" claim is always present. For the two status services, the remaining claims
			// are omitted and the payload is just {"sub": subject}.
			var claim_1 = new Dictionary<String, Object> {
				{ "sub", subject }
			};

			// action_id is Delete for DELETE, Update for PATIENT_METADATA_UPDATE and Create for
			// every other service. Purpose is PATIENT_CONSENT_OVERRIDE only for DELETE and
			// PATIENT_METADATA_UPDATE.
			var claim_2 = service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_WID) || service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_TID) ? null : new Dictionary<String, Object> {
				{ "locality", senderAsl },
				{ "subject_role", "APR" },
				{ "person_id", patientId },
				{ "patient_consent", true },
				{ "purpose_of_use", service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.DELETE) || service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE) ? $"{CommonUtils.Utils.FSEINI.PurposeofUseEnum.PATIENT_CONSENT_OVERRIDE}" : $"{CommonUtils.Utils.FSEINI.PurposeofUseEnum.NORMAL}" },
				{ "resource_hl7_type", documentType },
				{ "action_id", service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.DELETE) ? $"{CommonUtils.Utils.FSEINI.ActionIdEnum.Delete}" : service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE) ? $"{CommonUtils.Utils.FSEINI.ActionIdEnum.Update}" : $"{CommonUtils.Utils.FSEINI.ActionIdEnum.Create}" },
				{ "attachment_hash", documentData?.Hash() },
				{ "subject_application_id" , senderApp.CodiceFormazione },
				{ "subject_application_vendor" , senderApp.RegioneSenderApp },
				{ "subject_application_version" , senderApp.VersioneAppToConformanceReg }
			};

			// The two claim sets have disjoint keys, so ToDictionary cannot hit a duplicate key.
			// Null values such as a missing attachment_hash are serialized as JSON null.
			var jsonString = JsonConvert.SerializeObject((claim_2 == null ? claim_1 : claim_1.Concat(claim_2)).ToDictionary(i => i.Key, i => i.Value));

			// The header value is the Base64 of the UTF-8 JSON; no signature is computed in this
			// method.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonString));
		}

		/// <summary>
		/// For region "041" only an AUTH certificate is embedded; a SIGN request returns null and
		/// the caller gets a null signCert. Every other region, including "200", uses the MELSARIX
		/// resources.
		/// </summary>
		public static X509Certificate2 GetEmbeddedCertificate(CommonUtils.Utils.FSEINI.CertificateTypeEnum type, String regionCode, out Byte[] p12_resource, out Byte[] dat_resource) {
			X509Certificate2 cert = null;
			if ("041".Equals(regionCode)) {
				p12_resource = type.Equals(CommonUtils.Utils.FSEINI.CertificateTypeEnum.AUTH) ? Properties.Resources.EVRALIA_AUTH : null;
				dat_resource = type.Equals(CommonUtils.Utils.FSEINI.CertificateTypeEnum.AUTH) ? Properties.Resources.EVRALIA_AUTH_ENCRYPTED : null;
			} else {
				p12_resource = type.Equals(CommonUtils.Utils.FSEINI.CertificateTypeEnum.AUTH) ? Properties.Resources.MELSARIX_AUTH : Properties.Resources.MELSARIX_SIGN;
				dat_resource = type.Equals(CommonUtils.Utils.FSEINI.CertificateTypeEnum.AUTH) ? Properties.Resources.MELSARIX_AUTH_ENCRYPTED : Properties.Resources.MELSARIX_SIGN_ENCRYPTED;
			}
			if (p12_resource != null) {
				// The .dat resource holds the encrypted P12 password as UTF-8 text, decrypted with
				// the SignerHelper key before the P12 is opened.
				String p12_pass = Crypto.Decrypt(Encoding.UTF8.GetString(dat_resource), SignerHelper.GetKey(), false);
				// The key is imported into the machine key store, persisted and marked exportable.
				// A wrong password makes the X509Certificate2 constructor throw.
				cert = new X509Certificate2(p12_resource, p12_pass, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet) ?? throw new Exception("Certificato embedded non valido o password embedded errata.");
			}
			if (cert != null) {
				// The log label names region "200" as LANVEDOR, although it loaded the MELSARIX
				// resources above.
				MilleFSE.LogHelper?.LogInfo($"Utilizzato certificato embedded per {type} " + ("041".Equals(regionCode) ? "EVRALIA" : "200".Equals(regionCode) ? "LANVEDOR" : "MELSARIX") + $":\r\n\r\n{cert.Subject}\r\n{cert.Thumbprint}");
			}
			return cert;
		}

		//
		// static
		internal static Byte[] SignPdf(Byte[] pdfByteArray, X509Certificate2 padesCertificate, Byte[] padesP12, Byte[] padesDat, String regionCode, Dictionary<String, Object> regionalParams) {
			// Signing depends only on the region: "041" signs with regionalParams, and every other
			// region uses the PAdES certificate, or the P12 bytes and encrypted password.
			return "041".Equals(regionCode)
				? SignHelperEvralia.SignPdfEvralia(pdfByteArray, regionalParams)
				: SignerHelper.SignPdfAuto(pdfByteArray, padesCertificate, padesP12, padesDat);
		}

		private static Boolean CallFseService(
			CommonUtils.Utils.FSEINI.ServiceEnum service,
			(String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,
			(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp,
			ref String workflowInstanceId,
			out String traceId,
			out String errorMessage,
			out SoapManager.Severity errorSeverity,
			Dictionary<String, Object> serviceParams,
			Dictionary<String, Object> regionalParams = null,
			Int32 timeout = 10000,
			X509Certificate2 forcedSignCertificate = null,
			X509Certificate2 forcedAuthCertificate = null,
			String forcedUrlBase = null,
			String forcedAudience = null,
			String forcedResourceBase = null) {

			// Assigned first because it is an out parameter. STATUS_BY_TID overwrites it with the
			// requested trace id below.
			traceId = String.Empty;
			Boolean success = false;
			try {
				// -- general in
				Byte[] pdfByteArray = null;
				String embeddedCda = null;
				String documentTypeCode = null;
				String documentTypeCodeSystem = null;
				String documentClassCode = null;
				String patientId = null;
				String uniqueIdToSend = null;
				String uniqueIdToUpdateOrDelete = null;
				String entryUUIDToUpdateOrDelete = null;
				String visibility = null;
				String versionInfo = null;
				String jsonInputParams = null;
				Boolean isSSN = false;
				object inputParams = null;
				// -- service
				CommonUtils.Utils.FSEINI.ValidationType validationType = CommonUtils.Utils.FSEINI.ValidationType.SAR_then_MELSARIX;
				// Each read uses the dictionary indexer and an explicit cast, so a missing key or
				// a wrongly typed value throws and is rethrown after logging.
				switch (service) {
					case CommonUtils.Utils.FSEINI.ServiceEnum.VALIDATE:
					case CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH:
					case CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE: {
						pdfByteArray = (Byte[])serviceParams["pdfByteArray"];
						embeddedCda = (String)serviceParams["embeddedCda"];
						jsonInputParams = (String)serviceParams["jsonInputParams"];
						if (service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.VALIDATE)) {
							validationType = (CommonUtils.Utils.FSEINI.ValidationType)serviceParams["validationType"];
						} else if (service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH)) {
							visibility = (String)serviceParams["visibility"];
							isSSN = (Boolean)serviceParams["isSSN"];
							uniqueIdToSend = (String)serviceParams["uniqueIdToSend"];
						} else if (service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE)) {
							visibility = (String)serviceParams["visibility"];
							isSSN = (Boolean)serviceParams["isSSN"];
							uniqueIdToSend = (String)serviceParams["uniqueIdToSend"];
							entryUUIDToUpdateOrDelete = (String)serviceParams["entryUUIDToUpdateOrDelete"];
							uniqueIdToUpdateOrDelete = (String)serviceParams["uniqueIdToUpdateOrDelete"];
						}
						// A missing CDA is recovered from the PDF's first embedded file. The
						// patient id, type code, code system and class code are then all read from
						// the CDA.
						embeddedCda = embeddedCda ?? Encoding.UTF8.GetString(Convert.FromBase64String(PdfUtils.PdfA3_ExtractEmbeddedFiles(pdfByteArray)[0]));
						XDocument xCda = XDocument.Parse(embeddedCda);
						patientId = MilleFSE.GetPatientIdFromCda(xCda);
						documentTypeCode = MilleFSE.GetDocumentTypeCode(xCda);
						documentTypeCodeSystem = MilleFSE.GetDocumentTypeCodeSystem(xCda);
						// Only one type code has a class mapping, so VALIDATE, PUBLISH and REPLACE
						// throw for a CDA of any other type. Example: "60591-5" maps to "SUM".
						documentClassCode = MilleFSE.GetDocumentClassCode(documentTypeCode);
					}
					break;
					case CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE: {
						patientId = (String)serviceParams["patientId"];
						entryUUIDToUpdateOrDelete = (String)serviceParams["entryUUIDToUpdateOrDelete"];
						uniqueIdToUpdateOrDelete = (String)serviceParams["uniqueIdToUpdateOrDelete"];
						visibility = (String)serviceParams["visibility"];
						isSSN = (Boolean)serviceParams["isSSN"];
						versionInfo = (String)serviceParams["versionInfo"];
						documentClassCode = (String)serviceParams["classCode"];
						documentTypeCode = (String)serviceParams["typeCode"];
						// The metadata update carries no CDA, so the code system paired with the
						// caller's typeCode is fixed here.
						documentTypeCodeSystem = "2.16.840.1.113883.6.1";
						inputParams = serviceParams["objInputParams"];
					}
					break;
					case CommonUtils.Utils.FSEINI.ServiceEnum.DELETE: {
						patientId = (String)serviceParams["patientId"];
						entryUUIDToUpdateOrDelete = (String)serviceParams["entryUUIDToUpdateOrDelete"];
						uniqueIdToUpdateOrDelete = (String)serviceParams["uniqueIdToUpdateOrDelete"];
					}
					break;
					//
					case CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_WID: {
						// Writes the requested id into the ref parameter so the REST path can
						// build /status/{workflowInstanceId}.
						workflowInstanceId = (String)serviceParams["workflowInstanceId"];
					}
					break;
					case CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_TID: {
						traceId = (String)serviceParams["traceId"];
					}
					break;
				}
				// certificates and service
				X509Certificate2 signCert = forcedSignCertificate ?? MilleFSE.GetEmbeddedCertificate(CommonUtils.Utils.FSEINI.CertificateTypeEnum.SIGN, sender.RegioneSender, out Byte[] p12_resource_SIGN, out Byte[] dat_resource_SIGN);
				// For region "041", SIGN yields null while AUTH yields the Evralia certificate,
				// which becomes the TLS client certificate.
				X509Certificate2 authCert = forcedAuthCertificate ?? MilleFSE.GetEmbeddedCertificate(CommonUtils.Utils.FSEINI.CertificateTypeEnum.AUTH, sender.RegioneSender, out Byte[] p12_resource_AUTH, out Byte[] dat_resource_AUTH);

				// Only region "200" writes go to SOAP. Region "200" validation and status queries
				// still use REST. A null RegioneSender throws here.
				if (sender.RegioneSender.Equals("200") && (CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH.Equals(service) || CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE.Equals(service) || CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE.Equals(service) || CommonUtils.Utils.FSEINI.ServiceEnum.DELETE.Equals(service))) {
					// se la regione è la 200 uso soap (per le sole publish, replace, correzione metadati, remove)
					success = MilleFSE.CallFseServiceSoap(
						service,
						sender,
						senderApp,
						ref workflowInstanceId,
						ref traceId,
						out errorMessage,
						out errorSeverity,
						regionalParams,
						timeout,
						forcedUrlBase,
						forcedAudience,
						forcedResourceBase,
						pdfByteArray,
						embeddedCda,
						visibility,
						isSSN,
						versionInfo,
						jsonInputParams,
						inputParams,
						documentClassCode,
						documentTypeCode,
						documentTypeCodeSystem,
						patientId,
						uniqueIdToSend,
						uniqueIdToUpdateOrDelete,
						entryUUIDToUpdateOrDelete,
						validationType,
						signCert,
						authCert);
				} else {
					// altrimenti rest
					success = MilleFSE.CallFseServiceRest(
						service,
						sender,
						senderApp,
						ref workflowInstanceId,
						ref traceId,
						out errorMessage,
						out errorSeverity,
						regionalParams,
						timeout,
						forcedUrlBase,
						forcedAudience,
						forcedResourceBase,
						pdfByteArray,
						embeddedCda,
						visibility,
						isSSN,
						versionInfo,
						jsonInputParams,
						inputParams,
						documentClassCode,
						documentTypeCode,
						documentTypeCodeSystem,
						patientId,
						uniqueIdToSend,
						uniqueIdToUpdateOrDelete,
						entryUUIDToUpdateOrDelete,
						validationType,
						signCert,
						authCert);
				}
			} catch (Exception ex) {
				// Logs and rethrows: the instance wrappers turn the exception into a false result.
				MilleFSE.LogHelper?.LogError(ex.Message, ex);
				throw ex;
			}
			return success;
		}

		/// <summary>
		/// SOAP (XDS.b) path, used only for region "200" writes. The core instance is cast to
		/// LanvedorCore whenever an endpoint override is configured, so this path relies on
		/// CoreFactory returning that type for "200".
		/// </summary>
		private static Boolean CallFseServiceSoap(
			CommonUtils.Utils.FSEINI.ServiceEnum service,
			(String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,
			(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp,
			ref String workflowInstanceId,
			ref String traceId,
			out String errorMessage,
			out SoapManager.Severity errorSeverity,
			Dictionary<String, Object> regionalParams,
			Int32 timeout,
			String forcedUrlBase,
			String forcedAudience,
			String forcedResourceBase,
			Byte[] pdf,
			String embeddedCda,
			String visibility,
			Boolean isSSN,
			String versionInfo,
			String jsonInputParams,
			object inputParams,
			String documentClassCode,
			String documentTypeCode,
			String documentTypeCodeSystem,
			String patientId,
			String uniqueIdToSend,
			String uniqueIdToUpdateOrDelete,
			String entryUUIDToUpdateOrDelete,
			CommonUtils.Utils.FSEINI.ValidationType validationType, // =>serviceParams
			X509Certificate2 signCert,
			X509Certificate2 authCert) {

			// Example: type code "T" with code system "S" gives "('T^^S')".
			String documentType = $"('{documentTypeCode}^^{documentTypeCodeSystem}')";

			// The core is chosen by region. The endpoint overrides below cast it to LanvedorCore.
			FSEINI.IFSEINICore fse = CoreFactory.GetCoreInstance(sender.RegioneSender, regionalParams);

			// Example for region "200" and PUBLISH:
			// "FSE_SERVER_endpoint_200_DocumentProvideAndRegister".
			String constructKey(String serviceName) => $"FSE_SERVER_endpoint_{sender.RegioneSender}_{serviceName}";

			String service_name;
			String service_url;
			switch (service) {
				case CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH:
				case CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE:
					service_name = "DocumentProvideAndRegister";
					// A blank property leaves the core's own endpoint in place. PUBLISH and
					// REPLACE share the same endpoint key.
					service_url = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", constructKey(service_name), sender.RegioneSender);
					if (!String.IsNullOrWhiteSpace(service_url)) {
						((FSEINI.Cores.LanvedorCore)fse).DocumentProvideAndRegisterEndpoint = service_url;
					}
					break;

				case CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE:
					service_name = "UpdateDocumentSet";
					service_url = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", constructKey(service_name), sender.RegioneSender);
					if (!String.IsNullOrWhiteSpace(service_url)) {
						((FSEINI.Cores.LanvedorCore)fse).UpdateDocumentSetEndpoint = service_url;
					}
					break;

				case CommonUtils.Utils.FSEINI.ServiceEnum.DELETE:
					service_name = "RemoveDocuments";
					service_url = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", constructKey(service_name), sender.RegioneSender);
					if (!String.IsNullOrWhiteSpace(service_url)) {
						((FSEINI.Cores.LanvedorCore)fse).RemoveDocumentsEndpoint = service_url;
					}
					break;

				default:
					// Any service without an XDS.b operation is rejected before a practitioner is
					// built or anything is sent.
					throw new ArgumentOutOfRangeException("service", $"No XDS.b action mapping for ServiceEnum value: {service}");
			}

			// The practitioner is built entirely from the sender tuple; CountyId is the sender
			// region.
			var practitioner = new FSEINI.Entities.Practitioner() {
				FiscalCode = sender.Cf,
				CountyId = sender.RegioneSender,
				Asl = sender.Asl,
				Surname = sender.Cognome,
				Name = sender.Nome
			};

			// workflowInstanceId is passed through as received, typically the one from validation.
			// Neither it nor traceId is written back on this path.
			var outcome = fse.DocumentSend(practitioner, patientId, pdf, visibility, isSSN, versionInfo, uniqueIdToSend, uniqueIdToUpdateOrDelete, entryUUIDToUpdateOrDelete, workflowInstanceId, documentClassCode, documentType, service);

			Boolean success;
			// Only the core's OK code counts as success.
			if (outcome.Code == FSEINI.Cores.AbstractCore.OK_CODE) {
				success = true;
				errorMessage = String.Empty;
				errorSeverity = SoapManager.Severity.None;
			} else if (outcome.Code == "500") {
				success = false;
				errorMessage = !String.IsNullOrEmpty(outcome.Error) ? outcome.Error : (!String.IsNullOrEmpty(outcome.Warning) ? outcome.Warning : " - WARNING: problemi di rete");
				errorSeverity = SoapManager.Severity.Warning;
			} else if (!String.IsNullOrWhiteSpace(outcome.Error)) {
				success = false;
				// Error and warning are joined by a newline. A null warning is joined as empty
				// text, leaving a trailing newline.
				errorMessage = String.Join(Environment.NewLine, new string[] { outcome.Error, outcome.Warning });
				errorSeverity = SoapManager.Severity.Error;
			} else if (!String.IsNullOrWhiteSpace(outcome.Warning)) {
				success = false;
				errorMessage = outcome.Warning;
				errorSeverity = SoapManager.Severity.Warning;
			} else {
				success = false;
				errorMessage = " - ERROR: problema sconosciuto";
				errorSeverity = SoapManager.Severity.Error;
			}
			return success;
		}

		/// <summary>
		/// REST path to the national gateway, or to the Evralia gateway for region "041". It builds
		/// the resource path, tokens and body per service, executes once with no retry, and reads
		/// workflowInstanceId and traceID back from the JSON response.
		/// </summary>
		private static Boolean CallFseServiceRest(
			CommonUtils.Utils.FSEINI.ServiceEnum service,
			(String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender,
			(String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp,
			ref String workflowInstanceId,
			ref String traceId,
			out String errorMessage,
			out SoapManager.Severity errorSeverity,
			Dictionary<String, Object> regionalParams,
			Int32 timeout,
			String forcedUrlBase,
			String forcedAudience,
			String forcedResourceBase,
			Byte[] pdf,
			String embeddedCda,
			String visibility,
			Boolean isSSN,
			String versionInfo,
			String jsonInputParams,
			object inputParams,
			String documentClassCode,
			String documentTypeCode,
			String documentTypeCodeSystem,
			String patientId,
			String uniqueIdToSend,
			String uniqueIdToUpdateOrDelete,
			String entryUUIDToUpdateOrDelete,
			CommonUtils.Utils.FSEINI.ValidationType validationType, // =>serviceParams
			X509Certificate2 signCert,
			X509Certificate2 authCert) {

			Boolean success = false;
			errorMessage = String.Empty;
			errorSeverity = SoapManager.Severity.None;

			// Same "('code^^system')" form as on the SOAP path. It goes into the Evralia sign
			// claim resource_hl7_type.
			String documentType = $"('{documentTypeCode}^^{documentTypeCodeSystem}')";

			// == service
			Method method;
			String resourcePath;
			// Example: REPLACE with uniqueIdToUpdateOrDelete "U1" becomes PUT /documents/U1, and
			// STATUS_BY_TID with trace "T1" becomes GET /status/search/T1. Unmapped services fall
			// back to GET on the bare resource base.
			switch (service) {
				case CommonUtils.Utils.FSEINI.ServiceEnum.VALIDATE: {
					method = Method.Post;
					resourcePath = "/documents/validation";
				}
				break;
				case CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH: {
					method = Method.Post;
					resourcePath = "/documents";
				}
				break;
				case CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE: {
					method = Method.Put;
					resourcePath = $"/documents/{uniqueIdToUpdateOrDelete}";
				}
				break;
				case CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE: {
					method = Method.Put;
					resourcePath = $"/documents/{uniqueIdToUpdateOrDelete}/metadata";
				}
				break;
				case CommonUtils.Utils.FSEINI.ServiceEnum.DELETE: {
					method = Method.Delete;
					resourcePath = $"/documents/{uniqueIdToUpdateOrDelete}";
				}
				break;
				//
				case CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_WID: {
					method = Method.Get;
					resourcePath = $"/status/{workflowInstanceId}";
				}
				break;
				case CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_TID: {
					method = Method.Get;
					resourcePath = $"/status/search/{traceId}";
				}
				break;

				default: {
					method = Method.Get;
					resourcePath = String.Empty;
				}
				break;
			}

			// variabili per sicurezza e logging
			String apiUrl = forcedUrlBase ?? MilleFSE.GetDefaultUrlBase(sender.RegioneSender);
			String audience = forcedAudience ?? MilleFSE.GetDefaultAudience(sender.RegioneSender);
			String resource = $"{forcedResourceBase ?? MilleFSE.GetDefaultResourceBase(sender.RegioneSender)}{resourcePath}";
			// Token subject in the same caret-separated fiscal-code form used for SOAP attribute
			// statements.
			String subject = $"{sender.Cf}^^^&2.16.840.1.113883.2.9.4.3.2&ISO";
			String authToken = GetAuthJwtToken(service, subject, audience, signCert, sender.RegioneSender, validationType, regionalParams);
			// The unsigned or signed PDF bytes are passed so the sign token can carry a hash of
			// the document. For services without a PDF, this is null.
			String signToken = GetSignJwtToken(service, subject, audience, signCert, sender.RegioneSender, validationType, regionalParams, sender.Asl, senderApp, patientId, documentType, pdf);

			// == call 
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.ServerCertificateValidationCallback = (a, b, c, d) => d == SslPolicyErrors.None;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			// authCert is presented as the TLS client certificate, the timeout is in milliseconds,
			// and the server certificate is accepted only when it has no policy errors.
			var options = new RestClientOptions(apiUrl) {
				ClientCertificates = new X509CertificateCollection { authCert },
				Timeout = TimeSpan.FromMilliseconds(timeout),
				UseDefaultCredentials = false,
				RemoteCertificateValidationCallback = (c, d, e, g) => {
					return g == SslPolicyErrors.None;
				}
			};
			var client = new RestClient(options);
			// resource is relative to apiUrl, so a forced resource base must begin with '/' just
			// as the defaults do.
			var request = new RestRequest(resource, method){
				RequestFormat = DataFormat.Json
			};
			request.AddHeader("Authorization", $"Bearer {authToken}");
			// The header name follows the same SAR decision as the token built above.
			request.AddHeader(GetSignJwtHeaderName(service, sender.RegioneSender, validationType), signToken);
			request.AddHeader("Accept", "application/json");
			// per stati non servono altri param
			if (service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.VALIDATE) || service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PUBLISH) || service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.REPLACE) || service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE)) {
				// VALIDATE, PUBLISH and REPLACE send multipart form data: a JSON part named
				// requestBody and the PDF as "cda.pdf" in the part named file. The metadata update
				// sends a plain JSON body.
				request.AlwaysMultipartFormData = !service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE);
				request.AddHeader("Content-Type", service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE) ? "application/json" : "multipart/form-data");
				if (!service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.PATIENT_METADATA_UPDATE)) {
					request.AddParameter(new BodyParameter("requestBody", jsonInputParams, "application/json", DataFormat.None));
					request.AddFile("file", pdf, "cda.pdf", "application/pdf");
				} else {
					request.AddJsonBody(inputParams);
				}
			}
			// sicurezza e logging
			MilleFSE.LogHelper?.LogRequest(embeddedCda, $"FSE_2.0_PS_{service}_embedded_CDA", ".xml");
			MilleFSE.LogHelper?.LogRequest(MilleFSE.HideSecrets(JsonConvert.SerializeObject(request), authToken, signToken), $"FSE_2_0_PS_{service}_SERIALIZED", ".json");

			// Synchronous call with no retry. A transport failure comes back as a response whose
			// StatusCode is 0, handled below.
			RestResponse response = client.Execute(request);

			MilleFSE.LogHelper?.LogResponse(MilleFSE.HideSecrets(JsonConvert.SerializeObject(response), authToken, signToken), $"FSE_2_0_PS_{service}_SERIALIZED", ".json");

			// result
			if (response != null) {
				String responseContent = response?.Content;
				// Content that is not valid JSON makes DeserializeObject throw, which
				// CallFseService logs and rethrows. Missing properties yield null and then empty
				// strings.
				dynamic responseObj = responseContent != null ? JsonConvert.DeserializeObject(responseContent) : null;
				workflowInstanceId = (String)responseObj?.workflowInstanceId ?? String.Empty;
				traceId = (String)responseObj?.traceID ?? String.Empty;

				// Only 200 and 201 count as success; any other status, including other 2xx codes,
				// is a failure.
				success = response?.StatusCode == HttpStatusCode.OK || response?.StatusCode == HttpStatusCode.Created;
				if (success) {
					String success_log = $"PS_{service} -> success!";
					if (service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_WID) || service.Equals(CommonUtils.Utils.FSEINI.ServiceEnum.STATUS_BY_TID)) {
						// For status queries, the pretty-printed response body is the useful
						// output and goes only to the info log.
						success_log += Environment.NewLine + Environment.NewLine + JToken.Parse(responseContent).ToString(Formatting.Indented);
					}
					MilleFSE.LogHelper?.LogInfo(success_log);
				} else {
					// Error text preference: the JSON detail field first (serialized, so it
					// appears quoted), then the body plus the value of the fifteenth response
					// header when at least fifteen exist, then the inner transport exception
					// message.
					String detail = (String)responseObj?.detail;
					errorMessage = detail != null
						? JsonConvert.SerializeObject(detail, Formatting.Indented)
						: responseContent != null || response?.Headers != null
							? responseContent + Environment.NewLine + Environment.NewLine + (response?.Headers?.Count >= 15 ? response?.Headers?.ElementAt(14).Value : "")
							: response?.ErrorException?.InnerException?.Message;
					// Example: StatusCode 0 with inner message "X" gives "server momentaneamente
					// non raggiungibile (: X)". With no message at all, it ends in "(TIMEOUT)".
					if (response?.StatusCode == 0) {
						errorMessage = $"server momentaneamente non raggiungibile ({(!String.IsNullOrEmpty(errorMessage) ? $": {errorMessage}" : "TIMEOUT")})";
					}
					MilleFSE.LogHelper?.LogError(errorMessage);
				}
			}
			// On this path errorSeverity stays None even when success is false.
			return success;
		}

		/// <summary>
		/// Replaces every occurrence of each non-empty secret with "***". Empty secrets are skipped
		/// because String.Replace rejects an empty search value.
		/// </summary>
		private static String HideSecrets(String text, params String[] secrets) {
			if (text == null) {
				return text;
			}
			foreach (String secret in secrets) {
				if (!String.IsNullOrEmpty(secret)) {
					text = text.Replace(secret, "***");
				}
			}
			return text;
		}

		/// <summary>
		/// Prefers the workflow id and falls back to the trace id; with both blank, it sends
		/// nothing. Its outcome is visible only in the log written by CallFseServiceRest.
		/// </summary>
		private static void ShowTransactionStatus(String workflowInstanceId, String traceId, (String Cf, String RegioneSender, String Asl, String Cognome, String Nome) sender, (String CodiceFormazione, String RegioneSenderApp, String VersioneAppToConformanceReg) senderApp, out String errorMessage, out SoapManager.Severity errorSeverity, Dictionary<String, Object> regionalParams = null, Int32 timeout = 10000, X509Certificate2 forcedSignCertificate = null, X509Certificate2 forcedAuthCertificate = null, String forcedUrlBase = null, String forcedAudience = null, String forcedResource = null) {
			errorMessage = String.Empty;
			errorSeverity = SoapManager.Severity.None;

			if (!String.IsNullOrWhiteSpace(workflowInstanceId)) { // ..by workflowInstanceId
				MilleFSE.GetTransactionStatusByWorkflowInstanceId(workflowInstanceId, sender, senderApp, out String traceId2, out errorMessage, out errorSeverity, regionalParams, timeout, forcedSignCertificate, forcedAuthCertificate, forcedUrlBase, forcedAudience, forcedResource);
			} else if (!String.IsNullOrWhiteSpace(traceId)) { // by traceId
				MilleFSE.GetTransactionStatusByTraceId(traceId, sender, senderApp, out errorMessage, out errorSeverity, regionalParams, timeout, forcedSignCertificate, forcedAuthCertificate, forcedUrlBase, forcedAudience, forcedResource);
			}
		}

		private static String GetPatientCfFromCda(XDocument xdoc) {
			//
			// patient id=CF ---------------------------------------------------------------
			XNamespace ns = "urn:hl7-org:v3";
			String patientCfRoot = "2.16.840.1.113883.2.9.4.3.2";
			// Takes the extension of the first patientRole/id whose root equals the fixed
			// fiscal-code root. It returns null when no such id exists.
			return xdoc?.Descendants(ns + "patientRole")
				?.Elements(ns + "id")
				?.Where(e => e.Attribute("root")?.Value?.Equals(patientCfRoot) == true)
				?.FirstOrDefault()
				?.Attribute("extension")?.Value;
		}

		/// <summary>
		/// The patient id sent to the gateway is the fiscal code found in the CDA.
		/// </summary>
		private static String GetPatientIdFromCda(XDocument xdoc) 
			=> MilleFSE.GetPatientCfFromCda(xdoc);

		private static String GetDocumentIdFromCda(XDocument xCda) {
			//
			// documentId ---------------------------------------------------------
			XNamespace ns = "urn:hl7-org:v3";
			// Uses the first HL7 id element in document order. Example: root "R" and extension "E"
			// give "R^E", and a CDA without any id yields "^".
			String document_id_root = xCda?.Descendants(ns + "id")?.FirstOrDefault()?.Attribute("root")?.Value;
			String document_id_extension = xCda?.Descendants(ns + "id")?.FirstOrDefault()?.Attribute("extension")?.Value;
			return document_id_root + "^" + document_id_extension;
		}

		private static String GetDocumentTypeCode(XDocument xCda) {
			//
			// codice -------------------------------------------------------------
			XNamespace ns = "urn:hl7-org:v3";
			// The first HL7 code element in document order supplies the type code, and
			// GetDocumentTypeCodeSystem reads codeSystem from that same element.
			return xCda?.Descendants(ns + "code")?.FirstOrDefault()?.Attribute("code")?.Value;
		}

		private static String GetDocumentTypeCodeSystem(XDocument xCda) {
			//
			// codice -------------------------------------------------------------
			XNamespace ns = "urn:hl7-org:v3";
			return xCda?.Descendants(ns + "code")?.FirstOrDefault()?.Attribute("codeSystem")?.Value;
		}

		private static String GetDocumentClassCode(String typeCode) {
			// Only this one type code has a class mapping. Any other value, including null, throws
			// ArgumentOutOfRangeException.
			return typeCode == "60591-5"
				? "SUM"
				: throw new ArgumentOutOfRangeException("typeCode", "No classCode mapping for typeCode: " + typeCode);
		}
	}
}
