/*
 * Moves prescription data between a local database store opened with base.DBCP_POSTGRESQL and a
 * cloud backend reached through BsRestApiCaller, sending arguments as a JObject with positional
 * keys "0", "1", "2" and so on. The counting methods query the backend and turn error replies into
 * sentinel values. GetPrescriptionFromCloud returns the raw compressed stream, while
 * RetreivePrescriptionFromCloud decompresses it into per-table lists, saves them locally, confirms
 * the new status on the cloud, and handles missing patients by syncing them or dropping their rows
 * before retrying. SendPrescriptionToCloud goes the other way, compressing local rows, uploading
 * them and marking them once the backend answers Success.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyncMLContract;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace SyncClient
{
    public partial class SyncCloud : Sync
    {
        #region constructor

        public SyncCloud(DBConnectionParams dbcp, string sync_user_name, string sync_user_password)
            : base(dbcp, sync_user_name, sync_user_password)
        {
        }

        public SyncCloud(DBConnectionParams dbcp, string jwtToken, string sync_user_name, string sync_user_password, string backend_owner_user, System.Net.WebProxy _webproxy)
            : base(dbcp, jwtToken, sync_user_name, sync_user_password, backend_owner_user, _webproxy)
        {
            // A non-blank JWT selects JWT credentials carrying the token itself; otherwise Basic
            // credentials carry the text "user:password" built from the sync user name and
            // password.
            this.Header.Credential.Type = !string.IsNullOrWhiteSpace(jwtToken) ? SyncMLHCredType.JWT : SyncMLHCredType.Basic;
            this.Header.Credential.Data = !string.IsNullOrWhiteSpace(jwtToken) ? jwtToken : sync_user_name + ":" + sync_user_password;
        }

        #endregion

        #region methods

        /// <summary>
        /// Returns the count from the reply's "count" key. It returns -1 when the "error" value is
        /// "ReadTimeOut", -2 for any other error, and 0 when the reply has neither key. A reply
        /// that is not valid JSON throws instead.
        /// </summary>
        public int CountPrescriptionFromCloud(string user, string user_rrs, string user_cf, int status)
        {
            int ret = 0;
            // The timeout is 5000 ms, so this overload fails faster than the 60-second string
            // overload below.
            int timeout = 5000;
            JObject json_par = new JObject();
            json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
            json_par.Add("1", status.ToString());
            json_par.Add("2", user);
            json_par.Add("3", "true");

            string reply = BsRestApiCaller("CountPrescriptionFromCloud", json_par, timeout);

            if (!GenericUtils.IsValidJSON(reply))
            {
                throw new Exception("CountPrescriptionFromCloud failed: " + reply);
            }

            JObject jsonObj = JObject.Parse(reply);

            if (jsonObj.TryGetValue("count", out JToken tok))
            {
                // A "count" value that is not numeric makes Convert.ToInt32 throw, and that
                // exception is not caught here.
                ret = System.Convert.ToInt32(tok.ToString());
            }
            else if (jsonObj.TryGetValue("error", out tok))
            {
                if (tok.ToString() == "ReadTimeOut")
                    ret = -1;
                else
                    ret = -2;
            }

            return ret;
        }

        /// <summary>
        /// Same request as the int overload but with a 60-second timeout, and it keeps the result
        /// as text. It returns the count as sent, "ReadTimeOut", "Error", or an empty string when
        /// neither "count" nor "error" is present.
        /// </summary>
        public string CountPrescriptionFromCloud(string user, string user_rrs, string user_cf, string status)
        {
            string ret = string.Empty;
            JObject json_par = new JObject();
            json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
            json_par.Add("1", status);
            json_par.Add("2", user);
            json_par.Add("3", "true");

            int timeout = 60 * 1000;
            string reply = BsRestApiCaller("CountPrescriptionFromCloud", json_par, timeout);

            if (!GenericUtils.IsValidJSON(reply))
            {
                throw new Exception("CountPrescriptionFromCloud failed: " + reply);
            }

            JObject jsonObj = JObject.Parse(reply);

            if (jsonObj.TryGetValue("count", out JToken tok))
            {
                ret = tok.ToString();
            }
            else if (jsonObj.TryGetValue("error", out tok))
            {
                if (tok.ToString() == "ReadTimeOut")
                    ret = "ReadTimeOut";
                else
                    ret = "Error";
            }

            return ret;
        }

        /// <summary>
        /// Returns the backend's whole JSON reply unchanged on success, leaving the caller to parse
        /// the counts. A reply containing a "waiting" key is replaced by "ReadTimeOut" when that
        /// value equals "ReadTimeOut", and by "Error" otherwise.
        /// </summary>
        public string MultiCountPrescriptionFromCloud(string user, string user_rrs, string user_cf, string status)
        {
            JObject json_par = new JObject();
            json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
            json_par.Add("1", status);
            json_par.Add("2", user);
            json_par.Add("3", "true");

            int timeout = 60 * 1000;
            string reply = BsRestApiCaller("MultiCountPrescriptionFromCloud", json_par, timeout);

            if (!GenericUtils.IsValidJSON(reply))
            {
                throw new Exception("MultiCountPrescriptionFromCloud failed: " + reply);
            }

            JObject jsonObj = JObject.Parse(reply);

            if (jsonObj.TryGetValue("waiting", out JToken tok))
            {
                if (tok.ToString() == "ReadTimeOut")
                    reply = "ReadTimeOut";
                else
                    reply = "Error";
            }
            return reply;
        }

        /// <summary>
        /// Any failure is swallowed by the empty catch and yields an empty string, so callers
        /// cannot tell an error from no data. Failures include an invalid JSON reply, which throws
        /// below, and a reply without "stream", which makes the indexer return null.
        /// </summary>
        public string GetPrescriptionFromCloud(string user_id, string user_rrs, string user_cf, int status, int limit)
        {
            string get_res = string.Empty;
            try
            {
                JObject json_par = new JObject();

                // par[0]
                json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
                // par[1]
                json_par.Add("1", status.ToString());
                // par[2]
                json_par.Add("2", user_id);
                // par[3]
                json_par.Add("3", limit);
                // par[4]
                json_par.Add("4", "false");
                // par[5]
                json_par.Add("5", status.ToString());
                // par[6]
                json_par.Add("6", false);

                // The status value is sent twice, at keys "1" and "5". The limit is sent as a
                // number, while key "4" is the string "false" and key "6" is a boolean false.
                int timeout = 60 * 1000;
                string reply = BsRestApiCaller("GetPrescriptionFromCloud", json_par, timeout);

                if (!GenericUtils.IsValidJSON(reply))
                {
                    throw new Exception("GetPrescriptionFromCloud failed: " + reply);
                }

                JObject jsonObj = JObject.Parse(reply);
                get_res = jsonObj["stream"].ToString();
            }
            catch { }

            return get_res;
        }

        /// <summary>
        /// Downloads up to limit prescriptions in the given status, saves them locally and confirms
        /// them on the cloud with new_status. It throws "MissingPatients" if any patient's rows had
        /// to be dropped, even when the remaining rows were saved.
        /// </summary>
        public void RetreivePrescriptionFromCloud(string user_id, string user_rrs, string user_cf, int status, int new_status, int limit)
        {
            int timeout = 60 * 1000;
            JObject json_par = new JObject();
            json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
            json_par.Add("1", status.ToString());
            json_par.Add("2", user_id);
            json_par.Add("3", limit);
            json_par.Add("4", "false");
            json_par.Add("5", status.ToString());
            json_par.Add("6", false);
            string reply = BsRestApiCaller("GetPrescriptionFromCloud", json_par, timeout);

            if (!GenericUtils.IsValidJSON(reply))
            {
                throw new Exception("GetPrescriptionFromCloud failed: " + reply);
            }

            JObject jsonObj = JObject.Parse(reply);
            string stream = jsonObj["stream"].ToString();

            // After decompression the JSON has one property per table, and each property holds
            // that table's rows as a JSON-encoded string. That is why each one is cast to string
            // and then deserialized a second time.
            reply = Utility.CompressionExtensions.UncompressedString(stream);
            JObject jsonString = JObject.Parse(reply);
            List<object> listOfObj = new List<object>();
            List<Guid> appQueueIds = new List<Guid>();
            try
            {
                string objString = (string)jsonString["app_queue"];
                List<MilleBridge.DBModel.app_queue> aqList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.app_queue>>(objString);

                foreach (MilleBridge.DBModel.app_queue aqItem in aqList)
                {
                    // printed becomes true only when dataset_version equals one of the six
                    // dataset_version fields tested. Each row's status is overwritten with the
                    // requested status, and its id is kept for the cloud confirmation.
                    aqItem.printed = (aqItem.dataset_version.Equals(dataset_version_old) || aqItem.dataset_version.Equals(dataset_version_old2) ||
                        aqItem.dataset_version.Equals(dataset_version_old3) ||
                        aqItem.dataset_version.Equals(dataset_version_old4) || aqItem.dataset_version.Equals(dataset_version_old5)
                        || aqItem.dataset_version.Equals(dataset_version_ErreviGes)) ? true : false;
                    aqItem.status = status;
                    appQueueIds.Add(Guid.Parse(aqItem.id));
                }

                // listOfObj keeps the tables in a fixed order, with app_queue first and then the
                // cart tables, and SaveBeans receives them in that order.
                listOfObj.Add(aqList);

                objString = (string)jsonString["cart_impegnative"];
                List<MilleBridge.DBModel.cart_impegnative> ciList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_impegnative>>(objString);

                listOfObj.Add(ciList);

                objString = (string)jsonString["cart_righe_impegnative"];
                List<MilleBridge.DBModel.cart_righe_impegnative> criList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_righe_impegnative>>(objString);

                listOfObj.Add(criList);

                objString = (string)jsonString["cart_accert"];
                List<MilleBridge.DBModel.cart_accert> accList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_accert>>(objString);

                listOfObj.Add(accList);

                objString = (string)jsonString["cart_riabil"];
                List<MilleBridge.DBModel.cart_riabil> crList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_riabil>>(objString);

                listOfObj.Add(crList);

                objString = (string)jsonString["cart_terap"];
                List<MilleBridge.DBModel.cart_terap> ctList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_terap>>(objString);

                listOfObj.Add(ctList);

                objString = (string)jsonString["cart_mlocal"];
                // cart_mlocal is optional and is added to the save only when the decompressed JSON
                // contains it.
                if (objString != null)
                {
                    List<MilleBridge.DBModel.cart_mlocal> cmlList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_mlocal>>(objString);
                    listOfObj.Add(cmlList);
                }

                bool saveBeanSuccess = false;
                List<string> idStrMissingPatients = new List<string>();

                // The loop retries only after a MissingPatientException. A plain false result
                // throws a general exception that escapes the loop. The loop also ends when
                // RemovePatientObjectFromList has emptied every list.
                while (!saveBeanSuccess && listOfObj.Count > 0)
                {
                    try
                    {
                        // The parameters are rebuilt on every pass. appQueueIds is taken from the
                        // full download and loses the ids of any patient whose rows are removed.
                        json_par = new JObject();
                        json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
                        json_par.Add("1", JToken.FromObject(appQueueIds));
                        // Keys "2" and "3" are used by the UpdatePrescriptionOnCloud confirmation
                        // that SaveFromCloudPrescriptions sends after a successful local save.
                        json_par.Add("2", true);
                        json_par.Add("3", new_status);
                        saveBeanSuccess = SaveFromCloudPrescriptions(listOfObj, json_par, timeout);
                        if (!saveBeanSuccess)
                            throw new Exception("SaveFromCloudPrescriptions failed");
                    }
                    catch (MilleBridge.Exceptions.MissingPatientException mpEx)
                    {
                        // When sync is enabled for this user, the missing patient is synced and
                        // the same lists are saved again. Only when sync is disabled or fails is
                        // the patient recorded and its rows removed.
                        if (CheckSyncEnableSettings(user_id))
                        {
                            CreateCurrentUserFromCF(user_cf);
                            if (SyncPatient(mpEx.PatientCode.IdEsa, true, false))
                                continue;
                        }
                        idStrMissingPatients.Add(mpEx.PatientCode.IdStr);
                        listOfObj = RemovePatientObjectFromList(listOfObj, mpEx.PatientCode);
                        // The removal matches against aqList, the full download, rather than the
                        // filtered lists. This way the ids of every app_queue row belonging to the
                        // dropped patient leave the confirmation list, even on later passes.
                        appQueueIds.RemoveAll(id => aqList.Any(a => Guid.Parse(a.id) == id && a.patient_id == mpEx.PatientCode.IdEsa));
                    }
                }

                if (idStrMissingPatients.Count > 0)
                    throw new Exception("MissingPatients");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The default comes from the resource named by SyncPatientResource, read with an empty
        /// nation argument. If that text does not parse as a bool, the default is false.
        /// IsSyncEnabled then decides for user_id using that default.
        /// </summary>
        private bool CheckSyncEnableSettings(string user_id)
        {
            bool defaultSyncPatientValue = true;

            using (MilleBridge.MilleDbStorage _dbs = new MilleBridge.MilleDbStorage(base.DBCP_POSTGRESQL))
            {
                string defaultSyncPatientValueStr = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", SyncPatientResource);
                if (!bool.TryParse(defaultSyncPatientValueStr, out defaultSyncPatientValue))
                {
                    defaultSyncPatientValue = false;
                }

                return _dbs.IsSyncEnabled(user_id, defaultSyncPatientValue);
            }
        }

        /// <summary>
        /// Rimuove l'elemento paziente dalla lista oggetti ricevuti dal cloud tramite PatientCode
        /// </summary>
        /// <param name="listOfObj"></param>
        /// <param name="patientCode"></param>
        /// <returns></returns>
        private List<object> RemovePatientObjectFromList(List<object> listOfObj, Beans.Interface.IIdMw patientCode)
        {
            // Builds a new list of tables without the rows of one patient. Empty tables are
            // skipped, so they never reach the result, and tables that become empty after
            // filtering are left out too.
            List<object> ret = new List<object>();
            foreach (IList listOfObjs in listOfObj)
            {
                if (listOfObjs.Count <= 0)
                    continue;
                Type type = listOfObjs[0].GetType();
                // The typed copy is made by MilleBridgeUtility.ConvertToGenericList, using the
                // runtime type of the table's first element as the generic argument.
                var listOfObjsFiltered = typeof(MilleBridge.MilleBridgeUtility).GetMethod("ConvertToGenericList").MakeGenericMethod(type).Invoke(null, new object[] { listOfObjs }) as IList;
                // The loop walks backwards so that RemoveAt does not shift the indexes of rows not
                // yet visited.
                for (int i = listOfObjsFiltered.Count - 1; i > -1; i--)
                {
                    object itemObj = listOfObjsFiltered[i];
                    if (itemObj.GetType() == typeof(MilleBridge.DBModel.app_queue))
                    {
                        // app_queue rows are matched by patient_id against IdEsa, while every
                        // other table is matched by its patient_id_str text against IdStr.
                        if (((MilleBridge.DBModel.app_queue)itemObj).patient_id == patientCode.IdEsa)
                        {
                            listOfObjsFiltered.RemoveAt(i);
                        }
                    }
                    else
                    {
                        // This step requires every non-app_queue row type to have a patient_id_str
                        // property with a non-null value. Otherwise the reflection call throws.
                        if (itemObj.GetType().GetProperty("patient_id_str").GetValue(itemObj, null).ToString() == patientCode.IdStr)
                        {
                            listOfObjsFiltered.RemoveAt(i);
                        }
                    }
                }
                if (listOfObjsFiltered.Count > 0)
                    ret.Add(listOfObjsFiltered);
            }
            return ret;
        }

        /// <summary>
        /// Casts each element to T in order and throws InvalidCastException on the first element
        /// that is not a T.
        /// </summary>
        private List<T> ConvertToGenericList<T>(IList listOfObjects)
        {
            List<T> ret = new List<T>();
            for (int i = 0; i < listOfObjects.Count; i++)
            {
                ret.Add((T)listOfObjects[i]);
            }
            return ret;
        }

        /// <summary>
        /// Writes the tables locally first and calls the cloud only when that save succeeds. It
        /// then tries UpdatePrescriptionOnCloud up to three times. The result is true only if a
        /// reply parses as the boolean true, for example "true" or "True". The local save is not
        /// undone here when all three confirmations fail.
        /// </summary>
        private bool SaveFromCloudPrescriptions(List<object> listOfObj, JObject json_par, int timeout)
        {
            using (MilleBridge.MilleDbStorage _dbs = new MilleBridge.MilleDbStorage(base.DBCP_POSTGRESQL))
            {
                bool saveBeanSuccess = _dbs.SaveBeans(listOfObj);

                if (saveBeanSuccess)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        string reply = BsRestApiCaller("UpdatePrescriptionOnCloud", json_par, timeout);

                        saveBeanSuccess = false;
                        // saveBeanSuccess is reset before each parse, so a reply that does not
                        // parse counts as a failure and the next attempt runs.
                        bool.TryParse(reply, out saveBeanSuccess);

                        if (saveBeanSuccess)
                            break;
                    }
                }
                return saveBeanSuccess;
            }

        }
        /// <summary>
        /// Returns a summary with one line per table, such as "app_queue: 3", covering six tables;
        /// cart_mlocal is not counted. Errors are swallowed. If app_queue itself fails to parse,
        /// the decompressed JSON is returned instead, because str has not been replaced yet. A
        /// later failure returns only the lines built so far.
        /// </summary>
        public string VeryCloudPrescriptionsStream(string stream)
        {
            string str = Utility.CompressionExtensions.UncompressedString(stream);
            JObject jsonString = JObject.Parse(str);
            List<object> listOfObj = new List<object>();

            try
            {
                string objString = (string)jsonString["app_queue"];
                List<MilleBridge.DBModel.app_queue> aqList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.app_queue>>(objString);
                str = "app_queue: " + aqList.Count.ToString() + Environment.NewLine;
                foreach (MilleBridge.DBModel.app_queue aqItem in aqList)
                {
                    aqItem.printed = (aqItem.dataset_version.Equals(dataset_version_old) || aqItem.dataset_version.Equals(dataset_version_old2) ||
                        aqItem.dataset_version.Equals(dataset_version_old3) ||
                        aqItem.dataset_version.Equals(dataset_version_old4) || aqItem.dataset_version.Equals(dataset_version_old5) ||
                        aqItem.dataset_version.Equals(dataset_version_ErreviGes)) ? true : false;
                }
                listOfObj.Add(aqList);

                objString = (string)jsonString["cart_impegnative"];
                List<MilleBridge.DBModel.cart_impegnative> ciList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_impegnative>>(objString);
                str += "cart_impegnative: " + ciList.Count.ToString() + Environment.NewLine;
                listOfObj.Add(ciList);

                objString = (string)jsonString["cart_righe_impegnative"];
                List<MilleBridge.DBModel.cart_righe_impegnative> criList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_righe_impegnative>>(objString);
                str += "cart_righe_impegnative: " + criList.Count.ToString() + Environment.NewLine;
                listOfObj.Add(criList);

                objString = (string)jsonString["cart_accert"];
                List<MilleBridge.DBModel.cart_accert> accList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_accert>>(objString);
                str += "cart_accert: " + accList.Count.ToString() + Environment.NewLine;
                listOfObj.Add(accList);

                objString = (string)jsonString["cart_riabil"];
                List<MilleBridge.DBModel.cart_riabil> crList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_riabil>>(objString);
                str += "cart_riabil: " + crList.Count.ToString() + Environment.NewLine;
                listOfObj.Add(crList);

                objString = (string)jsonString["cart_terap"];
                List<MilleBridge.DBModel.cart_terap> ctList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_terap>>(objString);
                str += "cart_terap: " + ctList.Count.ToString() + Environment.NewLine;
                listOfObj.Add(ctList);
            }
            catch { }

            return str;
        }
        /// <summary>
        /// Reads up to limit local prescriptions in the given status, uploads them compressed, and
        /// returns true only when the backend's resultText is "Success". Exceptions from reading,
        /// parsing or the backend reach the caller.
        /// </summary>
        public bool SendPrescriptionToCloud(string user, string user_rrs, string user_cf, int status, int limit)
        {
            // This placeholder is always replaced, because the upload loop below runs at least
            // once.
            string reply = "activate backend rest error";
            try
            {
                string presStream = string.Empty;
                List<Guid> appQueueIds = new List<Guid>();
                int timeout = 60 * 1000;

                using (MilleBridge.MilleDbStorage _dbs = new MilleBridge.MilleDbStorage(base.DBCP_POSTGRESQL))
                {
                    // The local rows are read as JSON text whose app_queue property is itself a
                    // JSON string. Their ids are collected before compression so the same rows can
                    // be updated after a successful upload.
                    presStream = _dbs.GetPrescriptions(user, status.ToString(), limit, false, 2, status.ToString());
                    JObject jsonString = JObject.Parse(presStream);
                    string objString = (string)jsonString["app_queue"];
                    List<MilleBridge.DBModel.app_queue> aqList = JsonConvert.DeserializeObject<List<MilleBridge.DBModel.app_queue>>(objString);
                    foreach (MilleBridge.DBModel.app_queue aqItem in aqList)
                        appQueueIds.Add(Guid.Parse(aqItem.id));

                    // The stream is compressed to Base64 text before being placed in parameter
                    // "1".
                    presStream = Utility.CompressionExtensions.CompressedBase64String(presStream);

                    JObject json_par = new JObject();
                    json_par.Add("0", GetJsonConnectionParameters(true, user_rrs, user_cf));
                    json_par.Add("1", presStream);

                    // The upload is repeated up to three times, but only while the reply is
                    // exactly "[]". Any other reply, including an error, stops the retries.
                    for (int i = 0; i < 3; i++)
                    {
                        reply = BsRestApiCaller("SendPrescriptionsToCloud", json_par, timeout);

                        if (!reply.Equals("[]"))
                        {
                            break;
                        }
                    }


                    if (!GenericUtils.IsValidJSON(reply))
                    {
                        throw new Exception("SendPrescriptionToCloud failed: " + reply);
                    }

                    JObject jsonObj = JObject.Parse(reply);
                    // An "error" key becomes an exception whose message is the backend's error
                    // text.
                    if (jsonObj.ContainsKey("error"))
                    {
                        throw new Exception(jsonObj["error"].ToString());
                    }
                    // Without a "resultText" key, reply keeps the JSON text, which never equals
                    // "Success", so the method returns false.
                    if (jsonObj.ContainsKey("resultText"))
                    {
                        reply = jsonObj["resultText"].ToString();
                    }



                    // Only on Success are the uploaded app_queue rows updated locally with status
                    // 9, passing null as the second argument.
                    if (reply == "Success")
                        _dbs.UpdateAppQueueData(appQueueIds, null, 9);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return reply == "Success";
        }
        #endregion
    }
}
