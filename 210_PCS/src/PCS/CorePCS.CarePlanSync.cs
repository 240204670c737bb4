/*
 * Synchronizes care plans between the FHIR server reached through GetProxy() and the per-patient
 * exchange XML held by Dao.PCS.DataStorage. Plans are added to a Bundle either by stored ID or by
 * a patient search. The resources each plan references are gathered into a per-plan list. Plans
 * tagged exactly TO_BE_SENT that are not yet Order intent are updated on the server, with their
 * tags renamed to TO_BE_SENT_FORWARDED. UpdateCarePlanStatuses fills a dictionary of the same
 * shape that SyncCarePlanExchange iterates; that method resolves each plan's local patient,
 * serializes the plan, merges the stored Prestazione elements and writes the result back. Context
 * IDs are persisted through POPT_Set, and ExportPaiXml writes the collected service requests to a
 * local XML file.
 */
using Beans;
using Beans.Interface;
using MilleBridge;
using MilleBridge.Adapter.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dao.PCS;
using DAO.Millewin;
using Logger;
using log4net;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using DAO.DBManager.port;
using System.Xml.Serialization;
using System.IO;
using PCS.XML;

namespace PCS
{
    public partial class CorePCS : PcsIntegration.IPcsGateway
    {
        /// <summary>
        /// Adds at most one CarePlan entry to result. It returns early, adding nothing, when the
        /// stored exchange XML passes the header check below.
        /// </summary>
        private void AppendCarePlanToBundle(Bundle result, Dao.PCS.DataStorage dbStorage, IIdMw IdMWPatient)
        {
            // The exchange data is the stored XML text for this patient and the current user. When
            // it is null, the header check is skipped entirely.
            string exchangeData = Dao.PCS.DataStorage.GetMillewinExchangeData(IdMWPatient, GetUser().IdMw, connectionParams);
            if (exchangeData != null)
            {
                // The exchange record is checked for a request header whose fiscal system code is
                // "elrozaSPA". If any such header exists, nothing is added to the bundle.
                var iar = XDocument.Parse(exchangeData).Descendants("Intestazione_Richiesta").Where(q => ((string)q.Element("ID_Fiscale_Sistema").Descendants("Codice_Fiscale").FirstOrDefault()) == "elrozaSPA").Count();
                if (iar > 0)
                {
                    // noi siamo i proprietari
                    return;
                }
            }
            // With no stored CarePlanID, the plan is found by searching on the patient's fiscal
            // code. Otherwise it is read directly by ID.
            if (string.IsNullOrEmpty(dbStorage.CarePlanID))
            {
                string search = "Patient/" + dbStorage.CodiceFiscalePaziente;
                SearchParams sp = new SearchParams();
                sp.Add("patient", search);
                Bundle b1 = GetProxy().Search<CarePlan>(sp, null);
                if (b1 != null && b1.Entry.Count > 0)
                {
                    // Picks the entry with the highest numeric Meta.VersionId. For example,
                    // versions "1", "3" and "2" yield the "3" entry. int.Parse throws if a
                    // VersionId is not an integer.
                    result.Entry.Add(b1.Entry.OrderByDescending(q => int.Parse(q.Resource.Meta.VersionId)).FirstOrDefault());
                }
            }
            else
            {
                CarePlan carePlan = GetProxy().Read<CarePlan>("CarePlan/" + dbStorage.CarePlanID, null, null);
                if (carePlan != null)
                {
                    // The read resource is wrapped in a new entry that has only Resource set.
                    result.Entry.Add(new Bundle.EntryComponent() { Resource = carePlan });
                }
            }
        }

        /// <summary>
        /// Keeps only entries whose Meta carries a tag coded exactly TO_BE_SENT, then casts each
        /// one to CarePlan. Each key returned by GetPatientsFiscalCode is passed to
        /// GetPatientFromCF as a fiscal code, and its value is stored under the resolved local id.
        /// </summary>
        private Dictionary<IIdMw, string> BuildPatientCodeMap(Bundle b)
        {
            Dictionary<IIdMw, string> result = new Dictionary<IIdMw, string>();
            List<CarePlan> carePlans = b.Entry.FindAll(q => q.Resource.Meta != null && q.Resource.Meta.Tag.Find(q1 => q1.Code == "TO_BE_SENT") != null).Select(q => (CarePlan)q.Resource).ToList();
            Dictionary<string, string> fiscalCodePatient = GetProxy().GetPatientsFiscalCode(carePlans);
            log.Debug("pazienti da inviare: " + string.Join(",", fiscalCodePatient.ToArray()));
            foreach (var patient in fiscalCodePatient)
            {
                try
                {
                    // Both a failed lookup and an Add whose key is already in the map throw.
                    // Either way the catch logs the pair and skips that patient.
                    IPazienteBase pazBase = patientAdapter.GetPatientFromCF(GetUser().IdMw.IdStr, patient.Key);
                    result.Add(pazBase.IdMw, patient.Value);
                }
                catch (Exception)
                {
                    log.Error(string.Format("non trovo id per questo paziente: {0}", patient));
                }
            }
            log.Debug(string.Format("ritorno pazienti da inviare: {0}", result.Count()));
            return result;
        }

        /// <summary>
        /// Copies qualifying Prestazione elements from the stored exchange XML into xdocMM under
        /// Allegato/Corpo/PrestazioneErogata. When no exchange data is stored, or anything throws,
        /// xdocMM is returned as given.
        /// </summary>
        private string MergeExchangeData(IIdMw idMW_Patient, string xdocMM)
        {
            try
            {
                string exchangeData = Dao.PCS.DataStorage.GetMillewinExchangeData(idMW_Patient, GetUser().IdMw, connectionParams);
                if (exchangeData != null)
                {
                    XDocument d_exchangeData = XDocument.Parse(exchangeData), d_xdocMM = XDocument.Parse(xdocMM);
                    // Prestazione elements with neither a Prescrizioni nor a Comunicazioni child
                    // are removed first. As a result, only those with at least one of them are
                    // copied.
                    d_exchangeData.Descendants("Prestazione").Where(q => q.Element("Prescrizioni") == null && q.Element("Comunicazioni") == null).Remove();
                    // If the target document has no Allegato or Corpo, this throws. The catch then
                    // returns xdocMM unchanged.
                    if (d_xdocMM.Element("Allegato")
                        .Element("Corpo")
                        .Element("PrestazioneErogata") == null)
                    {
                        // The branch depends on whether the target document already has
                        // PrestazioneErogata. In either case the services
                        // are added to the target's Corpo.
                        d_xdocMM.Element("Allegato").Element("Corpo").Add(new XElement("PrestazioneErogata", d_exchangeData.Descendants("Prestazione")));
                    }
                    else
                    {
                        // LINQ to XML copies elements that already have a parent when they are
                        // added, so d_exchangeData itself is not changed.
                        d_xdocMM.Element("Allegato").Element("Corpo").Element("PrestazioneErogata").Add(d_exchangeData.Descendants("Prestazione"));
                    }
                    // xdocMM is replaced only after both Add paths succeed. XDocument.ToString
                    // omits the XML declaration.
                    xdocMM = d_xdocMM.ToString();
                }
            }catch(Exception e)
            {
                log.Error(e);
            }
            return xdocMM;
        }

        /// <summary>
        /// Collects the resources referenced by carePlan into csSource[carePlan] and returns
        /// nErrors increased by one on most paths. If a tag starts with TO_BE_SENT but is not
        /// exactly that, the value comes back unchanged. If an exception is thrown, it keeps any
        /// increment made before the throw.
        /// </summary>
        private int UpdateCarePlanStatuses(int nErrors, CarePlan carePlan, Dictionary<CarePlan, List<Object>> csSource, Bundle fhir)
        {
            try
            {
                // Every plan passed in gets a key, even if nothing is added to its list
                // afterwards.
                if (!csSource.ContainsKey(carePlan))
                {
                    csSource.Add(carePlan, new List<Object>());
                }
                if (carePlan.Meta != null)
                {
                    if (carePlan.Meta.Tag.Find((q) => q.Code.StartsWith("TO_BE_SENT")) != null)
                    {
                        // A tag such as TO_BE_SENT_FORWARDED passes the prefix test but not this
                        // one. So an already forwarded plan returns here with nothing collected.
                        if (carePlan.Meta.Tag.Find((q) => q.Code == "TO_BE_SENT") == null)
                        {
                            return nErrors;
                        }
                        nErrors++;
                        //get procedure requests
                        foreach (var pr in carePlan.Activity)
                        {
                            // Only ServiceRequest activities are collected on this path; Task
                            // activities are handled in the update loop below.
                            if (pr.Reference.Reference.StartsWith("ServiceRequest"))
                            {
                                ServiceRequest procedureRequest = GetProxy().Read<ServiceRequest>(pr.Reference.Reference, fhir);
                                csSource[carePlan].Add(procedureRequest);
                            }
                        }
                        //real handling of carePlan
                        CarePlan cp = GetProxy().Read<CarePlan>("CarePlan/" + carePlan.Id, fhir);
                        //if old state
                        if (cp.Intent != CarePlan.CarePlanIntent.Order)
                        {
                            //switch state to handled
                            cp.Intent = CarePlan.CarePlanIntent.Order;
                            //remove tag TO_BE_SENT from tags (could be null)
                            cp.Meta.Tag.Find((q) => q.Code == "TO_BE_SENT").Code = "TO_BE_SENT_FORWARDED";
                            // Only the freshly read server copy cp is changed and saved. The
                            // passed-in carePlan keeps its TO_BE_SENT tag, which
                            // SyncCarePlanExchange tests later. When cp is already Order intent,
                            // no update is made, but the requests collected above stay in
                            // csSource.
                            GetProxy().Update(cp, fhir);
                            //all reference also must change state in tasks and in requestgroups
                            foreach (var pr in carePlan.Activity)
                            {
                                if (pr.Reference.Reference.StartsWith("Task"))
                                {
                                    // For each Task activity, the Task becomes Accepted and the
                                    // RequestGroup named by its Focus becomes Completed. If either
                                    // one has no TO_BE_SENT tag, the rename throws; earlier
                                    // updates stay saved, and the rest are skipped through the
                                    // catch.
                                    Task t = GetProxy().Read<Task>(pr.Reference.Reference, fhir);
                                    t.Status = Task.TaskStatus.Accepted;
                                    t.Meta.Tag.Find((q) => q.Code == "TO_BE_SENT").Code = "TO_BE_SENT_FORWARDED";
                                    GetProxy().Update(t, fhir);
                                    //from there I discover requestGroup
                                    RequestGroup rg = GetProxy().Read<RequestGroup>(t.Focus.Reference, fhir);
                                    rg.Status = RequestStatus.Completed;
                                    rg.Meta.Tag.Find((q) => q.Code == "TO_BE_SENT").Code = "TO_BE_SENT_FORWARDED";
                                    GetProxy().Update(rg, fhir);
                                }
                            }
                            // The requests gathered in the first loop are set OnHold, and their
                            // tags are renamed in the same way.
                            foreach (ServiceRequest pr in csSource[carePlan])
                            {
                                pr.Status = RequestStatus.OnHold;
                                pr.Meta.Tag.Find((q) => q.Code == "TO_BE_SENT").Code = "TO_BE_SENT_FORWARDED";
                                GetProxy().Update(pr, fhir);
                            }
                        }
                        return nErrors;
                    }
                }
                // Reached when Meta is null or no tag starts with TO_BE_SENT. The plan needs a
                // RequestGroup activity, otherwise Find returns null and the resulting exception
                // is logged.
                nErrors++;
                foreach (RequestGroup.ActionComponent ac in GetProxy().Read<RequestGroup>(carePlan.Activity.Find(q => q.Reference.Reference.StartsWith("RequestGroup")).Reference.Reference, fhir).Action)
                {
                    // Any action that is not a ServiceRequest is read as a MedicationRequest.
                    if (ac.Resource.Reference.StartsWith("ServiceRequest"))
                    {
                        // Each action of that RequestGroup adds one resource to the plan's list.
                        ServiceRequest pr = GetProxy().Read<ServiceRequest>(ac.Resource.Reference, fhir);
                        csSource[carePlan].Add(pr);

                    }
                    else
                    {
                        MedicationRequest mr = GetProxy().Read<MedicationRequest>(ac.Resource.Reference, fhir);
                        csSource[carePlan].Add(mr);
                    }
                }
            }catch(Exception e)
            {
                log.Error(e);
            }
            return nErrors;
        }
        /// <summary>
        /// Stores a context ID in ds and persists it through the dbStorage member under the key
        /// CONTEXTID. nErrors is incremented once on entry, whatever happens afterwards.
        /// </summary>
        private int StoreAppointmentContext(int nErrors, Dao.PCS.DataStorage ds, CarePlan carePlan, Bundle fhir, string connectionString)
        {
            nErrors++;
            //read appointmentId from carePlan
            try
            {
                if (carePlan.Meta != null)
                {
                    // A forwarded plan carries the context ID in its own identifier with system
                    // "contextid". Any other plan takes it from its Appointment.
                    var tagTBSF = carePlan.Meta.Tag.Find((q) => q.Code == "TO_BE_SENT_FORWARDED");
                    //già gestito devo recuperare il contextid
                    if (tagTBSF != null)
                    {
                        //memorizzo l'ID contesto in DataStorage
                        ds.ContextID = carePlan.Identifier.Find((q) => q.System == "contextid").Value;
                        dbStorage.POPT_Set(GetUser().IdMw.IdStr, connectionString, "CONTEXTID", ds.ContextID);
                        return nErrors;
                    }
                }
                // AppointmentId keeps the full reference, type prefix included, because that same
                // string is passed to Read. If there is no Appointment activity, Find returns null
                // and the throw is logged.
                ds.AppointmentId = carePlan.Activity.Find((q) => q.Reference.Reference.StartsWith("Appointment")).Reference.Reference;
                Appointment app = GetProxy().Read<Appointment>(ds.AppointmentId, fhir);
                if (app != null)
                {
                    //memorizzo l'ID contesto in DataStorage
                    ds.ContextID = app.Identifier.Find((q) => q.System == "contextid").Value;
                    dbStorage.POPT_Set(GetUser().IdMw.IdStr, connectionString, "CONTEXTID", ds.ContextID);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return nErrors;
        }

        /// <summary>
        /// For each collected plan, resolves the local patient id by one of three routes. It then
        /// stores the serialized, merged plan as that patient's exchange data, labelled
        /// "CarePacket|" followed by the plan id.
        /// </summary>
        private void SyncCarePlanExchange(Dictionary<CarePlan, List<Object>> csSource)
        {
            foreach (var cp in csSource)
            {
                IIdMw pid = null;
                if (cp.Key.Meta != null)
                {
                    if (cp.Key.Meta.Tag.Find(q1 => q1.Code == "TO_BE_SENT") != null)
                    {
                        // For TO_BE_SENT plans, the Patient is read from a region-configured URL
                        // rather than the proxy's default endpoint.
                        string fhirUrl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("GetFHIRURL_SRV_Legacy_Proxy", "CityAPIC", "");
                        //find patient directly from the resource we are going to send, because patient id is not created in pcs like into summary documents, 
                        //we must rely on codice fiscale
                        var patient = GetProxy().Read<Patient>(cp.Key.Subject.Reference, null, fhirUrl);
                        // This needs an identifier with system "CF" and a coding "NNITA".
                        // Otherwise patId is null and the plan is logged as unresolved.
                        var patId = patient.Identifier.Find(q => q.System == "CF" && q.Type.Coding.Find(q1 => q1.Code == "NNITA") != null)?.Value;
                        IPazienteBase idMw = patId == null ? null : patientAdapter.GetPatientFromCF(GetUser().IdMw.IdStr, patId);
                        if (idMw != null)
                        {
                            pid = idMw.IdMw;
                        }
                        else
                        {
                            log.Error("Patient reference is: " + cp.Key.Subject.Reference);
                        }
                    }
                    else
                    {
                        try
                        {
                            //encoded id
                            pid = IdMwPatient.GetIdMw((string)cp.Key.Annotations(typeof(string)).FirstOrDefault());
                        }
                        catch (Exception)
                        {
                            // The fallback strips "Patient/" from the subject reference and keeps
                            // the first 16 characters as the fiscal code. A shorter remainder
                            // makes Substring throw inside this catch, and nothing here handles
                            // that.
                            IPazienteBase idMw = patientAdapter.GetPatientFromCF(GetUser().IdMw.IdStr, cp.Key.Subject.Reference.Replace("Patient/", "").Substring(0, 16));
                            if (idMw != null)
                            {
                                pid = idMw.IdMw;
                            }
                            else
                            {
                                log.Error("Patient reference is: " + cp.Key.Subject.Reference);
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        pid = IdMwPatient.GetIdMw((string)cp.Key.Annotations(typeof(string)).FirstOrDefault());
                    }
                    catch (Exception)
                    {
                        // This is the same fallback as the one used for plans that have Meta but
                        // are not tagged TO_BE_SENT.
                        IPazienteBase idMw = patientAdapter.GetPatientFromCF(GetUser().IdMw.IdStr, cp.Key.Subject.Reference.Replace("Patient/", "").Substring(0, 16));
                        if (idMw != null)
                        {
                            pid = idMw.IdMw;
                        }
                        else
                        {
                            log.Error("Patient reference is: " + cp.Key.Subject.Reference);
                        }
                    }
                }
                // A plan whose patient cannot be resolved is skipped, so nothing is stored for it.
                if (pid != null)
                {
                    Dao.PCS.DataStorage ds = Dao.PCS.DataStorage.Get(pid, GetUser().IdMw, connectionParams);
                    // SerializeCarePlan receives the whole plan/resources pair, together with the
                    // region code taken from the user.
                    string xdocMM = SerializeCarePlan(cp, ds, ((INorvatecUser)GetUser()).CodiceRegione);
                    //patch per aggiungere le prestazioni erogate all'interno del carepacket
                    xdocMM = MergeExchangeData(pid, xdocMM);
                    Dao.PCS.DataStorage.SetMillewinExchangeData(pid, GetUser().IdMw, xdocMM, "CarePacket" + "|" + cp.Key.Id, connectionParams);
                }
            }
        }

        /// <summary>
        /// Builds one request object with a header and one AnagraficaAssistito for each plan,
        /// listing that plan's ServiceRequests. It then writes this object to a file in the working
        /// directory.
        /// </summary>
        private void ExportPaiXml(Dictionary<CarePlan, List<ServiceRequest>> csSource)
        {
            XML.PaiManagerXMLObject pmo = new XML.PaiManagerXMLObject()
            {
                HeaderRichiesta = new HeaderRichiesta()
                {
                    CODICE_FISCALE_MMG = ((INorvatecUser)GetUser()).CodiceFiscale,
                    CODICE_MMM = ((INorvatecUser)GetUser()).CodiceRegionale,
                    DATA_RICHIESTA = DateTime.Now.ToString("yyyyMMdd"),
                    ID_CLIENT = "elrozaSPA",
                    ID_RICHIESTA = Guid.NewGuid().ToString()
                },
                AnagraficaAssistito = new List<AnagraficaAssistito>()
            };

            foreach (var key in csSource)
            {
                // The patient is looked up by the plan's first string annotation, the same value
                // SyncCarePlanExchange decodes as the local id.
                IPaziente p = ((IPatientAdapter<IPaziente>)new MilleBridge.Adapter.PazienteAdapter(connectionParams)).GetPatientFromId((string)key.Key.Annotations(typeof(string)).FirstOrDefault());
                // DATA_NASCITA is empty when the birth date is null. SESSO maps every value other
                // than MASCHIO to "F".
                AnagraficaAssistito anagraficaAssistito = new AnagraficaAssistito()
                {
                    NOME = p.Nome,
                    COGNOME = p.Cognome,
                    CODICE_FISCALE = p.CodiceFiscale,
                    COMUNE_NASCITA = p.ComuneNascita,
                    DATA_NASCITA = p.DataNascita == null ? "" : p.DataNascita.Value.ToString("yyyy-MM-dd"),
                    SESSO = ((Eu.Teltaza.MilleCommons.Beans.Sesso)p.Sesso) == Eu.Teltaza.MilleCommons.Beans.Sesso.MASCHIO ? "M" : "F",
                    Prestazione = new List<Prestazione>()
                };
                
                foreach (var procedure in key.Value)
                {
                    // Each request adds one Prestazione, which references the plan and the request
                    // by type-prefixed id. COD_PREST_REG takes the code of the first coding only.
                    anagraficaAssistito.Prestazione.Add(new Prestazione()
                    {
                        RIF_PAI = "CarePlan/" + key.Key.Id,
                        RIF_CM_PRESTAZIONE = "ServiceRequest/" + procedure.Id,
                        COD_PREST_REG = procedure.Code.Coding.FirstOrDefault().Code,
                        DATA_PREVISTA = procedure.Occurrence.ToString()
                    });
                }
                pmo.AnagraficaAssistito.Add(anagraficaAssistito);
                // The file is written once per patient, and each write holds every patient added
                // so far. Files created within the same second share a name, and FileMode.Create
                // overwrites the earlier one.
                using (System.IO.Stream writer = new System.IO.FileStream("xmlFormat" + DateTime.Now.ToString("yyyyMMddHHmmss"), FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // A new serializer is built for each patient, and it writes the whole object
                    // accumulated so far.
                    XmlSerializer serializer = new XmlSerializer(typeof(PaiManagerXMLObject));
                    serializer.Serialize(writer, pmo);
                }
            }
        }
    }
}
