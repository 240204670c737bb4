#region

using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Lumir;
using Elvetia.Millewin.Contract;
using Elvetia.Queueconsumer.Plugins.Plugin_Basilicata_LUMIR.Properties;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

#endregion

namespace Elvetia.Queueconsumer.Plugins.Plugin_Basilicata_LUMIR
{
	public class Plugin : PluginBASE
	{
		private static readonly ILog Log = log4net.LogManager.GetLogger(typeof(Plugin));
		private Servizi server;

		public Plugin() : base()
		{
			this.server = new Servizi();
			try
			{
				this.projectId = PluginSettings.ProjectId;
				this.serverName = PluginSettings.ServerName;
				this.regionCode = PluginSettings.RegionCode;
				// If reading the settings throws, only the stack trace is logged and the fields
				// keep their defaults.
				this.isLoginRequested = false;
			}
			catch (Exception e)
			{
				Log.Error(e.StackTrace);
			}
		}

		protected override string GetProjectId()
		{
			return PluginSettings.ProjectId;
		}

		protected override bool PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri)
		{
			return true;
		}

		protected override void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri)
		{
			X509Certificate2 certificato = null;
			try
			{
				//ottengo l'impegnativa da associare alla ricetta
				var idMedico = parametri.GetParameter(QueueParameterName.IDMWEB);
				var idUser = IdMwUser.GetIdMw(parametri.GetParameter(QueueParameterName.IDMEDICO));
				var idImpegnativa = parametri.GetParameter(QueueParameterName.NRICETTA);
				var user = Globals.Millewin.GetProfessionista(idUser);
				var codicePaziente = parametri.GetParameter(QueueParameterName.PAZIENTE);
				var paziente = Globals.Millewin.GetPaziente(codicePaziente);

				var xml = GetPublImpegnativa(codicePaziente, idImpegnativa, Globals.Millewin);

				// The referral XML must be added before CreaMessaggio, which receives these
				// parameters.
				parametri.AddParameter(QueueParameterName.XML_IMPEGNATIVA, xml);

				var messaggio =
					server.CreaMessaggio(user.CodiceFiscale, //codice fiscale medico
						user.Nome, //nome medico
						user.Cognome, //cognome medico
						paziente.CodiceFiscale, //codice fiscale paziente
						parametri); //i parametri della ricetta web

				// The empty tax code check runs only after the message is built: the row is
				// marked ERROR here and the send below is skipped.
				if (user.CodiceFiscale == string.Empty)
				{
					row.Data = string.Empty;
					UpdateRow(row, QueueStatusName.ERROR, string.Empty, NotifyType.ERROR,
						"I codici fiscali non sono impostati");
					return;
				}

				//ottengo le credenziali da usare per la comunicazione http
				Credenziali cred = EncryptedCredentialsWrapper.GetCredenziali(PluginSettings.RegionCode,
					false,
					string.Empty,
					Globals.Millewin.User,
					out certificato,
					"_uid",
					true);
				string user_login = cred.Username;
				string password_login = cred.Password;
				var ws_result = server.SetEvent(messaggio, user_login, password_login);
				var risposta = ws_result as LumirResponseHelper;
				if (risposta != null)
				{
					// Outcome code "4" is the only reply treated as a failure; any other code
					// counts as success and takes the protocol from the first HL7 attachment of
					// the sent message.
					if (risposta.CodiceEsito == "4")
					{
						row.Response = risposta.MessaggioEsito;
						throw new Exception(risposta.MessaggioEsito);
					}
					else
					{
						row.Response = risposta.MessaggioEsito;
						// The cast holds only when the message item is a publication; any other
						// item type throws and the row is marked ERROR.
						row.Protocol = ((Pubblicazione_Type)messaggio.Item).AllegatiHL7[0].HL7ID.extension;
					}
				}
				else
				{
					// A result that is neither a reply nor a SOAP fault throws nothing, so the row
					// falls through and is marked PROCESSED.
					var exception = ws_result as SoapFaultHelper;
					if (exception != null)
					{
						row.Response = exception.Code + " / " + exception.Reason;
						throw new Exception(row.Response);
					}
				}

				UpdateRow(row, QueueStatusName.PROCESSED, string.Empty, NotifyType.SUCCESS, string.Empty);
			}
			catch (Exception ex)
			{
				// Every failure, including the thrown outcome and fault texts, ends here, so a row
				// is never left without a final status.
				UpdateRow(row, QueueStatusName.ERROR, ex.Message, NotifyType.ERROR, ex.Message);
			}
		}

		/// <summary>
		/// restituisco l'impegnativa da stampare
		/// </summary>
		/// <param name="idPaziente"></param>
		/// <param name="idImpegnativa"></param>
		/// <param name="millewin"></param>
		/// <returns></returns>
		public static string GetPublImpegnativa(string idPaziente, string idImpegnativa, IMillewin millewin)
		{
			// Invalid XML characters are stripped before the transform, which would otherwise fail
			// on them.
			string cda2 = millewin.GeneraXmlImpegnativaString(idPaziente, idImpegnativa).RemoveXmlInvalidChar();
			string xsl =
				ManagerProxy.getInstance().
					XsltManager.getResource("XSLTImpegnativaPDFLumir");

			return cda2.TransformXml(xsl, ManagerProxy.getInstance().XmlResolver);
		}


		#region LockService

		/// <summary>
		/// setto lo stato di LockService
		/// </summary>
		/// <param name="lockService">stato di LockService</param>
		public override void Set_LockService(bool lockService)
		{
			// The change stays in memory until Save_LockService is called.
			Settings.Default.LockService = lockService;
		}

		/// <summary>
		/// controllo se è attivo il LockService
		/// </summary>
		/// <returns>se true -> stato di servizio bloccato</returns>
		public override bool Get_LockService()
		{
			return Properties.Settings.Default.LockService;
		}

		/// <summary>
		/// salvo lo stato di LockService,
		/// questo valore sarà mantenuto anche dopo il riavvio del programma
		/// </summary>
		public override void Save_LockService()
		{
			Settings.Default.Save();
		}

		#endregion
	}
}
