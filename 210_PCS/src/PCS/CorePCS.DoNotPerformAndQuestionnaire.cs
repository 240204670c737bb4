/*
 * Keeps local patient data and a FHIR server in step through the proxy returned by GetProxy.
 * LaunchSubscribe subscribes the current user and records success as a user option in the lazily
 * created dbStorage, so a user who already has that option is not subscribed again. DoNotPerform
 * reads a patient's exchange XML as a Pai, finds the CarePlan for its protocol and retags the
 * linked Task. It then sets the DoNotPerform flag and status of each exam's ServiceRequest,
 * sending the changes as one transaction bundle of PUTs only if a ServiceRequest changed.
 * SendQuestionnaire gathers question and answer pairs, fiscal codes and a drop flag from a message
 * XML, adds the newest BMI, weight and height from the local database, and forwards them to the
 * proxy.
 */
using Beans;
using Beans.Interface;
using Dao.PCS;
using Eu.Teltaza.MilleCommons.Utility;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using MilleBridge;
using MilleBridge.Adapter;
using Newtonsoft.Json.Linq;
using PCS.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using Task = Hl7.Fhir.Model.Task;

namespace PCS
{
    public partial class CorePCS : PcsIntegration.IPcsGateway
    {
        private void LaunchSubscribe(string cf)
        {
            // dbStorage is built from connectionParams on first use and kept for later calls.
            if (dbStorage == null)
            {
                dbStorage = new MilleDbStorage(connectionParams);
            }

            var opzioniUtente = dbStorage.GetGenericUserOpzioni(GetUser().IdMw.IdStr, PCScfDizionario.USER_OPZIONE_CHIAVE_PCS_SUBSCRIBE);
            // An empty option list or any stored value other than the true constant leads to a new
            // subscribe request.
            if (opzioniUtente.Count == 0 || opzioniUtente.Find(u => u.chiave == PCScfDizionario.USER_OPZIONE_CHIAVE_PCS_SUBSCRIBE).valore != PCScfDizionario.USER_OPZIONE_VALORE_PCS_SUBSCRIBE_TRUE)
            {
                var jsonString = string.Empty;
                // The cf argument is replaced here by the current user's CodiceFiscale, so the
                // value passed in is not used.
                cf = GetUser().CodiceFiscale;
                var subscribe = JSON.Subscribe.FromCode(cf);
                jsonString = GetProxy().Subscribe(subscribe, cf);

                // An empty or null response leaves the option unset, so the next call sends the
                // request again.
                if (!string.IsNullOrEmpty(jsonString))
                {
                    var filterDeserialized = JObject.Parse(jsonString);
                    // Only a response whose "code" field equals the OK constant marks the user as
                    // subscribed; any other code leaves the option unchanged.
                    if (filterDeserialized.HasValues && filterDeserialized["code"].Value<string>() == PCScfDizionario.COLONNA_VALORE_STRINGA_OPERAZIONE_OK)
                    {
                        var opzione = new KeyValuePair<string, string>(PCScfDizionario.USER_OPZIONE_CHIAVE_PCS_SUBSCRIBE, PCScfDizionario.USER_OPZIONE_VALORE_PCS_SUBSCRIBE_TRUE);
                        var opzioni = new List<KeyValuePair<string, string>>();
                        opzioni.Add(opzione);
                        dbStorage.SetUserOpzioni(GetUser().IdMw.IdStr, opzioni);
                    }
                }
            }
        }

        /// <summary>
        /// The xml argument is overwritten by the exchange data read from DataStorage, and any
        /// exception is logged rather than rethrown.
        /// </summary>
        public void DoNotPerform(string id_paziente_mw, string xml)
        {
            bool hasDrop = false;

            try
            {
                // The sync runs only when the PCS_PLUGIN_DB_NAME resource for the region is
                // non-empty; otherwise the method does nothing.
                if (!string.IsNullOrEmpty(Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(global::Millewin.MedicoDiBase.PluginResources.PluginResources.PCS_PLUGIN_DB_NAME, global::Millewin.MedicoDiBase.PluginResources.PluginResources.PCS_PLUGIN_DB_NAME_KEY_LOCATION, ""))))
                {

                    var serializer = new XmlSerializer(typeof(PCS.Data.Pai));

                    // organization leads the url of every PUT in the bundle and falls back to
                    // "Organization" when the configured value is empty.
                    string organization = Convert.ToString(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(global::Millewin.MedicoDiBase.PluginResources.PluginResources.MINT_PLUGIN_STRING_NULL_VALUE, global::Millewin.MedicoDiBase.PluginResources.PluginResources.MBP_PLUGIN_CONFIG_KEY_SERVER_SPECIFIC_CNN, ""));
                    if (string.IsNullOrEmpty(organization))
                        organization = "Organization";

                    var bundle = new Bundle { Type = Bundle.BundleType.Transaction };

                    xml = DataStorage.GetMillewinExchangeData(new IdMwPatient(id_paziente_mw), GetUser().IdMw, connectionParams);
                    using (var reader = new System.IO.StringReader(xml))
                    {
                        var pai = (PCS.Data.Pai)serializer.Deserialize(reader);

                        var searchParams = new SearchParams();
                        // The CarePlan id is _cr.template_eroganti_id followed by the Pai's
                        // Protocollo.
                        searchParams.Add("id", _cr.template_eroganti_id + pai.Protocollo);
                        var templateErogato = _fhirSearchResult(searchParams);
                        // The first activity whose reference starts with "Task" names the task; if
                        // there is none, Find returns null and the resulting exception lands in
                        // the catch.
                        var taskId = templateErogato.Activity.Find(x => x.Reference.Reference.StartsWith("Task")).Reference.Reference;
                        var taskErogato = GetProxy().Read<Task>(taskId);
                        // The Task's "MTBPCSPH" tag becomes "MTBPCSERO"; the Task is added to the
                        // bundle but is sent only if some ServiceRequest below changes.
                        taskErogato.Meta.Tag.Find(x => x.Code == "MTBPCSPH").Code = "MTBPCSERO";
                        bundle.Entry.Add(new Bundle.EntryComponent
                        {
                            FullUrl = "urn:uuid:" + taskErogato.Id,
                            Resource = taskErogato,
                            Request = new Bundle.RequestComponent { Method = Bundle.HTTPVerb.PUT, Url = organization + "/Task/" + taskErogato.Id }
                        });
                        foreach (global::PCS.Data.Esame esame in pai.Followup.Diagnostica.Esame)
                        {
                            // Bare ids get the resource type prefixed, e.g. "123" becomes
                            // "ServiceRequest/123".
                            var procedure = esame.Pianificazione.Procedura.StartsWith("ServiceRequest") ? esame.Pianificazione.Procedura : "ServiceRequest/" + esame.Pianificazione.Procedura;
                            var procedureRequest = GetProxy().Read<ServiceRequest>(procedure);
                            if (procedureRequest != null)
                            {
                                // An unset DoNotPerform counts as false, so the comparison below
                                // always has a definite value.
                                if (!procedureRequest.DoNotPerform.HasValue)
                                    procedureRequest.DoNotPerform = false;

                                // dataRicovero is true when the exam's Stato equals
                                // _cr.valore_ricovero; e.g. a stored false with a matching Stato
                                // differs, so the request is revoked, while equal values skip the
                                // exam.
                                var dataRicovero = esame.Pianificazione.Stato == _cr.valore_ricovero;
                                if (procedureRequest.DoNotPerform != dataRicovero)
                                {
                                    if (dataRicovero)
                                    {
                                        // Sets the flag, adds an Identifier extension with the xsi
                                        // namespace and "true", revokes the request and changes
                                        // its "MTBPCSPROCPH" tag to "MTBPCSPROCRICPH".
                                        procedureRequest.DoNotPerformElement.Value = true;
                                        procedureRequest.DoNotPerformElement.Extension.Add(new Extension
                                        {
                                            Value = new Identifier(PCScfDizionario.PCS_PLUGIN_XSI_NAMESPACE, "true")
                                        });
                                        procedureRequest.Status = RequestStatus.Revoked;
                                        procedureRequest.Meta.Tag.Find(x => x.Code == "MTBPCSPROCPH").Code = "MTBPCSPROCRICPH";
                                    }
                                    else
                                    {
                                        // The reverse case puts the request on hold and clears the
                                        // extensions, but leaves the tag unchanged.
                                        procedureRequest.DoNotPerform = false;
                                        procedureRequest.Status = RequestStatus.OnHold;
                                        procedureRequest.DoNotPerformElement.Extension?.Clear();
                                    }
                                    // hasDrop records that at least one ServiceRequest changed,
                                    // the only condition for sending the bundle.
                                    hasDrop = true;
                                    bundle.Entry.Add(new Bundle.EntryComponent
                                    {
                                        FullUrl = "urn:uuid:" + procedureRequest.Id,
                                        Resource = procedureRequest,
                                        Request = new Bundle.RequestComponent { Method = Bundle.HTTPVerb.PUT, Url = organization + "/ServiceRequest/" + procedureRequest.Id }
                                    });
                                }
                            }
                        }
                    }
                    // One call sends the Task and every changed ServiceRequest together.
                    if (hasDrop)
                        GetProxy().DoNotPerform(null, bundle, true, null);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so callers get no signal that the sync failed.
                log.Error(ex);
            }

        }

        /// <summary>
        /// Returns the first entry of the CarePlan search; an empty result makes the indexer throw.
        /// </summary>
        private CarePlan _fhirSearchResult(SearchParams searchParams)
        {
            return (CarePlan)GetProxy().Search<CarePlan>(searchParams).Entry[0].Resource;
        }

        public void SendQuestionnaire(string xml)
        {
            try
            {
                // NUL character references are removed first because XmlDocument rejects them when
                // loading.
                xml = xml.Replace("&#x0;", String.Empty);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                // The ddp and interop prefixes serve the XPath queries below; the questionarioFhir
                // children are queried without a prefix, so they match only elements in no
                // namespace.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("ddp", "dedalus.eu/ddp/sharedconcepts");
                nsmgr.AddNamespace("interop", "interop.dedalus.eu/contracts");
                var xPaziente = doc.SelectSingleNode("//ddp:paziente", nsmgr);
                var XStrutturaOrigine = doc.SelectSingleNode("//interop:customObject[@name='StrutturaOrigine']", nsmgr);
                var xQuestionarioList = doc.SelectNodes("//ddp:questionarioEstemporaneo/ddp:domandaEstemporanea", nsmgr);
                var itemMilleList = new List<Tuple<string, string>>();
                foreach (XmlNode domandaEstemporanea in xQuestionarioList)
                {
                    // Each domandaEstemporanea yields the testo's demdesc attribute and the
                    // valore's value attribute; a missing child or attribute throws.
                    itemMilleList.Add(new Tuple<string, string>(domandaEstemporanea.SelectSingleNode("./ddp:testo", nsmgr).Attributes["demdesc"].InnerText, domandaEstemporanea.SelectSingleNode("./ddp:valore", nsmgr).Attributes["value"].InnerText));
                }
                var xQuestionarioFhirList = doc.SelectNodes("//ddp:questionarioFhir/item", nsmgr);
                var itemFhirList = new List<Tuple<string, string>>();
                foreach (XmlNode itemDomanda in xQuestionarioFhirList)
                {
                    // Each FHIR item yields its text value paired with the answer's valueString
                    // value.
                    itemFhirList.Add(new Tuple<string, string>(itemDomanda.SelectSingleNode("./text", nsmgr).Attributes["value"].InnerText, itemDomanda.SelectSingleNode("./answer/valueString", nsmgr).Attributes["value"].InnerText));
                }
                // The drop node may be absent, in which case ParseBooleanNode returns null.
                var xDrop = doc.SelectSingleNode("//ddp:drop", nsmgr);



                // One set of connection parameters, taken from the database connection string,
                // serves both adapters.
                var dedalusDbConnectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
                var pazienteBaseAdapter = new PazienteBaseAdapter(dedalusDbConnectionParams);
                var misureAdapter = new MisureAdapter(dedalusDbConnectionParams);
                // The patient is found by the paziente node's codicefiscale, and its Id keys the
                // three measurement queries.
                var paziente = pazienteBaseAdapter.GetPatientFromCF(xPaziente.Attributes["codicefiscale"].Value);
                // Each list is sorted newest first by DataAggiornamento so the helpers can take
                // the first item; a null adapter result stays null.
                var bmis = misureAdapter.GetBmiByPatient(paziente.Id, null, true)?.OrderByDescending(d => d.DataAggiornamento).ToList();
                var weights = misureAdapter.GetMisurePesoByPatient(paziente.Id, null, true)?.OrderByDescending(d => d.DataAggiornamento).ToList();
                var heights = misureAdapter.GetAltezzeByPatient(paziente.Id, null, true)?.OrderByDescending(d => d.DataAggiornamento).ToList();
                var bmi = GetLatestBmi(bmis);
                var weight = GetLatestWeight(weights);
                var height = GetLatestHeight(heights);



                // The StrutturaOrigine object supplies the first fiscal code and the paziente node
                // the second.
                GetProxy().SendQuestionnaire(XStrutturaOrigine.Attributes["codicefiscale"].Value, xPaziente.Attributes["codicefiscale"].Value, itemMilleList, itemFhirList, ParseBooleanNode(xDrop), bmi, weight, height);
            }
            catch (Exception)
            {
                // An error box is shown, then the exception is rethrown so callers still see the
                // failure.
                TopMostMessageBox.Show("ECEZZIONE", "ECCEZIONE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
        }

        /// <summary>
        /// Takes the newest value, swaps its dot for a comma, parses it with the current culture
        /// and rounds it; e.g. "22.7" becomes "22,7", which a comma-decimal culture reads as 22.7,
        /// giving 23. An empty list gives null.
        /// </summary>
        private int? GetLatestBmi(List<BMI> bmis)
        {
            if (bmis.Count == 0)
                return null;
            else
                return Convert.ToInt32(double.Parse(bmis.FirstOrDefault().Valore.Replace(".", ",")));
        }
        /// <summary>
        /// Weight follows the same conversion, e.g. "70.4" gives 70.
        /// </summary>
        private int? GetLatestWeight(List<Peso> weights)
        {
            if (weights.Count == 0)
                return null;
            else
                return Convert.ToInt32(double.Parse(weights.FirstOrDefault().Valore.Replace(".", ",")));
        }
        /// <summary>
        /// Height follows the same conversion; e.g. "175.5" gives 176 because Convert.ToInt32
        /// rounds halves to the even number.
        /// </summary>
        private int? GetLatestHeight(List<Altezza> heights)
        {
            if (heights.Count == 0)
                return null;
            else
                return Convert.ToInt32(double.Parse(heights.FirstOrDefault().Valore.Replace(".", ",")));
        }
        /// <summary>
        /// Non-numeric text such as "true" makes Convert.ToInt32 throw, which ends in
        /// SendQuestionnaire's catch.
        /// </summary>
        private bool? ParseBooleanNode(XmlNode xmlNode)
        {
            // A missing node or an empty text means no drop flag was given and yields null.
            // Otherwise any integer above zero counts as true, e.g. "1" gives true and "0" gives
            // false.
            if (xmlNode == null || string.IsNullOrEmpty(xmlNode.InnerText))
                return null;
            else
                return Convert.ToInt32(xmlNode?.InnerText) > 0 ? true : false;
        }
    }
}
