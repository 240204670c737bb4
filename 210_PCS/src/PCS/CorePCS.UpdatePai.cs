/*
 * Writes prescription results back onto a care plan and its requests, taking one of two paths.
 * When the regional "PCS" "Location" property is non-empty, the whole dictionary goes to the
 * proxy's SendPrescription and its result is returned. Otherwise the care plan is read first. Each
 * dictionary entry whose key starts with "Procedure" or "MedicationRequest" is then read, filled
 * from its ReturningValues and updated through the same proxy and bundle. Last, the care plan is
 * marked as an order.
 */
using System;
using System.Collections.Generic;
using DAO.Millewin;
using Hl7.Fhir.Model;
using PCS.Interfaces;

namespace PCS
{
    /// <summary>
    /// Prestazioni Consigliate
    /// </summary>
    public partial class CorePCS : PcsIntegration.IPcsGateway
    {
        // APIs

        /// <summary>
        /// Aggiorna un piano di cura GDP con le prestazioni
        /// </summary>
        /// <param name="carePlanId">Id del piano di cura</param>
        /// <param name="procedures">Id delle prestazioni e codici dell(iup sigla prenotazione)</param>
        /// <param name="bundleForNonFhirService">bundle della transazione</param>
        /// <returns>True se tutto ok, altrimenti eccezione</returns>
        public bool UpdatePAI(string carePlanId, Dictionary<string, ReturningValues> procedures, Bundle bundleForNonFhirService)
        {
            try
            {
                // Convert.ToString turns a null property into an empty string, so a missing
                // setting also selects the per-resource path below; on the Location path
                // carePlanId and bundleForNonFhirService are not used.
                if (!String.IsNullOrEmpty(Convert.ToString(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("PCS", "Location", ""))))
                {
                    return GetProxy().SendPrescription(procedures);
                }
                else
                {
                    // The care plan is read before the loop and written only at the end, after
                    // every request update has been sent.
                    CarePlan carePlan = GetProxy().Read<CarePlan>($"CarePlan/{carePlanId}", bundleForNonFhirService, null);

                    foreach (KeyValuePair<string, ReturningValues> item in procedures)
                    {
                        // Keys matching neither prefix are skipped silently but still count toward
                        // procedures.Count below.
                        if (item.Key.StartsWith("Procedure"))    // CUP
                        {
                            // Every key here already begins with "Procedure", so "Procedure/42" is
                            // kept as is while "Procedure42" becomes "Procedure/Procedure42".
                            string idToFind = item.Key.StartsWith("Procedure/") ? item.Key : ($"Procedure/{item.Key}");

                            ServiceRequest procedure = GetProxy().Read<ServiceRequest>(idToFind, bundleForNonFhirService, null);

                            // A request the proxy cannot find is left alone and the loop moves on
                            // to the next entry.
                            if (procedure != null)
                            {
                                // The NRE reference is appended unconditionally, even when NreCode
                                // is empty. Unlike Category and Note, SupportingInfo is appended
                                // to, so running this again for the same request adds another
                                // NRE/IUP pair.
                                procedure.SupportingInfo.Add(new ResourceReference() { Identifier = new Identifier() { System = "NRE", Value = item.Value.NreCode } });

                                if (!string.IsNullOrEmpty(item.Value.IupCode))
                                {
                                    procedure.SupportingInfo.Add(new ResourceReference() { Identifier = new Identifier() { System = "IUP", Value = item.Value.IupCode } });
                                }

                                if (!string.IsNullOrEmpty(item.Value.DataRicetta))
                                {
                                    // AuthoredOn takes the prescription date string exactly as
                                    // supplied, with no parsing.
                                    procedure.AuthoredOn = item.Value.DataRicetta;
                                }

                                if (!string.IsNullOrEmpty(item.Value.CodEsenzione))
                                {
                                    // Category is replaced by a single concept whose system is
                                    // "ESENZIONE", so any earlier categories are dropped.
                                    procedure.Category = new List<CodeableConcept>(new CodeableConcept[] { new CodeableConcept("ESENZIONE", item.Value.CodEsenzione, null) });
                                }

                                if (!string.IsNullOrEmpty(item.Value.CodPriorità))
                                {
                                    // An exact, case-sensitive match is needed: "D" gives Urgent,
                                    // "U" gives Stat, "B" gives Asap, and any other non-empty code
                                    // gives Routine. An empty code leaves the existing priority
                                    // untouched.
                                    switch (item.Value.CodPriorità)
                                    {
                                        case "D":
                                            procedure.Priority = RequestPriority.Urgent;
                                            break;
                                        case "U":
                                            procedure.Priority = RequestPriority.Stat;
                                            break;
                                        case "B":
                                            procedure.Priority = RequestPriority.Asap;
                                            break;
                                        default:
                                            procedure.Priority = RequestPriority.Routine;
                                            break;
                                    }
                                }

                                // Existing notes are discarded, so the request ends up with at
                                // most the two notes added below.
                                procedure.Note = new List<Annotation>();

                                if (!string.IsNullOrEmpty(item.Value.QuesitoDiagnostico))
                                {
                                    procedure.Note.Add(new Annotation() { Text = item.Value.QuesitoDiagnostico });
                                }

                                if (!string.IsNullOrEmpty(item.Value.Base64Promemoria))
                                {
                                    // ElementId "Promemoria" tells this note apart from the
                                    // diagnostic-question note, whose ElementId stays unset; the
                                    // base64 text is stored without decoding.
                                    procedure.Note.Add(new Annotation() { ElementId = "Promemoria", Text = item.Value.Base64Promemoria });
                                }

                                // The update is sent right away for each request, so a failure on
                                // a later entry leaves earlier requests already updated.
                                GetProxy().Update<ServiceRequest>(procedure, bundleForNonFhirService);
                            }
                        }
                        else if (item.Key.StartsWith("MedicationRequest"))
                        {
                            // MedicationRequest keys are passed to Read exactly as given, with no
                            // prefix added, so they must already be in a form Read accepts.
                            string medReqIdToFind = item.Key;

                            MedicationRequest medReq = GetProxy().Read<MedicationRequest>(medReqIdToFind, bundleForNonFhirService, null);

                            if (medReq != null)
                            {
                                // This mirrors the ServiceRequest branch field for field, but the
                                // list is named SupportingInformation on MedicationRequest.
                                medReq.SupportingInformation.Add(new ResourceReference() { Identifier = new Identifier() { System = "NRE", Value = item.Value.NreCode } });

                                if (!string.IsNullOrEmpty(item.Value.IupCode))
                                {
                                    medReq.SupportingInformation.Add(new ResourceReference() { Identifier = new Identifier() { System = "IUP", Value = item.Value.IupCode } });
                                }

                                if (!string.IsNullOrEmpty(item.Value.DataRicetta))
                                {
                                    medReq.AuthoredOn = item.Value.DataRicetta;
                                }

                                if (!string.IsNullOrEmpty(item.Value.CodEsenzione))
                                {
                                    medReq.Category = new List<CodeableConcept> { new CodeableConcept("ESENZIONE", item.Value.CodEsenzione, null) };
                                }

                                if (!string.IsNullOrEmpty(item.Value.CodPriorità))
                                {
                                    // This uses the same letter-to-priority mapping as the
                                    // ServiceRequest branch, so a change to one should also be
                                    // made in the other.
                                    switch (item.Value.CodPriorità)
                                    {
                                        case "D":
                                            medReq.Priority = RequestPriority.Urgent;
                                            break;
                                        case "U":
                                            medReq.Priority = RequestPriority.Stat;
                                            break;
                                        case "B":
                                            medReq.Priority = RequestPriority.Asap;
                                            break;
                                        default:
                                            medReq.Priority = RequestPriority.Routine;
                                            break;
                                    }
                                }

                                medReq.Note = new List<Annotation>();

                                if (!string.IsNullOrEmpty(item.Value.QuesitoDiagnostico))
                                {
                                    medReq.Note.Add(new Annotation() { Text = item.Value.QuesitoDiagnostico });
                                }

                                if (!string.IsNullOrEmpty(item.Value.Base64Promemoria))
                                {
                                    medReq.Note.Add(new Annotation() { ElementId = "Promemoria", Text = item.Value.Base64Promemoria });
                                }

                                GetProxy().Update<MedicationRequest>(medReq, bundleForNonFhirService);
                            }
                        }
                    }

                    // Intent becomes Order whenever the dictionary has any entry, even if no
                    // request was found or updated; an empty dictionary leaves the care plan
                    // unwritten.
                    if (procedures.Count > 0)
                    {
                        carePlan.Intent = CarePlan.CarePlanIntent.Order;
                        GetProxy().Update<CarePlan>(carePlan, bundleForNonFhirService);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown, so the caller sees the exception and no boolean
                // is returned.
                log.Error(e);
                throw e;
            }

            // Only the per-resource path reaches this line, so it returns true once all updates
            // have been sent without an exception.
            return true;
        }
    }
}
