/*
 * Patches a compressed JSON sync payload for one patient so that the records it refers to travel
 * with it, exports a per-table description of a payload, and syncs the deleted-patient history
 * between client and server. SyncPatient2 unpacks the payload into one JObject and hands it to the
 * Add… helpers, which change it in place; the document is compressed again at the end. On the
 * first gap it finds, it fetches the patient's full record set through the engine, and every later
 * step reuses that copy. SyncDelStory runs SyncBothSides, which pairs a token lookup,
 * SyncPatientDeletion and a token save for each side.
 */
namespace SyncClient
{
    public partial class Sync
    {
        /// <summary>
        /// Returns the payload compressed again with whatever was added to it, or the empty string
        /// when a missing patient or nos_002 record cannot be found in the fetched set.
        /// Decompressing and parsing happen before the try, so a malformed payload throws to the
        /// caller instead of being logged.
        /// </summary>
        private string SyncPatient2(string compressedData, string patientCode)
        {
            PatientCodeFilter filter = new PatientCodeFilter();
            filter.PatientCode = patientCode;
            string result = Utility.CompressionExtensions.UncompressedString(compressedData);
            Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(result);
            // patientData stays null until a step needs the patient's full record set, and each
            // later fetch is guarded by a null check, so the engine is asked at most once per
            // call.
            string patientJson = string.Empty;
            Newtonsoft.Json.Linq.JObject patientData = null;
            try
            {
                ErrorLog.Debug(StringLookup.StringLookup.Get(~-1470242543 ^ 1470235164) + filter.PatientCode);
                SyncMLLibCommon.SyncEngine engine = new SyncMLLibCommon.SyncEngine(ConnectionParams);
                System.Collections.Generic.List<MilleBridge.DBModel.pazienti> patients = new System.Collections.Generic.List<MilleBridge.DBModel.pazienti>();
                // When data lacks this entry the list stays empty. That empty list then fails the
                // Exists check and triggers a fetch.
                if (data[StringLookup.StringLookup.Get(unchecked(705928935 - 2104139064) ^ -1398203233)] != null)
                    patients = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.pazienti>>(data[StringLookup.StringLookup.Get(-1755053557 ^ 404780013 ^ -1891341098)]?.ToString());
                // filter.MatchesPatient holds the patient code, so this asks whether the payload
                // already lists this patient.
                if (!patients.Exists(new System.Predicate<MilleBridge.DBModel.pazienti>(filter.MatchesPatient)))
                {
                    ErrorLog.Debug(StringLookup.StringLookup.Get(-1875827648 ^ -1875822332));
                    // A GET for the patient code with the fixed earliest timestamp as both bounds
                    // and no extra data. The reply is compressed, so it is unpacked before
                    // parsing.
                    patientJson = Utility.CompressionExtensions.UncompressedString(engine.PatientDo(SyncMLLibCommon.SyncMethod.GET, filter.PatientCode, new System.DateTime(1900, 1, 1), new System.DateTime(1900, 1, 1), string.Empty, false, false));
                    patientData = Newtonsoft.Json.Linq.JObject.Parse(patientJson);
                    // AddMatchedPatient appends to the same patients list and writes it back into
                    // data. The later AddFamilies call sees the updated list.
                    result = AddMatchedPatient(filter.PatientCode, patients, patientData, data);
                    // AddMatchedPatient returns data.ToString() on success and string.Empty
                    // otherwise, so an empty result means the patient was not in the fetched set.
                    // The caller then gets an empty string, not a payload.
                    if (string.IsNullOrEmpty(result))
                    {
                        ErrorLog.Debug(StringLookup.StringLookup.Get(2053288884 ^ 2053287646));
                        return result;
                    }
                }
                System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
                // A count of zero after this call is taken to mean that data carries no nos_002
                // records, which are then copied in from the fetched set.
                engine.DeserializeDataToSync<MilleBridge.DBModel.nos_002>(items, data);
                if (items.Count == 0)
                {
                    ErrorLog.Debug(StringLookup.StringLookup.Get(unchecked(122704644 + -158125604) ^ -35415690));
                    if (patientData == null)
                    {
                        patientJson = Utility.CompressionExtensions.UncompressedString(engine.PatientDo(SyncMLLibCommon.SyncMethod.GET, filter.PatientCode, new System.DateTime(1900, 1, 1), new System.DateTime(1900, 1, 1), string.Empty, false, false));
                        patientData = Newtonsoft.Json.Linq.JObject.Parse(patientJson);
                    }
                    // The patient code is passed in as the nos code. AddMatchedNosRecord filters
                    // on it.
                    result = AddMatchedNosRecord(filter.PatientCode, patientData, data);
                    if (string.IsNullOrEmpty(result))
                    {
                        ErrorLog.Debug(StringLookup.StringLookup.Get(unchecked(-(658263370)) ^ -658264306));
                        return result;
                    }
                }
                // The list is replaced rather than cleared before each DeserializeDataToSync call,
                // so counts from the previous type never carry over.
                items = new System.Collections.Generic.List<object>();
                engine.DeserializeDataToSync<MilleBridge.DBModel.famiglie>(items, data);
                if (items.Count == 0)
                {
                    ErrorLog.Debug(StringLookup.StringLookup.Get(1574021016 ^ 1574025848));
                    if (patientData == null)
                    {
                        patientJson = Utility.CompressionExtensions.UncompressedString(engine.PatientDo(SyncMLLibCommon.SyncMethod.GET, filter.PatientCode, new System.DateTime(1900, 1, 1), new System.DateTime(1900, 1, 1), string.Empty, false, false));
                        patientData = Newtonsoft.Json.Linq.JObject.Parse(patientJson);
                    }
                    // The string returned here is not checked. Only the changes made to data
                    // matter, because data is recompressed at the end.
                    result = AddFamilies(patientData, data, patients);
                }
                items = new System.Collections.Generic.List<object>();
                // This second pass runs after AddFamilies may have added families. When any are
                // present it loads patientData ahead of the row loop below.
                engine.DeserializeDataToSync<MilleBridge.DBModel.famiglie>(items, data);
                if (items.Count > 0)
                {
                    ErrorLog.Debug(StringLookup.StringLookup.Get(unchecked(-(448090511)) ^ -448089993));
                    if (patientData == null)
                    {
                        patientJson = Utility.CompressionExtensions.UncompressedString(engine.PatientDo(SyncMLLibCommon.SyncMethod.GET, filter.PatientCode, new System.DateTime(1900, 1, 1), new System.DateTime(1900, 1, 1), string.Empty, false, false));
                        patientData = Newtonsoft.Json.Linq.JObject.Parse(patientJson);
                    }
                }
                System.Collections.Generic.List<MilleBridge.DBModel.cart_righe_impegnative> rows = new System.Collections.Generic.List<MilleBridge.DBModel.cart_righe_impegnative>();
                if (data[StringLookup.StringLookup.Get(-1129317925 ^ -184486518 ^ 1236210285)] != null)
                    rows = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.cart_righe_impegnative>>(data[StringLookup.StringLookup.Get(2125535036 ^ 2125531392)]?.ToString());
                System.Collections.Generic.List<MilleBridge.DBModel.cart_impegnative> impegnative = new System.Collections.Generic.List<MilleBridge.DBModel.cart_impegnative>();
                if (data[StringLookup.StringLookup.Get(unchecked(2144504596 - -23327610) ^ -2127142686)] != null)
                    impegnative = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.cart_impegnative>>(data[StringLookup.StringLookup.Get(1665651747 ^ 1665649231)]?.ToString());
                // Each distinct row id from the rows list is visited once, in order of first
                // appearance: ids A, A, B give A then B. The selector delegate is created on first
                // use and cached in Callbacks.RowIdSelector.
                using (System.Collections.Generic.IEnumerator<string> rowIds = System.Linq.Enumerable.Distinct<string>(System.Linq.Enumerable.Select<MilleBridge.DBModel.cart_righe_impegnative, string>(rows, Callbacks.RowIdSelector ?? (Callbacks.RowIdSelector = new System.Func<MilleBridge.DBModel.cart_righe_impegnative, string>(Callbacks.Instance.GetRowId)))).GetEnumerator())
                {
                    while (rowIds.MoveNext())
                    {
                        ImpegnativaLookup lookup = new ImpegnativaLookup();
                        lookup.RowId = rowIds.Current;
                        // AddMatchedImpegnativa appends matches to this same impegnative list, so
                        // an id handled earlier in the loop is found here on later passes.
                        object found = impegnative.Find(new System.Predicate<MilleBridge.DBModel.cart_impegnative>(lookup.MatchesRowId));
                        if (found == null)
                        {
                            ErrorLog.Debug(StringLookup.StringLookup.Get(-2147290687 >> 6 ^ -33548969) + lookup.RowId);
                            if (patientData == null)
                            {
                                patientJson = Utility.CompressionExtensions.UncompressedString(engine.PatientDo(SyncMLLibCommon.SyncMethod.GET, filter.PatientCode, new System.DateTime(1900, 1, 1), new System.DateTime(1900, 1, 1), string.Empty, false, false));
                                patientData = Newtonsoft.Json.Linq.JObject.Parse(patientJson);
                            }
                            // Each call may rewrite the impegnative or row entries in data. The
                            // row ids being walked were taken from the list parsed before the
                            // loop, so removals do not change the iteration.
                            result = AddMatchedImpegnativa(lookup.RowId, filter.PatientCode, impegnative, patientData, data);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged twice, once in full and once with the patient code.
                // Execution then goes on to compress data as it stands, so a failure midway still
                // returns a payload.
                errorLog.Error(ex);
                ErrorLog.Error(StringLookup.StringLookup.Get(1958448785 ^ 1958449763) + filter.PatientCode + StringLookup.StringLookup.Get(566953917 ^ 566958423) + ex.Message);
            }
            ErrorLog.Debug(StringLookup.StringLookup.Get(unchecked(2091029153 + -1487462129) ^ 603565236) + data.ToString());
            // The final result is always this recompressed data. Strings assigned to result by the
            // helper calls above are discarded.
            result = Utility.CompressionExtensions.CompressedBase64String(data.ToString());
            return result;
        }

        /// <summary>
        /// The candidate list comes from patientData, and the first candidate accepted by
        /// PatientLookup wins. On a match it is appended to the caller's patients list, and the
        /// whole list is serialised into data as a JSON string value. Readers elsewhere call
        /// ToString() before deserialising, so they accept both that string form and a raw array.
        /// Returns the document text on a match and string.Empty otherwise.
        /// </summary>
        private string AddMatchedPatient(string patientCode, System.Collections.Generic.List<MilleBridge.DBModel.pazienti> patients, Newtonsoft.Json.Linq.JObject patientData, Newtonsoft.Json.Linq.JObject data)
        {
            PatientLookup lookup = new PatientLookup();
            lookup.PatientCode = patientCode;
            bool found = false;
            System.Collections.Generic.List<MilleBridge.DBModel.pazienti> candidates = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.pazienti>>(patientData[StringLookup.StringLookup.Get(1924227844 >> 3 ^ 240529744)]?.ToString());
            MilleBridge.DBModel.pazienti match = candidates.Find(new System.Predicate<MilleBridge.DBModel.pazienti>(lookup.MatchesPatient));
            if (match != null)
            {
                found = true;
                patients.Add(match);
                // JObject.Add throws when the property name already exists, so any existing entry
                // is removed before the updated list is added.
                if (data.ContainsKey(StringLookup.StringLookup.Get(unchecked(1631800389 + -1316458823) ^ 315336654)))
                {
                    data.Remove(StringLookup.StringLookup.Get(360211309 ^ 360218205));
                }
                data.Add(StringLookup.StringLookup.Get(unchecked(-131475635 + -1469309971) ^ -1600786934), Newtonsoft.Json.JsonConvert.SerializeObject(patients));
            }
            if (found)
                return data.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Looks in patientData's nos_002 list for a record accepted by NosCodeFilter. On a match
        /// the whole fetched list is added to data, not only the matching record. Returns the
        /// document text on a match and string.Empty otherwise.
        /// </summary>
        private string AddMatchedNosRecord(string nosCode, Newtonsoft.Json.Linq.JObject patientData, Newtonsoft.Json.Linq.JObject data)
        {
            NosCodeFilter filter = new NosCodeFilter();
            filter.NosCode = nosCode;
            bool found = false;
            System.Collections.Generic.List<MilleBridge.DBModel.nos_002> records = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.nos_002>>(patientData[StringLookup.StringLookup.Get(194910334 << 3 ^ 1559288996)]?.ToString());
            MilleBridge.DBModel.nos_002 match = records.Find(new System.Predicate<MilleBridge.DBModel.nos_002>(filter.MatchesNosCode));
            if (match != null)
            {
                found = true;
                data.Add(StringLookup.StringLookup.Get(unchecked(-(-596121826)) ^ 596117430), Newtonsoft.Json.JsonConvert.SerializeObject(records));
            }
            if (found)
                return data.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Copies the families list from patientData into data only when it has at least one
        /// element. An absent entry or an empty list leaves data unchanged. Always returns data's
        /// text.
        /// </summary>
        private string AddFamilies(Newtonsoft.Json.Linq.JObject patientData, Newtonsoft.Json.Linq.JObject data, System.Collections.Generic.List<MilleBridge.DBModel.pazienti> patients)
        {
            System.Collections.Generic.List<MilleBridge.DBModel.famiglie> families = new System.Collections.Generic.List<MilleBridge.DBModel.famiglie>();
            if (patientData[StringLookup.StringLookup.Get(360211309 ^ 360217611)] != null)
                families = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.famiglie>>(patientData[StringLookup.StringLookup.Get(-1790073791 ^ -1790067929)]?.ToString());
            if (families.Count > 0)
            {
                data.Add(StringLookup.StringLookup.Get(unchecked(939172173 + 693174030) ^ 1632354109), Newtonsoft.Json.JsonConvert.SerializeObject(families));
            }
            return data.ToString();
        }

        private string ToJsonString(Newtonsoft.Json.Linq.JObject patientData, Newtonsoft.Json.Linq.JObject data, System.Collections.Generic.List<MilleBridge.DBModel.pazienti> patients)
        {
            // JObject.ToString() uses indented formatting, so the text is multi-line JSON.
            return data.ToString();
        }

        /// <summary>
        /// Called for a row id that has no matching impegnativa in the payload. If patientData has
        /// one that ImpegnativaFilter accepts for both the patient code and the row id, it is
        /// appended to the caller's impegnative list and written back into data. Otherwise, every
        /// row carrying that row id is dropped from data's row entry. For rows with ids A, A, B and
        /// no candidate for A, only B remains.
        /// </summary>
        private string AddMatchedImpegnativa(string rowId, string patientCode, System.Collections.Generic.List<MilleBridge.DBModel.cart_impegnative> impegnative, Newtonsoft.Json.Linq.JObject patientData, Newtonsoft.Json.Linq.JObject data)
        {
            ImpegnativaFilter filter = new ImpegnativaFilter();
            filter.PatientCode = patientCode;
            filter.RowId = rowId;
            System.Collections.Generic.List<MilleBridge.DBModel.cart_impegnative> candidates = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.cart_impegnative>>(patientData[StringLookup.StringLookup.Get(-1622151288 ^ -1622150684)]?.ToString());
            MilleBridge.DBModel.cart_impegnative match = candidates.Find(new System.Predicate<MilleBridge.DBModel.cart_impegnative>(filter.MatchesCodeAndRowId));
            if (match != null)
            {
                // The caller's list is extended, so the SyncPatient2 loop sees this impegnativa
                // for later row ids.
                impegnative.Add(match);
                if (data.ContainsKey(StringLookup.StringLookup.Get(-1798110137 ^ -1798104533)))
                {
                    data.Remove(StringLookup.StringLookup.Get(-328155072 ^ -328147412));
                }
                data.Add(StringLookup.StringLookup.Get(590377267 ^ 829483964 ^ 306218211), Newtonsoft.Json.JsonConvert.SerializeObject(impegnative));
            }
            else
            {
                System.Collections.Generic.List<MilleBridge.DBModel.cart_righe_impegnative> rows = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.cart_righe_impegnative>>(data[StringLookup.StringLookup.Get(116723930 ^ 116723430)].ToString());
                // RemoveAll drops every row the filter accepts, not just the first. The list is
                // then reserialised in place of the old entry.
                rows.RemoveAll(new System.Predicate<MilleBridge.DBModel.cart_righe_impegnative>(filter.MatchesRigaRowId));
                data.Remove(StringLookup.StringLookup.Get(566953917 ^ 566958465));
                data.Add(StringLookup.StringLookup.Get(~-1470242543 ^ 1470234834), Newtonsoft.Json.JsonConvert.SerializeObject(rows));
            }
            return data.ToString();
        }

        /// <summary>
        /// Builds one text by concatenating DescribeTypedItems output for 29 record types in a
        /// fixed order. The same items list is passed to every call. Empty or null input returns
        /// the empty string without decompressing.
        /// </summary>
        private string ExportAllTables(string compressedData)
        {
            string result = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(compressedData))
                    return result;
                System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
                string json = Utility.CompressionExtensions.UncompressedString(compressedData);
                Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(json);
                result += this.DescribeTypedItems<MilleBridge.DBModel.pazienti>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.famiglie>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.nos_002>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.autorizzazioni>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_accert>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_certif>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_concessioni_pip>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_consig>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_descriz>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_gero_camp>(items, data);
                result += this.DescribeTypedItems<Beans.cart_immagini>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_impegnative>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_incent>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_intoll>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_mlocal>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_origine_accert>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_paz_ese>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_pazpbl>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_press>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_profilo>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_registri>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_riabil>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_righe_impegnative>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_scadenze>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_terap>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_vaccini>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_visite>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_virtual>(items, data);
                result += this.DescribeTypedItems<MilleBridge.DBModel.cart_problemi>(items, data);
            }
            catch (System.Exception ex)
            {
                // Because result is extended after each call, an exception keeps the text gathered
                // before the failing type. That partial text is returned after logging.
                errorLog.Error(StringLookup.StringLookup.Get(unchecked(2117348193 + 1601575505) ^ -576038200), ex);
            }
            return result;
        }

        /// <summary>
        /// Converts the user id with esa2string and stamps the shared header with the engine's
        /// schema version. It then runs a one-way deletion sync, towards the server side when
        /// fromCloud is set and the client side otherwise. The out value is always the initial
        /// timestamp assigned at the start. Any exception is logged and the method returns false.
        /// </summary>
        public bool SyncDelStory(string userIdEsa, bool fromCloud, out System.DateTime user_time_rilascio)
        {
            bool result = false;
            System.DateTime timeRilascio = new System.DateTime(1900, 1, 1, 0, 0, 0);
            try
            {
                SyncMLLibCommon.SyncEngine engine = new SyncMLLibCommon.SyncEngine(ConnectionParams);
                string userId = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.esa2string(userIdEsa);
                _header.VerDTD = engine.GetSchemaVersion();
                SyncMLLibCommon.SyncSide side = fromCloud ? SyncMLLibCommon.SyncSide.SERVER : SyncMLLibCommon.SyncSide.CLIENT;
                result = SyncBothSides(SyncMLLibCommon.SyncWay.ONE_WAY, side, userId, false);
            }
            catch (System.Exception ex)
            {
                errorLog.Error(this, ex);
            }
            user_time_rilascio = timeRilascio;
            return result;
        }

        /// <summary>
        /// TWO_WAY runs the client block and then the server block, while ONE_WAY runs only the
        /// block for the given side. Once result turns false, later sync and save calls are
        /// skipped. The token lookup for the next block still runs.
        /// </summary>
        private bool SyncBothSides(SyncMLLibCommon.SyncWay way, SyncMLLibCommon.SyncSide side, string userId, bool option)
        {
            bool result = true;
            MilleBridge.DBModel.gettoni token = null;
            System.DateTime now = System.DateTime.Now;
            System.DateTime timeRilascio = new System.DateTime(1900, 1, 1, 0, 0, 0);
            if (way == SyncMLLibCommon.SyncWay.ONE_WAY && side == SyncMLLibCommon.SyncSide.CLIENT || way == SyncMLLibCommon.SyncWay.TWO_WAY)
            {
                // now is read before the deletion sync, so the saved token marks the start of this
                // pass rather than its end.
                now = System.DateTime.Now;
                token = FindSyncTokenNoAlert(SyncMLLibCommon.SyncSide.CLIENT, userId, SyncMLContract.TipoGettone.PazienteCancellato, option);
                // With no token, the fixed earliest timestamp is used, so the sync covers the
                // whole history.
                timeRilascio = token == null ? new System.DateTime(1900, 1, 1, 0, 0, 0) : token.time_rilascio;
                if (result)
                    result = SyncPatientDeletion(SyncMLLibCommon.SyncSide.CLIENT, userId, timeRilascio, 60000);
                if (result)
                    result = SaveSyncToken(SyncMLLibCommon.SyncSide.CLIENT, userId, token, SyncMLContract.TipoGettone.PazienteCancellato, now, false);
            }
            if (way == SyncMLLibCommon.SyncWay.ONE_WAY && side == SyncMLLibCommon.SyncSide.SERVER || way == SyncMLLibCommon.SyncWay.TWO_WAY)
            {
                now = System.DateTime.Now;
                token = FindSyncTokenNoAlert(SyncMLLibCommon.SyncSide.SERVER, userId, SyncMLContract.TipoGettone.PazienteCancellato, option);
                timeRilascio = token == null ? new System.DateTime(1900, 1, 1, 0, 0, 0) : token.time_rilascio;
                if (result)
                    result = SyncPatientDeletion(SyncMLLibCommon.SyncSide.SERVER, userId, timeRilascio, 60000);
                if (result)
                    result = SaveSyncToken(SyncMLLibCommon.SyncSide.SERVER, userId, token, SyncMLContract.TipoGettone.PazienteCancellato, now, false);
            }
            return result;
        }

        /// <summary>
        /// SERVER fetches the deleted-patient history from the remote side and applies it locally.
        /// CLIENT sends the local one. A side value matching neither leaves result false.
        /// </summary>
        private bool SyncPatientDeletion(SyncMLLibCommon.SyncSide side, string userId, System.DateTime timeRilascio, int timeout = 60000)
        {
            bool result = false;
            // Built once and sent with whichever request this call makes.
            string connectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            SyncMLLibCommon.SyncEngine engine = new SyncMLLibCommon.SyncEngine(ConnectionParams);
            if (side == SyncMLLibCommon.SyncSide.SERVER)
            {
                SyncMLContract.SyncMLDelStoryPatientDeletedRequestGet request = new SyncMLContract.SyncMLDelStoryPatientDeletedRequestGet();
                request.UserId = userId;
                request.TimeRilascio = timeRilascio;
                request.JsonConnectionParameters = connectionParameters;
                request.Header = _header;
                SyncMLContract.SyncMLResponse response = ExecuteSyncCall(SyncMLContract.MethodClass.DELSTORYPATIENT, SyncMLContract.MethodCommand.GET, request, 60000);
                bool checkPassed = true;
                Newtonsoft.Json.Linq.JObject responseData = Newtonsoft.Json.Linq.JObject.Parse(Utility.CompressionExtensions.UncompressedString(response.Data));
                if (responseData[StringLookup.StringLookup.Get(-1609986316 ^ -634703409 ^ 2049089763)] != null)
                {
                    // Only entries accepted by IsMerged are checked. The predicate delegate is
                    // cached in Callbacks.MergedPredicate after first use.
                    System.Collections.Generic.List<MilleBridge.DBModel.delstory> merged = System.Linq.Enumerable.ToList<MilleBridge.DBModel.delstory>(Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.delstory>>((string)responseData[StringLookup.StringLookup.Get(826331664 ^ 826330568)]).FindAll(Callbacks.MergedPredicate ?? (Callbacks.MergedPredicate = new System.Predicate<MilleBridge.DBModel.delstory>(Callbacks.Instance.IsMerged))));
                    if (merged.Count > 0)
                    {
                        foreach (MilleBridge.DBModel.delstory entry in merged)
                        {
                            // checkPassed is changed only for entries that pass ChenkOnMaster; one
                            // entry failing ChenkOnSlave leaves it false for the whole list.
                            if (engine.ChenkOnMaster(new System.Collections.Generic.List<MilleBridge.DBModel.delstory>() { entry }, entry.accorpato_su, true))
                            {
                                checkPassed &= engine.ChenkOnSlave(new System.Collections.Generic.List<MilleBridge.DBModel.delstory>() { entry });
                            }
                        }
                    }
                }
                // checkPassed starts true, so a response with no entry, or with no merged entries,
                // goes straight to the apply step.
                if (checkPassed)
                {
                    if (response.Status == 200)
                    {
                        // Applies the returned data locally with a PUT. The step counts as failed
                        // when the engine returns the looked-up sentinel string. A non-200 status
                        // leaves result false, which also skips the merge download.
                        result = engine.DelStoryDo(SyncMLLibCommon.SyncMethod.PUT, userId, timeRilascio, response.Data) != StringLookup.StringLookup.Get(194910334 << 3 ^ 1559284600);
                    }
                    if (result)
                    {
                        // Downloads the patients that deleted records were merged into. An empty
                        // master string means no target id is excluded.
                        result = ScaricaPazienteMergiato(engine, timeRilascio, response.Data, string.Empty);
                    }
                }
            }
            if (side == SyncMLLibCommon.SyncSide.CLIENT)
            {
                // The user's deleted patients, as the cloud side asks for them (DELSTORYPATIENT), always a document.
                string compressed = engine.DelStoryDo(SyncMLLibCommon.SyncMethod.GET_DELETED_PATIENT, userId, timeRilascio, string.Empty);
                string json = Utility.CompressionExtensions.UncompressedString(compressed);
                Newtonsoft.Json.Linq.JObject localData = Newtonsoft.Json.Linq.JObject.Parse(json);
                System.Collections.Generic.List<MilleBridge.DBModel.delstory> deleted = new System.Collections.Generic.List<MilleBridge.DBModel.delstory>();
                if (localData[StringLookup.StringLookup.Get(unchecked(2142822117 - 772728143) ^ 1370089038)] != null)
                    deleted = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.delstory>>(localData[StringLookup.StringLookup.Get(2005782994 ^ 2005782026)]?.ToString());
                // An empty list counts as success with nothing to send.
                if (!(deleted.Count > 0))
                {
                    errorLog.Debug(StringLookup.StringLookup.Get(2005782994 ^ 2005782078));
                    result = true;
                }
                else
                {
                    errorLog.Debug(StringLookup.StringLookup.Get(-328155072 ^ -328146718));
                    SyncMLContract.SyncMLDelStoryRequestPut request = new SyncMLContract.SyncMLDelStoryRequestPut();
                    request.PatientId = userId;
                    request.TimeRilascio = timeRilascio;
                    // The engine's compressed output is forwarded as is, without recompressing the
                    // parsed copy.
                    request.Data = compressed;
                    request.JsonConnectionParameters = connectionParameters;
                    request.Header = _header;
                    SyncMLContract.SyncMLResponse response = ExecuteSyncCall(SyncMLContract.MethodClass.DELSTORY, SyncMLContract.MethodCommand.PUT, request, timeout);
                    // Success is exactly status 200. Any other status returns false.
                    result = response.Status == 200;
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the delstory entries in the compressed stream. Each pazienti row merged into
        /// another patient (accorpato_su longer than one character and different from
        /// patientMaster) has that target patient fetched from the server and stored locally with a
        /// PUT. So an accorpato_su of "7" or "" is skipped, while "A12" is fetched.
        /// </summary>
        protected override bool ScaricaPazienteMergiato(SyncMLLibCommon.SyncEngine sync, System.DateTime time_rilascio, string stream, string patientMaster)
        {
            bool result = true;
            try
            {
                string json = Utility.CompressionExtensions.UncompressedString(stream);
                Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(json);
                System.Collections.Generic.List<MilleBridge.DBModel.delstory> entries = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MilleBridge.DBModel.delstory>>((string)data[StringLookup.StringLookup.Get(935745243 >> 5 ^ 29240686)]);
                foreach (MilleBridge.DBModel.delstory entry in entries)
                {
                    if (typeof(MilleBridge.DBModel.pazienti).Name.Equals(entry.tabella) && !string.IsNullOrEmpty(entry.accorpato_su) && entry.accorpato_su.Length > 1 && !patientMaster.Equals(entry.accorpato_su))
                    {
                        string mergedPatientId = entry.accorpato_su;
                        SyncMLContract.SyncMLPatientRequestGet request = new SyncMLContract.SyncMLPatientRequestGet();
                        request.PatientId = mergedPatientId;
                        request.TimeRilascio = time_rilascio;
                        request.JsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
                        request.Header = _header;
                        SyncMLContract.SyncMLResponse response = ExecuteSyncCall(SyncMLContract.MethodClass.PATIENT, SyncMLContract.MethodCommand.GET, request, 60000);
                        // 200 stores the fetched data, and 204 logs that there was nothing to
                        // download. Both let the loop continue.
                        if (response.Status == 200)
                        {
                            string patientResult = sync.PatientDo(SyncMLLibCommon.SyncMethod.PUT, mergedPatientId, time_rilascio, time_rilascio, response.Data, false, false);
                            result = true;
                        }
                        else if (response.Status == 204)
                        {
                            errorLog.Info(StringLookup.StringLookup.Get(unchecked(2144504596 - -23327610) ^ -2127142962));
                            result = true;
                        }
                        else
                        {
                            result = false;
                            // Any other status throws. The catch below ends the whole loop, so
                            // later entries are not processed and false is returned.
                            throw new System.Exception(StringLookup.StringLookup.Get(1374585452 ^ 1374593952) + entry.codice + StringLookup.StringLookup.Get(-2147290687 >> 6 ^ -33543807) + entry.accorpato_su + StringLookup.StringLookup.Get(1437839228 ^ 1437830408) + response.Status.ToString());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Parse failures of the stream also land here and give false.
                result = false;
                errorLog.Error(ex);
            }
            return result;
        }
    }
}
