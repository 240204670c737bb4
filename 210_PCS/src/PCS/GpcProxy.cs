/*
 * Connects a FHIR gateway interface to a remote HTTP message gateway and to the local patient
 * database. PullFromServer calls PullBundle repeatedly. PullBundle GETs a batch of messages,
 * decodes each base64 blob, picks a branch from the blob's XML root element name, and turns the
 * payload into Appointment, ServiceRequest, MedicationRequest, RequestGroup and CarePlan entries.
 * Prescription XML is also stored per patient in DataStorage.ExternalData. Read later rebuilds a
 * CarePlan from that stored XML plus a plan XML annotation, and Update writes bundle values back
 * into it, posts it and saves it only after an OK reply. The explicit SendPatient posts a patient
 * summary whose sections a user-option bit mask selects.
 */
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using PCS.Data;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Utility;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using DAO.Millewin;
using HemaParser.Entities;
using ResourceStrings;
using Dao.PCS;

namespace PCS
{
    /// <summary>
    /// Each instance is bound to one doctor. The doctor's gateway credentials, the database
    /// parameters and the gateway URL are captured in the constructor and are readonly afterwards,
    /// so changing the doctor or the region needs a new instance.
    /// </summary>
    public class GpcProxy : FhirIntegration.IFhirGateway
    {
        /// <summary>
        /// Built from the program's database connection string in the constructor. Every adapter,
        /// DataStorage and storage call in this class uses it, except the explicit SendPatient,
        /// which rebuilds its own parameters for the options lookup.
        /// </summary>
        readonly DBConnectionParams _dbConnectionParams;
        readonly string _username;
        /// <summary>
        /// Holds the value as read from the doctor. Each HTTP call passes it through
        /// Deda32W0.rrs_pwd_decrypt before building the basic authenticator, so this field and the
        /// Password property never hold the form that is sent.
        /// </summary>
        readonly string _password;
        readonly IUser _medico;
        readonly ILog _logger;

        /// <summary>
        /// Base URL for every RestClient this class creates. The null initializer is always
        /// replaced in the constructor, either by the region resource or by the built-in fallback.
        /// </summary>
        readonly string _gatewayRequestUrl = null;

        public GpcProxy(IUser Medico, ILog logger)
        {
            _dbConnectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            _username = Medico.RrsnetUsername;
            _password = Medico.RrsnetPassword;
            _medico = Medico;
            _logger = logger;

            // Looks up a region-specific entry in the page-wrapper resources. A missing or empty
            // value falls through to the fallback below, so the gateway URL is never left empty.
            string resourceForRegion = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(DecoderTable.Decode(unchecked(1703015568 - -556283363) ^ -2035668325), "PCS_PageWrapper.resources", "");
            if (string.IsNullOrEmpty(resourceForRegion))
            {
                resourceForRegion = DecoderTable.Decode(-22124276 ^ -22121612);
            }
            _gatewayRequestUrl = resourceForRegion;
        }

        public string Username
        {
            get { return _username; }
        }

        public string Password
        {
            get { return _password; }
        }

        public IUser Medico
        {
            get { return _medico; }
        }

        public ILog Logger
        {
            get
            {
                return _logger;
            }
        }

        /// <summary>
        /// Has no body; opening a browser context does nothing for this gateway.
        /// </summary>
        public void OpenBrowserContext(string documento, bool base64Token, bool dfour)
        {
        }

        /// <summary>
        /// Works in two modes. When the bundle has no CarePlan yet and a CarePlan is asked for, it
        /// builds one from the plan XML and the stored prescriptions, appends it and the generated
        /// requests to the caller's bundle, and returns it. Otherwise it looks up an existing entry
        /// whose id is the location with the type name and a fixed suffix removed. For example,
        /// with TResource ServiceRequest, the text "ServiceRequest" plus that suffix is stripped
        /// from location, and the remainder must equal an entry's Resource.Id.
        /// </summary>
        public TResource Read<TResource>(
            string location, Hl7.Fhir.Model.Bundle bundle, string endpointFHIR
        ) where TResource : Resource
        {
            // A bundle that already holds a CarePlan skips construction. A second Read on the same
            // bundle therefore finds the earlier entries instead of appending duplicates.
            if (bundle == null || bundle.Entry.Find(b => (b.Resource.GetType() == typeof(Hl7.Fhir.Model.CarePlan))) == null)
            {
                if (typeof(TResource) == typeof(Hl7.Fhir.Model.CarePlan))
                {
                    // The patient is the first Patient entry in the bundle. Its FHIR id is
                    // converted through IdMwPatient to the local id, which the patient adapter
                    // needs.
                    Hl7.Fhir.Model.Patient paziente = (Hl7.Fhir.Model.Patient)bundle.Entry.Find(en => (en.Resource.GetType() == typeof(Hl7.Fhir.Model.Patient))).Resource;
                    IPaziente MW_paziente = new PazienteAdapter(_dbConnectionParams).GetPatientFromId(IdMwPatient.GetIdMw(paziente.Id).IdStr);

                    // The plan XML travels as a string annotation on the bundle. DefaultIfEmpty
                    // makes the result null when no string annotation exists, and the first one
                    // wins when there are several.
                    string data = (string)bundle.Annotations(typeof(string)).DefaultIfEmpty().FirstOrDefault();

                    XmlSerializer pai_Serializer = new XmlSerializer(typeof(PCS.Data.Pai));
                    Data.Pai pai;
                    using (TextReader reader = new StringReader(data))
                    {
                        pai = (PCS.Data.Pai)pai_Serializer.Deserialize(reader);
                    }

                    #region CarePlan
                    Hl7.Fhir.Model.CarePlan carePlan = new Hl7.Fhir.Model.CarePlan();
                    // The CarePlan id is the location with a fixed text removed. The same id is
                    // used at the end of this branch to find and return this CarePlan.
                    carePlan.Id = location.Replace(DecoderTable.Decode(1048915780 ^ 1048915186), "");
                    // The author reference is the doctor's tax code. The cast requires Medico to
                    // implement INorvatecUser, otherwise an InvalidCastException is thrown here.
                    carePlan.Author = new ResourceReference() { Reference = ((INorvatecUser)Medico).CodiceFiscale };
                    carePlan.Subject = new ResourceReference();
                    carePlan.Subject.Reference = MW_paziente.CodiceFiscale;

                    Bundle.EntryComponent carePlan_en = new Bundle.EntryComponent();
                    carePlan_en.Resource = carePlan;
                    // The entry is added to the caller's bundle, not to a copy, so after Read the
                    // caller sees the CarePlan and every generated request.
                    bundle.Entry.Add(carePlan_en);

                    #endregion


                    // PullBundle stored these prescriptions. When nothing is stored, prescrizioni
                    // stays null and the exclusion and note handling below is skipped for every
                    // exam.
                    HemaParser.Entities.PRESCRIZIONI_REQUEST prescrizioni = null;
                    DataStorage dataStorage = DataStorage.Get(MW_paziente.IdMw, MW_paziente.IDTitolare, _dbConnectionParams);
                    if (dataStorage != null && !string.IsNullOrEmpty(dataStorage.ExternalData))
                    {
                        string objText = dataStorage.ExternalData;
                        XmlSerializer typeSerializer = new XmlSerializer(typeof(HemaParser.Entities.PRESCRIZIONI_REQUEST));
                        using (TextReader reader = new StringReader(objText))
                        {
                            prescrizioni = (HemaParser.Entities.PRESCRIZIONI_REQUEST)typeSerializer.Deserialize(reader);
                        }
                    }

                    // Builds one ServiceRequest per planned exam. Its id is the planning
                    // Procedura, which Update later matches against RIF_CM_PRESTAZIONE in the
                    // stored prescriptions.
                    foreach (PCS.Data.Esame esame in pai.Followup.Diagnostica.Esame)
                    {
                        try
                        {
                            ServiceRequest procedRequest = new ServiceRequest();
                            procedRequest.Id = esame.Pianificazione.Procedura;
                            procedRequest.Code = new CodeableConcept()
                            {
                                Coding = new List<Coding>()
                            {
                              new Coding()
                              {
                                Code = esame.Codice, Display = esame.Accertamento
                              }
                            }
                            };

                            // The start date must match a fixed format under the invariant
                            // culture. A value that does not match throws, and the empty catch
                            // below drops only this exam; the loop goes on with the next one.
                            DateTime date = DateTime.ParseExact(esame.Pianificazione.Inizio, DecoderTable.Decode(1819390120 ^ 1819391484), CultureInfo.InvariantCulture);
                            procedRequest.Occurrence = new FhirDateTime(date);

                            if (prescrizioni != null)
                            {
                                // Pairs the exam with the stored prestazione whose
                                // RIF_CM_PRESTAZIONE equals the planning Procedura.
                                HemaParser.Entities.Prestazione prescrizioneItem = prescrizioni.AnagraficaAssistito.Prestazione.Find(pr => { return pr.RIF_CM_PRESTAZIONE == esame.Pianificazione.Procedura; });

                                // DoNotPerform is true only when the planning status equals one
                                // specific status value.
                                procedRequest.DoNotPerform = esame.Pianificazione != null && esame.Pianificazione.Stato == DecoderTable.Decode(~154113915 ^ -154115238);
                                // A missing ESCLUSO is set to a fixed default before the
                                // comparison below. This changes the in-memory prescription object
                                // only; Read never writes the prescriptions back to storage.
                                if (prescrizioneItem.ESCLUSO == null)
                                {
                                    prescrizioneItem.ESCLUSO = DecoderTable.Decode(~-565803861 ^ 565797372);
                                }
                                // Adds a note with a fixed ElementId and fixed text when the
                                // stored exclusion code and the new DoNotPerform flag form one of
                                // two combinations: the first code with false, or the second code
                                // with true.
                                if (prescrizioneItem.ESCLUSO == DecoderTable.Decode(unchecked(1997379232 - 200981665) ^ 1796395919) && procedRequest.DoNotPerform == false || prescrizioneItem.ESCLUSO == DecoderTable.Decode(694254590 ^ -46963386 ^ -732822512) && procedRequest.DoNotPerform == true)
                                {
                                    procedRequest.Note.Add(new Annotation() { ElementId = DecoderTable.Decode(641638552 ^ 641645102), Text = DecoderTable.Decode(1819390120 ^ 1819388536) });
                                }

                                if (procedRequest.DoNotPerform == true)
                                {
                                    // An excluded exam gets a timestamped note holding the
                                    // planning Nota. Its ElementId is left unset, so Update reads
                                    // this note as the one with an empty ElementId and uses its
                                    // text as the exclusion reason.
                                    procedRequest.Note.Add(new Annotation() { TimeElement = new FhirDateTime(DateTime.Now), Text = esame.Pianificazione.Nota });
                                }
                            }

                            // Without stored prescriptions DoNotPerform is never assigned. Forcing
                            // false gives every generated ServiceRequest a definite value.
                            if (!procedRequest.DoNotPerform.HasValue)
                            {
                                procedRequest.DoNotPerform = false;
                            }
                            bundle.Entry.Add(new Bundle.EntryComponent() { Resource = procedRequest });
                        }
                        catch (Exception e)
                        {

                        }
                    }

                    // Each therapy yields one MedicationRequest per planning entry. All of them
                    // share the therapy's Minsan code, and each id is the entry's Procedura. An
                    // exception skips the remaining entries of that therapy only.
                    foreach (PCS.Data.Terapia terapiaConn in pai.Terapia)
                    {
                        try
                        {
                            foreach (PCS.Data.Pianificazione piano in terapiaConn.Pianificazione)
                            {
                                MedicationRequest medicationRequest = new MedicationRequest();
                                medicationRequest.Id = piano.Procedura;
                                medicationRequest.Medication = new CodeableConcept()
                                {
                                    Coding = new List<Coding>()
                                  {
                                    new Coding()
                                    {
                                      Code = terapiaConn.Minsan,
                                      Display = ""
                                    }
                                  }
                                };

                                bundle.Entry.Add(new Bundle.EntryComponent() { Resource = medicationRequest });
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }

                    // Returns the CarePlan appended above, found again by its id. The cast goes
                    // through object because TResource is generic, although this branch runs only
                    // when TResource is CarePlan.
                    return (TResource)(object)bundle.Entry.Find(next => next.Resource.Id == carePlan.Id).Resource;
                }

                // When the bundle has no CarePlan and some other type is asked for, nothing is
                // built and null is returned.
                return null;
            }

            // Lookup mode. If no entry id matches, entry is null and the next line throws a
            // NullReferenceException.
            var entry = bundle.Entry.Find(en => en.Resource.Id == location.Replace(typeof(TResource).Name + DecoderTable.Decode(-1832387194 << 5 ^ 1493150240), ""));
            return (TResource)entry.Resource;
        }

        /// <summary>
        /// The parameters argument is not used. Batches are pulled until one comes back empty.
        /// PullBundle also returns an empty bundle when the request or its parsing fails, so a
        /// failed call ends the loop with whatever was gathered so far.
        /// </summary>
        public Hl7.Fhir.Model.Bundle PullFromServer(string parameters)
        {
            Bundle totalBundle = new Bundle();
            while (true)
            {
                Bundle bundleTemp = PullBundle();
                if (bundleTemp.Entry.Count <= 0)
                {
                    break;
                }
                totalBundle.Entry.AddRange(bundleTemp.Entry);
            }

            try
            {
                // Only when gate debugging or logging is on, the whole result is serialized to
                // FHIR XML and logged. Any failure there is swallowed, so logging never changes
                // what is returned.
                if (ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging() || ManagerProxy.getInstance().DebugMessageManager.IsGateLogging())
                {
                    FhirXmlSerializer serializer = new FhirXmlSerializer();
                    string myString = serializer.SerializeToString(totalBundle, SummaryType.False);
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(myString, DecoderTable.Decode(1819390120 ^ 1819388494), DecoderTable.Decode(-2145745453 ^ -2145738975), DecoderTable.Decode(-401525192 ^ -401530518), false);
                }
            }
            catch (Exception ex1) { }

            return totalBundle;
        }

        /// <summary>
        /// Issues one GET and converts every message in the reply into bundle entries. Each message
        /// adds one CarePlan, plus appointment or prescription resources depending on its blob
        /// type.
        /// </summary>
        private Hl7.Fhir.Model.Bundle PullBundle()
        {
            // Throws before any HTTP call when the doctor has no gateway username. PullFromServer
            // does not catch this, so the exception reaches its caller.
            if (string.IsNullOrEmpty(Username))
            {
                throw new Exception(DecoderTable.Decode(1193961359 << 2 ^ 480871728));
            }

            Bundle totalBundle = new Bundle();
            Messages messages = null;
            try
            {
                // A new client with basic authentication is created per call, using the gateway
                // URL read in the constructor.
                RestClient client = new RestClient(
                    new RestClientOptions(_gatewayRequestUrl)
                    {
                        Authenticator = new HttpBasicAuthenticator(Username, Deda32W0.rrs_pwd_decrypt(Password))
                    }
                );
                RestRequest request = new RestRequest();
                request.Resource = DecoderTable.Decode(1788497040 << 1 ^ -717979036);
                request.Method = Method.Get;

                RestResponse response = client.Execute(request);
                XmlSerializer serializer = new XmlSerializer(typeof(Messages));
                // The request is logged after it has been executed, with the full URL built from
                // the base address and the resource path.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(DecoderTable.Decode(1788497040 << 1 ^ -717979060) + client.Options.BaseUrl.AbsoluteUri + request.Resource, DecoderTable.Decode(1618459526 ^ 1618452832), DecoderTable.Decode(unchecked(-1957281631 + -1931762520) ^ 405929521), DecoderTable.Decode(-1551838057 >> 4 ^ -96986597), false);

                // Strips anything before the first '<' so the XML serializer starts at markup. A
                // null Content throws here and is caught below, which leaves messages null.
                string responseValue = this.CleanResponse(response.Content);
                ManagerProxy.getInstance().DebugLogManager.LogResponse(responseValue, DecoderTable.Decode(1819390120 ^ 1819388494), DecoderTable.Decode(-1223671674 << 4 ^ 1896092440), DecoderTable.Decode(1113108506 ^ 1113106248), false);
                using (TextReader reader = new StringReader(responseValue))
                {
                    // A deserialization failure is caught and logged, messages stays null, and an
                    // empty bundle is returned, which stops PullFromServer's loop.
                    messages = (Messages)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                this.Logger.Error(e);
            }
            if (messages != null && messages.Message != null && messages.Message.Length > 0)
            {
                // Every message yields exactly one CarePlan, even when its blob cannot be decoded
                // or has an unknown type; such a CarePlan carries only its Subject.
                foreach (Message message in messages.Message)
                {
                    Hl7.Fhir.Model.CarePlan carePlan = new Hl7.Fhir.Model.CarePlan();

                    HemaParser.Entities.Blob blob = null;
                    try
                    {
                        // A bad blob is logged and blob stays null. Both type checks below use ?.
                        // so they are then false and neither branch runs.
                        blob = GetBlob(message.Blob64);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }
                    // The blob type is the root element name found by GetBlob. Each branch
                    // compares it with a fixed name.
                    if (blob?.Type == DecoderTable.Decode(-1744168375 >> 4 ^ -109004256))
                    {
                        try
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ARRUOL_REQUEST));
                            ARRUOL_REQUEST appointment;
                            using (TextReader reader = new StringReader(blob.Content))
                            {
                                appointment = (ARRUOL_REQUEST)serializer.Deserialize(reader);
                            }
                            // The CarePlan points at the appointment by protocol number and, in
                            // this branch, is only a proposal.
                            carePlan.Activity.Add(new Hl7.Fhir.Model.CarePlan.ActivityComponent() { Reference = new ResourceReference("Appointment/" + appointment.AnagraficaAssistito.N_PROTOCOLLO) });
                            carePlan.Intent = Hl7.Fhir.Model.CarePlan.CarePlanIntent.Proposal;

                            Appointment fhirAppointment = new Appointment();
                            fhirAppointment.Id = appointment.AnagraficaAssistito.N_PROTOCOLLO;
                            // The appointment carries the protocol number both as its id and as an
                            // identifier under a fixed system, and the entry FullUrl is a fixed
                            // prefix followed by the same number.
                            fhirAppointment.Identifier.Add(new Hl7.Fhir.Model.Identifier() { System = DecoderTable.Decode(unchecked(1277604919 - 1927067000) ^ -649468645), Value = appointment.AnagraficaAssistito.N_PROTOCOLLO });

                            totalBundle.Entry.Add(new Bundle.EntryComponent()
                            {
                                Resource = fhirAppointment,
                                FullUrl = DecoderTable.Decode(756270216 ^ 756277044) + appointment.AnagraficaAssistito.N_PROTOCOLLO
                            });

                        }
                        catch (Exception e)
                        {
                            Logger.Error(e);
                        }
                    }
                    if (blob?.Type == DecoderTable.Decode(-1144090137 ^ -1144091153))
                    {
                        try
                        {
                            // The patient is found from the doctor's local id and the tax code in
                            // the message. Their DataStorage record receives the prescription XML.
                            IPaziente MW_paziente = new PazienteAdapter(_dbConnectionParams).GetPatientFromCF(Medico.IdMw.IdStr, message.CodFiscale);
                            DataStorage dataStorage = DataStorage.Get(MW_paziente.IdMw, MW_paziente.IDTitolare, _dbConnectionParams);

                            // The raw prescription XML is stored with the patient before it is
                            // parsed. Read and Update later deserialize it again from storage to
                            // match ServiceRequest and MedicationRequest ids against
                            // RIF_CM_PRESTAZIONE.
                            dataStorage.ExternalData = blob.Content;
                            DataStorage.Set(MW_paziente.IdMw, MW_paziente.IDTitolare, dataStorage, _dbConnectionParams);

                            // The stored text was saved above before this parse. If parsing fails,
                            // that text stays in storage and the catch below logs the error.
                            XmlSerializer typeSerializer = new XmlSerializer(typeof(PRESCRIZIONI_REQUEST));
                            PRESCRIZIONI_REQUEST prescrizioni;
                            using (TextReader reader = new StringReader(blob.Content))
                            {
                                prescrizioni = (PRESCRIZIONI_REQUEST)typeSerializer.Deserialize(reader);
                            }

                            // The Appointment activity is added before Prestazione[0] is read.
                            // With an empty prestazione list the next statement throws, the catch
                            // logs it, and the CarePlan keeps only this activity and its Subject.
                            carePlan.Activity.Add(new Hl7.Fhir.Model.CarePlan.ActivityComponent() { Reference = new ResourceReference("Appointment/" + prescrizioni.AnagraficaAssistito.N_PROTOCOLLO) });
                            carePlan.Activity.Add(new Hl7.Fhir.Model.CarePlan.ActivityComponent()
                            {
                                Reference = new ResourceReference("RequestGroup/" + prescrizioni.AnagraficaAssistito.Prestazione[0].RIF_PAI)
                            });

                            // The CarePlan, here with intent Plan, and the RequestGroup below both
                            // take the first prestazione's RIF_PAI as their id.
                            carePlan.Intent = Hl7.Fhir.Model.CarePlan.CarePlanIntent.Plan;
                            carePlan.Id = prescrizioni.AnagraficaAssistito.Prestazione[0].RIF_PAI;

                            Appointment appointment = new Appointment();
                            appointment.Id = prescrizioni.AnagraficaAssistito.N_PROTOCOLLO;
                            // The appointment identifier uses a fixed system, and its value is the
                            // protocol number.
                            appointment.Identifier.Add(new Hl7.Fhir.Model.Identifier() { System = DecoderTable.Decode(1819390120 ^ 1819388684), Value = prescrizioni.AnagraficaAssistito.N_PROTOCOLLO });

                            totalBundle.Entry.Add(new Bundle.EntryComponent()
                            {
                                Resource = appointment,
                                FullUrl = DecoderTable.Decode(1348056015 ^ 1348053107) + prescrizioni.AnagraficaAssistito.N_PROTOCOLLO
                            });

                            // The RequestGroup is an active order whose Subject is a fixed prefix
                            // followed by the message tax code. It collects one action per
                            // generated request.
                            RequestGroup requestGroup = new RequestGroup();
                            requestGroup.Id = prescrizioni.AnagraficaAssistito.Prestazione[0].RIF_PAI;
                            requestGroup.Status = RequestStatus.Active;
                            requestGroup.Intent = RequestIntent.Order;

                            requestGroup.Subject = new ResourceReference();
                            requestGroup.Subject.Reference = DecoderTable.Decode(~1869235082 ^ -1869235263) + message.CodFiscale;

                            // A prestazione whose TIPO_PREST differs from one fixed value becomes
                            // a ServiceRequest; the others become MedicationRequests. Both use
                            // RIF_CM_PRESTAZIONE as id, which is the key Read and Update match on.
                            foreach (HemaParser.Entities.Prestazione prestazione in prescrizioni.AnagraficaAssistito.Prestazione)
                            {
                                if (prestazione.TIPO_PREST != DecoderTable.Decode(1393663070 ^ 1393655820))
                                {
                                    ServiceRequest procedRequest = new ServiceRequest();
                                    procedRequest.Id = prestazione.RIF_CM_PRESTAZIONE;
                                    procedRequest.Code = new CodeableConcept()
                                    {
                                        Coding = new List<Coding>()
                                  {
                                    new Coding()
                                    {
                                      Code = prestazione.COD_PREST_REG,
                                      Display = ""
                                    }
                                  }
                                    };

                                    // DATA_PREVISTA is parsed with a fixed format. A failure here
                                    // ends this message's loop. Requests already appended stay in
                                    // the bundle, but the RequestGroup is never added.
                                    DateTime date = DateTime.ParseExact(prestazione.DATA_PREVISTA, DecoderTable.Decode((-921078954 - -722522708) ^ -198557442), CultureInfo.InvariantCulture);
                                    procedRequest.Occurrence = new FhirDateTime(date);
                                    totalBundle.Entry.Add(new Bundle.EntryComponent() { Resource = procedRequest });

                                    // The action timing is the current time, not the planned date;
                                    // the planned date lives only in the ServiceRequest's
                                    // Occurrence.
                                    requestGroup.Action.Add(new RequestGroup.ActionComponent()
                                    {
                                        Timing = new FhirDateTime(DateTime.Now),
                                        Resource = new ResourceReference("ServiceRequest/" + prestazione.RIF_CM_PRESTAZIONE)
                                    });

                                }
                                else
                                {
                                    MedicationRequest medicationRequest = new MedicationRequest();
                                    medicationRequest.Id = prestazione.RIF_CM_PRESTAZIONE;
                                    medicationRequest.Medication = new CodeableConcept()
                                    {
                                        Coding = new List<Coding>()
                                  {
                                    new Coding()
                                    {
                                      // The medication is coded by the prestazione's AIC code with
                                      // an empty display text.
                                      Code = prestazione.COD_AIC,
                                      Display = ""
                                    }
                                  }
                                    };

                                    totalBundle.Entry.Add(new Bundle.EntryComponent() { Resource = medicationRequest });
                                    requestGroup.Action.Add(new RequestGroup.ActionComponent()
                                    {
                                        Timing = new FhirDateTime(DateTime.Now),
                                        Resource = new ResourceReference("MedicationRequest/" + prestazione.RIF_CM_PRESTAZIONE)
                                    });
                                }
                            }

                            // The RequestGroup is appended after all of its requests, and only
                            // when every prestazione was processed without an exception.
                            totalBundle.Entry.Add(new Bundle.EntryComponent() { Resource = requestGroup });
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e);
                        }
                    }

                    // Subject is set for every message, whichever branch ran or failed. The
                    // CarePlan is the last entry added for its message.
                    carePlan.Subject = new ResourceReference() { Reference = DecoderTable.Decode(550258086 ^ 550257170) + message.CodFiscale };
                    totalBundle.Entry.Add(new Bundle.EntryComponent() { Resource = carePlan });
                }
            }
            return totalBundle;
        }


        /// <summary>
        /// Drops any text before the first '&lt;'. For example, "xx&lt;a/&gt;" gives index 2 and
        /// returns "&lt;a/&gt;". An index of 0, or -1 when there is no '&lt;', returns the input
        /// unchanged.
        /// </summary>
        string CleanResponse(string responseValue)
        {

            int indexOfStringTag = responseValue.IndexOf('<');
            if (indexOfStringTag > 0)
                responseValue = responseValue.Substring(indexOfStringTag, responseValue.Length - indexOfStringTag);
            return responseValue;
        }

        /// <summary>
        /// Searching is not offered by this gateway; it always returns null.
        /// </summary>
        public Hl7.Fhir.Model.Bundle Search<TResource>(
            SearchParams criteria, string endpointFHIR
        ) where TResource : Resource
        {
            return null;
        }

        /// <summary>
        /// Has no body. Calls made through FhirIntegration.IFhirGateway reach the explicit bool
        /// SendPatient further down; only direct calls on GpcProxy land here.
        /// </summary>
        public void SendPatient(string patientId)
        {
        }

        /// <summary>
        /// Ignores both arguments and returns a fixed string.
        /// </summary>
        public string Subscribe(PCS.JSON.Subscribe subscribe, string senderId)
        {
            return DecoderTable.Decode(unchecked(1582027413 + 808051103) ^ -1904891716);
        }

        /// <summary>
        /// Removes a fixed prefix from each CarePlan Subject reference and keeps the first 16
        /// characters, the length of an Italian tax code. For example, prefix plus
        /// "ABCDEF12G34H567I/x" yields "ABCDEF12G34H567I". Distinct runs before ToDictionary, so
        /// repeated patients do not cause a duplicate-key exception, and every value is an empty
        /// string.
        /// </summary>
        public Dictionary<string, string> GetPatientsFiscalCode(List<Hl7.Fhir.Model.CarePlan> carePlans)
        {
            return carePlans
                .Select(c => c.Subject.Reference.Replace(DecoderTable.Decode(-968949607 << 4 ^ 1676676644), "").Substring(0, 16))
                .Distinct()
                .ToDictionary(x => x, x => "");
        }

        /// <summary>
        /// Writes the bundle's request values back into the stored prescription XML, posts that XML
        /// to the gateway and saves it locally only after an OK reply. It returns null on every
        /// path, and does nothing unless TResource is CarePlan and the bundle has entries.
        /// </summary>
        public TResource Update<TResource>(TResource resource, Hl7.Fhir.Model.Bundle bundle) where TResource : Resource
        {
            // Sets TLS 1.2 for the whole process through ServicePointManager before any request is
            // sent.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            if (typeof(TResource) == typeof(Hl7.Fhir.Model.CarePlan))
            {
                if (bundle != null && bundle.Entry.Count > 0)
                {
                    // The patient is the first Patient entry. Its stored ExternalData must hold
                    // the prescription XML that PullBundle saved for this patient.
                    Hl7.Fhir.Model.Patient paziente = (Hl7.Fhir.Model.Patient)bundle.Entry.Find(en => (en.Resource.GetType() == typeof(Hl7.Fhir.Model.Patient))).Resource;
                    IPaziente MW_paziente = new PazienteAdapter(_dbConnectionParams).GetPatientFromId(IdMwPatient.GetIdMw(paziente.Id).IdStr);
                    DataStorage dataStorage = DataStorage.Get(MW_paziente.IdMw, MW_paziente.IDTitolare, _dbConnectionParams);
                    string objText = dataStorage.ExternalData;

                    XmlSerializer typeSerializer = new XmlSerializer(typeof(PRESCRIZIONI_REQUEST));
                    PRESCRIZIONI_REQUEST prescrizioni;
                    using (TextReader reader = new StringReader(objText))
                    {
                        prescrizioni = (PRESCRIZIONI_REQUEST)typeSerializer.Deserialize(reader);
                    }

                    // Each ServiceRequest is paired by id with a prestazione. Requests with no
                    // matching RIF_CM_PRESTAZIONE are skipped, so they never change the stored
                    // XML.
                    foreach (Bundle.EntryComponent procedureEntry in bundle.Entry.FindAll(en => en.Resource.GetType() == typeof(ServiceRequest)))
                    {
                        ServiceRequest procedureRequest = (ServiceRequest)procedureEntry.Resource;
                        HemaParser.Entities.Prestazione prestazione = prescrizioni.AnagraficaAssistito.Prestazione.Find(pr => pr.RIF_CM_PRESTAZIONE == procedureRequest.Id);
                        if (prestazione == null)
                        {
                            continue;
                        }

                        // A supporting-info identifier under one fixed system supplies a value
                        // that is written to both IUP and COD_NRE. When several match, the first
                        // one wins.
                        if (procedureRequest.SupportingInfo.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(-768873363 ^ 369628134 ^ -1004274787)).Count > 0)
                        {
                            string nre = procedureRequest.SupportingInfo.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(211108239 ^ 211109273)).FirstOrDefault().Identifier.Value;
                            prestazione.IUP = nre;
                            prestazione.COD_NRE = nre;
                        }
                        // An identifier under a second fixed system supplies COD_IUP.
                        if (procedureRequest.SupportingInfo.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(~1530874478 ^ -1530875407)).Count > 0)
                        {
                            string iup = procedureRequest.SupportingInfo.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(-235048959 ^ -235047839)).FirstOrDefault().Identifier.Value;
                            prestazione.COD_IUP = iup;
                        }
                        // The authored date is copied in its FHIR string form, without any
                        // reformatting.
                        if (!string.IsNullOrEmpty(procedureRequest.AuthoredOn))
                        {
                            prestazione.DATA_RICETTA = procedureRequest.AuthoredOn;
                        }
                        if (procedureRequest.Category != null && procedureRequest.Category.Count > 0)
                        {
                            // The exemption code comes from the first category's coding under a
                            // fixed system. Other categories are not looked at in this branch.
                            prestazione.COD_ESENZIONE = procedureRequest.Category[0].Coding.FindAll(cat => cat.System == DecoderTable.Decode(1193961359 << 2 ^ 480877206)).FirstOrDefault().Code;
                        }
                        if (procedureRequest.Priority.HasValue)
                        {
                            // The four FHIR priorities map to four fixed codes. A request without
                            // a priority leaves the existing COD_PRIORITA untouched.
                            switch (procedureRequest.Priority.Value)
                            {
                                case RequestPriority.Stat:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(829641385 ^ 829642305);
                                    break;
                                case RequestPriority.Asap:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(-990292731 ^ -990293519);
                                    break;
                                case RequestPriority.Urgent:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(unchecked(1997379232 - 200981665) ^ 1796398353);
                                    break;
                                case RequestPriority.Routine:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(-2021579397 ^ -2021574197);
                                    break;
                            }
                        }

                        if (procedureRequest.Note.Count > 0)
                        {
                            // The diagnostic question is taken from the note with an empty
                            // ElementId, except when ESCLUSO already holds one specific code. The
                            // reminder text comes from the note with a fixed ElementId, or becomes
                            // null when that note is absent.
                            if (prestazione.ESCLUSO != DecoderTable.Decode(-1888530977 ^ -1888532561))
                            {
                                prestazione.QUESITO_DIAGNOSTICO = procedureRequest.Note.Find(note => string.IsNullOrEmpty(note.ElementId))?.Text;
                            }
                            prestazione.BASE64_PROMEMORIA = procedureRequest.Note.Find(note => note.ElementId == DecoderTable.Decode(1642256838 ^ 1642257724))?.Text;
                        }

                        // A true DoNotPerform marks the prestazione excluded, and the reason is
                        // the note with an empty ElementId, the one Read creates. False sets the
                        // other code and clears the reason.
                        if (procedureRequest.DoNotPerform.GetValueOrDefault())
                        {
                            prestazione.ESCLUSO = DecoderTable.Decode(641638552 ^ 641641192);
                            prestazione.MOTIVO_ESCLUSIONE = procedureRequest.Note.Find(note => string.IsNullOrEmpty(note.ElementId))?.Text;
                        }
                        else
                        {
                            prestazione.ESCLUSO = DecoderTable.Decode(-1011314379 ^ -1011315811);
                            prestazione.MOTIVO_ESCLUSIONE = "";
                        }
                    }

                    // Only MedicationRequests with at least one supporting-information entry are
                    // processed; the rest leave their prestazione unchanged.
                    foreach (Bundle.EntryComponent medicationEntry in bundle.Entry.FindAll(en => en.Resource.GetType() == typeof(MedicationRequest) && ((MedicationRequest)en.Resource).SupportingInformation.Count > 0))
                    {
                        MedicationRequest medicationRequest = (MedicationRequest)medicationEntry.Resource;
                        HemaParser.Entities.Prestazione prestazione = prescrizioni.AnagraficaAssistito.Prestazione.Find(pr => pr.RIF_CM_PRESTAZIONE == medicationRequest.Id);
                        if (prestazione == null)
                        {
                            continue;
                        }

                        if (medicationRequest.SupportingInformation.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(465908832 ^ 465907830)).Count > 0)
                        {
                            string nre = medicationRequest.SupportingInformation.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(550258086 ^ 550257072)).FirstOrDefault().Identifier.Value;
                            prestazione.IUP = nre;
                            prestazione.COD_NRE = nre;
                        }
                        if (medicationRequest.SupportingInformation.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(2139790869 ^ 2139789941)).Count > 0)
                        {
                            string iup = medicationRequest.SupportingInformation.FindAll(sup => sup.Identifier.System == DecoderTable.Decode(465908832 ^ 465907712)).FirstOrDefault().Identifier.Value;
                            prestazione.COD_IUP = iup;
                        }
                        if (!string.IsNullOrEmpty(medicationRequest.AuthoredOn))
                        {
                            prestazione.DATA_RICETTA = medicationRequest.AuthoredOn;
                        }
                        // Unlike the ServiceRequest branch, this searches the codings of every
                        // category for the fixed system and takes the first match.
                        if (medicationRequest.Category != null)
                        {
                            if (medicationRequest.Category.SelectMany(c => c.Coding).ToList().FindAll(cat => cat.System == DecoderTable.Decode(1669499999 ^ 1669499125)).Count > 0)
                            {
                                prestazione.COD_ESENZIONE = medicationRequest.Category.SelectMany(c => c.Coding).ToList().FindAll(cat => cat.System == DecoderTable.Decode(1025959839 ^ -313984887 ^ -798090308)).FirstOrDefault().Code;
                            }
                        }
                        if (medicationRequest.Priority.HasValue)
                        {
                            switch (medicationRequest.Priority.Value)
                            {
                                case RequestPriority.Stat:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode((-427192710 + 558558730) ^ 131364972);
                                    break;
                                case RequestPriority.Asap:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(-2122814171 ^ -2122815023);
                                    break;
                                case RequestPriority.Urgent:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(-116058150 ^ -116059340);
                                    break;
                                case RequestPriority.Routine:
                                    prestazione.COD_PRIORITA = DecoderTable.Decode(-1178508638 ^ -1178501614);
                                    break;
                            }
                        }

                        if (medicationRequest.Note.Count > 0)
                        {
                            prestazione.QUESITO_DIAGNOSTICO = medicationRequest.Note[0].Text;
                        }
                        // The final QUESITO_DIAGNOSTICO is the text of the note whose ElementId
                        // equals "", or null when none does. Here a note with a null ElementId
                        // does not match, unlike the IsNullOrEmpty test used for ServiceRequests.
                        if (medicationRequest.Note.Count > 0)
                        {
                            prestazione.QUESITO_DIAGNOSTICO = medicationRequest.Note.Find(note => note.ElementId == "")?.Text;
                            prestazione.BASE64_PROMEMORIA = medicationRequest.Note.Find(note => note.ElementId == DecoderTable.Decode(-1225575394 ^ -1225576220))?.Text;
                        }
                    }

                    // The updated prescriptions are serialized again and replace objText.
                    // ExternalData changes only in memory until the OK reply below.
                    XmlSerializer serializer = new XmlSerializer(typeof(PRESCRIZIONI_REQUEST));
                    using (StringWriter writer = new StringWriter())
                    {
                        using (XmlWriter xmlWriter = XmlWriter.Create(writer))
                        {
                            serializer.Serialize(xmlWriter, prescrizioni);
                            objText = writer.ToString();
                        }
                    }
                    dataStorage.ExternalData = objText;

                    // The payload is the UTF-8 bytes of the serialized XML, encoded as base64.
                    string base64Content = Convert.ToBase64String(Encoding.UTF8.GetBytes(objText));
                    Messages messages = new Messages();
                    List<Message> messageList = new List<Message>();
                    messageList.Add(new Message()
                    {
                        Blob64 = base64Content,
                        CodFiscale = MW_paziente.CodiceFiscale,
                        Holder = MW_paziente.CFTitolare,
                        Nome = MW_paziente.Nome,
                        Cognome = MW_paziente.Cognome
                    });
                    messages.Message = messageList.ToArray();
                    // The body is built by joining fixed fragments around name, surname, patient
                    // tax code, holder tax code and the base64 payload, in that order. SendPatient
                    // uses the same layout.
                    string XmlMessage = DecoderTable.Decode(-2049426835 ^ -2049431845) + MW_paziente.Nome +
                      DecoderTable.Decode(2411559 ^ 2413163) + MW_paziente.Cognome +
                      DecoderTable.Decode(1007362832 ^ 1007369680) + MW_paziente.CodiceFiscale +
                      DecoderTable.Decode(-690802926 ^ -690802606) + MW_paziente.CFTitolare +
                      DecoderTable.Decode(-2122814171 ^ -2122812773) + base64Content +
                      DecoderTable.Decode(-2122814171 ^ -2122822379);
                    RestClient client = new RestClient(
                            new RestClientOptions(_gatewayRequestUrl)
                            {
                                Authenticator = new HttpBasicAuthenticator(Username, Deda32W0.rrs_pwd_decrypt(Password))
                            }
                        );
                    RestRequest request = new RestRequest();
                    request.Resource = DecoderTable.Decode(1025959839 ^ -313984887 ^ -798081452);
                    request.Method = Method.Post;
                    // The whole text goes as the request body under a fixed parameter name.
                    request.AddParameter(DecoderTable.Decode(1078713941 ^ 1078722367), XmlMessage, ParameterType.RequestBody);

                    ManagerProxy.getInstance().DebugLogManager.LogRequest(XmlMessage, DecoderTable.Decode(unchecked(1582027413 + 808051103) ^ -1904890158), DecoderTable.Decode(558855720 ^ 558847830), DecoderTable.Decode(-2019797930 ^ -2019802364), false);
                    RestResponse response = client.Execute(request);

                    ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + DecoderTable.Decode(1642256838 ^ 1642264662) + response.ErrorMessage, DecoderTable.Decode(~-565803861 ^ 565797298), DecoderTable.Decode(-133582725 ^ -133590779), DecoderTable.Decode(572572935 ^ 572576341), false);

                    // Any status other than OK throws with the status description and error
                    // message. The storage write below is then skipped, so the stored XML keeps
                    // its previous content.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception(response.StatusDescription + DecoderTable.Decode(1113108506 ^ 1113100678) + response.ErrorMessage);
                    }

                    // Persists the updated prescription XML only after the gateway has accepted
                    // it.
                    DataStorage.Set(MW_paziente.IdMw, MW_paziente.IDTitolare, dataStorage, _dbConnectionParams);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Fills PrescrizioniFarmaci with one entry per therapy, indexed by count. The array is
        /// sized up front, so an exception midway leaves the later slots null. Dates use
        /// ToShortDateString, which follows the current culture, and the continuous flag is always
        /// the same fixed value.
        /// </summary>
        private void sendPrescrizioni(string patientId, SchedaAssistito scheda)
        {
            try
            {
                int count = 0;
                List<Beans.Terapia> terapie = this.GetTerapie(patientId);
                if (terapie.Count > 0)
                {
                    scheda.PrescrizioniFarmaci = new prescrizioniFarmaci[terapie.Count];
                    foreach (Beans.Terapia terapia in terapie)
                    {
                        scheda.PrescrizioniFarmaci[count] = new prescrizioniFarmaci();
                        if (terapia.DataPrecrizione != null)
                            scheda.PrescrizioniFarmaci[count].trxDataPrescrizione = terapia.DataPrecrizione.Value.ToShortDateString();

                        scheda.PrescrizioniFarmaci[count].trxCodAIC = terapia.CodiceMinsan;
                        scheda.PrescrizioniFarmaci[count].trxDexFarmaco = terapia.Nome;
                        scheda.PrescrizioniFarmaci[count].trxContinuativo = DecoderTable.Decode(-111635148 ^ -111626374);
                        scheda.PrescrizioniFarmaci[count].trxQuantita = System.Convert.ToString(terapia.Quantita);
                        ++count;
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Creates one monitoring entry per distinct measurement time. Measurements that share a
        /// key are merged into one entry, and a later one of the same kind overwrites an earlier
        /// one. For example, a pressure and a weight at the same DateTime fill a single entry.
        /// </summary>
        private void sendMisurazioni(string patientId, SchedaAssistito scheda)
        {
            try
            {
                int count = 0;
                Dictionary<DateTime, List<object>> misurazioni = this.GetMisurazioni(patientId);
                if (misurazioni.Count > 0)
                {
                    scheda.Monitoraggi = new monitoraggio[misurazioni.Count];
                    foreach (DateTime data in misurazioni.Keys)
                    {
                        scheda.Monitoraggi[count] = new monitoraggio();
                        scheda.Monitoraggi[count].trxDataOraRilevazione = data.ToShortDateString();
                        foreach (var misurazione in misurazioni[data])
                        {
                            if (misurazione is Beans.MisurePressione)
                            {
                                Beans.MisurePressione mp = (Beans.MisurePressione)misurazione;
                                scheda.Monitoraggi[count].trxPressSistolica = mp.Massima;
                                scheda.Monitoraggi[count].trxPressDiastolica = mp.Minima;
                                scheda.Monitoraggi[count].trxFreqCardiaca = mp.FrequenzaCardiaca;
                            }
                            if (misurazione is Beans.Altezza)
                            {
                                Beans.Altezza misu = (Beans.Altezza)misurazione;
                                scheda.Monitoraggi[count].trxAltezza = misu.Valore;
                            }
                            if (misurazione is Beans.Peso)
                            {
                                Beans.Peso misu = (Beans.Peso)misurazione;
                                scheda.Monitoraggi[count].trxPeso = misu.Valore;
                            }
                        }
                        ++count;
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Adds one problem entry per filtered problem. The diagnosis date comes from
        /// DataRegistrazione when present and is formatted in the current culture.
        /// </summary>
        private void sendProblemi(string patientId, SchedaAssistito scheda)
        {
            try
            {
                int count = 0;
                List<Problema> problemi = this.GetProblemi(patientId);
                if (problemi.Count > 0)
                {
                    scheda.Problemi = new problemi[problemi.Count];
                    foreach (Problema problema in problemi)
                    {
                        scheda.Problemi[count] = new problemi();
                        if (problema.DataRegistrazione != null)
                            scheda.Problemi[count].trxDataDiagnosi = problema.DataRegistrazione.Value.ToShortDateString();

                        scheda.Problemi[count].trxCodICD = problema.Icd9;
                        scheda.Problemi[count].trxDexDiagnosi = problema.Descrizione;
                        ++count;
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Intolerances come straight from the adapter without filtering. Each one supplies its ATC
        /// code, description and ministerial code.
        /// </summary>
        private void sendIntolleranze(string patientId, SchedaAssistito scheda)
        {
            try
            {
                int count = 0;
                IntolleranzeAdapter adapter = new IntolleranzeAdapter(_dbConnectionParams);
                List<Intolleranza> intolleranze = adapter.GetIntolleranzeByPatient(patientId, null, true, true);
                if (intolleranze.Count > 0)
                {
                    scheda.IntollFarmaci = new intolleranzaFarmaci[intolleranze.Count];
                    foreach (Intolleranza intolleranza in intolleranze)
                    {
                        scheda.IntollFarmaci[count] = new intolleranzaFarmaci();
                        scheda.IntollFarmaci[count].trxCodATC = intolleranza.CodiceAtc;
                        scheda.IntollFarmaci[count].trxDexFarmaco = intolleranza.Descrizione;
                        scheda.IntollFarmaci[count].trxMinSanFarmaco = intolleranza.Codice;
                        ++count;
                    }
                }
            }
            catch(Exception e)
            { 
            
            }
        }

        /// <summary>
        /// Exemptions come from GetEsenzioni, which may have filled in CodiceEsterno with a
        /// regional code. Start and expiry dates are set only when present.
        /// </summary>
        private void sendEsenzioni(string patientId, SchedaAssistito scheda)
        {
            try
            {
                int count = 0;
                List<Esenzione> esenzioni = this.GetEsenzioni(patientId);
                if (esenzioni.Count > 0)
                {
                    scheda.Esenzioni = new HemaParser.Entities.esenzioni[esenzioni.Count];
                    foreach (Esenzione esenzione in esenzioni)
                    {
                        scheda.Esenzioni[count] = new esenzioni();
                        scheda.Esenzioni[count].CodEsenzione = esenzione.Codice;
                        scheda.Esenzioni[count].CodRegionaleEsenzione = esenzione.CodiceEsterno;

                        if (esenzione.DataRilascio != null)
                            scheda.Esenzioni[count].DataInizioEsenzione = esenzione.DataRilascio.Value.ToShortDateString();

                        if (esenzione.DataScadenza != null)
                            scheda.Esenzioni[count].DataScadEsenzione = esenzione.DataScadenza.Value.ToShortDateString();

                        scheda.Esenzioni[count].CodICD = esenzione.Icd9;

                        ++count;
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Returns null for a null or empty input. Otherwise trailing whitespace is trimmed, the
        /// text is base64-decoded into UTF-8, and Type is set to the root element name.
        /// MoveToContent skips the XML declaration, comments and whitespace, so "&lt;?xml
        /// ...?&gt;&lt;Root a='1'/&gt;" gives Type "Root". Malformed XML throws, and PullBundle
        /// catches it.
        /// </summary>
        HemaParser.Entities.Blob GetBlob(string b64)
        {
            if (string.IsNullOrEmpty(b64))
            {
                return null;
            }
            b64 = b64.TrimEnd();
            byte[] base64Decoded = GenericUtils.base64Decode(b64);
            string utf8Content = System.Text.Encoding.UTF8.GetString(base64Decoded);
            HemaParser.Entities.Blob blob = new HemaParser.Entities.Blob() { Content = utf8Content };

            using (TextReader streamReader = new StringReader(utf8Content))
            using (XmlReader xmlReader = XmlReader.Create(streamReader))
            {
                xmlReader.MoveToContent();

                blob.Type = xmlReader.Name;
            }
            return blob;
        }

        /// <summary>
        /// The region code is read once. When it is non-empty, each exemption's local code is
        /// converted to the regional one. A failed conversion is ignored for that item only,
        /// leaving CodiceEsterno as the adapter returned it.
        /// </summary>
        List<Esenzione> GetEsenzioni(string patientId)
        {
            List<Esenzione> returnValue = new EsenzioniPrescrAdapter(_dbConnectionParams).GetEsenzioniByPatient(patientId, null, true, false);
            string coderegconn = string.Empty;
            using (MilleBridge.MilleDbStorage storage = new MilleBridge.MilleDbStorage(_dbConnectionParams))
                coderegconn = storage.GetRecuperaCodiceRegione();
            foreach (Esenzione esenzione in returnValue)
            {
                try
                {
                    if (!string.IsNullOrEmpty(coderegconn))
                    {
                        esenzione.CodiceEsterno = DAO.Millewin.Millewin.codice_esenzione_millewin_to_regionale(esenzione.Codice, coderegconn, null);
                    }
                }
                catch { }
            }
            return returnValue;
        }

        /// <summary>
        /// Keeps problems that have both an Id and an ICD-9 code, dropping codes that start with
        /// PRB-, PRX- or MED- and three specific fixed codes.
        /// </summary>
        List<Problema> GetProblemi(string patientId)
        {
            List<Problema> returnValue = new List<Problema>();
            foreach (Problema problema in ((ProblemaPrescrAdapter)new ProblemaPrescrAdapter(_dbConnectionParams)).GetProblemiByPatient(false, patientId, null, false, true, true, false))
            {
                if (!string.IsNullOrEmpty(problema.Id) &&
                  !string.IsNullOrEmpty(problema.Icd9) &&
                  !problema.Icd9.StartsWith("PRB-") &&
                  !problema.Icd9.StartsWith("PRX-") &&
                  !problema.Icd9.StartsWith("MED-") &&
                  !DecoderTable.Decode(572572935 ^ 572581067).Equals(problema.Icd9) &&
                  !DecoderTable.Decode(1636849616 ^ 1636857354).Equals(problema.Icd9) &&
                  !DecoderTable.Decode(-1399104532 ^ -1399096828).Equals(problema.Icd9))
                {
                    returnValue.Add(problema);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Builds a SchedaAssistito for one patient, fills the sections the doctor's option
        /// enables, and posts it as base64 XML. The response is only logged; the method returns
        /// true whatever its status code.
        /// </summary>
        bool FhirIntegration.IFhirGateway.SendPatient(string patientId)
        {
            int serviceSend = 4;
            IPaziente MW_paziente = new PazienteAdapter(_dbConnectionParams).GetPatientFromId(patientId);
            using (MilleBridge.MilleDbStorage storage = new MilleBridge.MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
            {
                // The initial 4 is always overwritten. The value comes from one named option among
                // those with the "X_" prefix, or from a fixed default when the option is absent. A
                // non-numeric value makes Convert.ToInt32 throw out of this method.
                serviceSend = Convert.ToInt32(storage.GetGenericUserOpzioni(this.Medico.IdMw.IdStr, "X_").FindAll(op => { return op.opzione == DecoderTable.Decode(unchecked(830327867 + 1516739650) ^ -1947915895); })
                  .DefaultIfEmpty(new user_opzioni() { valore = DecoderTable.Decode(-819649738 ^ -819658472) }).FirstOrDefault().valore);
            }
            // A mask of 0 sends nothing and reports success without any HTTP call.
            if (serviceSend == 0)
            {
                return true;
            }

            SchedaAssistito scheda = new HemaParser.Entities.SchedaAssistito();
            scheda.Anagrafica = new anagrafica();
            scheda.Anagrafica.Cognome = MW_paziente.Cognome;
            scheda.Anagrafica.Nome = MW_paziente.Nome;
            // Male maps to 1 and every other value to 0.
            scheda.Anagrafica.Sesso = MW_paziente.Sesso == Sesso.MASCHIO ? (sbyte)1 : (sbyte)0;
            scheda.Anagrafica.CapResidenza = MW_paziente.Residenza.Cap;
            scheda.Anagrafica.IndirizzoResidenza = MW_paziente.Residenza.Via;
            scheda.Anagrafica.ComuneResidenza = MW_paziente.Residenza.Comune.Nome;
            scheda.Anagrafica.SiglaProvinciaResidenza = MW_paziente.Residenza.Provincia;

            scheda.ID = new Identification();
            scheda.ID.CodiceFiscaleAssistito = MW_paziente.CodiceFiscale;
            scheda.ID.CodiceFiscaleMedico = MW_paziente.CFTitolare;

            try
            {
                // Both codes sit in one try block. If the ASL code fails to convert, the region
                // code is not attempted, both keep their defaults, and the sheet is still sent.
                scheda.ID.trxCodAslAssistito = Convert.ToInt16(MW_paziente.Assistenza.Codice);
                scheda.ID.trxCodRegioneAssistito = Convert.ToInt16(MW_paziente.Assistenza.CodiceRegione);
            }
            catch (Exception e) { }

            // Each bit enables one section: 1 exemptions, 2 problems, 4 prescriptions, 8
            // intolerances, 64 measurements. For example, 13 = 1+4+8 sends exemptions,
            // prescriptions and intolerances. Other bits are ignored.
            if ((serviceSend & 0b000000001) == 0b000000001)
            {
                this.sendEsenzioni(patientId, scheda);
            }
            if ((serviceSend & 0b000001000) == 0b000001000)
            {
                this.sendIntolleranze(patientId, scheda);
            }
            if ((serviceSend & 0b000000010) == 0b000000010)
            {
                this.sendProblemi(patientId, scheda);
            }
            if ((serviceSend & 0b001000000) == 0b001000000)
            {
                this.sendMisurazioni(patientId, scheda);
            }
            if ((serviceSend & 0b000000100) == 0b000000100)
            {
                this.sendPrescrizioni(patientId, scheda);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(SchedaAssistito));
            string objText = "";
            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(writer))
                {
                    serializer.Serialize(xmlWriter, scheda);
                    objText = writer.ToString();
                }
            }

            // The serialized sheet is turned into UTF-8 bytes and then base64, the same way as in
            // Update.
            string base64Content = Convert.ToBase64String(Encoding.UTF8.GetBytes(objText));
            Messages messages = new Messages();
            List<Message> messageList = new List<Message>();
            messageList.Add(new Message()
            {
                Blob64 = base64Content,
                CodFiscale = MW_paziente.CodiceFiscale,
                Holder = MW_paziente.CFTitolare,
                Nome = MW_paziente.Nome,
                Cognome = MW_paziente.Cognome
            });
            messages.Message = messageList.ToArray();
            // The body uses the same layout as in Update: fixed fragments around name, surname,
            // tax code, holder tax code and payload.
            string XmlMessage = DecoderTable.Decode(unchecked(1703015568 - -556283363) ^ -2035665211) + MW_paziente.Nome +
              DecoderTable.Decode(465908832 ^ 465906220) + MW_paziente.Cognome +
              DecoderTable.Decode(unchecked(1034258386 - -1366880267) ^ -1893832419) + MW_paziente.CodiceFiscale +
              DecoderTable.Decode(1961455493 ^ 1961455813) + MW_paziente.CFTitolare +
              DecoderTable.Decode(468448255 ^ 468446273) + base64Content +
              DecoderTable.Decode(-64254757 ^ -64246549);
            RestClient client = new RestClient(
                    new RestClientOptions(_gatewayRequestUrl)
                    {
                        Authenticator = new HttpBasicAuthenticator(Username, Deda32W0.rrs_pwd_decrypt(Password))
                    }
                );
            RestRequest request = new RestRequest();
            request.Resource = DecoderTable.Decode(-662855922 >> 6 ^ -10365122);
            request.Method = Method.Post;
            // The XML envelope is sent as the raw request body under a fixed parameter name.
            request.AddParameter(DecoderTable.Decode(935814643 ^ 935806105), XmlMessage, ParameterType.RequestBody);

            ManagerProxy.getInstance().DebugLogManager.LogRequest(XmlMessage, DecoderTable.Decode(-235048959 ^ -235050265), DecoderTable.Decode(-1225575394 ^ -1225583062), DecoderTable.Decode(-1133339893 ^ -1133343655), false);
            RestResponse response = null; 
            response = client.Execute(request);

            // Only the status code and error message are logged; no exception is raised for a
            // failed call.
            ManagerProxy.getInstance().DebugLogManager.LogResponse(response.StatusCode.ToString() + DecoderTable.Decode(1861842786 ^ 1861834482) + response.ErrorMessage, DecoderTable.Decode(~250189471 ^ -250186874), DecoderTable.Decode(756270216 ^ 756278972), DecoderTable.Decode(-1879679856 ^ -1879684158), false);

            return true;
        }

        List<Beans.Terapia> GetTerapie(string patientId)
        {
            TerapiaAdapter terapiaAda = new TerapiaAdapter(_dbConnectionParams);
            // The two nulls and two trues are adapter filter options, passed through unchanged.
            return terapiaAda.GetTerapieByPatient(patientId, null, null, true, true);
        }

        /// <summary>
        /// Merges pressure, height and weight readings of the current calendar year into one map
        /// keyed by DataEsecuzione. Readings whose doctor id is missing or equals one fixed value
        /// are dropped. Keys are exact DateTime values, so readings on the same day at different
        /// times stay separate. A reading with a null DataEsecuzione throws on .Value, and
        /// sendMisurazioni's catch absorbs it.
        /// </summary>
        Dictionary<DateTime, List<object>> GetMisurazioni(string patientId)
        {
            PressioneAdapter pressioneAda = new PressioneAdapter(_dbConnectionParams);
            string idPaziente = patientId;
            DateTime? dataPressione = null;

            IEnumerable<IGrouping<DateTime?, Altezza>> misuraAltezza = ((MisureAdapter)new MisureAdapter(_dbConnectionParams)).GetAltezzeByPatient(patientId, null, true).FindAll(item => { return item.IdMedico != null && item.IdMedico.IdStr != DecoderTable.Decode(~-565803861 ^ 565786950); }).
              Where(pr => pr.DataEsecuzione.Value.Year.Equals(DateTime.Now.Year)).GroupBy(gr => gr.DataEsecuzione);
            IEnumerable<IGrouping<DateTime?, Peso>> misuraPeso = ((MisureAdapter)new MisureAdapter(_dbConnectionParams)).GetMisurePesoByPatient(patientId, null, true).FindAll(item => { return item.IdMedico != null && item.IdMedico.IdStr != DecoderTable.Decode(-278429504 ^ -278412590); }).
              Where(pr => pr.DataEsecuzione.Value.Year.Equals(DateTime.Now.Year)).GroupBy(gr => gr.DataEsecuzione);

            IEnumerable<IGrouping<DateTime?, MisurePressione>> misurazioni = pressioneAda.GetPressioneByPatient(idPaziente, dataPressione, true).
              FindAll(item => { return item.IdMedico != null && item.IdMedico.IdStr != DecoderTable.Decode(1788497040 << 1 ^ -717956302); }).
              FindAll(pr => pr.DataEsecuzione.Value.Year.Equals(DateTime.Now.Year)).
              GroupBy(gr => gr.DataEsecuzione);

            Dictionary<DateTime, List<object>> mywork = new Dictionary<DateTime, List<object>>();
            // Pressure readings are added first, then height, then weight, so within each list the
            // readings appear in that order.
            foreach (IGrouping<DateTime?, MisurePressione> item in misurazioni)
            {
                foreach (MisurePressione misura in item)
                {
                    if (!mywork.ContainsKey(item.Key.Value))
                    {
                        mywork.Add(item.Key.Value, new List<object>());
                    }
                    mywork[item.Key.Value].Add(misura);
                }
            }
            foreach (IGrouping<DateTime?, Altezza> item in misuraAltezza)
            {
                foreach (Altezza misura in item)
                {
                    if (!mywork.ContainsKey(item.Key.Value))
                    {
                        mywork.Add(item.Key.Value, new List<object>());
                    }
                    mywork[item.Key.Value].Add(misura);
                }
            }
            foreach (IGrouping<DateTime?, Peso> item in misuraPeso)
            {
                foreach (Peso misura in item)
                {
                    if (!mywork.ContainsKey(item.Key.Value))
                    {
                        mywork.Add(item.Key.Value, new List<object>());
                    }
                    mywork[item.Key.Value].Add(misura);
                }
            }
            return mywork;
        }

        /// <summary>
        /// Accepts the request without doing anything and always reports success.
        /// </summary>
        public bool DoNotPerform(Hl7.Fhir.Model.ServiceRequest resource, Bundle bundle, bool doNotPerform, string annotation)
        {
            return true;
        }

        /// <summary>
        /// Sends nothing and always returns true.
        /// </summary>
        public bool SendPrescription(Dictionary<string, Interfaces.ReturningValues> procedures)
        {
            return true;
        }

        /// <summary>
        /// Has no body; questionnaires are not sent through this gateway.
        /// </summary>
        public void SendQuestionnaire(string cfMedico, string cfPaziente, List<Tuple<string, string>> bisogni, List<Tuple<string, string>> icd9, bool? alcohol, int? bmi, int? peso, int? altezza)
        {
        }
    }
}
