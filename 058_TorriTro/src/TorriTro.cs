/*
 * Implements the COM-visible ITorriTro operations that link the local patient database to an
 * external care-coordination service over HTTP. SchedaPrad shows a modal form and returns the
 * filled assessment as Base64 JSON, and AttivaPercorso wraps a patient, doctor, organisation and
 * service request in a FHIR transaction Bundle and posts it. On success AttivaPercorso hands the
 * first returned identifier to AperturaPercorso, which, like Cruscotto and CruscottoAssistiti,
 * goes through AperturaInContesto to get a login URL and open it in the browser. Notifiche fetches
 * the last 90 days of messages, renders them as an HTML table and merges them into an XML file on
 * disk by parsing back the rows already stored there. Settings are read from the "mw_gate" region
 * through ManagerProxy with hard-coded fallbacks, and every adapter and connection created here
 * uses _connectionParams.
 */
using Beans;
using Beans.Interface;
using DAO.Millewin;
using MilleBridge;
using MilleBridge.Adapter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;


namespace TorriTro
{


    /// <summary>
    /// Exposed to COM through ITorriTro only; no class interface is generated.
    /// </summary>
    [ProgId("TorriTro")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ITorriTro))]
    public class TorriTro : ITorriTro
    {
        /// <summary>
        /// Built once per instance from the parsed database connection string, then shared by every
        /// PazienteAdapter, UserAdapter, ProblemaPrescrAdapter and MilleDbStorage created here, and
        /// by the raw connection in GetContacts.
        /// </summary>
        private Utility.DBConnectionParams _connectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
        /// <summary>
        /// Fallback credentials, used by AttivaPercorso, AperturaPercorso, Cruscotto and
        /// CruscottoAssistiti whenever the matching "mw_gate" setting is missing or empty.
        /// </summary>
        private const string APERTURA_CONTESTO_USERNAME = "cot.client.user";
        private const string APERTURA_CONTESTO_PASSWORD = "<password>";

        /// <summary>
        /// Wraps a single assessment code as a scored field. The description is generated from the
        /// code and the score is always "5", so a code of "A2" becomes codice "A2", descrizione
        /// "Opzione A2", punteggio "5"; a null code yields a null codice and the description
        /// "Opzione ".
        /// </summary>
        private PradCampo Converti(string codice)
        {
            return new PradCampo { codice = codice, descrizione = $"Opzione {codice}",  punteggio = "5" };
        }

        /// <summary>
        /// Same shape as Converti, but keeps the diagnosis description chosen in the form instead
        /// of generating one; the score is again fixed at "5".
        /// </summary>
        private PradCampo ConvertiDiagnosi(string codiceDiagnosi, string descrizioneDiagnosi)
        {
            return new PradCampo{ codice = codiceDiagnosi, descrizione = descrizioneDiagnosi, punteggio = "5"};
        }


        /// <summary>
        /// Projects the form's PradDetail onto the serialisable PradJson: the six scored items go
        /// through Converti, the two diagnoses through ConvertiDiagnosi, and UCPDOM_PSK is a
        /// constant entry that does not depend on the input. SchedaPrad serialises the returned
        /// object.
        /// </summary>
        private PradJson CostruisciJsonDaPrad(PradDetail prad)
        {

                // proiezione a PradJson
                var j = new PradJson
                {
                    autonomia = Converti(prad.Autonomia),
                    grado_mob = Converti(prad.Mobilita),
                    dis_cogn = Converti(prad.DisturbiCognitivi),
                    dis_comp = Converti(prad.DisturbiComportamentali),
                    sup_soc = Converti(prad.SupportoSociale),
                    fr_fam = Converti(prad.FragilitaFamiliare),
                    pat_prev = ConvertiDiagnosi(prad.DiagnosiPrevalente, prad.DiagnosiPrevalenteDescr),
                    pat_conc = ConvertiDiagnosi(prad.DiagnosiConcomitante, prad.DiagnosiConcomitanteDescr),
                    UCPDOM_PSK = new PradCampo
                    {
                        codice = "O1",
                        descrizione = "UCPDOM_PSK",
                        punteggio = "5"
                    },
                    
                };



            return j;

        }


        /// <summary>
        /// Builds and posts a five-entry FHIR transaction Bundle for one patient and doctor, then
        /// on a 2xx reply opens the care-plan context in the browser. Outcomes reach the user only
        /// through message boxes, and request and response are always logged in the finally block;
        /// nothing is returned or thrown for HTTP or parsing failures inside the try.
        /// </summary>
        public void AttivaPercorso(string idUtenteMw, string idAssistitoMw, string idUniversale, string schedaPrad)
        {
            // Each setting falls back to a built-in value when absent or empty, so an empty string
            // in configuration behaves exactly like a missing key.
            string url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_url", "");
            if (string.IsNullOrEmpty(url))
                url = "https://cot-test.example/MILLEWIN";

            string username = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_user", "");
            if (string.IsNullOrEmpty(username))
                username = APERTURA_CONTESTO_USERNAME;

            string password = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_password", "");
            if (string.IsNullOrEmpty(password))
                password = APERTURA_CONTESTO_PASSWORD;

            // HTTP Basic credentials: UTF-8 bytes of "user:password" encoded in Base64, sent later
            // in the Authorization header. These three lookups use the same keys as
            // AperturaPercorso, so both calls authenticate as the same account.
            string authInfo = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));

            // Recupero dati paziente e medico



            var paziente = new PazienteAdapter(_connectionParams).GetPatientFromId(new IdMwPatient(idAssistitoMw).IdStr);

            // Patient and doctor are loaded before the try block, so a lookup failure here escapes
            // this method instead of producing a message box.
            var medico = new UserAdapter(_connectionParams).GetUserFromId(new IdMwUser(idUtenteMw).IdStr);



            // Scheda PRAD ricevuta come parametro
            var pradJson = schedaPrad;


            // Bundle completo
            string idPatient = Guid.NewGuid().ToString();
            // Fresh GUIDs on every call; they only link the entries within this Bundle (fullUrl
            // "urn:uuid:…" plus "Type/id" references) and are not reused between calls.
            string idPractitioner = Guid.NewGuid().ToString();
            string idOrganization = Guid.NewGuid().ToString();
            string idPractitionerRole = Guid.NewGuid().ToString();
            string idServiceRequest = Guid.NewGuid().ToString();

            // Contacts are restricted to this doctor and this patient. GetContacts returns null on
            // any database error and an empty list when nothing qualifies; both cases leave the
            // Patient contact field null.
            var listaContatti = GetContacts(paziente.IdMw, medico.IdMw);



            // Anonymous objects serialised by Newtonsoft with default settings, so null members
            // such as telecom, extension or contact are written as JSON null instead of being
            // omitted.
            var bundle = new
            {
                resourceType = "Bundle",
                type = "transaction",
                entry = new List<object>
            {

                new {
                    // The Patient identifier list always holds the fiscal code and gains a second
                    // entry only when idUniversale is non-empty; the birthplace extension below
                    // follows the opposite rule and is sent only when idUniversale is empty.
                    fullUrl = "urn:uuid:" + idPatient,
                    resource = new {
                        resourceType = "Patient",
                        id = idPatient,
                        identifier =  string.IsNullOrEmpty(idUniversale) ?
                            new[] {
                                new { system = "CODICE_FISCALE", value = paziente.CodiceFiscale }
                            } : new[] {
                                    new { system = "CODICE_FISCALE", value = paziente.CodiceFiscale },
                                    new { system = "idenonimizzazione_RT", value = idUniversale } 
                            },
                        name = new[] {
                          new {
                              // DataNascita is nullable, so birthDate becomes null rather than
                              // failing when no date is stored; gender maps only Maschio to "male"
                              // and any other value to "female".
                              family = paziente.Cognome,
                              given = new[] { paziente.Nome }
                          }
                      },
                        birthDate = paziente.DataNascita?.ToString("yyyy-MM-dd"),
                        gender = paziente.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.Maschio ? "male" : "female",
                        address = new[] {
                        new {
                            // The address line joins street and house number with a single space,
                            // so an empty number leaves a trailing space; city, province and
                            // postal code come straight from the patient's residence record.
                            use = "home",
                            type = "both",
                            line = new[] {paziente.Residenza.Via + " " + paziente.Residenza.Numero },
                            city = paziente.Residenza.Comune.Nome,
                            state = paziente.Residenza.Provincia,
                            postalCode = paziente.Residenza.Cap,
                            country = "ITA"
                        }
                    },
                        telecom = string.IsNullOrEmpty(paziente.Cellulare) ? null : new[] {
                        new {
                            // Only the mobile number is sent for the patient itself; if Cellulare
                            // is empty the whole telecom array is null.
                            system = "phone",
                            value = paziente.Cellulare,
                            use = "mobile",
                            rank = 1
                        }
                    },
                        extension = string.IsNullOrEmpty(idUniversale) ? new[] {
                        new {
                            // Birthplace is carried in the standard FHIR patient-birthPlace
                            // extension, with the municipality code in text and the card's nation
                            // code in country.
                            url = "http://hl7.org/fhir/StructureDefinition/patient-birthPlace",
                            valueAddress = new {
                                use = "temp",
                                type = "physical",
                                city = paziente.ComuneNascita,
                                state = paziente.ProvinciaNascita,
                                text = paziente.CodiceComuneNascita,
                                country = paziente.CodiceNazioneTessera
                            }
                        }
                        } : null,
                        contact = listaContatti != null && listaContatti.Any() ? listaContatti.Select(c => new
                        {
                            relationship = new[]
                                 {
                                    new {
                                        // One contact entry per Contatto; the relationship code is
                                        // the role code set by AggiungiContatto (TU, FA, PA or
                                        // MA).
                                        coding = new[]
                                        {
                                            new
                                            {
                                                system = "cod_tipoContatto_ASTERCLOUD",
                                                code = c.tipoContatto
                                            }
                                        }
                                    }
                                },
                            name = c.nome,
                            telecom = new[]
                            {
                                new
                                {
                                    // use is "mobile" or "home" depending on which number
                                    // AggiungiContatto picked; rank is written as the string "1"
                                    // here but as the number 1 in the patient's own telecom.
                                    system = "phone",
                                    value = c.telefono,
                                    use = c.use,
                                    rank = "1"
                                }
                            }
                        }).ToArray() : null,
                    },
                    request = new { method = "POST", url = "Patient" }
                },

                new {
                fullUrl = "urn:uuid:" + idPractitioner,
                resource = new {
                    resourceType = "Practitioner",
                    id = idPractitioner,
                    identifier = new[] {
                                new { system = "http://hl7.it/sid/medico", value = medico.CodiceFiscale }
                            },
                    name = new[] {
                        new {
                            // The Practitioner is identified by the doctor's fiscal code; the
                            // display name always carries the "Dr." prefix.
                            prefix = new[] { "Dr."},
                            family = medico.Cognome,
                            given = new[] { medico.Nome},
                        }
                    }
                },
                request = new { method = "POST", url = "Practitioner" }
            },

                new {
                fullUrl = "urn:uuid:" + idOrganization,
                resource = new {
                    resourceType = "Organization",
                    id = idOrganization,
                    identifier = new[] {
                                new { system = "CODICE_ASL", value = "090" + medico.CodiceAsl },
                                new { system = "cod_area_ASTERCLOUD", value = "TSE" },
                                new { system = "cod_STS11", value = "090" + medico.CodiceAsl }
                            },                    
                    name = "AZIENDA USL TORNERIX SUD-EST"
                },
                request = new { method = "POST", url = "Organization" }

            },

                new {
                fullUrl = "urn:uuid:" + idPractitionerRole,
                resource = new {
                    resourceType = "PractitionerRole",
                    id = idPractitionerRole,
                    code =  new[] {
                                    new {
                                        // The role carries two codings for the same meaning, one
                                        // from SNOMED CT and one from the HL7 practitioner-role
                                        // code system, and ties the Practitioner to the
                                        // Organization through their urn-linked ids.
                                        coding = new[]
                                        {
                                            new
                                            {
                                                code = "158965000",
                                                display = "Medical practitioner",
                                                system = "http://snomed.info/sct"
                                            },
                                            new
                                            {
                                                code = "doctor",
                                                display = "Doctor",
                                                system = "http://terminology.hl7.org/CodeSystem/practitioner-role"
                                            }
                                        },
                                        text = "operatore che ha richiesto il servizio"
                                    }                

                                },
                    practitioner = new { reference = "Practitioner/" + idPractitioner },
                    organization = new { reference = "Organization/" + idOrganization }
                },
                request = new { method = "POST", url = "PractitionerRole" }

            },

                new {
                fullUrl = "urn:uuid:" + idServiceRequest,
                resource = new {
                    resourceType = "ServiceRequest",
                    id = idServiceRequest,
                    identifier = new[] {
                                new { system = "id_percorso_CR1SE", value = "45148" },
                            },                
                    extension = new[]
                    {
                        new {
                            // The ServiceRequest starts as a draft plan with the COT state
                            // "DC_INSERITA"; its identifier value and codes are constants and do
                            // not depend on the input.
                            url = "http://hl7.org/fhir/StructureDefinition/serviceRequest-statoCOT",
                            valueCodeableConcept = new {
                                                    coding = new[]
                                                    {
                                                        new
                                                        {
                                                            code = "DC_INSERITA",
                                                            display = "Inserita",
                                                            system = "id_statoScheda_ASTERCLOUD"
                                                        }
                                                    },
                                                    text = "stato della richiesta da parte di CCE verso COT"
                                                }
                        }

                    },
                    status = "draft",
                    intent = "plan",
                    priority = "asap",
                    code = new[] {
                        new {
                            coding = new[] {
                                new {
                                    code = "COT_DIMCOMPL",
                                    display = "DIMISSIONE COMPLESSA",
                                    system = "cod_scheda_ASTERCLOUD"
                                },
                                new {
                                    code = "409063005",
                                    display = "Counselling",
                                    system = "http://snomed.info/sct"
                                }
                            },
                            text = "Scheda di dimissione complessa"
                        }
                    },                
                    supportingInfo = new[] {
                        new {
                            // The schedaPrad argument is placed as-is in the reference field, for
                            // example the Base64 JSON string returned by SchedaPrad; no decoding
                            // or validation is done here.
                            reference = pradJson
                        }
                    },
                    subject = new { reference = "Patient/" + idPatient },
                    authoredOn = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                    requester = new { reference = "PractitionerRole/" + idPractitionerRole }
                },
                request = new { method = "POST", url = "ServiceRequest" }
            }
            }
            };

            // A new HttpClient per call; the Accept header asks for FHIR JSON and the body is sent
            // with the same media type.
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authInfo);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/fhir+json"));

                // Serialised outside the try so that the finally block can always log the exact
                // payload, even when the POST throws.
                string jsonPayload = JsonConvert.SerializeObject(bundle, Newtonsoft.Json.Formatting.Indented);
                StringContent content = new StringContent(jsonPayload, Encoding.UTF8, "application/fhir+json");

                string responseString = string.Empty;

                try
                {
                    // Blocking wait on the async call; a network failure surfaces as an exception
                    // caught below, not as a status code.
                    HttpResponseMessage response = client.PostAsync(url, content).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        // When the test setting is non-empty the patient id passed on to
                        // AperturaPercorso is replaced by a fixed value; the id already sent in
                        // the Bundle is not affected.
                        if (!string.IsNullOrEmpty((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_id_universale_test", "")))
                        {
                            idUniversale = "AUR090107201600000754840";
                        }

                        // The first entry of the response Bundle must carry at least one
                        // identifier; its first value becomes the careplanId. A reply with no
                        // entries or identifiers throws, so the catch shows the generic error even
                        // though the server accepted the Bundle.
                        responseString = response.Content.ReadAsStringAsync().Result;
                        Bundle responseBundle = JsonConvert.DeserializeObject<Bundle>(responseString);
                        //CHIAMATA ALLA TOAPRIPRE
                        AperturaPercorso(idUtenteMw, idUniversale, responseBundle.Entry[0].Resource.Identifier[0].Value);

                        // Shown only after AperturaPercorso returns; that method catches its own
                        // exceptions, so a failure opening the context does not prevent this
                        // message.
                        MessageBox.Show("PRAD inviato con successo!", "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Non-success replies show the status code and raw body to the user; the
                        // body is also kept for the response log.
                        responseString = response.Content.ReadAsStringAsync().Result;
                        MessageBox.Show($"Errore HTTP {response.StatusCode}:\n{responseString}", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text replaces any partial response so that the log records why
                    // the call failed.
                    responseString = ex.Message;
                    MessageBox.Show("Errore durante l'invio", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Log invio
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        jsonPayload, "TORNERIX", "TORRITRO_Attiva_Percorso", ".xml", false
                    );

                    // Logged under the "TORRITRO_Attiva_Percorso" name whether the call succeeded,
                    // got an HTTP error or threw.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        responseString, "TORNERIX", "TORRITRO_Attiva_Percorso", ".xml", false
                    );
                }
            }
        }


        /// <summary>
        /// Returns the related-person contacts (guardians, caregiver, parents) of the doctor's
        /// active patients, optionally narrowed to one patient. Returns a list, possibly empty,
        /// when the query runs, and null when opening the database or running the query throws.
        /// </summary>
        public List<Contatto> GetContacts(IIdMw patientId,IdMwUser userId)
        {
            List<Contatto> contatti = new List<Contatto>();

            try { 
                // The MilleDbStorage instance is created and disposed around the query, but the
                // command runs on a separate connection built by CreateConnection from the same
                // parameters.
                using (MilleDbStorage _dbManager = new MilleDbStorage(_connectionParams))
                {

                    var factoryType = _dbManager.ProviderFactory;
                    // CreateConnection only builds the connection; Open must be called before
                    // CreateCommand is used to run the reader.
                    using (DbConnection connection = CreateConnection(_connectionParams.ConnectionString()))
                    {

                        connection.Open();

                        using (DbCommand command = connection.CreateCommand())
                        {
                            

                            var sb = new StringBuilder(1349);
                            // One row per patient: each correlated subquery reads one
                            // related-person code from cart_virtual sys_option/sys rows
                            // (codice_padre, codice_madre, codice_tutore, codice_tutore2,
                            // codice_care_giver), returning NULL when absent. Email falls back to
                            // nos_002.email when no matching cart_virtual value exists.
                            sb.AppendLine("SELECT pazienti.nascita, pazienti.codice, pazienti.nome, pazienti.cognome, pazienti.codice_fiscale, n.pa_tel, coalesce((select valore from cart_virtual v");
                            sb.AppendLine("where ");
                            sb.AppendLine("v.rowid like '171209E' AND");
                            sb.AppendLine("v.codice = n.codice limit 1),n.email) as email, n.tel_cell,");
                            sb.AppendLine("(select v.valore  from cart_virtual v");
                            sb.AppendLine("where ");
                            sb.AppendLine("v.codice = pazienti.codice AND");
                            sb.AppendLine("v.virtual_id='sys_option' AND");
                            sb.AppendLine("v.virtual_sub_id='sys' AND");
                            sb.AppendLine("v.item_id = 'codice_padre'");
                            sb.AppendLine(") as padre,");
                            sb.AppendLine("(select v.valore  from cart_virtual v");
                            sb.AppendLine("where ");
                            sb.AppendLine("v.codice = pazienti.codice AND");
                            sb.AppendLine("v.virtual_id='sys_option' AND");
                            sb.AppendLine("v.virtual_sub_id='sys' AND");
                            sb.AppendLine("v.item_id = 'codice_madre'");
                            sb.AppendLine(") as madre,");
                            sb.AppendLine("(select v.valore  from cart_virtual v");
                            sb.AppendLine("where ");
                            sb.AppendLine("v.codice = pazienti.codice AND");
                            sb.AppendLine("v.virtual_id='sys_option' AND");
                            sb.AppendLine("v.virtual_sub_id='sys' AND");
                            sb.AppendLine("v.item_id = 'codice_tutore'");
                            sb.AppendLine(") as tutore,");
                            sb.AppendLine("(select v.valore  from cart_virtual v");
                            sb.AppendLine("where ");
                            sb.AppendLine("v.codice = pazienti.codice AND");
                            sb.AppendLine("v.virtual_id='sys_option' AND");
                            sb.AppendLine("v.virtual_sub_id='sys' AND");
                            sb.AppendLine("v.item_id = 'codice_tutore2'");
                            sb.AppendLine(") as tutore2,");
                            sb.AppendLine("(select v.valore  from cart_virtual v");
                            sb.AppendLine("where ");
                            sb.AppendLine("v.codice = pazienti.codice AND");
                            sb.AppendLine("v.virtual_id='sys_option' AND");
                            sb.AppendLine("v.virtual_sub_id='sys' AND");
                            sb.AppendLine("v.item_id = 'codice_care_giver'");
                            sb.AppendLine(") as care_giver");


                            // nos_002 supplies the assigned doctor (pa_medi) and the revocation
                            // date used in the filter.
                            sb.AppendLine("FROM pazienti join nos_002 n ON n.codice=pazienti.codice");
                            // Keeps only living patients with pa_convenzione 'S' whose revocation
                            // date is missing or not yet past; a NULL pa_drevoca counts as today
                            // and therefore passes.
                            sb.AppendLine("WHERE n.pa_medi=@pa_medi AND (pazienti.decesso IS NULL) AND (pazienti.pa_convenzione='S') AND (coalesce(n.pa_drevoca,current_date) >= current_date) ");

                            // The doctor code is always bound; a null userId binds an empty
                            // string, which matches no assigned doctor unless such rows exist.
                            DbParameter medicoParam = command.CreateParameter();
                            medicoParam.ParameterName = "pa_medi";
                            medicoParam.Value = userId?.IdStr ?? string.Empty;
                            command.Parameters.Add(medicoParam);

                            // Without a patient id every qualifying patient of the doctor
                            // contributes contacts; with one the extra clause is appended before
                            // CommandText is set, which is why the SQL is finished only after this
                            // check.
                            if (!string.IsNullOrEmpty(patientId?.IdStr))
                            {
                                sb.AppendLine(" AND pazienti.codice =@codice");

                                DbParameter pazienteParam = command.CreateParameter();
                                pazienteParam.ParameterName = "codice";
                                pazienteParam.Value = patientId.IdStr;
                                command.Parameters.Add(pazienteParam);
                            }

                            // The SQL text is assigned only now because the optional patient
                            // clause may still have been appended above.
                            command.CommandText = sb.ToString();

                            using (DbDataReader reader = command.ExecuteReader())
                            {
                                // A failure on one row is swallowed, so the roles of that row not
                                // yet processed are skipped and the loop moves on to the next row.
                                while (reader.Read())
                                {
                                    try
                                    {



                                        // Roles are added in this fixed order per row, so
                                        // guardians come before caregiver and parents in the list
                                        // and in the Bundle; both guardian columns share the code
                                        // "TU".
                                        AggiungiContatto(reader, "tutore", "TU", contatti); // NB per il referente 
                                        AggiungiContatto(reader, "tutore2", "TU", contatti);
                                        AggiungiContatto(reader, "care_giver", "FA", contatti);
                                        AggiungiContatto(reader, "padre", "PA", contatti);
                                        AggiungiContatto(reader, "madre", "MA", contatti);


                                    }catch(Exception)
                                    {

                                    }
                                    
                                }
                                // Reached after all rows are read; contacts from different
                                // patients are appended to the same list without de-duplication.
                                return contatti;
                            }
                        }
                    }
                
                
                }
            }catch(Exception) {}

            // Reached only when an exception escapes the query block; callers must treat null as
            // "no contacts".
            return null;
        }

        /// <summary>
        /// Looks up the related person named in one column of the current row and, if they have a
        /// phone number, appends a Contatto with the given role code. A NULL, empty or whitespace
        /// code, or a person without any phone, adds nothing.
        /// </summary>
        private void AggiungiContatto(IDataReader reader, string fieldName, string tipoContatto, List<Contatto> listaContatti)
        {

            // NULL must be tested before ToString, because ToString on DBNull yields an empty
            // string that would otherwise reach the lookup.
            if (reader[fieldName] == System.DBNull.Value) return;

            string codice = reader[fieldName].ToString();
            if (string.IsNullOrWhiteSpace(codice)) return;

            // The related person is loaded as a patient record by its code, one database lookup
            // per non-empty role column.
            var paziente = new PazienteAdapter(_connectionParams).GetPatientFromId(codice);

            // With neither number present there is nothing useful to send, so the contact is
            // dropped entirely.
            if (String.IsNullOrEmpty(paziente.Cellulare) && String.IsNullOrEmpty(paziente.Telefono))
                return;

            // Mobile wins over the landline: with Cellulare set the contact uses it with use
            // "mobile"; with only Telefono set it uses that with use "home". The name is "Cognome
            // Nome".
            Contatto contatto = new Contatto
            {
                IdMw = new IdMwPatient(codice),
                nome = paziente.Cognome + " " + paziente.Nome,
                tipoContatto = tipoContatto,
                telefono = !string.IsNullOrEmpty(paziente.Cellulare)? paziente.Cellulare: paziente.Telefono,
                use = !string.IsNullOrEmpty(paziente.Cellulare) ? "mobile" : "home",
            };

            listaContatti.Add(contatto);


        }


        /// <summary>
        /// Opens the care-plan view for a patient in the browser through the login-context service.
        /// Any exception, including those from AperturaInContesto, is caught and written to the
        /// console, so callers such as AttivaPercorso never see it.
        /// </summary>
        public void AperturaPercorso(string idUtenteMw, string idUniversale, string careplanId)
        {

            try
            {
                // Recupera il codice fiscale del medico
                var medico = new UserAdapter(_connectionParams).GetUserFromId(new IdMwUser(idUtenteMw).IdStr);

                // Same setting keys and fallbacks as AttivaPercorso, so both calls use one
                // account.
                string username = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_user", "");
                if (string.IsNullOrEmpty(username))
                    username = APERTURA_CONTESTO_USERNAME;

                string password = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_password", "");
                if (string.IsNullOrEmpty(password))
                    password = APERTURA_CONTESTO_PASSWORD;

                // Costruisce la richiesta da inviare al servizio di login
                var request = new LoginContextRequest
                {
                    user = username,
                    password = password,
                    userFiscalCode = medico.CodiceFiscale,
                    patient = idUniversale,
                    careplanId = careplanId,
                    service = "ACOT"
                };

                // Invio richiesta al servizio e apertura URL ricevuta
                AperturaInContesto(request);
            }
            catch (Exception ex)
            {
                // Logga l'errore se qualcosa va storto durante la chiamata o il parsing
                Console.WriteLine("Errore durante la chiamata al servizio: " + ex.Message);
            }
        }

        /// <summary>
        /// Posts a LoginContextRequest as JSON, expects a reply with a url field and opens that URL
        /// with the default shell handler. HTTP errors and parse failures propagate to the caller
        /// after the finally block has logged the exchange.
        /// </summary>
        private static void AperturaInContesto(LoginContextRequest request)
        {
            // Read before the try so the fallback URL is applied only inside it; an empty setting
            // means the test endpoint is used.
            string urlApertura = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_apertura_contesto_url", "");

            string jsonContent = string.Empty;
            string response = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(urlApertura))
                    urlApertura = "https://cot-test.example/external/loginContextUrl/";


                // Automatic redirects are disabled, so a 3xx reply reaches EnsureSuccessStatusCode
                // below, which accepts only 200–299 and throws otherwise.
                var handler = new HttpClientHandler
                {
                    AllowAutoRedirect = false // Blocca il redirect, così possiamo gestire la Location manualmente
                };

                using (var client = new HttpClient(handler))
                {
                    var settings = new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    };

                    // Null members are left out of the JSON, so Cruscotto omits careplanId and
                    // CruscottoAssistiti also omits patient.
                    jsonContent = JsonConvert.SerializeObject(request, settings);

                    var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                    // Blocking wait; the status check right after turns any non-2xx status into an
                    // HttpRequestException.
                    var httpResponse = client.PostAsync(urlApertura, content).Result;
                    httpResponse.EnsureSuccessStatusCode();


                    response = httpResponse.Content.ReadAsStringAsync().Result;

                    // A null or unparsable body gives a null responseObject or throws; the
                    // null-conditional check treats a null object like a missing url.
                    var responseObject = JsonConvert.DeserializeObject<LoginContextResponse>(response);
                    if (!string.IsNullOrWhiteSpace(responseObject?.url))
                    {
                        // The URL is trimmed and must be absolute with an http or https scheme
                        // before it is handed to the shell; anything else is only reported on the
                        // console.
                        if (Uri.TryCreate(responseObject.url.Trim(), UriKind.Absolute, out Uri uriApertura) &&
                            (uriApertura.Scheme == Uri.UriSchemeHttps || uriApertura.Scheme == Uri.UriSchemeHttp))
                        {
                            // UseShellExecute lets the operating system open the URL in the
                            // default browser instead of trying to run it as a program.
                            Process.Start(new ProcessStartInfo
                            {
                                FileName = uriApertura.AbsoluteUri,
                                UseShellExecute = true
                            });
                        }
                        else
                        {
                            Console.WriteLine("URL presente nella risposta non valido.");
                        }
                    }
                    else
                    {
                        Console.WriteLine("Nessun URL presente nella risposta.");
                    }

                }
            }
            finally
            {
                // La password non viene scritta nel log
                string jsonLog = jsonContent;
                // The password appears in the JSON as a quoted, escaped string, so
                // JsonConvert.ToString reproduces that exact token, quotes included, for
                // replacement; a password ab"c appears as "ab\"c" and is logged as "***". If
                // serialisation never ran, jsonContent is empty and the log records an empty
                // request.
                if (!string.IsNullOrEmpty(request?.password))
                    jsonLog = jsonLog.Replace(JsonConvert.ToString(request.password), "\"***\"");

                // Both logs are written even when the call threw; response stays empty when no
                // body was read.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        jsonLog, "TORNERIX", "TORRITRO_Apertura_Contesto", ".xml", false
                    );
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        response, "TORNERIX", "TORRITRO_Apertura_Contesto", ".xml", false
                    );

            }
            
        }

        /// <summary>
        /// Creates an unopened connection through the ADO.NET provider factory registered under the
        /// invariant name "Npgsql"; GetFactory throws when that provider is not registered, which
        /// GetContacts turns into a null result.
        /// </summary>
        private static DbConnection CreateConnection(string _connectionString)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("Npgsql");
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = _connectionString;

            return connection;
        }

        /// <summary>
        /// Opens the patient-level dashboard: same flow as AperturaPercorso but without a
        /// careplanId, and with the same test override of idUniversale applied before the request
        /// is built. Errors are written to the console only.
        /// </summary>
        public void Cruscotto(string idUtenteMw,string idUniversale)
        {
            try
            {

                // A non-empty test setting replaces whatever patient id the caller passed with a
                // fixed value.
                if (!string.IsNullOrEmpty((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_id_universale_test", "")))
                {
                    idUniversale = "AUR090107201600000754840";
                }

                // Recupera il codice fiscale del medico
                var medico = new UserAdapter(_connectionParams).GetUserFromId(new IdMwUser(idUtenteMw).IdStr);

                string username = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_user", "");
                if (string.IsNullOrEmpty(username))
                    username = APERTURA_CONTESTO_USERNAME;

                string password = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_password", "");
                if (string.IsNullOrEmpty(password))
                    password = APERTURA_CONTESTO_PASSWORD;

                // Costruisce la richiesta da inviare al servizio di login
                var request = new LoginContextRequest
                {
                    user = username,
                    password = password,
                    userFiscalCode = medico.CodiceFiscale,
                    patient = idUniversale,
                    service = "ACOT"
                };

                // Invio richiesta al servizio e apertura URL ricevuta
                AperturaInContesto(request);
            }
            catch (Exception ex)
            {
                // Logga l'errore se qualcosa va storto durante la chiamata o il parsing
                Console.WriteLine("Errore durante la chiamata al servizio: " + ex.Message);
            }
        }
        /// <summary>
        /// Opens the doctor-level dashboard: the request carries only credentials, the doctor's
        /// fiscal code and the service, so neither patient nor careplanId is sent. Errors are
        /// written to the console only.
        /// </summary>
        public void CruscottoAssistiti(string idUtenteMw)
        {
            try
            {


                // Recupera il codice fiscale del medico
                var medico = new UserAdapter(_connectionParams).GetUserFromId(new IdMwUser(idUtenteMw).IdStr);

                string username = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_user", "");
                if (string.IsNullOrEmpty(username))
                    username = APERTURA_CONTESTO_USERNAME;

                string password = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_attiva_percorso_password", "");
                if (string.IsNullOrEmpty(password))
                    password = APERTURA_CONTESTO_PASSWORD;

                // Costruisce la richiesta da inviare al servizio di login
                var request = new LoginContextRequest
                {
                    user = username,
                    password = password,
                    userFiscalCode = medico.CodiceFiscale,
                    service = "ACOT"
                };

                // Invio richiesta al servizio e apertura URL ricevuta
                AperturaInContesto(request);
            }
            catch (Exception ex)
            {
                // Logga l'errore se qualcosa va storto durante la chiamata o il parsing
                Console.WriteLine("Errore durante la chiamata al servizio: " + ex.Message);
            }
        }




        #region Funzioni Notifiche

        /// <summary>
        /// Fetches the doctor's "DN" messages for the last 90 days, renders them as an HTML table
        /// and writes them, merged with any earlier table found on disk, into notifica_cot.xml
        /// under the doctor's folder. Returns the HTML written, or an empty string when the service
        /// returns no messages; HTTP, deserialisation and file errors propagate to the caller.
        /// </summary>
        internal string Notifiche(string idMedico)
        {
            // The doctor's fiscal code is used both as the request owner and as the folder name of
            // the output file.
            var medico = new UserAdapter(_connectionParams).GetUserFromId(new IdMwUser(idMedico).IdStr);

            // Costruisci l'oggetto richiesta
            var request = new
            {
                msgType = "DN",
                dateStart = DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd"),
                dateEnd = DateTime.Now.ToString("yyyy-MM-dd"),
                ownerFiscalCode = medico.CodiceFiscale
            };


            // An empty setting falls back to the test endpoint.
            string urlApertura = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "TORRITRO_notifiche_url", "");

            if (string.IsNullOrEmpty(urlApertura))
                urlApertura = "https://notifiche-test.example/Millewin-Notifiche";

            // Serializza in JSON
            using (var client = new HttpClient())
            {
                var settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };

                // Anonymous object with no null members here unless the doctor has no fiscal code,
                // in which case ownerFiscalCode is omitted.
                string jsonContent = JsonConvert.SerializeObject(request, settings);
                var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                // Chiamata POST
                HttpResponseMessage httpResponse = client.PostAsync(urlApertura, content).Result;
                // Throws on any non-2xx status, so nothing is logged and no file is touched for a
                // failed call.
                httpResponse.EnsureSuccessStatusCode();

                string result = httpResponse.Content.ReadAsStringAsync().Result;

                // Logged only after a successful call, unlike AperturaInContesto, which logs in a
                // finally block.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        jsonContent, "TORNERIX", "TORRITRO_Notifiche", ".xml", false
                    );
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        result, "TORNERIX", "TORRITRO_Notifiche", ".xml", false
                    );

                // Deserializza la risposta in Notifica
                var responseObject = JsonConvert.DeserializeObject<Notifica>(result);

                // With no new messages the existing file is left unchanged and the method returns
                // an empty string.
                if (responseObject.messages.Count > 0)
                {
                    string htmlTabella = GeneraHtmlTabella(responseObject);

                    // The same HTML is stored twice in the XML: raw inside the CDATA of
                    // risultato_referto and Base64-encoded inside Notifica; the merge below reads
                    // the CDATA copy.
                    string htmlBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(htmlTabella));
                    string xmlNew = GetXmlNotification(medico, htmlTabella, htmlBase64);

                    // Definisci il percorso del file XML da scrivere
                    string filePath = Path.Combine(Path.Combine(Path.Combine(Utility.Tools.GetMillewinDir(), @"Temp\Download"), $"{medico.CodiceFiscale}\\cot_sarr"), "notifica_cot.xml");

                    // Creates the whole Temp\Download\<fiscal code>\cot_sarr chain if needed so
                    // the write at the end cannot fail for a missing folder.
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));

                    // Se il file esiste già, gestisci il merge con le notifiche esistenti
                    if (File.Exists(filePath))
                    {
                        // Merging depends on the previous file still holding the HTML produced by
                        // GeneraHtmlTabella; if loading or parsing fails, the error is logged and
                        // the file is overwritten with the new messages alone.
                        try
                        {
                            XmlDocument existingXmlDoc = new XmlDocument();
                            existingXmlDoc.Load(filePath);

                            // Estrai il campo risultato_referto dal doc esistente
                            XmlNode refertoNode = existingXmlDoc.SelectSingleNode("//risultato_referto");
                            // InnerText of risultato_referto returns the CDATA content, that is
                            // the earlier HTML table; an empty or missing node skips the merge and
                            // the new messages replace the file content.
                            if (refertoNode != null && !string.IsNullOrWhiteSpace(refertoNode.InnerText))
                            {
                                string valoreRefertoEsistente = refertoNode.InnerText.Trim();

                                // Estrai le Message dal refertoEsistente
                                List<Message> notificheEsistenti = ExtractTableRowsFromHtml(valoreRefertoEsistente);

                                // Effettua il merge tra notifiche vecchie e nuove
                                List<Message> notificheMerged = MergeNotifications(notificheEsistenti, responseObject.messages);

                                // Genera il NUOVO html con le notifiche di merge
                                var notificaMerged = new Notifica
                                {
                                    messages = notificheMerged
                                };

                                // htmlTabella and xmlNew are rebuilt from the merged list, so both
                                // the returned HTML and the file hold old and new rows together.
                                htmlTabella = GeneraHtmlTabella(notificaMerged);
                                htmlBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(htmlTabella));

                                xmlNew = GetXmlNotification(medico, htmlTabella, htmlBase64);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Merge errors go to the response log under their own name so they are
                            // not mixed with the service exchange.
                            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                                "Errore durante il merge delle notifiche: " + ex.Message, "TORNERIX",
                                "TORRITRO_Notifiche_Merge_Error", ".xml", false
                            );
                        }
                    }

                    // Overwrites any existing file, with either the merged or the new-only content
                    // depending on the branch taken above.
                    File.WriteAllText(
                        filePath,
                        xmlNew
                    );



                    // Returns the table that was written, so the caller sees the same rows as the
                    // file.
                    return htmlTabella;
                    
                }

            }

            // Reached when the service returned an empty message list.
            return string.Empty;
        }

        #region  XML Notification
        /// <summary>
        /// Fills a fixed Ritorno_referti XML template in which only the doctor's regional code,
        /// fiscal code, the HTML in CDATA and its Base64 copy vary; every other element is empty or
        /// constant, and the values are inserted by plain string interpolation with no XML
        /// escaping.
        /// </summary>
        private static string GetXmlNotification(IUser medico, string html, string base64Html)
        {

            return $@"<?xml version=""1.0""?>
                                        <Ritorno_referti xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:n=""urn:hl7-org:v3"" xmlns:tool=""http://www.millewin.it/xslt-tools"">
                                            <Intestazione id_trasmissione="""" id_mittente="""" id_destinatario="""" tipo_destinatario="""" tipo_mittente="""" tipo_id_destinatario="""" tipo_id_mittente="""">
	                                            <versione_xml>1.0</versione_xml>
	                                            <tipo_xml>Ritorno_referti</tipo_xml>
	                                            <tipo_trasmissione>NO_PAZIENTE</tipo_trasmissione>
	                                            <oggetto_trasmissione/>
	                                            <data_trasmissione/>
	                                            <MEDICO_DESTINATARIO>
		                                            <MMG>
			                                            <codice_regionale_mmg>{medico.CodiceRegionale}</codice_regionale_mmg>
			                                            <PERSONA>
				                                            <cognome></cognome>
				                                            <nome_persona></nome_persona>
				                                            <codice_fiscale>{medico.CodiceFiscale}</codice_fiscale>
			                                            </PERSONA>
			                                            <tipo_mille></tipo_mille>
                                                        <contratto></contratto>
                                                        <numero_iscrizione_albo></numero_iscrizione_albo>
                                                        <titoli_professionali></titoli_professionali>
                                                        <ASL_DI_CONVENZIONE>
                                                            <ASL>
                                                                <codice_asl></codice_asl>
                                                                <codice_regione></codice_regione>
                                                                <sigla_provincia></sigla_provincia>
                                                                <distretto_asl></distretto_asl>
                                                            </ASL>
                                                        </ASL_DI_CONVENZIONE>
		                                            </MMG>
	                                            </MEDICO_DESTINATARIO>
	                                            <SOFTWARE_INVIANTE>
		                                            <nome_prodotto/>
		                                            <versione_prodotto/>
	                                            </SOFTWARE_INVIANTE>
                                            </Intestazione>
                                            <Elenco_pazienti>
	                                            <PAZIENTE io_id_paziente=""NOTIFICA_NO_PAZIENTE"">
		                                            <PERSONA></PERSONA>
	                                            </PAZIENTE>
                                            </Elenco_pazienti>
    	                                        <Elenco_prescrizioni_accertamenti>
		                                        <PRESCRIZIONE_ACCERTAMENTO io_id_paziente=""NOTIFICA_NO_PAZIENTE"" io_id_prescrizione=""1"" lista_possibili_id_aggiuntivi_impegnativa="""" id_aggiuntivo_impegnativa="""">
			                                        <PRESCRIZIONE_PADRE io_id_prescrizione=""""/>
			
			
			                                        <data_richiesta/>
			                                        <data_esecuzione></data_esecuzione>
			                                        <codice_mw_prescrizione/>
			                                        <codice_nomenclatore_tariffario/>
			                                        <lista_codici_prescritti/>
			                                        <codice_LOINC/>
	
			                                        <risultato_referto>
				                                        <![CDATA[{html}
                                                ]]></risultato_referto>
			                                        <risultato_valore_breve>--&gt;</risultato_valore_breve>
			
		                                        </PRESCRIZIONE_ACCERTAMENTO>
                                        </Elenco_prescrizioni_accertamenti>
                                            <Elenco_notifiche>
	                                            <Notifica>{base64Html}</Notifica>
                                            </Elenco_notifiche>
                                        </Ritorno_referti>";
        }


        /// <summary>
        /// Parses rows back out of the HTML written by GeneraHtmlTabella so old notifications can
        /// be merged with new ones. Only the first tbody is read, rows with fewer than five cells
        /// are skipped, and any exception yields the rows parsed so far.
        /// </summary>
        private List<Message> ExtractTableRowsFromHtml(string html)
        {
            var messages = new List<Message>();
            try
            {
                // Without both tags there is no table body to read, so an empty list is returned.
                int tbodyStart = html.IndexOf("<tbody>");
                int tbodyEnd = html.IndexOf("</tbody>");
                if (tbodyStart < 0 || tbodyEnd < 0)
                    return messages;

                // The substring starts just after "<tbody>" and ends just before "</tbody>",
                // leaving only the row markup.
                string tbodyContent = html.Substring(tbodyStart + "<tbody>".Length, tbodyEnd - (tbodyStart + "<tbody>".Length));

                // Splitting on both tags leaves row contents interleaved with the whitespace
                // between rows; the check below keeps only pieces that contain cells.
                var rows = tbodyContent.Split(
                    new[] { "<tr>", "</tr>" },
                    StringSplitOptions.RemoveEmptyEntries
                );

                foreach (var row in rows)
                {
                    // Fragments without "<td>" are line breaks between rows and are ignored.
                    if (!string.IsNullOrWhiteSpace(row) && row.Contains("<td>"))
                    {
                        var cellValues = ExtractCellValues(row);
                        // Five cells are the columns written by GeneraHtmlTabella in order: name,
                        // fiscal code, birth year, subject, status.
                        if (cellValues.Count >= 5)
                        {
                            // The table stores only a birth year, so a four-character year "1948"
                            // is restored as "1948-01-01" and anything else becomes empty;
                            // GeneraHtmlTabella later cuts it back to "1948".
                            Message msg = new Message
                            {
                                patientName = cellValues[0],
                                patientFiscalCode = cellValues[1],
                                patientBirthDate = cellValues[2].Length == 4
                                        ? cellValues[2] + "-01-01"
                                        : "",
                                msgSubject = cellValues[3],
                                statusDescription = cellValues[4]
                            };
                            messages.Add(msg);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Gestione eccezioni  
            }
            // Partial results survive an exception because rows are added one by one to the list
            // returned here.
            return messages;
        }

        /// <summary>
        /// Returns the text of each &lt;td&gt;…&lt;/td&gt; pair in order, trimmed and HTML-decoded,
        /// so a cell "A&amp;amp;B" yields "A&amp;B". An opening tag without a closing tag ends the
        /// scan.
        /// </summary>
        private List<string> ExtractCellValues(string row)
        {
            var values = new List<string>();

            // Ogni cella, anche vuota, occupa la sua posizione
            int cellStart = row.IndexOf("<td>");
            // Cells are found by scanning forward from the previous closing tag, so an empty cell
            // still takes its slot and column positions stay aligned.
            while (cellStart >= 0)
            {
                int cellEnd = row.IndexOf("</td>", cellStart);
                if (cellEnd < 0)
                    break;

                string cell = row.Substring(cellStart + "<td>".Length, cellEnd - (cellStart + "<td>".Length));
                values.Add(WebUtility.HtmlDecode(cell.Trim()));

                // Searching from cellEnd moves the scan past the cell just read, so each pair is
                // visited once.
                cellStart = row.IndexOf("<td>", cellEnd);
            }

            return values;
        }

        /// <summary>
        /// Appends new messages that have no existing counterpart with the same fiscal code,
        /// subject and status, then sorts the result by patient name. Each new message is compared
        /// only with the existing list, not with the other new ones.
        /// </summary>
        private List<Message> MergeNotifications(List<Message> existing, List<Message> newMessages)
        {
            // Copies the existing list so that the comparison below always runs against the
            // original rows only.
            var merged = new List<Message>(existing);

            foreach (var newMsg in newMessages)
            {
                // The key ignores patient name and birth date, because those are the fields least
                // reliably restored from the stored HTML.
                if (!existing.Any(e =>
                        e.patientFiscalCode == newMsg.patientFiscalCode &&
                        e.msgSubject == newMsg.msgSubject &&
                        e.statusDescription == newMsg.statusDescription
                    ))
                {
                    merged.Add(newMsg);
                }
            }
            // OrderBy is stable, so rows with the same name keep their existing-then-new order.
            return merged.OrderBy(m => m.patientName).ToList();
        }

        /// <summary>
        /// Renders the messages as a complete HTML page with one five-column table. The tbody
        /// layout, one "&lt;tr&gt;" per line with "&lt;td&gt;" cells, is what
        /// ExtractTableRowsFromHtml expects when it reads the file back.
        /// </summary>
        private string GeneraHtmlTabella(Notifica notifiche)
        {
            var sb = new StringBuilder();

            sb.AppendLine("<html>");
            sb.AppendLine("<head><meta charset='utf-8'><title>Notifiche</title></head>");
            sb.AppendLine("<body>");
            sb.AppendLine("<h2>Elenco Notifiche TORRITRO</h2>");

            sb.AppendLine("<table border='1' cellpadding='5' cellspacing='0'>");
            sb.AppendLine("<thead><tr>");
            sb.AppendLine("<th>Nome Paziente</th>");
            sb.AppendLine("<th>Codice Fiscale</th>");
            sb.AppendLine("<th>Anno di Nascita</th>");
            sb.AppendLine("<th>Tipo</th>");
            sb.AppendLine("<th>Descrizione</th>");
            sb.AppendLine("</tr></thead>");

            sb.AppendLine("<tbody>");
            // A null messages list makes this loop throw; Notifiche already reads Count before
            // calling, so the same condition would fail earlier.
            foreach (var m in notifiche.messages)
            {
                // Only the year is shown: "1948-03-12" becomes "1948", and an empty or shorter
                // value leaves the cell empty.
                string birthYear = string.IsNullOrWhiteSpace(m.patientBirthDate) || m.patientBirthDate.Length < 4
                                    ? ""
                                    : m.patientBirthDate.Substring(0, 4);

                sb.AppendLine("<tr>");
                // Text cells are HTML-encoded here and decoded by ExtractCellValues, so characters
                // such as & and < survive the round trip through the file.
                sb.AppendLine($"<td>{WebUtility.HtmlEncode(m.patientName)}</td>");
                sb.AppendLine($"<td>{WebUtility.HtmlEncode(m.patientFiscalCode)}</td>");
                sb.AppendLine($"<td>{birthYear}</td>");
                sb.AppendLine($"<td>{WebUtility.HtmlEncode(m.msgSubject)}</td>");
                sb.AppendLine($"<td>{WebUtility.HtmlEncode(m.statusDescription)}</td>");
                sb.AppendLine("</tr>");
            }
            // Closing tags are on one line; the parser only needs "</tbody>" to be present.
            sb.AppendLine("</tbody></table></body></html>");

            return sb.ToString();
        }


        #endregion
        #endregion




        #region Funzioni Scheda Prad
        /// <summary>
        /// Shows the assessment form for a patient and doctor and returns the filled assessment as
        /// Base64 of indented UTF-8 JSON. Cancelling the form or any error returns an empty string,
        /// and errors are also shown to the user in a message box.
        /// </summary>
        public string SchedaPrad(string idAssistitoMw, string idUtenteMw)
        {
       
            try
            {
                //PRENDO ASSISTITO COMPLETO DAI PARAMETRI
                var paziente = new PazienteAdapter(_connectionParams).GetPatientFromId(new IdMwPatient(idAssistitoMw).IdStr);

                var medico = new UserAdapter(_connectionParams).GetUserFromId(new IdMwUser(idUtenteMw).IdStr);

                // CREO LISTA PER LISTBOX
                var listaProblemi = new ProblemaPrescrAdapter(_connectionParams).GetProblemiByPatient(
                    false,
                    paziente.IdMw.IdStr
                );

                // Only problems with an ICD-9 code are offered to the form, paired with their
                // description.
                List<(string Descrizione, string Icd9)> problemi = new List<(string Descrizione, string Icd9)>();

                foreach (var problema in listaProblemi)
                {
                    if (!string.IsNullOrWhiteSpace(problema.Icd9))
                    {
                        problemi.Add((problema.Descrizione, problema.Icd9));
                    }
                }






                // Visual styles are enabled before the form is created so its controls use themed
                // rendering.
                Application.EnableVisualStyles();
                // The form is disposed on exit; form.Prad is read before disposal, while the form
                // is still in scope.
                using (var form = new PradForm(
                    problemi,
                    "PAZIENTE: " + paziente.Cognome + " " + paziente.Nome,
                    "MEDICO: " + medico.Cognome + " " + medico.Nome,
                    "ASL: " + medico.CodiceAsl))
                {
                    // Lo porto in primo piano
                    form.TopMost = true;
                    // TopMost and centring keep the dialog in front of the calling application.
                    form.StartPosition = FormStartPosition.CenterScreen;

                    // Any result other than OK, including closing the window, counts as
                    // cancellation.
                    if (form.ShowDialog() != DialogResult.OK)
                        return string.Empty;

                    // PROIEZIONE ⇒ costruisci il PradJson a partire dal PradDetail
                    var pradJson = this.CostruisciJsonDaPrad(form.Prad);

                    // Serializza i campi in PradJson da inviare a COT
                    var json = JsonConvert.SerializeObject(pradJson, Newtonsoft.Json.Formatting.Indented);

                    // Restituisci il Base64
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));

                }
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user; callers receive an empty string, the
                // same value as a cancel.
                MessageBox.Show("Errore durante la compilazione del PRAD: " + ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }

        }

        #endregion
    }
}
