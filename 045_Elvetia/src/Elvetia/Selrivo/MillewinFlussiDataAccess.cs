/*
 * Gathers a practitioner's clinical records for a date range from the local database, and keeps
 * track of the FHIR submission state of each patient's report. LoadData starts one task per data
 * category, stores each result list in a private property and returns the distinct patient ids
 * found. GetData then hands those lists out by category. GetReferences and SetReferences load and
 * save a per-patient JSON attachment whose Data map is keyed by a month string. The Process and
 * Set methods load that entry, update it from a server response or an error, and write it back.
 * Writes to user options and vaccine records go through one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using Beans;
using Beans.Interface;
using FlussiAcnSelrivo.tools;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using Utility;
using BaseDao = MilleBridge.BaseDao;
using Bundle = Hl7.Fhir.Model.Bundle;
using Directory = System.IO.Directory;
using Task = System.Threading.Tasks.Task;
using TipoContratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto;

namespace Elvetia.Selrivo
{
    /// <summary>
    /// An instance holds the results of its last LoadData call, so a second call replaces them. The
    /// patient cache lives as long as the instance does.
    /// </summary>
    public class MillewinFlussiDataAccess : IDataRepository
    {
        /// <summary>
        /// One list per category, filled by the matching task in LoadData and returned by GetData.
        /// Each is null until LoadData has run.
        /// </summary>
        private List<PPIP> AdiAdp { get; set; }
        private List<Visita> Accessi { get; set; }
        private List<Vaccino> Vaccini { get; set; }
        private List<PattiAziendali> Patti { get; set; }
        private List<PPIP> Ppip { get; set; }
        private List<Visita> VisiteDomiciliari { get; set; }
        private List<Accertamento> Ricoveri { get; set; }
        private List<Accertamento> BilanciSalute { get; set; }

        /// <summary>
        /// Serializes user-option writes in SetReferences and the vaccine updates in
        /// ProcessBundleResponse, which can run on different threads of the same instance.
        /// </summary>
        private readonly object _lockWriteOnDb = new object();

        /// <summary>
        /// Read once per instance from the Mille connection string. Every adapter, storage object
        /// and connection created in this class uses these parameters.
        /// </summary>
        private readonly DBConnectionParams _connectionParams =
            GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

        /// <summary>
        /// Holds only patients that have a "SELRIVO" external id different from their fiscal code,
        /// as AddToCache decides.
        /// </summary>
        private List<IPaziente> PatientCache = new List<IPaziente>();

        public MillewinFlussiDataAccess(IIdMw practitionerId) : base(practitionerId)
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value returns null, which string concatenation turns into an
        /// empty literal.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Returns the list that the last LoadData stored for the category, or null for any other
        /// category or before LoadData has run.
        /// </summary>
        public override object GetData(myDataTypes dataType)
        {
            switch (dataType)
            {
                case myDataTypes.AdiAdp:
                    return AdiAdp;
                case myDataTypes.Accessi:
                    return Accessi;
                case myDataTypes.Vaccini:
                    return Vaccini;
                case myDataTypes.PattiAziendali:
                    return Patti;
                case myDataTypes.Ppip:
                    return Ppip;
                case myDataTypes.VisiteDomiciliari:
                    return VisiteDomiciliari;
                case myDataTypes.Ricoveri:
                    return Ricoveri;
                case myDataTypes.BilanciSalute:
                    return BilanciSalute;
            }

            return null;
        }

        /// <summary>
        /// Runs all the category queries as parallel tasks, waits for every one of them, and
        /// returns the union of the patient ids they produced. An empty patientId.IdStr means every
        /// patient of the practitioner.
        /// </summary>
        public override List<IIdMw> LoadData(IIdMw patientId, DateTime dataInizio, DateTime dataFine)
        {
            var data = new List<IIdMw>();
            var accertamenti = new List<Accertamento>();
            var visite = new List<Visita>();
            // Each adapter is shared by the tasks that use it, and all of them use the same
            // connection parameters.
            IAccertamentoPrescrAdapter<Accertamento> accAdapter =
                new AccertamentoPrescrAdapter(_connectionParams);
            IVisitaAdapter<Visita> visitaAdapter = new VisitaAdapter(_connectionParams);
            IPpipPrescrAdapter<PPIP> ppipAdapter = new PpipPrescrAdapter(_connectionParams);
            IVaccinoAdapter<Vaccino> vaccinoAdapter = new VaccinoAdapter(_connectionParams);
            var misureAdapter = new MisureAdapter(_connectionParams);
            // With a single patient, the window is widened by one day on each side: a range from
            // the 1st to the 31st of a month queries from the last day of the month before to the
            // 1st of the month after. Without a patient, the query runs by practitioner over the
            // exact range.
            var TaskAccertamenti = Task.Factory.StartNew(() =>
            {
                if (!string.IsNullOrEmpty(patientId.IdStr))
                    accertamenti = accAdapter.GetAccertamenti(new List<IIdMw> {patientId},
                        Practitioner.IdMw.IdStr, dataInizio.AddDays(-1), dataFine.AddDays(1), null, null,
                        true, false, true);
                else
                    accertamenti =
                        accAdapter.GetAccertamentiFromMedico(Practitioner.IdMw.IdStr, null, dataInizio, dataFine);
            });
            var TaskVisite = Task.Factory.StartNew(() =>
            {
                visite = visitaAdapter.GetVisiteByPatient(Practitioner.IdMw.IdStr, patientId.IdStr, null, dataInizio,
                    dataFine);
            });

            var TaskAdiAdp = Task.Factory.StartNew(() =>
            {
                // Restricts the PPIP query to the row ids listed in Transcode.ADIADP. The range is
                // widened by one day on each side, as for the accertamenti.
                var filtroAdiAdp = Transcode.ADIADP.Select(p => p.rowid).ToList();
                AdiAdp = ppipAdapter.GetPpip(string.IsNullOrEmpty(patientId.IdStr) ? null : new List<string> {patientId.IdStr},
                    Practitioner.IdMw.IdStr, null, dataInizio.AddDays(-1),
                    dataFine.AddDays(1), filtroAdiAdp, "");
            });

            var TaskAccessi = Task.Factory.StartNew(() =>
            {
                // Accessi is derived from the visit list, so this task must wait until the visits
                // have loaded.
                TaskVisite.Wait();
                // Keeps every visit except those with type "av" or "dd". The "dd" visits go to
                // VisiteDomiciliari instead.
                Accessi = visite.FindAll(vs => vs.IdPrestazioneOvisita != "av" && vs.IdPrestazioneOvisita != "dd");
            });

            var TaskVaccini = Task.Factory.StartNew(() =>
            {
                // Starts from the vaccinations of type Pregresse, then appends the vaccinations
                // from the Elenco extraction that were done outside the region.
                Vaccini =
                    vaccinoAdapter.GetVaccini(string.IsNullOrEmpty(patientId.IdStr) ? null : new List<IIdMw> {patientId},
                        Practitioner.IdMw.IdStr, dataInizio, null, dataFine,
                        TipoEstrazioneVaccino.Pregresse, null);
                foreach (var vac in vaccinoAdapter.GetVaccini(string.IsNullOrEmpty(patientId.IdStr) ? null : new List<IIdMw> {patientId}, Practitioner.IdMw.IdStr, dataInizio, null, dataFine,
                        TipoEstrazioneVaccino.Elenco, null).FindAll(v => v.Luogo == LuogoEsecuzioneVaccino.EseguitoFuoriRegione))
                    try
                    {
                        // Reads the "codice_no_vax" value stored for the vaccine and keeps the
                        // part after the first colon as its note: a value "X:123" gives "123".
                        // When the row is missing or has no colon, the lookup or the split throws
                        // and the vaccine is skipped.
                        var outside_id = (string) storage.ScalarExecute(
                            "select valore from cart_virtual where item_id='codice_no_vax' AND virtual_sub_id='" + EscapeSql(vac.Id) + "' AND virtual_id='vaccino' ");
                        vac.Note = outside_id.Split(':')[1];
                        Vaccini.Add(vac);
                    }
                    catch (Exception)
                    {
                    }

                // Each call to GetAntigeni runs one query per vaccine. Vaccines with no antigen,
                // or whose responsible doctor id is "Non specificato", are dropped.
                Vaccini.RemoveAll(vac => GetAntigeni(vac).Count == 0);
                Vaccini.RemoveAll(vac => vac.IdMedicoResponsabile?.IdStr == "Non specificato");
            });
            var TaskPattiAziendali = Task.Factory.StartNew(() =>
            {
                // Assigned first, so the list exists even when the directory is missing or no file
                // matches.
                Patti = new List<PattiAziendali>();
                var parser = new FhirXmlParser();

                if (Directory.Exists("Gpg\\ACN\\"))
                {

                    var iso = Encoding.GetEncoding("iso-8859-1");
                    // The month is not zero-padded. A practitioner code "ABC" with a start date in
                    // month 3 matches names like ABC_<cf>_<year>_3_ACN.xml.
                    foreach (var files in Directory.GetFiles("Gpg\\ACN\\",
                        $"{Practitioner.CodiceFiscale}_*_{dataInizio.Year}_{dataInizio.Month}_ACN.xml"))
                        try
                        {
                            // The second underscore-separated part of the path is taken as the
                            // patient's fiscal code. Files for patients that are not found are
                            // skipped.
                            var cf = files.Split('_')[1];
                            var idMwPatient = GetPatient(cf)?.IdMw;
                            if (idMwPatient == null) continue;


                            var text = "";

                            var data2 = File.ReadAllBytes(files);
                            // The file content is RC4-encrypted. It is decrypted with a fixed key
                            // and then read as ISO-8859-1 text.
                            data2 = RC4.Decrypt(iso.GetBytes("RC4_KEY_PLACEHOLDER"), data2);


                            text = iso.GetString(data2);
                            var b = iso.GetString(iso.GetPreamble());
                            // A UTF-8 byte order mark decoded as ISO-8859-1 shows up as these
                            // three characters, so they are removed before the XML parse.
                            if (text.StartsWith("\u00ef\u00bb\u00bf")) text = text.Remove(0, 3);


                            Bundle it = null;
                            var it_set = new XmlReaderSettings {ConformanceLevel = ConformanceLevel.Auto, IgnoreWhitespace = true, IgnoreComments = true};
                            using (var it_rdr = XmlReader.Create(new StringReader(text)))
                            {
                                it = parser.Parse<Bundle>(it_rdr);
                            }

                            foreach (var entry in it.Entry)
                            {
                                if (entry.Resource != null)
                                {
                                    // Every entry that has a resource is cast to Observation. Any
                                    // other resource type throws, and the exception propagates out
                                    // of this task, so Task.WaitAll in LoadData throws as well.
                                    var result = (Observation) entry.Resource;
                                    var paziente = new PattiAziendali
                                    {
                                        Subject = result.Subject,
                                        Category = result.Category,
                                        Code = result.Code,
                                        Value = result.Value,
                                        Component = result.Component,
                                        Effective = result.Effective,
                                        Method = result.Method,
                                        PatientId = idMwPatient
                                    };
                                    // The system of the first coding is overwritten with the fixed
                                    // OID prefix followed by the practitioner's CodiceAsl. Code is
                                    // the same object as the parsed observation's code.
                                    paziente.Code.Coding[0].System =
                                        "2.16.840.1.113883.2.9.2.50" + GetPractitioner().CodiceAsl;
                                    // Observations without an effective time are dated at the
                                    // start of the requested range.
                                    if (paziente.Effective == null)
                                        paziente.Effective = new FhirDateTime(dataInizio);

                                    Patti.Add(paziente);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                }
            });

            var TaskPpipPLS = Task.Factory.StartNew(() =>
            {
                // PLS contracts filter by the Transcode.PpipPLS row ids; every other contract
                // filters by Transcode.Ppip.
                var filtroppip = Practitioner.Contratto == TipoContratto.PLS
                    ? Transcode.PpipPLS.Select(p => p.rowid).ToList()
                    : Transcode.Ppip.Select(p => p.rowid).ToList();

                Ppip = ppipAdapter.GetPpip(string.IsNullOrEmpty(patientId.IdStr) ? null : new List<string> {patientId.IdStr},
                    Practitioner.IdMw.IdStr, null, dataInizio.AddDays(-1),
                    dataFine.AddDays(1), filtroppip, "");
            });
            var TaskVisiteDomiciliari = Task.Factory.StartNew(() =>
            {
                TaskVisite.Wait();
                TaskAdiAdp.Wait();
                var filtroAdiAdp = new List<string>();
                // Home visits are the visits with type "dd", which Accessi excludes.
                VisiteDomiciliari = visite.FindAll(vs => vs.IdPrestazioneOvisita == "dd");
            });

            var TaskRicoveri = Task.Factory.StartNew(() =>
            {
                TaskAccertamenti.Wait();
                // A hospital admission needs branch "RIC", the printed flag set, and at least one
                // admission referral found by GetImpegnativeRicovero. That check is one more query
                // per candidate. Health checks are the rows with branch "BS".
                Ricoveri = accertamenti.FindAll(acc => acc.BrancaIniziale == "RIC" && (acc.Stampato.GetValueOrDefault() && GetImpegnativeRicovero(acc).Count > 0));
                BilanciSalute = accertamenti.FindAll(acc => acc.BrancaIniziale == "BS");
            });
            Task.WaitAll(TaskAccertamenti, TaskVisite, TaskRicoveri, TaskAccessi, TaskAdiAdp, TaskVisiteDomiciliari,
                TaskPpipPLS, TaskVaccini, TaskPattiAziendali);

            // Each list is de-duplicated first and the combined list once more below, using the
            // equality of the id type.
            data.AddRange(Vaccini.Select(r => r.IdPazienteMw).Distinct());
            data.AddRange(BilanciSalute.Select(r => r.IdPazienteMw).Distinct());
            data.AddRange(Ppip.Select(r => r.IdPaziente).Distinct());
            data.AddRange(VisiteDomiciliari.Select(r => r.IdPaziente).Distinct());
            data.AddRange(AdiAdp.Select(r => r.IdPaziente).Distinct());
            data.AddRange(Accessi.Select(r => r.IdPaziente).Distinct());
            data.AddRange(Ricoveri.Select(r => r.IdPazienteMw).Distinct());

            if (Patti != null) data.AddRange(Patti.Select(r => r.PatientId).Distinct());

            data = data.Distinct().ToList();
            return data;
        }


        /// <summary>
        /// Returns the value and description of the first matching row for the vaccine's risk
        /// category code. When no row matches, the categoria passed in comes back unchanged.
        /// </summary>
        public override Tuple<string, string> GetCategoriaRischio(Vaccino vac, Tuple<string, string> categoria)
        {
            using (var dao = new MilleDbStorage(_connectionParams))
            {
                var providerFactory = dao.ProviderFactory;

                using (var conn = CreateConnection(providerFactory))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            "SELECT valore, descrizione FROM tbl_attributi WHERE tabella = 'categoria_rischio' AND attributo = 'cod_reg' AND regione='050' AND codice= '" +
                            EscapeSql(vac.CodiceCatRischio) + "'";
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                {
                                    categoria = new Tuple<string, string>(reader[0].ToString(), reader[1].ToString());
                                }

                                // Only the first row is used.
                                break;
                            }
                        }
                    }
                }
            }

            return categoria;
        }

        /// <summary>
        /// Opens a connection from the given provider factory with this instance's connection
        /// string. The caller owns the open connection and disposes it.
        /// </summary>
        protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory)
        {
            var conn = _providerFactory.CreateConnection();
            conn.ConnectionString = _connectionParams.ConnectionString();
            conn.Open();
            return conn;
        }


        /// <summary>
        /// Returns (regional code, description) pairs for the vaccine's active ingredients. The
        /// dose falls back to NumeroRichiamo when empty. One product code with dose 3, 4 or 5
        /// returns a single fixed antigen without querying the database. An empty list makes
        /// LoadData drop the vaccine.
        /// </summary>
        public override List<Tuple<string, string>> GetAntigeni(Vaccino vac)
        {
            var antigeni = new List<Tuple<string, string>>();
            var dose = vac.Dose;
            if (string.IsNullOrEmpty(dose))
                dose = vac.NumeroRichiamo;
            if (vac.CodiceCodifa == "049283017")
                if (dose == "3" || dose == "4" || dose == "5")
                {
                    antigeni.Add(new Tuple<string, string>("PV54", "Covid-19 Moderna dosaggio 0,25mL"));
                    return antigeni;
                }


            using (var dao = new MilleDbStorage(_connectionParams))
            {
                var providerFactory = dao.ProviderFactory;

                using (var conn = CreateConnection(providerFactory))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        // Maps the product to its active ingredient and the ingredient's regional
                        // code. A per-product "minsan" value in tab_vac, when present, replaces
                        // that code through coalesce.
                        cmd.CommandText =
                            "SELECT coalesce(a1.valore,a.valore) as valore, a.descrizione FROM tbl_attributi a join mn_v_prodotti f ON f.co_attivo = a.codice AND a.tabella = 'vaccini_attivo' AND a.attributo = 'cod_reg' AND a.regione = '050' left outer join tbl_attributi a1 ON a1.tabella = 'tab_vac' AND a1.attributo = 'minsan' AND a1.regione = '050' AND a1.codice=f.codice_prodotto WHERE f.codice_prodotto = '" +
                            EscapeSql(vac.CodiceCodifa) + "'";
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                antigeni.Add(new Tuple<string, string>(reader[0].ToString(), reader[1].ToString()));
                            }
                        }
                    }
                }
            }

            return antigeni;
        }

        /// <summary>
        /// Follows the chain vaccine id, then description, then ATC code, then products with that
        /// ATC, then active ingredient regional code. GROUP BY 1,2 collapses the rows that repeat
        /// because several products share an ingredient.
        /// </summary>
        public override List<Tuple<string, string>> GetAntigeniFromVaccinoIdMw(string vaccinoIdMw)
        {
            var antigeni = new List<Tuple<string, string>>();
            using (var dao = new MilleDbStorage(_connectionParams))
            {
                var providerFactory = dao.ProviderFactory;
                using (var conn = CreateConnection(providerFactory))
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT c.valore, c.descrizione " +
                                          "FROM tbl_attributi a " +
                                          "JOIN tbl_attributi b ON b.tabella = 'vaccini_desc' AND b.attributo = 'atc' AND b.codice = a.descrizione " +
                                          "JOIN mn_v_prodotti f ON b.valore = f.codice_atc " +
                                          "JOIN tbl_attributi c ON c.tabella = 'vaccini_attivo' AND c.attributo = 'cod_reg' AND c.codice = f.co_attivo " +
                                          "WHERE a.tabella = 'vaccini' AND a.attributo = 'vaccini_desc' AND a.regione = '050' AND a.codice = '" +
                                          EscapeSql(vaccinoIdMw) + "' " +
                                          "GROUP by 1,2 ";
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                antigeni.Add(new Tuple<string, string>(reader[0].ToString(), reader[1].ToString()));
                            }
                        }
                    }
                }
            }

            return antigeni;
        }

        public override IPaziente GetPatient(IIdMw patientId)
        {
            // A cached patient is returned without a query. Otherwise the patient is loaded and
            // offered to the cache.
            var found = PatientCache?.Find(f => f.IdMw == patientId);
            if (found != null) return found;
            IPatientAdapter<IPaziente> pAdapter = new PazienteAdapter(_connectionParams);
            var mwPatient = pAdapter.GetPatientFromId(patientId.IdStr);
            AddToCache(mwPatient);
            return mwPatient;
        }

        /// <summary>
        /// This overload never reads the cache, so every call queries the database.
        /// </summary>
        public override IPaziente GetPatient(string codiceFiscale)
        {
            IPatientAdapter<IPaziente> pAdapter = new PazienteAdapter(_connectionParams);
            var mwPatient = pAdapter.GetPatientFromCF(codiceFiscale);
            AddToCache(mwPatient);
            return mwPatient;
        }

        private void AddToCache(IPaziente mwPatient)
        {
            // Patients without a distinct "SELRIVO" external id are not cached. GetPatient by id
            // therefore queries them again on every call.
            if (mwPatient != null && !PatientCache.Contains(mwPatient))
            {
                var regionalID = string.Empty;
                if (mwPatient.IdentificativoEsterno.ContainsKey("SELRIVO"))
                    regionalID = mwPatient.IdentificativoEsterno["SELRIVO"];
                if (!string.IsNullOrEmpty(regionalID) && !regionalID.Equals(mwPatient.CodiceFiscale))
                    PatientCache.Add(mwPatient);
            }
        }

        /// <summary>
        /// Returns only referrals of type Ricovero that are linked to the given accertamento id.
        /// </summary>
        public override List<Impegnativa> GetImpegnativeRicovero(Accertamento ric)
        {
            IImpegnativaAdapter<Impegnativa> impAdapter = new ImpegnativaAdapter(_connectionParams);
            return impAdapter.GetImpegnative("", null, null, null, "", false, "", false, false, false, false,
                false, new List<TipoImpegnativa> {TipoImpegnativa.Ricovero}, new List<string> {ric.Id});
        }

        /// <summary>
        /// Loads the patient's "flusacn" JSON attachment. Deserialization errors are marked
        /// handled, so a partly broken document still yields the fields that parsed, and null
        /// becomes a new object. The result is completed with resource ids, saved through
        /// SetReferences and returned. Any exception is swallowed, and the object built so far is
        /// returned, or null if it was never created.
        /// </summary>
        public override JsonReference GetReferences(string firstDayOfMonth, IIdMw patientId)
        {
            JsonReference data = null;
            try
            {
                IAllegatiAdapter<Allegato> adapter = new AllegatiAdapter(_connectionParams);
                var allegato = adapter.GetAllegatoByID(patientId.IdStr, "flusacn", 0, TipoAllegato.Json);
                if (allegato != null)
                    data = JsonConvert.DeserializeObject<JsonReference>(allegato.Testo,
                        new JsonSerializerSettings
                        {
                            Error = (se, ev) => { ev.ErrorContext.Handled = true; }
                        });
                if (data == null)
                    data = new JsonReference();
                // Practitioner, organization and MGI values always come from the user options,
                // overriding the attachment. A missing practitioner or organization option gets a
                // fresh urn:uuid placeholder, and a missing MGI option gets an empty string.
                var opzioni = storage.GetGenericUserOpzioni(Practitioner.IdMw.IdStr,
                    " opzione = 'selrivo_practitioner' OR opzione = 'selrivo_organization' OR opzione = 'selrivo_mgi' ");
                if (opzioni.FindIndex(o => o.opzione == "selrivo_practitioner") == -1)
                    data.PractitionerResource = "urn:uuid:" + Guid.NewGuid();
                else
                    data.PractitionerResource = opzioni.Find(o => o.opzione == "selrivo_practitioner").valore;
                if (opzioni.FindIndex(o => o.opzione == "selrivo_mgi") == -1)
                    data.PractitionerMGI = "";
                else
                    data.PractitionerMGI = opzioni.Find(o => o.opzione == "selrivo_mgi").valore;
                if (opzioni.FindIndex(o => o.opzione == "selrivo_organization") == -1)
                    data.OrganizationResource = "urn:uuid:" + Guid.NewGuid();
                else
                    data.OrganizationResource = opzioni.Find(o => o.opzione == "selrivo_organization").valore;
                // Creates the entry for the month on first use, with both timestamps set in ticks.
                if (data.Data == null || !data.Data.ContainsKey(firstDayOfMonth))
                {
                    if (data.Data == null)
                        data.Data = new Dictionary<string, JsonMonthReference>();
                    data.Data.Add(firstDayOfMonth, new JsonMonthReference
                    {
                        DateCreation = DateTime.Now.Ticks, LastUpdate = DateTime.Now.Ticks
                    });
                }


                // An empty id, or a CarePlan id with fewer than 3 characters after "CarePlan/" (9
                // characters, so a total length under 12), gets a new urn:uuid. For example,
                // "CarePlan/ab" is replaced. This matches the rule in ProcessBundleResponse that
                // stores only ids longer than 2 characters.
                if (string.IsNullOrEmpty(data.Data[firstDayOfMonth].ResourceId) ||
                    (data.Data[firstDayOfMonth].ResourceId.StartsWith("CarePlan/") && data.Data[firstDayOfMonth].ResourceId.Length < 12))
                    data.Data[firstDayOfMonth].ResourceId = "urn:uuid:" + Guid.NewGuid();
                if (string.IsNullOrEmpty(data.PatientResource))
                    data.PatientResource = "urn:uuid:" + Guid.NewGuid();
                if (string.IsNullOrEmpty(data.PractitionerResource))
                    data.PractitionerResource = "urn:uuid:" + Guid.NewGuid();
                if (string.IsNullOrEmpty(data.OrganizationResource))
                    data.OrganizationResource = "urn:uuid:" + Guid.NewGuid();
                SetReferences(patientId, data);
            }
            catch (Exception ex)
            {
                // ignored
            }

            return data;
        }

        /// <summary>
        /// Saves the JSON to the "flusacn" attachment and the resolved ids to the user options.
        /// Returns the attachment store result, or false on any exception.
        /// </summary>
        public override bool SetReferences(IIdMw patientId, JsonReference data)
        {
            var result = false;
            try
            {
                var opzioni = storage.GetGenericUserOpzioni(Practitioner.IdMw.IdStr,
                    " opzione = 'selrivo_practitioner' OR opzione = 'selrivo_organization' OR opzione = 'selrivo_mgi'");
                var settings = new List<KeyValuePair<string, string>>();
                // Only ids already resolved by the server, starting with "Practitioner" or
                // "Organization", are saved as options. A urn:uuid placeholder is not stored, so
                // the next GetReferences creates a new one.
                if (!string.IsNullOrEmpty(data.PractitionerResource) &&
                    data.PractitionerResource.StartsWith("Practitioner"))
                {
                    var a = new KeyValuePair<string, string>("selrivo_practitioner", data.PractitionerResource);
                    settings.Add(a);
                }

                if (!string.IsNullOrEmpty(data.OrganizationResource) &&
                    data.OrganizationResource.StartsWith("Organization"))
                {
                    var a = new KeyValuePair<string, string>("selrivo_organization", data.OrganizationResource);
                    settings.Add(a);
                }

                {
                    // The MGI value is always written, even when empty.
                    var a = new KeyValuePair<string, string>("selrivo_mgi", data.PractitionerMGI);
                    settings.Add(a);
                }

                lock (_lockWriteOnDb)
                {
                    storage.SetUserOpzioni(Practitioner.IdMw.IdStr, settings);
                }

                IAllegatiAdapter<Allegato> adapter = new AllegatiAdapter(_connectionParams);
                var allegati = new List<Allegato>
                {
                    new Allegato
                    {
                        IdPazienteMw = patientId, IdMedico = Practitioner.IdMw, Id = "flusacn",
                        Testo = JsonConvert.SerializeObject(data), DataInserimento = DateTime.Now,
                        DataAggiornamento = DateTime.Now, Tipo = TipoAllegato.Json, Pagina = 0, Riferimento = "paziente"
                    }
                };
                result = adapter.Store(allegati);
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Starts from the ICD-9 code 799.9 and its description. These defaults are kept when there
        /// is no problem id or when the id is "01" or "02"; any other id is looked up for the
        /// patient.
        /// </summary>
        public override Tuple<string, string> GetProblemaRicovero(IIdMw idPaziente, Accertamento ric)
        {
            var icd9 = "799.9";
            var desc = "Malattia non diagnosticata come sede o come sistema coinvolto ";
            if (!string.IsNullOrEmpty(ric.IdProblema))
                if (ric.IdProblema != "01" && ric.IdProblema != "02")
                {
                    IProblemaPrescrAdapter<Problema> probAdapter = new ProblemaPrescrAdapter(_connectionParams);
                    var problema = probAdapter.GetProblemaByID(ric.IdProblema, idPaziente.IdStr);
                    icd9 = problema.Icd9;
                    desc = problema.Descrizione;
                }

            return new Tuple<string, string>(icd9, desc);
        }

        /// <summary>
        /// Marks the month's entry as sent and clear of errors, copies server-assigned ids from the
        /// response, and records outcome data for vaccines and observations. The finally block
        /// saves the references even when a step throws.
        /// </summary>
        public override void ProcessBundleResponse(Bundle request, Bundle response, IIdMw patientId,
            string dataInizio, string saml, FhirService service)
        {
            var refe = GetReferences(dataInizio, patientId);
            try
            {
                refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
                refe.Data[dataInizio].IsInError = false;
                refe.Data[dataInizio].IsInQueue = false;
                refe.Data[dataInizio].ErrorDescription = "";
                // The id comes from the second segment of the entry location:
                // "MessageHeader/123/_history/1" gives "123". If no MessageHeader entry exists,
                // the exception ends the rest of the processing and only the save in finally runs.
                refe.Data[dataInizio].MessageHeader = "MessageHeader/" + response.Entry
                    .Find(entry => entry.Response.Location.Contains("MessageHeader")).Response.Location.Split('/')[1];
                try
                {
                    // Each placeholder is replaced by the server id from the matching location. A
                    // failure here leaves that placeholder and does not stop the other steps.
                    if (refe.PractitionerResource.StartsWith("urn:uuid:"))
                        refe.PractitionerResource = "Practitioner/" + response.Entry
                            .Find(entry => entry.Response.Location.Contains("Practitioner")).Response.Location
                            .Split('/')[1];
                }
                catch (Exception ex)
                {
                }

                try
                {
                    if (refe.PatientResource.StartsWith("urn:uuid:"))
                        refe.PatientResource = "Patient/" + response.Entry
                            .Find(entry => entry.Response.Location.Contains("Patient")).Response.Location
                            .Split('/')[1];
                }
                catch (Exception ex)
                {
                }

                try
                {
                    if (refe.OrganizationResource.StartsWith("urn:uuid:"))
                        refe.OrganizationResource = "Organization/" + response.Entry
                            .Find(entry => entry.Response.Location.Contains("Organization")).Response.Location
                            .Split('/')[1];
                }
                catch (Exception ex)
                {
                }

                try
                {
                    var vResource = response.Entry
                        .Find(entry => entry.Response.Location.Contains("CarePlan")).Response.Location.Split('/')[1];
                    // Ids of 2 characters or fewer are not stored, so GetReferences keeps a valid
                    // reference instead.
                    if (vResource.Length > 2)
                        refe.Data[dataInizio].ResourceId = "CarePlan/" + response.Entry
                            .Find(entry => entry.Response.Location.Contains("CarePlan")).Response.Location
                            .Split('/')[1];
                }
                catch (Exception ex)
                {
                }

                var carePlanRespone = (CarePlan)response.Entry
                    .Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource;
                // The request's drug activities carry the local vaccine code as a string
                // annotation. A response activity is matched to its request activity by
                // Detail.Description.
                var oldCarePlanRequest = ((CarePlan)request.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan))
                    .Resource)
                    .Activity.FindAll(ric => ric.Detail.Category.Text == "drug").ToList();
                var vaccinationRespons = carePlanRespone
                    .Activity.FindAll(ric => ric.Detail.Category.Text == "drug");
                if (vaccinationRespons.Count >= 1)
                    foreach (var vaccinazione in vaccinationRespons)
                    {
                        var outcomeReference = vaccinazione.OutcomeReference.FirstOrDefault().Reference;
                        IVaccinoAdapter<Vaccino> vacAdapter = new VaccinoAdapter(_connectionParams);
                        var codiceVaccinazione =
                            (string) oldCarePlanRequest.FindAll(ric => ric.Detail.Description == vaccinazione.Detail.Description).FirstOrDefault().Detail.Annotations(
                                typeof(string)).FirstOrDefault();
                        var outVacc =
                            vacAdapter.GetVaccinoByID(codiceVaccinazione, patientId.IdStr);
                        // The vaccine update and the notification flag are written under the
                        // shared lock, one vaccine at a time.
                        lock (_lockWriteOnDb)
                        {
                            var motivo = outVacc.MotivoVaccinazione.Count > 0
                                ? outVacc.MotivoVaccinazione[0].Split('|')[0]
                                : "";
                            vacAdapter.SetInformazioniAggiuntiveVaccino(patientId.IdStr, codiceVaccinazione,
                                outVacc.SitoInoculo, outVacc.ViaDiSomministrazione,
                                outVacc.CampagnaVaccinale.GetValueOrDefault() ? "1" : "0",
                                outVacc.PercorsoVaccinale.GetValueOrDefault() ? "1" : "0",
                                outcomeReference,
                                motivo, outVacc.CodicePip,
                                outVacc.CodiceIstatLuogoVaccinazione, outVacc.CodiceDistrettoLuogoVaccinazione,
                                outVacc.Oscurato.GetValueOrDefault());
                            using (var dao = new MilleDbStorage(_connectionParams))
                            {
                                var providerFactory = dao.ProviderFactory;
                                using (var conn = CreateConnection(providerFactory))
                                {
                                    // Sets the "inviata_notifica_ad_asl" flag to '1' for the
                                    // vaccine and patient. A row is inserted when none exists and
                                    // updated otherwise.
                                    if (dao.ScalarExecute(
                                        "select * from cart_virtual where virtual_id = 'vaccino' and virtual_sub_id = '" +
                                        EscapeSql(outVacc.Id) + "' and item_id = 'inviata_notifica_ad_asl' and codice = '" + EscapeSql(outVacc.IdPazienteMw.IdStr) + "'") == null)
                                        dao.SqlExecute(
                                            "INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, virtual_sub_id, item_id, valore) VALUES ('" +
                                            EscapeSql(outVacc.IdPazienteMw.IdStr) + "', '" + MilleBridgeUtility.getUid6() + "', '" +
                                            EscapeSql(Practitioner.IdMw.IdStr) +
                                            "', 'vaccino', '" + EscapeSql(outVacc.Id) + "', 'inviata_notifica_ad_asl', '1');");
                                    else
                                        dao.SqlExecute(
                                            "UPDATE cart_virtual SET valore='1' WHERE virtual_id = 'vaccino' and item_id = 'inviata_notifica_ad_asl' and virtual_sub_id = '" +
                                            EscapeSql(outVacc.Id) + "' and codice = '" + EscapeSql(outVacc.IdPazienteMw.IdStr) + "'");
                                }
                            }
                        }
                    }

                if (refe.Data[dataInizio].PattiAziendali == null)
                    refe.Data[dataInizio].PattiAziendali = new Dictionary<string, string>();

                // Maps the first coding code of each returned Observation to "Observation/<id>".
                // For a repeated code, the first id is kept.
                foreach (var entry in response.Entry.FindAll(entry => entry.Response.Location.Contains("Observation")))
                {
                    var id = "Observation/" + entry.Response.Location.Split('/')[1];
                    if (refe.Data[dataInizio].PattiAziendali == null)
                        refe.Data[dataInizio].PattiAziendali = new Dictionary<string, string>();
                    if (!refe.Data[dataInizio].PattiAziendali.ContainsKey(((Observation)entry.Resource).Code.Coding[0].Code))
                        refe.Data[dataInizio].PattiAziendali.Add(((Observation)entry.Resource).Code.Coding[0].Code, id);
                }
            }
            catch (Exception ex)
            {
                // ignored
            }
            finally
            {
                SetReferences(patientId, refe);
            }
        }

        /// <summary>
        /// Only refreshes the last update time of the month's entry and saves it.
        /// </summary>
        public override void ProcessErrorResponse(OperationOutcome response, IIdMw patientId, string dataInizio)
        {
            var refe = GetReferences(dataInizio, patientId);
            refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
            var extensionCount = response.Extension.Count;
            SetReferences(patientId, refe);
        }

        /// <summary>
        /// Marks the entry as failed with the given text and clears any stored error value.
        /// </summary>
        public override void SetError(string error, IIdMw patientId, string dataInizio)
        {
            var refe = GetReferences(dataInizio, patientId);
            refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
            refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
            refe.Data[dataInizio].IsInError = true;
            refe.Data[dataInizio].ErrorDescription = error;
            refe.Data[dataInizio].ErrorValueBase64 = "";
            SetReferences(patientId, refe);
        }

        /// <summary>
        /// Stores the warning text like SetError does, but leaves the entry not in error.
        /// </summary>
        public override void SetWarning(string warning, IIdMw patientId, string dataInizio)
        {
            var refe = GetReferences(dataInizio, patientId);
            refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
            refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
            refe.Data[dataInizio].IsInError = false;
            refe.Data[dataInizio].ErrorDescription = warning;
            refe.Data[dataInizio].ErrorValueBase64 = "";
            SetReferences(patientId, refe);
        }

        public override void ProcessOperationOutcomeResponse(OperationOutcome response, IIdMw patientId,
            string dataInizio)
        {
            var refe = GetReferences(dataInizio, patientId);
            // A duplicate issue copies the server's existing CarePlan and MessageHeader ids into
            // the entry. It then marks the entry failed with a fixed message and returns without
            // touching LastUpdate.
            var duplicateIssue = response.Issue?.Find(r => r.Code.HasValue && r.Code.Value == OperationOutcome.IssueType.Duplicate);
            if (duplicateIssue != null)
            {
                var messageHeader = duplicateIssue.Location.Where(loc => loc.StartsWith("MessageHeader/")).FirstOrDefault()?? "";
                var carePlan = duplicateIssue.Location.Where(loc => loc.StartsWith("CarePlan/")).FirstOrDefault()??"";
                // The thresholds require at least 2 characters after the prefix: "CarePlan/" is 9
                // characters and "MessageHeader/" is 14.
                if (carePlan.Length> 10)
                    refe.Data[dataInizio].ResourceId = carePlan;
                if (messageHeader.Length> 15)
                    refe.Data[dataInizio].MessageHeader = messageHeader;
                refe.Data[dataInizio].IsInError = true;
                refe.Data[dataInizio].ErrorDescription = "Rieffettuare estrazione ed invio. (00999/duplicate)";
                refe.Data[dataInizio].ErrorValueBase64 = "";
                SetReferences(patientId, refe);
                return;
            }


            refe.Data[dataInizio].LastUpdate = DateTime.Now.Ticks;
            refe.Data[dataInizio].IsInError = true;
            // A description that already contains "Scambio Dati" is kept as it is. Otherwise the
            // description and value are rebuilt from this response.
            if (refe.Data[dataInizio] == null || refe.Data[dataInizio].ErrorDescription == null ||
                !refe.Data[dataInizio].ErrorDescription.Contains("Scambio Dati"))
            {
                refe.Data[dataInizio].ErrorDescription = "";
                // Stores the bytes of the first extension, decoded as UTF-8 text, or an empty
                // string when there are no extensions.
                refe.Data[dataInizio].ErrorValueBase64 = response.Extension != null && response.Extension.Count > 0
                    ? Encoding.UTF8.GetString(((Base64Binary)response.Extension[0].Value).Value)
                    : "";
                // Issues with details append "- <display>" plus a line break for each coding. An
                // issue without details replaces the whole description with its diagnostics. With
                // issues [codings A,B] then [no details], the result is the second issue's
                // diagnostics alone.
                foreach (var part in response.Issue)
                    if (part.Details != null)
                    {
                        foreach (var v2Coding in part.Details.Coding)
                            refe.Data[dataInizio].ErrorDescription =
                                refe.Data[dataInizio].ErrorDescription + "- " + v2Coding.Display + "\r\n";
                    }
                    else
                    {
                        refe.Data[dataInizio].ErrorDescription = part.Diagnostics;
                    }
            }

            // Saves the entry in both the error and the non-error outcome.
            SetReferences(patientId, refe);
        }
    }
}
