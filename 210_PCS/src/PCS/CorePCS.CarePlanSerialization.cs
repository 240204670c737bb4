/*
 * Builds the prescription XML for one care plan by assembling a JSON tree out of dynamic JObjects
 * and converting it to XML under a "Ricetta" root. Service requests become entries in a
 * Prestazioni array nested under entry/Ricette, and medication requests are grouped by medication
 * code into Farmaci entries. For "esenzione" documents one service request is chosen as the main
 * action; it is left out of the list and its code and display are copied onto every other entry.
 * The method reads the class's catalogItems and log fields.
 */
using PCS.Config;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using log4net;

using RestSharp;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using System.Data.SqlClient;
using PCS.Helper;
using PCS.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Dao.PCS;
using RestSharp.Validation;
using System.Xml.Linq;
using PCS.Services.PDF;
using X1V1;

namespace PCS
{
    public partial class CorePCS : PcsIntegration.IPcsGateway
    {
        /// <summary>
        /// Builds the prescription XML for one care plan. The group's value holds the plan's
        /// activities, either ServiceRequest or MedicationRequest resources.
        /// </summary>
        private string SerializeCarePlan(KeyValuePair<CarePlan, List<object>> group, DataStorage dts, string docType)
        {
            CarePlan carePlan = group.Key;

            // Defaults to the resource Id and is replaced by the first identifier's value only
            // when that value is non-null.
            string prescrizioneId = carePlan.Id;
            if( carePlan.Identifier != null && carePlan.Identifier.Count > 0 )
            {
                if( carePlan.Identifier[0]?.Value != null )
                {
                    prescrizioneId = carePlan.Identifier[0]?.Value;
                }
            }

            List<object> actions = group.Value;

            dynamic root = new JObject();
            root.type = "searchset";
            // A 14-digit local-time stamp in yyyyMMddHHmmss form, taken when serialization starts.
            root.data = DateTime.Now.ToString("yyyyMMddHHmmss");
            root.ctx = dts.ContextID;
            root.RicettaID = prescrizioneId;
            dynamic ricetta = new JObject();
            root.entry = new JArray();
            root.entry.Add(ricetta);
            ricetta.Ricette = new JArray();
            dynamic prestazioni = new JObject();
            prestazioni.Prestazioni = new JArray();
            root.Farmaci = new JArray();

            // Activities are sorted by the text of their type name, so anything whose string form
            // does not contain "ServiceRequest" never becomes a prestazione.
            IEnumerable<object> procedures = actions.Where(item => item.ToString().Contains("ServiceRequest"));

            object mainAction = null;

            // The three predicates are tried in order, and a later one is tried only when no
            // procedure matched an earlier one. For any other docType mainAction stays null and
            // nothing is skipped or copied below.
            if( docType == "esenzione" )
            {
                mainAction = procedures.FirstOrDefault(HasProcedureCodeOne);
                if( mainAction == null )
                {
                    mainAction = procedures.FirstOrDefault(HasProcedureCodeTwo);
                }
                if( mainAction == null )
                {
                    mainAction = procedures.FirstOrDefault(HasProcedureCodeThree);
                }
            }

            foreach( ServiceRequest procedureToSend in procedures )
            {
                // Each procedure has its own try block, so a failure is logged and drops only that
                // entry.
                try
                {
                    // The comparison uses the first coding's code, so any other procedure sharing
                    // the main action's code is skipped as well.
                    if( mainAction != null && (mainAction as ServiceRequest).Code.Coding.FirstOrDefault().Code == procedureToSend.Code.Coding.FirstOrDefault().Code )
                        continue;

                    dynamic entry = new JObject();

                    entry.descrizioneNomenclatore = procedureToSend.Code.Coding.FirstOrDefault().Display;
                    entry.Codice = procedureToSend.Code.Coding.FirstOrDefault().Code;

                    if( docType == "terapiadomiciliare" )
                    {
                        // For home-therapy documents the catalogue's CD_BRANCA is put in front of
                        // the code. When no catalogue item matches, the code stays as it is.
                        PCS.Data.CatalogoItem item = Data.CatalogoItem.FindItem(catalogItems, procedureToSend.Code.Coding.FirstOrDefault().Code);
                        if( item != null ) entry.Codice = item.CD_BRANCA + entry.Codice;
                    }

                    entry.nRicette = 1;
                    entry.Prodotto = new JArray();

                    dynamic entryResourceResourceCode = new JObject();

                    entryResourceResourceCode.type = "resource";
                    entryResourceResourceCode.ctx = prescrizioneId;
                    entryResourceResourceCode.id = procedureToSend.Id;
                    entryResourceResourceCode.Quantita = 1;

                    // Times are read as UTC and converted to local time. A single dateTime fills
                    // both fields with the same value, while a Period puts its start in
                    // DataPrescrizione and its end in OraPrescrizione. Any other occurrence type
                    // leaves both fields unset.
                    if( procedureToSend.Occurrence is FhirDateTime )
                    {
                        entryResourceResourceCode.DataPrescrizione = (procedureToSend.Occurrence as FhirDateTime).ToDateTimeOffset(TimeSpan.Zero).ToLocalTime().ToString("yyyyMMddHHmmss");
                        entryResourceResourceCode.OraPrescrizione = entryResourceResourceCode.DataPrescrizione;
                    }
                    else if( procedureToSend.Occurrence is Period )
                    {
                        entryResourceResourceCode.DataPrescrizione = (procedureToSend.Occurrence as Period).StartElement.ToDateTimeOffset(TimeSpan.Zero).ToLocalTime().ToString("yyyyMMddHHmmss");
                        entryResourceResourceCode.OraPrescrizione = (procedureToSend.Occurrence as Period).EndElement.ToDateTimeOffset(TimeSpan.Zero).ToLocalTime().ToString("yyyyMMddHHmmss");
                    }

                    if( mainAction != null )
                    {
                        entryResourceResourceCode.Servizio = (mainAction as ServiceRequest).Code.Coding.FirstOrDefault().Display; entryResourceResourceCode.DescrizioneServizio = (mainAction as ServiceRequest).Code.Coding.FirstOrDefault().Display; entryResourceResourceCode.CodiceSistemaServizio = (mainAction as ServiceRequest).Code.Coding.FirstOrDefault().Code;
                    }

                    entry.Prodotto.Add(entryResourceResourceCode);

                    prestazioni.Prestazioni.Add(entry);
                } catch( Exception ex )
                {
                    log.Error(ex);
                }
            }

            // Each distinct GetMedicationCode key yields one Farmaci entry holding one Prodotto
            // per request. This loop has no try block, so an exception here propagates to the
            // caller.
            foreach( IGrouping<string, object> procedureRequestGroup in actions.Where(item => item.ToString().Contains("MedicationRequest")).GroupBy(GetMedicationCode) )
            {
                dynamic entry = new JObject();

                entry.Prodotto = new JArray();

                foreach( MedicationRequest medicationStatement in procedureRequestGroup )
                {

                    dynamic entryResourceResourceCode = new JObject();

                    entryResourceResourceCode.ctx = prescrizioneId;
                    entryResourceResourceCode.id = medicationStatement.Id;
                    entryResourceResourceCode.type = "resource";
                    entryResourceResourceCode.Quantita = 1;

                    entry.Prodotto.Add(entryResourceResourceCode);
                }

                entry.CodiceFarmaco = procedureRequestGroup.Key;

                root.Farmaci.Add(entry);
            }

            // Added after the loop, so the single Ricette element is present even when no
            // procedure was emitted.
            ricetta.Ricette.Add(prestazioni);

            // Each JSON property becomes a child element of "Ricetta", and each array becomes
            // repeated elements. The declaration is prepended by hand because the document's
            // ToString leaves it out.
            XNode document = JsonConvert.DeserializeXNode(root.ToString(), "Ricetta");
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + document.ToString();
        }
    }
}
