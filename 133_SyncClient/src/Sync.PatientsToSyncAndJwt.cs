/*
 * Moves prescription queue batches, patient lists and whole-user data between the local store and
 * a cloud sync service, and asks the service for a user name with Basic credentials.
 * SyncPrescriptions2 pages through batches by a time cursor: on the SERVER side it pulls pages
 * with ExecuteSyncCall and stores them with SyncEngine.PrescriptionDo, and on the CLIENT side it
 * reads pages from PrescriptionDo and uploads them. The patient lookups either post to a
 * GetPatientListToSync endpoint or query MilleDbStorage. Remote calls share the _header field,
 * whose Target forms each URL and whose Credential signs each post. Local work uses
 * ConnectionParams.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using MilleBridge;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyncMLContract;
using SyncMLLibCommon;
using Utility;
namespace SyncClient
{
	public partial class Sync : AbstractSync, ISync, IChangePwd, IDisposable
	{
		/// <summary>
		/// Returns an HTTP-like status: 200 when paging ends normally, 204 when there is nothing to
		/// move, 500 when a page cannot be stored, or a non-200 status passed through from the
		/// cloud. timeStartSyncroFilter is the cursor: each page starts at it, and it moves to the
		/// recordSyncEnd that PrescriptionDo reports. Example with pageSize 200 and 450 rows: pages
		/// of 200, 200 and 50 are moved, and the short third page ends the loop with 200.
		/// </summary>
		private int SyncPrescriptions2(SyncSide syncSide, string userid, bool UpdateTimeLast, DateTime timeStart, DateTime timeStartSyncroFilter, DateTime timeStartSyncroPatientFilter)
		{
			// The status exclusions "0", "1" and "9" are sent both in the cloud request and in the
			// local read.
			List<string> not_in_status = new List<string>
			{
				0.ToString(),
				1.ToString(),
				9.ToString()
			};
			string resourceForNation = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncBuffer");
			// The "SyncBuffer" resource sets the page size, with a default of 200. A non-numeric
			// value makes int.Parse throw before the try, so the exception leaves the method.
			int pageSize = (string.IsNullOrEmpty(resourceForNation) ? 200 : int.Parse(resourceForNation));
			DateTime recordSyncEnd = default(DateTime);
			// Built once and reused by every page request in the loop.
			string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
			// The finally block below disposes the engine on every exit, including the early
			// returns inside the loop.
			SyncEngine syncEngine = new SyncEngine(ConnectionParams);
			try
			{
				switch (syncSide)
				{
				case SyncSide.SERVER:
				{
					int pageIndex = 0;
					// 1 January 1900 stops paging. If it is passed in, or reported as
					// recordSyncEnd after a page, the loop exits.
					while (timeStartSyncroFilter != new DateTime(1900, 1, 1))
					{
						SyncMLPrescriptionRequestGet syncMLPrescriptionRequestGet = new SyncMLPrescriptionRequestGet();
						syncMLPrescriptionRequestGet.UserId = userid;
						syncMLPrescriptionRequestGet.TimeRilascio = timeStartSyncroFilter;
						syncMLPrescriptionRequestGet.OppositeTimeRilascio = timeStartSyncroPatientFilter;
						syncMLPrescriptionRequestGet.JsonConnectionParameters = jsonConnectionParameters;
						syncMLPrescriptionRequestGet.Header = _header;
						syncMLPrescriptionRequestGet.Limit = pageSize;
						syncMLPrescriptionRequestGet.not_in_status = not_in_status;
						ChangePwdLog.Debug("Sync.SyncPatient<<Request>> Ilmio.queue   with para.tempo_rilascio_start: " + timeStartSyncroFilter);
						SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.PATIENT, MethodCommand.GET, syncMLPrescriptionRequestGet, 60000);
						// 204 means the cloud has no rows from the cursor on.
						if (syncMLResponse.Status == 204)
						{
							// On the first request, 204 is passed through as "nothing received".
							// After earlier pages, it means the last full page happened to end the
							// data, so it counts as success. Example: 400 rows with pageSize 200
							// give two full pages, and the third request returns 200.
							if (pageIndex == 0)
							{
								ChangePwdLog.Debug("Sync.SyncPatient<<Request>> Nessuna prescrizione da ricevere dal cloud");
								return syncMLResponse.Status;
							}
							return 200;
						}
						// Any other non-200 status from the cloud ends paging and is returned as
						// is.
						if (syncMLResponse.Status != 200)
						{
							return syncMLResponse.Status;
						}
						// The page is decompressed here only to count its rows and to log their
						// ids.
						string json = syncMLResponse.Data.UncompressedString();
						List<app_queue> rows = JsonConvert.DeserializeObject<List<app_queue>>(json);
						if (ChangePwdLog.IsDebugEnabled)
						{
							if (pageIndex == 0)
							{
								ChangePwdLog.Debug("Sync.SyncPatient<<Request>> UserId   :");
							}
							foreach (app_queue app_queue in rows)
							{
								ChangePwdLog.Debug(app_queue.prescription_id + "  prescription_id(Hex) :" + app_queue.prescription_id.HexToString());
							}
						}
						// The batch is applied from the still-compressed Data. The deserialized
						// list is used only for the page count and the debug log. A batch not
						// stored here ends paging with 500, so the caller keeps its token.
						if (syncEngine.PrescriptionDo(SyncMethod.PUT, userid, timeStart, timeStartSyncroPatientFilter, null, 0, syncMLResponse.Data, UpdateTimeLast, out recordSyncEnd) != "1")
						{
							return 500;
						}
						// The next request starts where the stored batch ended.
						timeStartSyncroFilter = recordSyncEnd;
						// A page with fewer rows than pageSize is the last one, so no further
						// request is made.
						if (rows.Count < pageSize)
						{
							return 200;
						}
						pageIndex++;
					}
					// Reached when the cursor becomes 1 January 1900 after a page.
					return 200;
				}
				case SyncSide.CLIENT:
				{
					int pageIndex = 0;
					SyncMLResponse syncMLResponse = new SyncMLResponse();
					while (timeStartSyncroFilter != new DateTime(1900, 1, 1))
					{
						ChangePwdLog.Debug("Sync.SyncPatient<<Request>> Molo.queue    with para.tempo_rilascio_start: " + timeStartSyncroFilter);
						// Reads up to pageSize rows from the cursor as a compressed string, and
						// sets recordSyncEnd to where the batch ends.
						string compressedBatch = syncEngine.PrescriptionDo(SyncMethod.GET, userid, timeStartSyncroFilter, timeStartSyncroPatientFilter, not_in_status, pageSize, string.Empty, UpdateTimeLast, out recordSyncEnd);
						// A null or empty local batch returns 204 at once, whether or not earlier
						// pages were uploaded in this call.
						if (string.IsNullOrEmpty(compressedBatch))
						{
							if (pageIndex == 0)
							{
								ChangePwdLog.Debug("Sync.SyncPatient<<Send>> Nessun prescrizion da inviare al cloud");
							}
							return 204;
						}
						string json = compressedBatch.UncompressedString();
						List<app_queue> rows = JsonConvert.DeserializeObject<List<app_queue>>(json);
						if (ChangePwdLog.IsDebugEnabled)
						{
							if (pageIndex == 0)
							{
								ChangePwdLog.Debug("Sync.SyncPatient<<Send>> UserId   :");
							}
							foreach (app_queue app_queue in rows)
							{
								ChangePwdLog.Debug(app_queue.prescription_id + "  prescription_id(Hex) :" + app_queue.prescription_id.HexToString());
							}
						}
						// The cursor is moved on before the upload. If the Set call fails, paging
						// ends with 500 below, so the caller keeps its token and the batch is sent again.
						timeStartSyncroFilter = recordSyncEnd;
						// The compressed batch is forwarded unchanged, together with the sync
						// start time and the UpdateTimeLast flag.
						SyncMLUserRequestPut syncMLUserRequestPut = new SyncMLUserRequestPut();
						syncMLUserRequestPut.UserId = userid;
						syncMLUserRequestPut.Data = compressedBatch;
						syncMLUserRequestPut.TimeStartSyncro = timeStart;
						syncMLUserRequestPut.UpdateTimeLast = UpdateTimeLast;
						syncMLUserRequestPut.JsonConnectionParameters = jsonConnectionParameters;
						syncMLUserRequestPut.Header = _header;
						syncMLResponse = ExecuteSyncCall(MethodClass.PATIENT, MethodCommand.PUT, syncMLUserRequestPut, 60000);
						// A page the cloud did not store (any status but 200) is a failure.
						if (syncMLResponse.Status != 200)
						{
							return 500;
						}
						// A short batch is the last one.
						if (rows.Count < pageSize)
						{
							return 200;
						}
					}
					// This is the status of the last upload, or that of a fresh SyncMLResponse if
					// the loop body never ran.
					return syncMLResponse.Status;
				}
				}
			}
			finally
			{
                syncEngine?.Dispose();
            }
			// Reached only when syncSide is neither SERVER nor CLIENT.
			return 500;
		}

		/// <summary>
		/// In TWO_WAY mode the client step runs first, and the server step runs only if the client
		/// step returned true. In ONE_WAY mode only the given side runs. For any other combination
		/// nothing runs and true is returned.
		/// </summary>
		private bool SyncForWay(SyncWay syncWay, SyncSide syncSide, string userid, bool insertNewPatient)
		{
			bool result = true;
			if (((syncWay == SyncWay.ONE_WAY && syncSide == SyncSide.CLIENT) || syncWay == SyncWay.TWO_WAY) && result)
			{
				result = SyncFullUser(SyncSide.CLIENT, userid, insertNewPatient);
			}
			if (((syncWay == SyncWay.ONE_WAY && syncSide == SyncSide.SERVER) || syncWay == SyncWay.TWO_WAY) && result)
			{
				result = SyncFullUser(SyncSide.SERVER, userid, insertNewPatient);
			}
			return result;
		}

		/// <summary>
		/// Forwards to the three-argument overload and ignores codiceFiscaleMMG.
		/// </summary>
		[Obsolete("Usare nuova firma del metodo senza parametro inutilizzato codiceFiscaleMMG")]
		public List<string> GetPatientsToSync(SyncSide syncSide, string userid, string codiceFiscaleMMG, DateTime time_rilascio)
		{
			return GetPatientsToSync(syncSide, userid, time_rilascio);
		}
		/// <summary>
		/// Returns patient codes that changed since time_rilascio. SERVER asks the cloud, and a
		/// non-200 reply leaves the list empty. CLIENT queries the local store. Any other side
		/// returns an empty list. Errors are logged and rethrown.
		/// </summary>
		public List<string> GetPatientsToSync(SyncSide syncSide, string userid, DateTime time_rilascio)
		{
			List<string> list = new List<string>();
			// Sets the current user before the connection parameters are built from it.
			CreateCurrentUserFromId(userid);
			string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
			SyncEngine syncEngine = new SyncEngine(ConnectionParams);
			try
			{
				if (syncSide == SyncSide.SERVER)
				{
					SyncMLUserRequestGet syncMLUserRequestGet = new SyncMLUserRequestGet();
					syncMLUserRequestGet.UserId = userid;
					syncMLUserRequestGet.TimeRilascio = time_rilascio;
					syncMLUserRequestGet.FindOnlyChange = true;
					syncMLUserRequestGet.JsonConnectionParameters = jsonConnectionParameters;
					syncMLUserRequestGet.Header = _header;
					bool isSara = _header.Credential.Type == SyncMLHCredType.SARA;
					// SARA credentials add "SARA/" to the path. The trailing "/false" selects a
					// reply that is read as a list of code strings, while the detail methods send
					// "/true" and read pazienti objects.
					string url = _header.Target + "/Sync/Lib/V1/SyncUser/GetPatientListToSync/" + (isSara ? "SARA/" : "") + "/false";
					SyncMLResponse syncMLResponse = PostWithCredential(url, _header.Credential, syncMLUserRequestGet, 60000);
					if (syncMLResponse.Status == 200)
					{
						list = JsonConvert.DeserializeObject<List<string>>(syncMLResponse.Data);
					}
				}
				// Only the CLIENT side goes on to the local query, so a SERVER call returns the
				// cloud list here.
				if (syncSide != SyncSide.CLIENT)
				{
					return list;
				}
				using (MilleDbStorage milleDbStorage = new MilleDbStorage(ConnectionParams))
				{
					list = milleDbStorage.FindPatientToSyncByMaxTimeLast(userid, time_rilascio, true);
				}
				return list;
			}
			catch (Exception ex)
			{
				errorLog.Error(this, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Delegates to the local-token check. No server call is made.
		/// </summary>
		public List<string> GetPatientsToSyncByOwnToken(string userid, bool insertNewPatient)
		{
			return GetPatientsToSyncByOwnLocalToken(userid, insertNewPatient);
		}

		/// <summary>
		/// Decides patient by patient from local tokens. For each code the store reports, the
		/// newest Paziente token by time_rilascio is taken. With no token, the patient is included
		/// only when insertNewPatient is true. With a token, the patient is included when
		/// IsPatientToSyncByMaxTimeLast reports a change after that token's time. Per-patient
		/// errors are logged and that patient is skipped, so one bad record does not stop the rest.
		/// Errors outside the loop are logged and rethrown.
		/// </summary>
		public List<string> GetPatientsToSyncByOwnLocalToken(string userid, bool insertNewPatient)
		{
			List<string> list = new List<string>();
			CreateCurrentUserFromId(userid);
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);
            try
            {
                using (MilleDbStorage milleDbStorage = new MilleDbStorage(ConnectionParams))
                {
                    List<string> gettoniSqliteCodiciPaziente = milleDbStorage.GetPatientsCodeToSync(userid);
                    foreach (string paz in gettoniSqliteCodiciPaziente)
                    {
                        try
                        {
                            List<gettoni> tokens = milleDbStorage.GettoniGet(paz, string.Empty, TipoGettone.Paziente);
                            // Sorting descending and taking the first item gives the newest token.
                            // Example: tokens at 10:00 and 12:00 give the 12:00 token. An empty
                            // list gives null.
                            gettoni item = tokens.OrderByDescending((gettoni t) => t.time_rilascio).FirstOrDefault();
                            if (item == null)
                            {
                                if (insertNewPatient)
                                    list.Add(paz);
                                continue;
                            }
                            try
                            {
                                if (milleDbStorage.IsPatientToSyncByMaxTimeLast(paz, item.time_rilascio))
                                {
                                    list.Add(paz);
                                }
                            }
                            catch (Exception innerEx)
                            {
                                errorLog.Error("Errore interno: " + paz + " motivo " + innerEx.Message);
                            }
                        }
                        catch (Exception ex)
                        {
                            errorLog.Error("Errore: " + paz + " motivo " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errorLog.Error(this, ex);
                throw ex;
            }

			return list;
		}

		/// <summary>
		/// Same flow as GetPatientsToSync, but it returns pazienti details, and errors are logged
		/// without being rethrown. A failure therefore yields whatever list was held at that point,
		/// which is empty unless the cloud list had already been read.
		/// </summary>
		public List<pazienti> GetPatientsDetailToSync(SyncSide syncSide, string userid, string codiceFiscaleMMG, DateTime time_rilascio)
		{
			List<pazienti> list = new List<pazienti>();
			CreateCurrentUserFromId(userid);
			string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
			SyncEngine syncEngine = new SyncEngine(ConnectionParams);
			try
			{
				if (syncSide == SyncSide.SERVER)
				{
					SyncMLUserRequestGet syncMLUserRequestGet = new SyncMLUserRequestGet();
					syncMLUserRequestGet.UserId = userid;
					syncMLUserRequestGet.TimeRilascio = time_rilascio;
					syncMLUserRequestGet.FindOnlyChange = true;
					syncMLUserRequestGet.JsonConnectionParameters = jsonConnectionParameters;
					syncMLUserRequestGet.Header = _header;
					bool isSara = _header.Credential.Type == SyncMLHCredType.SARA;
					string url = _header.Target + "/Sync/Lib/V1/SyncUser/GetPatientListToSync/" + (isSara ? "SARA/" : "") + "/true";
					SyncMLResponse syncMLResponse = PostWithCredential(url, _header.Credential, syncMLUserRequestGet, 60000);
					if (syncMLResponse.Status == 200)
					{
						list = JsonConvert.DeserializeObject<List<pazienti>>(syncMLResponse.Data);
					}
				}
				if (syncSide != SyncSide.CLIENT)
				{
					return list;
				}
				using (MilleDbStorage milleDbStorage = new MilleDbStorage(ConnectionParams))
				{
					list = milleDbStorage.FindPatientsDetailToSyncByMaxTimeLast(userid, time_rilascio, true);
				}
				return list;
			}
			catch (Exception ex)
			{
				errorLog.Error(this, ex);
			}
			return list;
		}

		/// <summary>
		/// Queries only the cloud, and it does not set the current user. The connection parameters
		/// are built from userRrrs and codiceFiscaleMMG instead. Errors are logged, and an empty
		/// list is returned.
		/// </summary>
		public List<pazienti> GetCloudPatientsDetailToSync(string userid, string userRrrs, string codiceFiscaleMMG, DateTime time_rilascio)
		{
			List<pazienti> list = new List<pazienti>();
			string jsonConnectionParameters = GetJsonConnectionParameters(true, userRrrs, codiceFiscaleMMG, "", "", "", 0).ToString();
			SyncEngine syncEngine = new SyncEngine(ConnectionParams);
			try
			{
				SyncMLUserRequestGet syncMLUserRequestGet = new SyncMLUserRequestGet();
				syncMLUserRequestGet.UserId = userid;
				syncMLUserRequestGet.TimeRilascio = time_rilascio;
				syncMLUserRequestGet.FindOnlyChange = true;
				syncMLUserRequestGet.JsonConnectionParameters = jsonConnectionParameters;
				syncMLUserRequestGet.Header = _header;
				bool isSara = _header.Credential.Type == SyncMLHCredType.SARA;
				string url = _header.Target + "/Sync/Lib/V1/SyncUser/GetPatientListToSync/" + (isSara ? "SARA/" : "") + "/true";
				SyncMLResponse syncMLResponse = PostWithCredential(url, _header.Credential, syncMLUserRequestGet, 60000);
				if (syncMLResponse.Status == 200)
				{
					list = JsonConvert.DeserializeObject<List<pazienti>>(syncMLResponse.Data);
				}
			}
			catch (Exception ex)
			{
				errorLog.Error(this, ex);
			}
			return list;
		}

		/// <summary>
		/// Status 101 means running and 200 means not running. Any other status leaves the default
		/// false. An exception is logged and rethrown, so the caller gets the exception rather than
		/// a value.
		/// </summary>
		public bool IsRunningFirstSendingOnAzure(string userid)
		{
			bool isRunning = false;
			try
			{
				bool isSara = _header.Credential.Type == SyncMLHCredType.SARA;
				string url = _header.Target + "/Sync/Lib/V1/SyncUser/GetFirstSendingOnAzureStatus/" + (isSara ? "SARA/" : "");
				SyncMLUserSemaforoRequest syncMLUserSemaforoRequest = new SyncMLUserSemaforoRequest();
				syncMLUserSemaforoRequest.UserName = userid;
				syncMLUserSemaforoRequest.Header = _header;
				SyncMLResponse syncMLResponse = PostWithCredential(url, _header.Credential, syncMLUserSemaforoRequest, 60000);
				if (syncMLResponse.Status == 101)
				{
					isRunning = true;
				}
				else if (syncMLResponse.Status == 200)
				{
					isRunning = false;
				}
			}
			catch (Exception ex)
			{
				isRunning = true;
				errorLog.Error(this, ex);
				throw ex;
			}
			return isRunning;
		}

		/// <summary>
		/// Convenience overload that discards the validity period.
		/// </summary>
		public string GetTokenJWT(string userRrrs, string sync_user_name, string sync_user_password)
		{
			int validityDays;
			return GetTokenJWT(userRrrs, sync_user_name, sync_user_password, out validityDays);
		}

		/// <summary>
		/// Posts a request signed with Basic credentials to ServerGetSaraToken and returns
		/// UsernameSaraSync from the JSON reply. validityDays is set from ValidityPeriod, or to -1
		/// when that field is absent. An empty userRrrs throws before any call is made.
		/// </summary>
		public string GetTokenJWT(string userRrrs, string sync_user_name, string sync_user_password, out int validityDays)
		{
			string result = string.Empty;
			try
			{
				if (string.IsNullOrEmpty(userRrrs))
				{
					errorLog.Error(Environment.StackTrace);
					throw new Exception("no userRrrs");
				}
				string url = _header.Target + "/Sync/Lib/V1/SyncUser/ServerGetSaraToken/";
				SyncMLPassword passwordRequest = new SyncMLPassword
				{
					Header = _header,
					JsonConnectionParameters = GetJsonConnectionParameters(true, userRrrs, "", "", "", "", 0).ToString()
				};
				passwordRequest.CurrentTime = DateTime.Now;
				passwordRequest.Header = _header;
				// Standard Basic authorization: the UTF-8 bytes of "name:password" encoded as
				// Base64.
				string postHeader = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(sync_user_name + ":" + sync_user_password), Base64FormattingOptions.None);
				// TypeNameHandling.All writes $type names into the JSON for the request object and
				// its nested objects.
				JsonSerializerSettings settings = new JsonSerializerSettings
				{
					TypeNameHandling = TypeNameHandling.All
				};
				string requestJson = JsonConvert.SerializeObject(passwordRequest, settings);
				string resourceForNation = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncTimeout");
				// The "SyncTimeout" resource sets the timeout in milliseconds, with a default of
				// 10000. A non-numeric value throws.
				int timeoutMs = (string.IsNullOrEmpty(resourceForNation) ? 10000 : int.Parse(resourceForNation));
				BReq bReq = new BReq();
				// A single stamp ties together the stack, request and response log entries of this
				// call.
				string callStamp = DateTime.Now.ToString("yyyyMMddhhmmssfff");

                //Log prima della chiamata
                SyncUtils.logCall(url.Replace(_header.Target, ""), Environment.StackTrace, callStamp, false, false);
                // passwordRequest.Header is the same object as _header, so clearing Credential
                // here keeps it out of the logged JSON. It is restored right after. requestJson
                // was serialized earlier and still carries it.
                SyncMLHCred logCred = _header.Credential;
                _header.Credential = null;
                SyncUtils.logCall(url.Replace(_header.Target, ""), JsonConvert.SerializeObject(passwordRequest, settings), callStamp, true, false);
                _header.Credential = logCred;

                string response = string.Empty;
                try
                {
                    response = bReq.HttpPost(url, requestJson, UserAgent, postHeader, null, timeoutMs, mproxy);

                    //Log della risposta
                    SyncUtils.logCall(url.Replace(_header.Target, ""), response, callStamp, true, false);
                }
                catch (Exception ex)
                {
                    SyncUtils.logCall(url.Replace(_header.Target, ""), ex.Message, callStamp, true, false);
                    // On a timeout-like message, the stored RRS credentials for the part of
                    // Credential.Data before the first ':' are blanked, and the in-memory Data is
                    // cleared. The exception is then rethrown.
                    if (ex.Message.ToLower().Contains("timeout") || ex.Message.ToLower().Contains("time out")
                      || ex.Message.ToLower().Contains("deserialization timed out"))
                    {
                        var sid = _header.Credential.Data.Split(':');
                        if (sid.Length > 0)
                        {
                            using (MilleDbStorage milleDbStorage = new MilleDbStorage(ConnectionParams))
                            {
                                milleDbStorage.SetCredenzialiRRSNet(string.Empty, sid[0], string.Empty);
                            }

                            _header.Credential.Data = string.Empty;
                        }
                    }

                    throw ex;
                }

                // Parsing throws if the reply is not a JSON object, and the outer catch logs and
                // rethrows that exception.
                JObject jObject = JObject.Parse(response);
				string saraUserName = (string)jObject["UsernameSaraSync"];
				string tokenJwt = (string)jObject["TokenJWT"];
				string errCod = (string)jObject["ErrCod"];
				if (jObject["ValidityPeriod"] == null)
				{
					validityDays = -1;
				}
				else
				{
					validityDays = Convert.ToInt32(jObject["ValidityPeriod"]);
				}
				// A reply with either TokenJWT or ErrCod non-empty becomes an exception whose
				// message comes from ErrorMessageFromCode. Only a reply with both empty returns
				// the user name.
				if (!string.IsNullOrEmpty(tokenJwt) || !string.IsNullOrEmpty(errCod))
				{
					string exceptionDescription = ErrorMessageFromCode(tokenJwt, errCod);
					throw new Exception(exceptionDescription);
				}
				result = saraUserName;
			}
			catch (Exception ex)
			{
				errorLog.Error(this, ex);
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Posts the user name and email to PutFirstSendingOnAzureStatus and ignores the response.
		/// Exceptions are logged and rethrown.
		/// </summary>
		public void PutFirstSendingOnAzure(string usernamerrs, string email)
		{
			try
			{
				bool isSara = _header.Credential.Type == SyncMLHCredType.SARA;
				string url = _header.Target + "/Sync/Lib/V1/SyncUser/PutFirstSendingOnAzureStatus/" + (isSara ? "SARA/" : "");
				PostWithCredential(url, _header.Credential, new SyncMLUserSemaforoRequest
				{
					UserName = usernamerrs,
					Email = email,
					Header = _header
				}, 60000);
			}
			catch (Exception ex)
			{
				errorLog.Error(this, ex);
				throw ex;
			}
		}

		/// <summary>
		/// On the SERVER side, posts the user id to the GetValueUser endpoint, and on a 200 reply
		/// applies the data locally with FullUserDo PUT. A non-200 reply returns false. On the
		/// CLIENT side, runs FullUserDo GET and returns true whatever it produces.
		/// </summary>
		private bool SyncFullUser(SyncSide syncSide, string userid, bool insertNewPatient)
		{
			bool result = false;
			string jsonConnectionParameters = BuildConnectionParameters(true, userid, userid, "", 0).ToString();
			SyncEngine syncEngine = new SyncEngine(ConnectionParams);
			if (syncSide == SyncSide.SERVER)
			{
				bool isSara = _header.Credential.Type == SyncMLHCredType.SARA;
				string url = _header.Target + "/Sync/Lib/V1/SyncUser/GetValueUser" + (isSara ? "SARA/" : "");
				SyncMLResponse syncMLResponse = PostWithCredential(url, _header.Credential, userid, 60000);
				if (syncMLResponse.Status == 200)
				{
					string outcome = syncEngine.FullUserDo(SyncMethod.PUT, userid, syncMLResponse.Data, insertNewPatient);
					// Only "Param.Any.2" yields false. Any other outcome yields true through
					// either the first test or the else branch; for example, "Param.Any.1" sets
					// true twice.
					if (outcome == "Param.Any.1")
					{
						result = true;
					}
					if (outcome == "Param.Any.2")
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			if (syncSide == SyncSide.CLIENT)
			{
				syncEngine.FullUserDo(SyncMethod.GET, userid, null);
				return true;
			}
			return result;
		}
	}
}
