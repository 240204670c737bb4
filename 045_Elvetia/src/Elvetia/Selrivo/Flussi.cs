using Beans;
using Beans.Exceptions;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using Hl7.Fhir.Model;
using Patient = Hl7.Fhir.Model.Patient;
using Practitioner = Hl7.Fhir.Model.Practitioner;
using Hl7.Fhir.Rest;
using MilleAuth;
using RestSharp;
using Elvetia.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace Elvetia.Selrivo
{
  /// <summary>
  /// The class is exposed to COM with late-bound dispatch. COM clients create it through the
  /// parameterless constructor, which leaves the FHIR client, repository, settings and practitioner
  /// unset. From such an instance only members that build their own state can work, such as
  /// SendPatientImmunizations, GetLotto and the static helpers.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.ProgId("FlussiCom")]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
  [System.Runtime.InteropServices.ComDefaultInterface(typeof(IFlussiAcn))]
  public class Flussi : IFlussiAcn
  {
    /// <summary>
    /// FHIR client built in the main constructor with the base URL, the client certificate and the
    /// SAML token. Every Read and Search and every bundle entry Url goes through it, and
    /// SendPatientImmunizations uses it to send the finished bundle.
    /// </summary>
    public FhirService fhirService;
    /// <summary>
    /// Filled by LoadData and walked by GetBundleList to build one bundle per patient.
    /// GetSectionPpip can also append a patient to it while a CarePlan is being built.
    /// </summary>
    public List<IIdMw> patientList;
    /// <summary>
    /// Local data source for patients, the practitioner, vaccinations, indicators and the other
    /// sections. It is also the store where SetReferences saves each JsonReference with its server
    /// ids and error state.
    /// </summary>
    internal readonly IDataRepository dataRepository;
    /// <summary>
    /// The practitioner the flows are built for. SetActivityProgress treats an activity with no
    /// performer, or with this performer, as done by this practitioner.
    /// </summary>
    private readonly IIdMw practitionerId;
    /// <summary>
    /// Switches read throughout the class: forced resend, which server lookups run (CarePlan,
    /// patient, practitioner, observation) and which extra indicators SplitPattiByMethod adds.
    /// </summary>
    private readonly Settings settings;
    /// <summary>
    /// End of the period, set by LoadData. It is written into the CarePlan period and into the date
    /// range of the CarePlan and Observation searches.
    /// </summary>
    private DateTime dataFine;
    /// <summary>
    /// Start of the period, set by LoadData. Its ToShortDateString() value is the key of every
    /// references.Data lookup, so it follows the current culture and must match the key the
    /// repository stored.
    /// </summary>
    private DateTime dataInizio;

    /// <summary>
    /// GetBundleList sets this to true. SyncPractitionerResource searches the server only while it
    /// is true and the reference is not yet a Practitioner one, and clears it once a search returns
    /// a total, so in practice the search runs at most once per run.
    /// </summary>
    internal bool SyncOnlyFirstPractitioner;
    /// <summary>
    /// One-shot guard. The first isPractitionerToBeUpdated call sets it, and later calls return
    /// false without reading the server. GetBundleList resets it to false at the start of each run.
    /// </summary>
    internal bool UpdateOnlyFirstPractitioner;
    /// <summary>
    /// The same one-shot guard for isOrganizationToBeUpdated. Only that method sets it and nothing
    /// resets it, so the organization check runs at most once per instance.
    /// </summary>
    internal bool UpdateOnlyFirstOrganization;

    public log4net.ILog Logger { get; }
    /// <summary>
    /// Database parameters taken from the DSN connection string. As a field initializer it runs
    /// under both constructors, so the parameterless COM path can still use it through UserAdapter
    /// and VaccinoAdapter.
    /// </summary>
    private global::Utility.DBConnectionParams connectionParams = global::Utility.GenericUtils.GetParamsFromMillePs_dsn(global::Utility.GenericUtils.MilleDbCnnString());

    /// <summary>
    /// Error text that GetResourcePatient stores for the period when the patient has no usable
    /// regional registry id. It travels to the user through ErrorDescription.
    /// </summary>
    private const String ID_ANAGRAFICO_NON_ALLINEATO = "[MW_001] ID anagrafico regionale dell'assistito non allineato. Procedere con l'allineamento anagrafico sul singolo assistito dal menu \"Scambio Dati -> Integrazione Doge -> Servizi su Assistito->Ricezione Anagrafica\"";

    /// <summary>
    /// Per-instance cache from the practitioner's tax code to "Organization/{id}". The organization
    /// search therefore runs once per instance rather than once per patient.
    /// </summary>
    private Dictionary<string, string> OrganizationIdStore = new Dictionary<string, string>();
    /// <summary>
    /// Per-instance cache from a patient's tax code to "Patient/{id}". Only successful searches are
    /// stored here, so a patient who was not found is searched again on the next call.
    /// </summary>
    private Dictionary<string, string> PatientIdStore = new Dictionary<string, string>();

    /// <summary>
    /// Prepares the instance for building bundles. It creates the FHIR client with logging
    /// callbacks, attaches the configured client certificate and the SAML token, and keeps the
    /// practitioner, settings and repository that every builder reads.
    /// </summary>
    public Flussi(IIdMw practitionerId, string baseUrl, Settings settings, IDataRepository dataRepository, string base64SamlToken, log4net.ILog logger)
    {
      // ServicePointManager is process-wide, so this enables TLS 1.0, 1.1 and 1.2 for every later
      // HTTP connection in the process, not only for this client.
      System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                        System.Net.SecurityProtocolType.Tls11 |
                                                        System.Net.SecurityProtocolType.Tls12;

      // Both callbacks send the client's logging to the shared debug log manager. The first writes
      // log lines under the FlussiAcn name and does not pass on the exception argument. The second
      // writes whole files under the project log folder, overwriting them when asked.
      fhirService = new FhirService(baseUrl, (logString, logLevel, loggerName, ex) => { DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.Log(logString, logLevel, "FlussiAcn", loggerName); }, (logString, relFileName, bOverwriteMode) => { DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename("SELRIVO", relFileName), bOverwriteMode); });
      Logger = logger;
      // Sets a timeout of 60 on the database parameters this instance later hands to the user and
      // vaccine adapters.
      connectionParams.TimeOut = 60;
      // The certificate comes from the SOAP configuration and is presented by the FHIR client on
      // every call.
      X509Certificate2 cert = DAO_BASE.SoapConfigurationManager.GetX509Certificate("DOGE", null);
      fhirService.Certificate = cert;
      this.practitionerId = practitionerId;
      this.settings = settings;
      this.dataRepository = dataRepository;
      // Region-specific switch that decides whether the SAML token is deflated before it is sent.
      var deflateAssertion = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SELRIVO_flussi_abilita_deflate_token", "050");
      // The test looks for the lower-cased value as a substring of the literal, so values such as
      // "si", "yes", "1" or "true" turn deflation on.
      if (!string.IsNullOrEmpty(deflateAssertion) && "yes|si|1|true".Contains(deflateAssertion.ToLower()))
      {
        // The token is Base64-decoded, deflated and re-encoded, so the client always receives a
        // Base64 string whether or not deflation ran.
        base64SamlToken = System.Convert.ToBase64String(global::Utility.Tools.DeflateData(System.Convert.FromBase64String(base64SamlToken)));
      }
      fhirService.Base64SamlToken = base64SamlToken;
    }

    /// <summary>
    /// Needed for COM creation. Only connectionParams is initialised; fhirService, dataRepository,
    /// settings, practitionerId and Logger remain null.
    /// </summary>
    public Flussi()
    {
    }

    /// <summary>
    /// Always throws. For issues that have Details, the message gathers one "- display" line per
    /// coding. An issue without Details replaces everything gathered so far with its Diagnostics,
    /// so issues (Details A, B) then (Diagnostics X) give just "X", and a later Details issue
    /// appends after it again.
    /// </summary>
    public static void GenerateErrorFromOperationOutcome(OperationOutcome operationOutcome)
    {
      String error = string.Empty;
      foreach (var issue in operationOutcome.Issue)
      {
        if (issue.Details != null)
        {
          foreach (var coding in issue.Details.Coding)
          {
            error += "- " + coding.Display + "\r\n";
          }
        }
        else
        {
          error = issue.Diagnostics;
        }
      }
      // Search callers pass any non-null OperationOutcome here, so this throw is how a
      // server-reported problem becomes an exception in the sync steps.
      throw new Exception(error);
    }

    /// <summary>
    /// Compares the server Practitioner with local data on three points: the MGI qualification
    /// identifier, the qualification code (MMG or PLS) and the regional identifier. Any mismatch
    /// returns true. It reads the server only when the reference already starts with
    /// "Practitioner", and any exception ends the check with whatever it has found so far.
    /// </summary>
    private bool isPractitionerToBeUpdated(JsonReference references)
    {
      if (UpdateOnlyFirstPractitioner)
      {
        return false;
      }
      // The flag is set before the server read, so a read that fails still blocks further reads in
      // this run.
      UpdateOnlyFirstPractitioner = true;
      bool isPractitionerToBeUpdated = false;
      try
      {
        if (references.PractitionerResource.StartsWith("Practitioner"))
        {
          Practitioner practitioner = (Practitioner)fhirService.Read<Practitioner>(references.PractitionerResource);
          if (practitioner != null)
          {
            // The identifier system is built by inserting the practitioner's CodiceAsl into the
            // OID string, the same way GetResourcePractitioner writes it. The lookup therefore
            // finds the value that method sent. A missing qualification or identifier gives null.
            string mgiPractitioner = practitioner.Qualification.FirstOrDefault()?.Identifier?.Find((id) => id.System == "urn:oid:2.16.840.1.113883.2.9.2.50" + dataRepository.GetPractitioner().CodiceAsl + ".4.15")?.Value;
            // "NOMGI" and empty both mean "no MGI" and map to null. A server practitioner without
            // an MGI identifier then compares equal and does not trigger an update.
            string mgi = (references.PractitionerMGI == "NOMGI" || string.IsNullOrEmpty(references.PractitionerMGI)) ? null : references.PractitionerMGI;
            if (mgiPractitioner != mgi)
            {
              isPractitionerToBeUpdated = true;
            }
            // The expected code is "MMG" for a Medico contract and "PLS" for a Pediatra contract.
            // For any other contract it is empty, which never equals a server code, so such a
            // practitioner always counts as changed once read.
            String type = practitioner.Qualification.FirstOrDefault()?.Code.Coding.FirstOrDefault().Code;
            string code = dataRepository.GetPractitioner().Contratto == TipoContratto.Medico ? "MMG" : "";
            code = dataRepository.GetPractitioner().Contratto == TipoContratto.Pediatra ? "PLS" : code;
            if (!code.Equals(type))
            {
              isPractitionerToBeUpdated = true;
            }
            // The regional identifier is compared only when the server resource carries one. A
            // server practitioner without it does not trigger an update on this point.
            var regionalIds = practitioner.Identifier.FindAll((id) => id.System == "urn:oid:2.16.840.1.113883.2.9.2.50.4.2");
            if (regionalIds.Count > 0)
            {
              if (regionalIds[0].Value != dataRepository.GetPractitioner().CodiceRegionale)
              {
                isPractitionerToBeUpdated = true;
              }
            }
          }
        }
      }
      catch (Exception)
      {
      }
      return isPractitionerToBeUpdated;
    }

    /// <summary>
    /// Decides whether the server Organization differs from local data. The only check is whether
    /// its first identifier in the organization system equals CodiceRegione + CodiceAsl, the value
    /// GetResourcePractitionerOrganization writes. The one-shot guard and the swallowed exceptions
    /// work as in the practitioner check.
    /// </summary>
    private bool isOrganizationToBeUpdated(JsonReference references)
    {
      if (UpdateOnlyFirstOrganization)
      {
        return false;
      }
      UpdateOnlyFirstOrganization = true;
      bool isOrganizationToBeUpdated = false;
      try
      {
        if (references.OrganizationResource.StartsWith("Organization"))
        {
          Organization organization = (Organization)fhirService.Read<Organization>(references.OrganizationResource);
          if (organization != null)
          {
            var gln = organization.Identifier.FindAll((id) => id.System == "urn:oid:2.16.840.1.113883.2.9.4.1.1");
            if (gln.Count > 0)
            {
              if (gln[0].Value != dataRepository.GetPractitioner().CodiceRegione + dataRepository.GetPractitioner().CodiceAsl)
              {
                isOrganizationToBeUpdated = true;
              }
            }
          }
        }
      }
      catch (Exception)
      {
      }
      return isOrganizationToBeUpdated;
    }

    /// <summary>
    /// Not one-shot: it runs for every patient. It returns true when the server Patient's tax-code
    /// identifier differs from the local CodiceFiscale. A missing identifier, a non-Patient
    /// reference or any exception gives false.
    /// </summary>
    private bool isPatientToBeUpdated(Dictionary<string, object> parameters, JsonReference references)
    {
      bool isPatientToBeUpdated = false;
      try
      {
        if (references.PatientResource.StartsWith("Patient"))
        {
          IPaziente patientMw = dataRepository.GetPatient((IIdMw)parameters["patientId"]);
          Patient patient = (Patient)fhirService.Read<Patient>(references.PatientResource);
          if (patient != null)
          {
            var cfitisan = patient.Identifier.FindAll((id) => id.System == "urn:oid:2.16.840.1.113883.2.9.4.3.2");
            if (cfitisan.Count > 0)
            {
              if (cfitisan[0].Value != patientMw.CodiceFiscale)
              {
                isPatientToBeUpdated = true;
              }
            }
          }
        }
      }
      catch (Exception)
      {
      }
      return isPatientToBeUpdated;
    }

    /// <summary>
    /// Builds one transaction bundle for one patient and the loaded period. The MessageHeader comes
    /// first, then Patient, Practitioner and Organization when they are new or changed, then the
    /// CarePlan, Immunizations for vaccinations never sent and Observations for indicator
    /// activities. It returns null when the CarePlan builder says there is nothing to send.
    /// Otherwise it returns a bundle even after errors, with the error recorded in references.Data
    /// and saved. With onlineSync it first resolves server ids and finally merges with the server
    /// CarePlan.
    /// </summary>
    public Bundle GetBundleFlussi(IIdMw patientId, JsonReference references, bool onlineSync)
    {
      Bundle bundle = new Bundle()
      {
        Type = Bundle.BundleType.Transaction
      };
      // One dictionary is shared by every Get<T> call below. Each builder reads its own keys from
      // it, and the vaccination and indicator loops overwrite immunizationId and PattoAziendale in
      // place for each item.
      Dictionary<string, object> parameters = new Dictionary<string, object>();
      parameters.Add("JsonReference", references);
      parameters.Add("patientId", patientId);
      parameters.Add("MGI", references.PractitionerMGI);
      parameters.Add("practitionerReference", references.PractitionerResource);
      parameters.Add("organizationReference", references.OrganizationResource);

      try
      {
        // A forced resend clears this period's error and CarePlan id and gives all three
        // references fresh urn:uuid values. Everything then goes out as new POSTs unless the sync
        // steps below find server ids again.
        if (settings.ForzaReinvioDiTutto)
        {
          references.Data[dataInizio.ToShortDateString()].IsInError = false;
          references.Data[dataInizio.ToShortDateString()].ErrorDescription = "";
          references.Data[dataInizio.ToShortDateString()].ResourceId = "";

          references.OrganizationResource = "urn:uuid:" + Guid.NewGuid().ToString();
          references.PatientResource = "urn:uuid:" + Guid.NewGuid().ToString();
          // The practitioner gets a new placeholder too; its MGI code is kept as it is.
          references.PractitionerResource = "urn:uuid:" + Guid.NewGuid().ToString();
        }
        try
        {
          // Runs first so that ResourceId may become "CarePlan/{id}" before the event code is
          // chosen and before the online merge reads it.
          SyncCareplanId(patientId, references);
          // Must run before the reference is replaced with a new urn:uuid further down. It only
          // reads a server Organization while the stored reference still starts with
          // "Organization".
          var isOrganizationToBeUpdated = this.isOrganizationToBeUpdated(references);
          if (onlineSync)
          {
            // An online run clears the previous error for the period before resyncing, so a stale
            // error does not survive a successful attempt.
            references.Data[dataInizio.ToShortDateString()].IsInError = false;
            references.Data[dataInizio.ToShortDateString()].ErrorDescription = "";
            SyncPractitionerResource(references, patientId, practitionerId);
            if (!SyncPatientResource(patientId, references))
            {
              return null;
            }
          }
          // The reference gets a fresh urn:uuid and SyncOrganizationResource may swap it for a
          // cached or server id. If that sync is off or finds nothing, the urn:uuid remains and a
          // new Organization is POSTed below.
          if (isOrganizationToBeUpdated || onlineSync)
          {
            references.OrganizationResource = "urn:uuid:" + Guid.NewGuid().ToString();
            SyncOrganizationResource(references);
          }
        }
        catch (TimeoutException)
        {
          // A sync failure does not stop the bundle. It is recorded and saved, and the entries
          // below use whatever references are in place.
          references.Data[dataInizio.ToShortDateString()].IsInError = true;
          references.Data[dataInizio.ToShortDateString()].ErrorDescription = "Problemi di connessione al server (Timeout)";
          dataRepository.SetReferences(patientId, references);
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
          references.Data[dataInizio.ToShortDateString()].IsInError = true;
          references.Data[dataInizio.ToShortDateString()].ErrorDescription = "Problemi di connessione al server.";
          dataRepository.SetReferences(patientId, references);
        }

        // Saved unconditionally, so the references the entries are built from are persisted even
        // after a sync failure.
        dataRepository.SetReferences(patientId, references);
        // The application id from the gateway settings becomes the MessageHeader source endpoint.
        // It stays empty when the key is absent.
        var mwGate = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResource("mw_gate\\DOGE", "", "");
        string appId = "";
        if (mwGate.ContainsKey("application_id"))
        {
          appId = (string)mwGate["application_id"];
        }
        parameters.Add("resourceReference", references.Data[dataInizio.ToShortDateString()].ResourceId);
        // "CarePlan/" is 9 characters, so an id of at least 4 characters makes this an update.
        // "CarePlan/1234" (13 characters) gives "update", while "CarePlan/123" (12 characters), an
        // empty id or a urn:uuid give "create".
        if (references.Data[dataInizio.ToShortDateString()].ResourceId.StartsWith("CarePlan/") && references.Data[dataInizio.ToShortDateString()].ResourceId.Length > 12)
        {
          parameters.Add("eventCode", "update");
        }
        else
        {
          parameters.Add("eventCode", "create");
        }
        parameters.Add("appId", appId);
        // The MessageHeader is always the first entry and is always POSTed under a fresh urn:uuid.
        var messageHeader = Get<MessageHeader>(parameters, references);
        bundle.Entry.Add(new Bundle.EntryComponent()
        {
          FullUrl = "urn:uuid:" + Guid.NewGuid().ToString(),
          Resource = messageHeader,
          Request = new Bundle.RequestComponent()
          {
            Method = Bundle.HTTPVerb.POST,
            Url = fhirService.BaseUrl + "/MessageHeader"
          }
        });
        Logger.Debug("Patient " + references.PatientResource);
        // With the non-short-circuit |, isPatientToBeUpdated runs even for a new patient, but it
        // reads the server only when the reference starts with "Patient".
        if (references.PatientResource.StartsWith("urn:uuid:") | isPatientToBeUpdated(parameters, references))
        {
          var patient = Get<Patient>(parameters, references);
          // GetResourcePatient sets an Id only for a "Patient/" reference. A urn:uuid reference
          // therefore always POSTs to /Patient, and a changed existing patient is PUT to
          // /Patient/{id}.
          var verb = Bundle.HTTPVerb.POST;
          if (!string.IsNullOrEmpty(patient.Id))
          {
            verb = Bundle.HTTPVerb.PUT;
          }
          // Using the reference as FullUrl lets the CarePlan subject and the Immunization patient,
          // which carry the same string, resolve inside the transaction.
          bundle.Entry.Add(new Bundle.EntryComponent()
          {
            FullUrl = references.PatientResource,
            Resource = patient,
            Request = new Bundle.RequestComponent()
            {
              Method = verb,
              Url = fhirService.BaseUrl + (string.IsNullOrEmpty(patient.Id) ? "/Patient" : "/Patient/" + patient.Id)
            }
          });
        }

        // With the non-short-circuit |, isPractitionerToBeUpdated also runs for a new
        // practitioner. On the first patient this uses up its one-shot guard, so later patients
        // never compare.
        if (references.PractitionerResource.StartsWith("urn:uuid:") | isPractitionerToBeUpdated(references))
        {
          var practitioner = Get<Practitioner>(parameters, references);
          var personVerb = Bundle.HTTPVerb.POST;
          if (!string.IsNullOrEmpty(practitioner.Id))
          {
            personVerb = Bundle.HTTPVerb.PUT;
          }
          bundle.Entry.Add(new Bundle.EntryComponent()
          {
            FullUrl = references.PractitionerResource,
            Resource = practitioner,
            Request = new Bundle.RequestComponent()
            {
              Method = personVerb,
              Url = fhirService.BaseUrl + (string.IsNullOrEmpty(practitioner.Id) ? "/Practitioner" : "/Practitioner/" + practitioner.Id)
            }
          });
        }

        // No update check is made here: a changed organization was already given a fresh urn:uuid
        // above. The Organization builder never sets an Id, so this entry is always a POST.
        if (references.OrganizationResource.StartsWith("urn:uuid:"))
        {
          var organization = Get<Organization>(parameters, references);
          var organizationVerb = Bundle.HTTPVerb.POST;
          if (!string.IsNullOrEmpty(organization.Id))
          {
            organizationVerb = Bundle.HTTPVerb.PUT;
          }
          bundle.Entry.Add(new Bundle.EntryComponent()
          {
            FullUrl = references.OrganizationResource,
            Resource = organization,
            Request = new Bundle.RequestComponent()
            {
              Method = organizationVerb,
              Url = fhirService.BaseUrl + (string.IsNullOrEmpty(organization.Id) ? "/Organization" : "/Organization/" + organization.Id)
            }
          });
        }

        // A null CarePlan means there is nothing to report for this patient. Returning null makes
        // GetBundleList skip the patient.
        var carePlan = Get<CarePlan>(parameters, references);

        if (carePlan == null)
        {
          return null;
        }

        var verbCp = Bundle.HTTPVerb.POST;
        if (!string.IsNullOrEmpty(carePlan.Id))
        {
          verbCp = Bundle.HTTPVerb.PUT;
        }
        bundle.Entry.Add(new Bundle.EntryComponent()
        {
          FullUrl = references.Data[dataInizio.ToShortDateString()].ResourceId,
          Resource = carePlan,
          Request = new Bundle.RequestComponent()
          {
            Method = verbCp,
            Url = fhirService.BaseUrl + "/CarePlan" + (string.IsNullOrEmpty(carePlan.Id) ? "" : "/" + carePlan.Id)
          }
        });

        // Vaccination activities carry the "drug" category. Only those whose outcome reference is
        // still a urn:uuid, meaning never sent, get an Immunization entry. Activities that already
        // point to an Immunization/{id} are handled by DeleteImmunizations during the merge.
        var vaccini = carePlan.Activity.FindAll(drug => drug.Detail.Category.Text == "drug");
        foreach (var drug in vaccini)
        {
          // GetSectionImmunization gives each vaccination activity exactly one outcome reference.
          // That reference doubles as the Immunization's FullUrl, so the CarePlan points to it
          // within the transaction.
          if (drug.OutcomeReference.FirstOrDefault().Reference.StartsWith("urn:uuid"))
          {
            // The local vaccination id is read back from the string annotation that
            // GetSectionImmunization put on the activity detail.
            string idMwImmunization = (string)drug.Detail.Annotations(typeof(string)).FirstOrDefault();
            if (parameters.ContainsKey("immunizationId"))
            {
              parameters["immunizationId"] = idMwImmunization;
            }
            else
            {
              parameters.Add("immunizationId", idMwImmunization);
            }
            // Immunizations built here are always POSTed; updates to existing ones are added only
            // by the merge step.
            var immunization = Get<Immunization>(parameters, references);
            bundle.Entry.Add(new Bundle.EntryComponent()
            {
              FullUrl = drug.OutcomeReference.FirstOrDefault().Reference,
              Resource = immunization,
              Request = new Bundle.RequestComponent()
              {
                Method = Bundle.HTTPVerb.POST,
                Url = fhirService.BaseUrl + "/Immunization"
              }
            });
          }
        }
        // Activities with the "other" category come from GetSectionPattiAziendali. Their tuple
        // annotation holds the indicator id and the contributor references.
        var obsPatti = carePlan.Activity.FindAll(drug => drug.Detail.Category.Text == "other");
        foreach (var drug in obsPatti)
        {
          var PattiMw = ((Tuple<string, List<ResourceReference>>)drug.Detail.Annotations(typeof(Tuple<string, List<ResourceReference>>)).FirstOrDefault());
          // The key is added only from the first indicator activity and never refreshed for later
          // ones.
          if (!parameters.ContainsKey("practitionerResource"))
          {
            parameters.Add("practitionerResource", PattiMw.Item2);
          }
          // The indicator is matched by Id, which GetSectionPattiAziendali set to the activity's
          // outcome reference. The annotation's first item therefore finds the same indicator.
          var PattiAziendaliLocal = (List<PattiAziendali>)dataRepository.GetData(myDataTypes.PattiAziendali);
          if (!parameters.ContainsKey("PattoAziendale"))
          {
            parameters.Add("PattoAziendale", PattiAziendaliLocal.Find((p) => p.Id == PattiMw.Item1));
          }
          else
          {
            parameters["PattoAziendale"] = PattiAziendaliLocal.Find((p) => p.Id == PattiMw.Item1);
          }
          // GetResourceObservation sets an Id only when the indicator id is not a urn:uuid. That
          // Id is what makes this a PUT to /Observation/{id}.
          var obs = Get<Observation>(parameters, references);
          var verbObs = Bundle.HTTPVerb.POST;
          if (!string.IsNullOrEmpty(obs.Id))
          {
            verbObs = Bundle.HTTPVerb.PUT;
          }
          bundle.Entry.Add(new Bundle.EntryComponent()
          {
            FullUrl = drug.OutcomeReference.FirstOrDefault().Reference,
            Resource = obs,
            Request = new Bundle.RequestComponent()
            {
              Method = verbObs,
              Url = fhirService.BaseUrl + "/Observation" + (string.IsNullOrEmpty(obs.Id) ? "" : "/" + obs.Id)
            }
          });
        }

        // The merge runs only after all entries exist, because it may replace the CarePlan entry's
        // activities and append PUT entries for Immunizations and Observations.
        if (onlineSync)
        {
          try
          {
            MergeLocalCareplanWithOnline(bundle, dataInizio, references, patientId);
          }
          catch (TimeoutException)
          {
            references.Data[dataInizio.ToShortDateString()].IsInError = true;
            references.Data[dataInizio.ToShortDateString()].ErrorDescription = "Problemi di connessione al server (Timeout)";
            dataRepository.SetReferences(patientId, references);
          }
          catch (Exception)
          {
            references.Data[dataInizio.ToShortDateString()].IsInError = true;
            references.Data[dataInizio.ToShortDateString()].ErrorDescription = "Problemi di connessione al server.";
            dataRepository.SetReferences(patientId, references);
          }
        }
      }
      catch (Exception)
      {
        // Any failure while building entries lands here. The partly built bundle is still
        // returned, with the period marked as a data-extraction error.
        references.Data[dataInizio.ToShortDateString()].IsInError = true;
        references.Data[dataInizio.ToShortDateString()].ErrorDescription = "Errore nell'estrazione dei dati.";
        dataRepository.SetReferences(patientId, references);
      }
      return bundle;
    }

    /// <summary>
    /// Builds the list of bundles for the loaded period. The ACN path makes one bundle per patient
    /// in patientList and throws NoResultsException when the list is empty. The other path builds
    /// indicator-only bundles through SplitPattiByMethod. LoadData must have been called first.
    /// </summary>
    public List<Bundle> GetBundleList(bool isFlussoACN, bool onlineSync, CancellationToken cts = default)
    {
      // ConcurrentBag does not guarantee enumeration order, so the returned list need not follow
      // patientList order.
      ConcurrentBag<Bundle> bundles = new ConcurrentBag<Bundle>();
      ParallelOptions parallelOptions = new ParallelOptions()
      {
        CancellationToken = cts,
        MaxDegreeOfParallelism = 2
      };
      // These flags reset for each run, so the practitioner server search and the practitioner
      // update check each get one attempt per run.
      SyncOnlyFirstPractitioner = true;
      UpdateOnlyFirstPractitioner = false;

      // A forced resend also clears the two stored user options for this practitioner before any
      // bundle is built.
      if (settings.ForzaReinvioDiTutto)
      {
        List<KeyValuePair<string, string>> reset = new List<KeyValuePair<string, string>>();
        var pr = new KeyValuePair<string, string>("selrivo_practitioner", String.Empty);
        reset.Add(pr);
        var org = new KeyValuePair<string, string>("selrivo_organization", String.Empty);
        reset.Add(org);
        dataRepository.storage.SetUserOpzioni(practitionerId.IdStr, reset);
      }

      if (isFlussoACN)
      {
        if (patientList.Count == 0)
        {
          throw new NoResultsException();
        }
        foreach (var patient in patientList)
        {
          // Each patient has their own JsonReference, looked up with the same period key that
          // every later Data access uses.
          JsonReference references = dataRepository.GetReferences(dataInizio.ToShortDateString(), patient);
          var bundle = GetBundleFlussi(patient, references, onlineSync);

          // Null means the CarePlan builder found nothing to send for that patient.
          if (bundle != null)
          {
            bundles.Add(bundle);
          }
        }
        return bundles.ToList();
      }

      else
      {
        List<Bundle> bundlesPatti = new List<Bundle>();
        // Indicator references are not tied to a patient, so the lookup uses null and
        // SyncObservationId later saves them with a null patient id.
        JsonReference references = dataRepository.GetReferences(dataInizio.ToShortDateString(), null);
        SplitPattiByMethod(bundlesPatti, references);
        return bundlesPatti;
      }
    }

    /// <summary>
    /// Wraps a group of prepared Observation entries in a transaction. The bundle holds a
    /// MessageHeader focused on all of them, then Practitioner and Organization when those are
    /// still urn:uuid, then the entries unchanged. entries must not be empty, because the event
    /// code is taken from entries[0] alone.
    /// </summary>
    public Bundle GetBundlePatti(List<Bundle.EntryComponent> entries, JsonReference references)
    {
      Dictionary<string, object> parameters = new Dictionary<string, object>();
      IUser practitioner = dataRepository.GetPractitioner();
      references.Data[dataInizio.ToShortDateString()].IsInError = false;
      references.Data[dataInizio.ToShortDateString()].ErrorDescription = "";
      // Resolves the practitioner and organization server ids before the MessageHeader sender and
      // the entries are built from them.
      SyncPractitionerResource(references, null, practitioner.IdMw);
      SyncOrganizationResource(references);
      Bundle bundle = new Bundle()
      {
        Type = Bundle.BundleType.Transaction
      };
      parameters.Add("practitionerReference", references.PractitionerResource);
      // The FullUrls are joined with "|" and GetResourceMessageHeader splits them again. For
      // example "urn:uuid:a" and "Observation/7" give "urn:uuid:a|Observation/7", which becomes
      // two focus references. An entry whose FullUrl was cleared gives an empty focus reference.
      parameters.Add("resourceReference", String.Join("|", entries.Select(s => s.FullUrl).ToArray()));
      // Only the first entry decides the event code. A cleared FullUrl "" does not start with
      // "urn:uuid:", so such a group is sent as "update".
      parameters.Add("eventCode", entries[0].FullUrl.StartsWith("urn:uuid:") ? "create" : "update");
      var mwGate = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResource("mw_gate\\DOGE", "", "");
      string appId = "";
      if (mwGate.ContainsKey("application_id"))
      {
        appId = (string)mwGate["application_id"];
      }
      parameters.Add("appId", appId);
      var messageHeader = Get<MessageHeader>(parameters, references);
      bundle.Entry.Add(new Bundle.EntryComponent()
      {
        FullUrl = "urn:uuid:" + Guid.NewGuid().ToString(),
        Resource = messageHeader,
        Request = new Bundle.RequestComponent()
        {
          Method = Bundle.HTTPVerb.POST,
          Url = fhirService.BaseUrl + "/MessageHeader"
        }
      });
      // After the call at the top has cleared SyncOnlyFirstPractitioner, this call does nothing.
      // It searches again only if the first search returned no bundle.
      SyncPractitionerResource(references, null, practitionerId); //Sincronizzo eventuale MMG
      // GetResourcePractitioner needs the MGI key for its qualification identifier.
      parameters.Add("MGI", references.PractitionerMGI);
      // This path has no update check: a practitioner that already has a server id is simply not
      // included.
      if (references.PractitionerResource.StartsWith("urn:uuid:"))
      {
        var practitionerResource = Get<Practitioner>(parameters, references);
        bundle.Entry.Add(new Bundle.EntryComponent()
        {
          FullUrl = references.PractitionerResource,
          Resource = practitionerResource,
          Request = new Bundle.RequestComponent()
          {
            Method = Bundle.HTTPVerb.POST,
            Url = fhirService.BaseUrl + "/Practitioner"
          }
        });
      }
      parameters.Add("organizationReference", references.OrganizationResource);
      if (references.OrganizationResource.StartsWith("urn:uuid:"))
      {
        var organization = Get<Organization>(parameters, references);
        bundle.Entry.Add(new Bundle.EntryComponent()
        {
          FullUrl = references.OrganizationResource,
          Resource = organization,
          Request = new Bundle.RequestComponent()
          {
            Method = Bundle.HTTPVerb.POST,
            Url = fhirService.BaseUrl + "/Organization"
          }
        });
      }
      // The caller's entries are appended last, so the MessageHeader stays first and the resources
      // it references come before them.
      bundle.Entry.AddRange(entries);
      return bundle;
    }

    /// <summary>
    /// Sets the period and loads the data for it. A null patientId is replaced by a new empty
    /// IdMwPatient before it reaches the repository. The period values set here are read by every
    /// later builder.
    /// </summary>
    public void LoadData(IIdMw patientId, DateTime dataInizio, DateTime? dataFine = null)
    {
      this.dataInizio = dataInizio;
      if (dataFine == null)
      {
        // With no end given, the period runs to the day before the same day of the next month. A
        // start on the 1st ends on the last day of that month, and a start on the 15th ends on the
        // 14th of the next month.
        this.dataFine = dataInizio.AddMonths(1).AddDays(-1);
      }
      else
      {
        this.dataFine = DateTime.Now;
      }

      if (patientId != null)
      {
        patientList = dataRepository.LoadData(patientId, dataInizio, this.dataFine);
      }
      else
      {
        IIdMw emptyIdMw = new IdMwPatient();
        patientList = dataRepository.LoadData(emptyIdMw, dataInizio, this.dataFine);
      }
    }

    /// <summary>
    /// Maps the visit type to the access code. "ad", in any letter case, gives A01 "with medical
    /// visit", and every other value gives A03. A null IdPrestazioneOvisita makes ToLower throw.
    /// </summary>
    private static Tuple<string, string> GetSecondoLivelloAccesso(Visita ric)
    {
      string code = String.Empty;
      string display = String.Empty;
      if (ric.IdPrestazioneOvisita.ToLower() == "ad")
      {
        code = "A01";
        display = "Accesso con visita medica";
      }
      else
      {
        code = "A03";
        display = "Accesso senza visita medica";
      }
      return new Tuple<string, string>(code, display);
    }



    /// <summary>
    /// An admission whose spending origin is "S" is coded S. Otherwise only the first referral
    /// decides: urgency "D" gives U, and "1", any other value, or no referral at all give P.
    /// </summary>
    private static Tuple<string, string> GetTipoRicovero(Accertamento ric, List<Impegnativa> mwImpegnative)
    {
      string code = String.Empty;
      string display = String.Empty;
      if (ric.OrigineSpesa == "S")
      {
        code = "S";
        display = "Suggerito";
      }
      else
      {
        if (mwImpegnative != null && mwImpegnative.Count > 0)
        {
          switch (mwImpegnative[0].Urgenza)
          {
            case "1":
              code = "P";
              display = "Programmato";
              break;
            case "D":
              code = "U";
              display = "Urgente";
              break;
            default:
              code = "P";
              display = "Programmato";
              break;
          }
        }
        else
        {
          code = "P";
          display = "Programmato";
        }
      }
      return new Tuple<string, string>(code, display);
    }
    /// <summary>
    /// Dispatches on the requested FHIR type to its builder, all sharing one parameter dictionary.
    /// Patient and CarePlan read patientId, Practitioner reads MGI, Immunization reads
    /// immunizationId and patientId, MessageHeader reads eventCode, practitionerReference, appId
    /// and resourceReference, and Observation reads practitionerReference plus the optional keys. A
    /// missing key throws KeyNotFoundException, and any other type throws NotSupportedException.
    /// </summary>
    private T Get<T>(Dictionary<string, object> parameters, JsonReference references)
    {
      if (typeof(T) == typeof(Patient))
      {
        return (T)(object)GetResourcePatient(parameters, references);
      }
      else if (typeof(T) == typeof(Practitioner))
      {
        return (T)(object)GetResourcePractitioner(parameters, references);
      }
      else if (typeof(T) == typeof(Organization))
      {
        return (T)(object)GetResourcePractitionerOrganization();
      }
      else if (typeof(T) == typeof(CarePlan))
      {
        return (T)(object)GetResourceCarePlan(parameters, references);
      }
      else if (typeof(T) == typeof(Immunization))
      {
        return (T)(object)GetResourceImmunization(parameters, references);
      }
      else if (typeof(T) == typeof(MessageHeader))
      {
        return (T)(object)GetResourceMessageHeader(parameters);
      }
      else if (typeof(T) == typeof(Observation))
      {
        // GetResourceObservation returns object, so a direct cast is enough here, without the
        // detour through object used by the other branches.
        return (T)GetResourceObservation(parameters);
      }
      else
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Builds the CarePlan for one patient and the period. A known server id is taken from
    /// "CarePlan/{id}", so "CarePlan/42" gives Id "42". The sections run in a fixed order, which
    /// sets the activity order the merge compares. It returns null when there is nothing worth
    /// reporting.
    /// </summary>
    private CarePlan GetResourceCarePlan(Dictionary<string, object> parameters, JsonReference references)
    {
      IIdMw idPaziente = (IIdMw)parameters["patientId"];
      CarePlan carePlan = new CarePlan();
      if (!references.Data[dataInizio.ToShortDateString()].ResourceId.StartsWith("urn:uuid") && references.Data[dataInizio.ToShortDateString()].ResourceId != "")
      {
        carePlan.Id = references.Data[dataInizio.ToShortDateString()].ResourceId.Split('/')[1];
      }
      carePlan.Status = RequestStatus.Active;
      carePlan.Intent = CarePlan.CarePlanIntent.Proposal;
      carePlan.Period = new Period()
      {
        Start = dataInizio.ToString("yyyy-MM-dd"),
        End = dataFine.ToString("yyyy-MM-dd")
      };
      carePlan.Subject = new ResourceReference()
      {
        Reference = references.PatientResource
      };
      // The local patient id travels as an in-memory annotation on the subject, next to the FHIR
      // reference.
      carePlan.Subject.AddAnnotation(idPaziente.IdStr);
      var authors = new List<ResourceReference>()
      {
        new ResourceReference()
        {
          Reference = references.PractitionerResource
        },
        new ResourceReference()
        {
          Reference = references.OrganizationResource
        }
      };
      // The same contributor list, the practitioner and the organization, is reused as the
      // Performer of every activity the sections add.
      carePlan.Contributor = authors;
      GetSectionRicoveri(idPaziente, carePlan, references);
      GetSectionAccessi(idPaziente, carePlan, references);
      GetSectionVisiteDomiciliari(idPaziente, carePlan, references);
      GetSectionPpip(idPaziente, carePlan, references);
      GetSectionAdiAdp(idPaziente, carePlan, references);
      GetSectionImmunization(idPaziente, carePlan, references);
      GetSectionPattiAziendali(idPaziente, carePlan, references);
      if (carePlan != null)
      {
        // The condition holds when every activity is an access encounter, the only section that
        // uses this coding system. It also holds when there are no activities at all, since 0
        // equals 0.
        if (carePlan.Activity.Count == carePlan.Activity.FindAll(act => act.Detail.Category.Text == "encounter" && act.Detail.Code.Coding.Exists(cod => cod.System == "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.2.1")).Count)
        {
          IPaziente patient = dataRepository.GetPatient((IIdMw)parameters["patientId"]);
          // Such a plan is dropped unless the patient has the standard-cost agreement and is not
          // revoked, expired, deceased or transferred.
          if (patient.TipoConvenzione != Convenzione.CostoStandardAziende || patient.StatoRevoca == StatoAffiliazione.Revocato ||
            patient.StatoRevoca == StatoAffiliazione.Scadenza || patient.StatoRevoca == StatoAffiliazione.Deceduto ||
            patient.StatoRevoca == StatoAffiliazione.Trasferito)
          {
            return null;
          }
        }
      }
      return carePlan;
    }

    /// <summary>
    /// Builds the Immunization for the vaccination id in the parameters. Missing mandatory data
    /// does not stop it. Each gap is added to a message that is stored as the period's error at the
    /// end, and the resource is still returned. An unknown id leaves vaccino null, so the next
    /// statement throws.
    /// </summary>
    private Immunization GetResourceImmunization(Dictionary<string, object> parameters, JsonReference references)
    {
      string observation = string.Empty;
      string idMwImmunization = (string)parameters["immunizationId"];
      Vaccino vaccino = ((List<Vaccino>)dataRepository.GetData(myDataTypes.Vaccini)).Find(v => v.Id == idMwImmunization);
      Immunization immunization = new Immunization()
      {
        Status = Immunization.ImmunizationStatusCodes.Completed,
        NotGiven = vaccino.Luogo == LuogoEsecuzioneVaccino.NonEseguito
      };

      if (immunization.NotGiven == false)
      {
        // Reads the raw extension value stored for this vaccination, with single quotes doubled so
        // the id stays inside the SQL literal.
        var vaccinoExt = (string)dataRepository.storage.ScalarExecute("select valore from cart_virtual where item_id='vaccino_ext' AND virtual_sub_id='"
          + idMwImmunization?.Replace("'", "''") + "' AND virtual_id='vaccino' ");
        // Only the characters from position 10 on are used, padded and cut to 3 and then trimmed.
        // An 11-character value ending in "4" gives "4  " and then "4". A value of 10 characters
        // or fewer is used as it is.
        if (vaccinoExt != null && vaccinoExt.Length > 10)
        {
          vaccinoExt = vaccinoExt.Substring(10).PadRight(3, ' ').Substring(0, 3).TrimEnd();
        }
        // Without a stored value, the place comes from the vaccination site: Ambulatorio and
        // AltraSede give "2", Domicilio gives "1", and a null site leaves the value empty.
        if (String.IsNullOrEmpty(vaccinoExt))
        {
          var luogo = vaccino.Luogo;
          if (luogo.HasValue)
          {
            switch (luogo.GetValueOrDefault())
            {
              case LuogoEsecuzioneVaccino.Ambulatorio:
                vaccinoExt = "2";
                break;
              case LuogoEsecuzioneVaccino.Domicilio:
                vaccinoExt = "1";
                break;
              case LuogoEsecuzioneVaccino.AltraSede:
                vaccinoExt = "2";
                break;
            }
          }

        }
        // The place is the extension code, a dash and the ISTAT place code, for example "2-"
        // followed by the code. Codes "4" and "5", which GetSectionImmunization labels as
        // registered-only and given outside the region, collapse to "3".
        var place = vaccinoExt + "-" + vaccino.CodiceIstatLuogoVaccinazione;
        if (vaccinoExt == "4" || vaccinoExt == "5")
        {
          place = "3";
        }
        immunization.Location = new ResourceReference()
        {
          Identifier = new Identifier()
          {
            System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.18",
            Value = place
          }
        };
      }
      // The "HH" format is 24-hour, so an afternoon time keeps its hour.
      immunization.Date = vaccino.DataEsecuzione.Value.ToString("yyyy-MM-ddTHH:mm:ss");
      // A vaccine coding is added only when the local code is present. Otherwise the error text
      // names the vaccination date.
      var vaccineCode = new List<Coding>();
      if (!String.IsNullOrEmpty(vaccino.CodiceCodifa))
      {
        vaccineCode.Add(new Coding()
        {
          System = "urn:oid:2.16.840.1.113883.2.9.6.1.5",
          Version = "1",
          Code = vaccino.CodiceCodifa,
          Display = vaccino.Descrizione
        });
      }
      else
      {
        observation += "[MW_004] Dato obbligatorio mancante nel vaccinazione del " + vaccino.DataEsecuzione.Value.ToString("dd/MM/yyyy") + ": siero vaccino.\r\n";
      }
      var tupleAntigens = dataRepository.GetAntigeni(vaccino);
      // Only the first antigen becomes a coding, because of the break. The full antigen list is
      // still used below to decide the campaign reason.
      foreach (var item in tupleAntigens)
      {
        vaccineCode.Add(new Coding()
        {
          System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.14",
          Version = "1",
          Code = item.Item1,
          Display = item.Item2
        });
        break; //controllo SRVT_4738 valida solo 1 codice
      }
      immunization.VaccineCode = new CodeableConcept()
      {
        Coding = vaccineCode
      };
      immunization.Patient = new ResourceReference()
      {
        Reference = references.PatientResource
      };
      immunization.PrimarySource = true;
      try
      {
        // The lot is cut to its first 14 characters and trimmed. Longer stored values carry an
        // expiry date after position 14.
        if (!String.IsNullOrEmpty(vaccino.Lotto))
        {
          if (vaccino.Lotto.Length > 14)
          {
            immunization.LotNumber = vaccino.Lotto?.Substring(0, 14).Trim();
          }
          else
          {
            immunization.LotNumber = vaccino.Lotto;
          }
        }
      }
      catch (Exception)
      {
      }
      // A missing lot counts as an error only for a vaccination that was given.
      if (String.IsNullOrEmpty(immunization.LotNumber))
      {
        if (immunization.NotGiven == false)
        {
          observation += "[MW_001] Dato obbligatorio mancante: lotto vaccino.\r\n";
        }
      }
      try
      {
        // Characters after position 14, in yyMMdd form, become the yyyy-MM-dd expiry. A lot of
        // exactly 14 characters yields "", so no expiry is set. A shorter lot makes Substring
        // throw, which is caught, so again no expiry is set.
        string dataScadenzaVax = vaccino.Lotto?.Substring(14).Trim();
        if (!String.IsNullOrEmpty(dataScadenzaVax))
        {
          DateTime scadenza = DateTime.ParseExact(dataScadenzaVax, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
          immunization.ExpirationDate = scadenza.ToString("yyyy-MM-dd");
        }
      }
      catch (Exception)
      {
      }
      if (!String.IsNullOrEmpty(vaccino.SitoInoculo))
      {
        // Site codes unknown to the lookup table are sent as "ALTRO" with that table's display. If
        // even that lookup fails, the catch leaves Site unset.
        string siteOfVariccationMw = "ALTRO";
        if (Transcode.SitoDiInoculo.ContainsKey(vaccino.SitoInoculo))
        {
          siteOfVariccationMw = vaccino.SitoInoculo;
        }
        try
        {
          immunization.Site = new CodeableConcept()
          {
            Coding = new List<Coding>()
            {
              new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.15",
                Code = siteOfVariccationMw,
                Display = Transcode.SitoDiInoculo[siteOfVariccationMw]

              }
            }
          };
        }
        catch (Exception)
        {
        }
      }
      else
      {
        if (immunization.NotGiven == false)
        {
          observation += "[MW_002] Dato obbligatorio mancante: sito inoculo del vaccino.\r\n";
        }
      }
      if (!String.IsNullOrEmpty(vaccino.ViaDiSomministrazione))
      {
        // Routes follow the same rule as sites: unknown codes become "ALTRO" with its display from
        // the lookup table.
        string viaSommMw = "ALTRO";
        if (Transcode.ViaDiSomministrazione.ContainsKey(vaccino.ViaDiSomministrazione))
        {
          viaSommMw = vaccino.ViaDiSomministrazione;
        }
        immunization.Route = new CodeableConcept()
        {
          Coding = new List<Coding>()
          {
            new Coding
            {
              System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.16",
              Code = viaSommMw,
              Display = Transcode.ViaDiSomministrazione[viaSommMw]
            }
          }
        };
      }
      else
      {
        if (immunization.NotGiven == false)
        {
          observation += "[MW_003] Dato obbligatorio mancante: via di somministrazione del vaccino.\r\n";
        }
      }

      // The patient's phone and email are fallbacks. A failed lookup leaves them empty and leaves
      // patient null.
      string governmentMail = string.Empty;
      var governmentPhone = string.Empty;
      IPaziente patient = null;
      try
      {
        patient = dataRepository.GetPatient((IIdMw)parameters["patientId"]);
        governmentPhone = patient.Cellulare;
        governmentMail = patient.Email;
      }
      catch (Exception)
      {
      }

      // The vaccination's own contacts take precedence over the patient's. A patient email is used
      // only when it contains "@".
      if (vaccino.RecapitoCellulare?.Length > 0)
      {
        immunization.Note.Add(new Annotation()
        {
          Text = "tel:" + vaccino.RecapitoCellulare
        });
      }
      else if (governmentPhone?.Length > 0)
      {
        immunization.Note.Add(new Annotation()
        {
          Text = "tel:" + governmentPhone
        });
      }
      if (vaccino.RecapitoEmail?.Length > 0)
      {
        immunization.Note.Add(new Annotation()
        {
          Text = "mail:" + vaccino.RecapitoEmail
        });
      }
      else if (governmentMail?.Length > 0 && governmentMail.Contains("@"))
      {
        immunization.Note.Add(new Annotation()
        {
          Text = "mail:" + governmentMail
        });
      }
      // At least one phone or email note is mandatory, whether or not the vaccine was given.
      if (immunization.Note.Count == 0)
      {
        observation += "[MW_004] Dato obbligatorio mancante: DEVE essere presente l’indirizzo email del paziente o, in alternativa, il suo numero di cellulare, nel caso in cui il primo non fosse noto.\r\n";
      }
      immunization.Practitioner = new List<PractitionerComponent>()
      {
        new PractitionerComponent()
        {
          Actor = new ResourceReference()
          {
            Reference = references.PractitionerResource
          },
          Role = new CodeableConcept()
          {
            Coding = new List<Coding>
            {
              new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.4.642.3.295",
                Code = "OP",
                Display = "Ordering Provider"
              }
            }
          }
        }
      };

      // The campaign flag is recomputed here: it becomes true when any antigen code is in the
      // optional-cycle list, and otherwise stays false.
      vaccino.CampagnaVaccinale = false;
      if (tupleAntigens.Count > 0)
      {
        List<string> cicliFacoltativi = new List<string>()
        {
          "PV08",
          "PV13", "PV14", "PV15", "PV16", "PV29", "PV30", "PV53"
        };
        foreach (Tuple<string, string> antigene in tupleAntigens)
        {
          if (cicliFacoltativi.Contains(antigene.Item1))
          {
            vaccino.CampagnaVaccinale = true;
            break;
          }
        }
      }

      // A given vaccine gets a campaign reason, "C" or "NC". A vaccine not given gets a
      // reason-not-given code instead.
      if (immunization.NotGiven == false)
      {
        immunization.Explanation = new ExplanationComponent()
        {
          Reason = new List<CodeableConcept>()
          {
            new CodeableConcept("urn:oid:2.16.840.1.113883.2.9.2.50.6.14.3",
            vaccino.CampagnaVaccinale == true ? "C" : "NC",
            vaccino.CampagnaVaccinale == true ? "Campagna vaccinale" : "Nessuna campagna vaccinale", null)
          }
        };
      }
      else
      {
        // The not-given code is read from the same storage. A missing value becomes "", which
        // leads to the old mapping with an empty code.
        var noVaxCode = (string)dataRepository.storage.ScalarExecute("select valore from cart_virtual where item_id='codice_no_vax' AND virtual_sub_id='"
          + idMwImmunization?.Replace("'", "''") + "' AND virtual_id='vaccino' ") ?? "";
        // Codes with an "R" prefix are sent with every R removed from the part before the colon,
        // so "R13: text" gives "13".
        if (noVaxCode.Split(':')[0].Trim().StartsWith("R"))//ID univoco U200
        {
          immunization.Explanation = new ExplanationComponent()
          {
            ReasonNotGiven = new List<CodeableConcept>()
            {
              new CodeableConcept("urn:oid:2.16.840.1.113883.2.9.2.50.6.14.17",
              noVaxCode.Split(':')[0].Trim().Replace("R",""))
            }
          };
        }
        else
        {
          //OLD NO vaccinazione
          string toUIcode = string.Empty;
          // Older two-digit codes map to a fixed set of values. Any code not listed, including "",
          // leaves the code empty.
          switch (noVaxCode.Split(':')[0].Trim())
          {
            case "01":
            case "04":
            case "10":
              toUIcode = "7"; //Vaccino non disponibile
              break;
            case "06":
              toUIcode = "1"; //Soggetto malato
              break;
            case "07":
              toUIcode = "2"; //Soggetto allergico
              break;
            case "08":
              toUIcode = "8"; //Allergia al componente attivo
              break;
            case "02":
            case "05":
              toUIcode = "12"; //Rifiuto informato dall'utente
              break;
            case "03":
              toUIcode = "14"; //Motivazioni organizzative
              break;
            default:
              break;
          }
          immunization.Explanation = new ExplanationComponent()
          {
            ReasonNotGiven = new List<CodeableConcept>()
            {
              new CodeableConcept("urn:oid:2.16.840.1.113883.2.9.2.50.6.14.17",
              toUIcode)
            }
          };
        }
      }
      // Each reason entry is "code|display", for example "X12|text", which gives Code X12 and
      // Display text. A bare "|" is skipped. An entry without "|" makes row[1] throw.
      var MotivoDaUI = new List<Coding>();
      foreach (var item in vaccino.MotivoVaccinazione)
      {
        if (item != "|")
        {
          var row = item.Split('|');
          MotivoDaUI.Add(new Coding()
          {
            System = "urn:oid:2.16.840.1.113883.6.103",
            Version = "1",
            Code = row[0],
            Display = row[1]
          });
        }
      }
      // With no reason given, a fixed default coding is sent so that TargetDisease is never empty.
      if (MotivoDaUI.Count == 0)
      {
        MotivoDaUI.Add(new Coding()
        {
          System = "urn:oid:2.16.840.1.113883.6.103",
          Version = "1",
          Code = "799.9",
          Display = "Altre cause sconosciute e morbosita' o mortalita'"
        });
      }
      // DoseStatus is "count" only when the vaccination is flagged as part of the vaccination
      // path; null or false gives "nocount".
      immunization.VaccinationProtocol = new List<VaccinationProtocolComponent>()
      {
        new VaccinationProtocolComponent()
        {
          TargetDisease = new List<CodeableConcept>()
          {
            new CodeableConcept()
            {
              Coding = MotivoDaUI
            }
          },
          DoseStatus = new CodeableConcept("urn:oid:2.16.840.1.113883.4.642.3.288", vaccino.PercorsoVaccinale == true ? "count" : "nocount",
          vaccino.PercorsoVaccinale == true ? "Counts" : "Does not Count", null),
        }
      };
      // Errors are recorded only after the resource is complete, against the patient's id and the
      // period key, so one save covers all gaps found.
      if (!string.IsNullOrEmpty(observation))
      {
        var data = dataInizio.ToShortDateString();
        references.Data[data].IsInError = true;
        references.Data[data].ErrorDescription = observation;
        dataRepository.SetReferences(patient.IdMw, references);
      }
      return immunization;
    }

    /// <summary>
    /// Opens its own connection and returns the first column of the first row as text, or "" when
    /// there is no row. Unlike the ScalarExecute reads, it returns the whole raw value, whose first
    /// character GetSectionImmunization uses as the pregnancy state.
    /// </summary>
    public string GetVaccineExt(Vaccino vac)
    {

      using (var storage = new MilleBridge.MilleDbStorage(dataRepository._connectionParams))
      {
        var providerFactory = storage.ProviderFactory;
        using (var connection = CreateConnection(providerFactory, dataRepository._connectionParams))
        {
          using (var command = connection.CreateCommand())
          {
            command.CommandText = "select valore from cart_virtual where item_id='vaccino_ext' AND virtual_sub_id='" + vac.Id?.Replace("'", "''") + "' AND virtual_id='vaccino' ";
            using (var reader = command.ExecuteReader())
            {
              while (reader.Read())
              {
                return reader[0].ToString();
              }
              return "";
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns an open connection built from the given factory and parameters. The caller owns it
    /// and must dispose it, as GetVaccineExt does with using.
    /// </summary>
    protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory, global::Utility.DBConnectionParams _connectionParams)
    {
      var dbConnection = _providerFactory.CreateConnection();
      dbConnection.ConnectionString = _connectionParams.ConnectionString();
      dbConnection.Open();
      return dbConnection;
    }

    /// <summary>
    /// The event code ("create" or "update") goes under the event system. The sender is the
    /// practitioner reference, the timestamp is the local current time, the source endpoint is the
    /// application id, and there is one focus reference per "|"-separated part of
    /// resourceReference.
    /// </summary>
    private MessageHeader GetResourceMessageHeader(Dictionary<string, object> parameters)
    {
      MessageHeader messageHeader = new MessageHeader();
      messageHeader.Event = new Coding();
      ((Coding)messageHeader.Event).Code = (string)parameters["eventCode"];
      ((Coding)messageHeader.Event).System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.11";
      messageHeader.Sender = new ResourceReference()
      {
        Reference = (string)parameters["practitionerReference"]
      };
      messageHeader.Timestamp = new DateTimeOffset(DateTime.Now);
      messageHeader.Source = new MessageHeader.MessageSourceComponent()
      {
        Endpoint = (string)parameters["appId"]
      };
      messageHeader.Focus = new List<ResourceReference>();
      var references = ((string)parameters["resourceReference"]).Split('|');
      foreach (var reference in references)
      {
        messageHeader.Focus.Add(new ResourceReference()
        {
          Reference = reference
        });
      }
      return messageHeader;
    }

    /// <summary>
    /// Without a PattoAziendale key, an empty Observation is returned. Otherwise the indicator's
    /// code, category, effective time, value and components are copied. An Id is set only for a
    /// server id: "Observation/7" gives "7", and a urn:uuid leaves Id unset, which makes the caller
    /// POST.
    /// </summary>
    private object GetResourceObservation(Dictionary<string, object> parameters)
    {
      Observation observationResource = new Observation();
      string pr = (string)parameters["practitionerReference"];
      string or = parameters.ContainsKey("organizationReferenceForMGI") ? (string)parameters["organizationReferenceForMGI"] : "";

      if (parameters.ContainsKey("PattoAziendale"))
      {
        PattiAziendali pattoAziendaleMw = (PattiAziendali)parameters["PattoAziendale"];
        if (pattoAziendaleMw.Id != null && !pattoAziendaleMw.Id.StartsWith("urn:uuid:"))
        {
          observationResource.Id = pattoAziendaleMw.Id.Replace("Observation/", "");
        }
        // The identifier use is Official when the first code starts with "MGI" and Temp otherwise.
        // The identifier has no system or value, only this use.
        observationResource.Identifier = new List<Identifier>() { new Identifier() { Use = pattoAziendaleMw.Code.Coding[0].Code.StartsWith("MGI") == true ? Identifier.IdentifierUse.Official : Identifier.IdentifierUse.Temp } };
        observationResource.Status = ObservationStatus.Registered;
        if (pattoAziendaleMw.Category != null)
        {
          observationResource.Category = pattoAziendaleMw.Category;
        }
        observationResource.Code = pattoAziendaleMw.Code;
        observationResource.Effective = pattoAziendaleMw.Effective;
        var authors = new List<ResourceReference>()
        {
          new ResourceReference()
          {
            Reference = pr
          }
        };
        // The organization is added as a second performer only when organizationReferenceForMGI
        // was supplied, which happens on the indicator-only path.
        if (!string.IsNullOrEmpty(or))
        {
          authors.Add(new ResourceReference()
          {
            Reference = or
          });
        }
        observationResource.Performer = authors;
        observationResource.Value = pattoAziendaleMw.Value;
        observationResource.Component = pattoAziendaleMw.Component;
      }
      return observationResource;
    }

    /// <summary>
    /// Builds the Patient from local data. Only a "Patient/{id}" reference gives an Id; a urn:uuid
    /// leaves it unset. Missing identifiers are recorded as period errors but the resource is still
    /// returned.
    /// </summary>
    private Patient GetResourcePatient(Dictionary<string, object> parameters, JsonReference references)
    {
      IPaziente patientMw = dataRepository.GetPatient((IIdMw)parameters["patientId"]);
      Patient patientResource = new Patient();
      if (references.PatientResource.StartsWith("Patient/"))
      {
        patientResource.Id = references.PatientResource.Replace("Patient/", "");
      }
      string idAnagrafico = string.Empty;
      // The regional registry id comes from the external identifier. When it is absent and the
      // setting allows it, the tax code is used instead.
      if (patientMw.IdentificativoEsterno.ContainsKey("SELRIVO"))
      {
        idAnagrafico = patientMw.IdentificativoEsterno["SELRIVO"];
      }
      else if (settings.IdMpiRandomSeVuoto)
      {
        idAnagrafico = patientMw.CodiceFiscale;
      }
      // An id that is empty or equal to the tax code counts as not aligned. The tax-code fallback
      // above therefore also records ID_ANAGRAFICO_NON_ALLINEATO.
      if (!String.IsNullOrEmpty(idAnagrafico) && !idAnagrafico.Equals(patientMw.CodiceFiscale))
      {
        var idPatient = new Identifier()
        {
          Use = Identifier.IdentifierUse.Official,
          System = "urn:oid:2.16.840.1.113883.2.9.2.50.4.1.2",
          Value = idAnagrafico
        };
        patientResource.Identifier.Add(idPatient);
      }
      else
      {
        var data = dataInizio.ToShortDateString();
        references.Data[data].IsInError = true;
        references.Data[data].ErrorDescription = ID_ANAGRAFICO_NON_ALLINEATO;
        dataRepository.SetReferences(patientMw.IdMw, references);
      }
      if (!String.IsNullOrEmpty(patientMw.CodiceFiscale))
      {
        var idPatient = new Identifier()
        {
          Use = Identifier.IdentifierUse.Official,
          System = "urn:oid:2.16.840.1.113883.2.9.4.3.2",
          Value = patientMw.CodiceFiscale
        };
        patientResource.Identifier.Add(idPatient);
      }
      else
      {
        var data = dataInizio.ToShortDateString();
        references.Data[data].IsInError = true;
        references.Data[data].ErrorDescription = "[MW_CF] Codice fiscale assente in anagrafica paziente";
        dataRepository.SetReferences(patientMw.IdMw, references);
      }

      // The name text is surname then first name, with the same parts also set as Family and
      // Given.
      var name = new HumanName()
      {
        Text = patientMw.Cognome + " " + patientMw.Nome,
        Given = new string[] { patientMw.Nome },
        Family = patientMw.Cognome
      };
      patientResource.Name.Add(name);
      return patientResource;
    }

    /// <summary>
    /// Builds the Practitioner from the local practitioner. A "Practitioner/{id}" reference gives
    /// the Id, and the resource carries the tax code, the regional code, the name and a
    /// qualification coded MMG or PLS. A missing regional code throws, which the outer catch in
    /// GetBundleFlussi records as an extraction error.
    /// </summary>
    private Practitioner GetResourcePractitioner(Dictionary<string, object> parameters, JsonReference references)
    {
      Practitioner practitionerResource = new Practitioner();
      if (references.PractitionerResource.StartsWith("Practitioner/"))
      {
        practitionerResource.Id = references.PractitionerResource.Replace("Practitioner/", "");
      }
      var taxCode = new Identifier()
      {
        Use = Identifier.IdentifierUse.Official,
        System = "urn:oid:2.16.840.1.113883.2.9.4.3.2",
        Value = dataRepository.GetPractitioner().CodiceFiscale
      };
      practitionerResource.Identifier.Add(taxCode);
      if (dataRepository.GetPractitioner().CodiceRegionale != null && dataRepository.GetPractitioner().CodiceRegionale.Length > 0)
      {
        var regionalId = new Identifier()
        {
          Use = Identifier.IdentifierUse.Official,
          System = "urn:oid:2.16.840.1.113883.2.9.2.50.4.2",
          Value = dataRepository.GetPractitioner().CodiceRegionale
        };
        practitionerResource.Identifier.Add(regionalId);
      }
      else
      {
        throw new Exception("Codice Regionale del medico obbligatorio.");
      }
      var name = new HumanName()
      {
        Text = dataRepository.GetPractitioner().Cognome + " " + dataRepository.GetPractitioner().Nome,
        Given = new string[] { dataRepository.GetPractitioner().Nome },
        Family = dataRepository.GetPractitioner().Cognome
      };
      practitionerResource.Name.Add(name);

      List<Coding> type = new List<Coding>();
      if (dataRepository.GetPractitioner().Contratto == TipoContratto.Medico)
      {
        type.Add(new Coding()
        {
          System = "urn:oid:2.16.840.1.113883.2.9.5.1.111",
          Code = "MMG",
          Display = "Medico di medicina generale"
        });
      }
      else if (dataRepository.GetPractitioner().Contratto == TipoContratto.Pediatra)
      {
        type.Add(new Coding()
        {
          System = "urn:oid:2.16.840.1.113883.2.9.5.1.111",
          Code = "PLS",
          Display = "Pediatra di Libera Scelta"
        });
      }
      // The qualification is always present but has no coding for contracts other than Medico and
      // Pediatra.
      practitionerResource.Qualification = new List<Practitioner.QualificationComponent>();
      var qualification = new Practitioner.QualificationComponent()
      {
        Code = new CodeableConcept()
        {
          Coding = type
        }
      };
      // The MGI identifier is added only for a real value. Empty and "NOMGI" leave the
      // qualification without identifiers.
      if (!string.IsNullOrEmpty((string)parameters["MGI"]) && ((string)parameters["MGI"]) != "NOMGI")
      {
        qualification.Identifier = new List<Identifier>()
        {
          new Identifier()
          {
            System = "urn:oid:2.16.840.1.113883.2.9.2.50" + dataRepository.GetPractitioner().CodiceAsl + ".4.15",
            Value = (string)parameters["MGI"]
          }
        };
      }
      practitionerResource.Qualification.Add(qualification);
      return practitionerResource;
    }

    /// <summary>
    /// The organization is identified only by CodiceRegione + CodiceAsl, which also serves as its
    /// name. No Id is ever set, so callers always POST it.
    /// </summary>
    private Organization GetResourcePractitionerOrganization()
    {
      Organization practitionerOrganization = new Organization();
      var id = new Identifier()
      {
        Use = Identifier.IdentifierUse.Official,
        System = "urn:oid:2.16.840.1.113883.2.9.4.1.1",
        Value = dataRepository.GetPractitioner().CodiceRegione + dataRepository.GetPractitioner().CodiceAsl
      };
      practitionerOrganization.Identifier.Add(id);
      practitionerOrganization.Name = id.Value;
      return practitionerOrganization;
    }

    /// <summary>
    /// Adds one "encounter" activity per access by this patient. Accesses with a medical visit
    /// (A01) carry a diagnosis reason, and accesses without one (A03) carry a second coding for
    /// phone (A05) or other (A04) prescriptions. Any exception stops the section with a log line,
    /// keeping the activities already added.
    /// </summary>
    private void GetSectionAccessi(IIdMw idPaziente, CarePlan carePlan, JsonReference reference)
    {
      try
      {
        var visite = ((List<Visita>)dataRepository.GetData(myDataTypes.Accessi)).FindAll(acc => acc.IdPaziente.IdStr == idPaziente.IdStr);
        foreach (var ricItem in visite)
        {
          var activity = new CarePlan.ActivityComponent();
          SetActivityProgress(carePlan, activity, ricItem.IdMedico.IdStr, reference.PractitionerResource);
          Tuple<string, string> tuple = GetSecondoLivelloAccesso(ricItem);
          var coding = new List<Coding>();
          coding.Add(new Coding()
          {
            System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.2.1",
            Version = "1",
            Code = tuple.Item1,
            Display = tuple.Item2
          });
          if (tuple.Item1 == "A03")
          {
            if (ricItem.IdPrestazioneOvisita.ToLower() == "td")
            {
              coding.Add(new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.2.2",
                Version = "1",
                Code = "A05",
                Display = "Accesso telefonico per prescrizioni"
              });
            }
            else
            {
              coding.Add(new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.2.2",
                Version = "1",
                Code = "A04",
                Display = "Accesso per prescrizioni"
              });
            }
          }
          activity.Detail = new CarePlan.DetailComponent()
          {
            Performer = carePlan.Contributor,
            Scheduled = new Timing()
            {
              EventElement = new List<FhirDateTime>()
              {
                new FhirDateTime(ricItem.DataEffettuazione.ToUniversalTime())
              }
            },
            Status = CarePlan.CarePlanActivityStatus.Completed,
            Category = new CodeableConcept { Text = "encounter" },
            Code = new CodeableConcept()
            {
              Coding = coding
            }
          };
          if (tuple.Item1 == "A01")
          {
            Coding codingDiag;
            // A diagnosis in the form "[X12] text" gives Code "X12" and Display "text". Without
            // brackets a fixed default reason is used.
            if (ricItem.Icd9Diagnosi == null || !ricItem.Icd9Diagnosi.Contains("["))
            {
              codingDiag = new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.6.142",
                Version = "1",
                Code = "-48",
                Display = "Chiarimenti/discussione su motivi incontro."
              };
            }
            else
            {
              string codiceICD = ricItem.Icd9Diagnosi.Split('[', ']')[1];
              codingDiag = new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.6.103",
                Version = "1",
                Code = codiceICD,
                Display = ricItem.Icd9Diagnosi.Substring(ricItem.Icd9Diagnosi.IndexOf("]") + 1).Trim()
              };
            }
            var reasons = new List<CodeableConcept>()
            {
              new CodeableConcept()
              {
                Coding = new List<Coding>
                {
                  codingDiag
                }
              }
            };
            activity.Detail.ReasonCode = reasons;
          }
          carePlan.Activity.Add(activity);
        }
      }
      catch (Exception)
      {
        Logger.Error("Errore estrazione accessi " + idPaziente.IdStr);
      }
    }

    /// <summary>
    /// Sets the activity's progress note, whose author and text show who performed it. An empty
    /// performer or the value 0000009 counts as the current practitioner, giving text C.1.1 with
    /// authorReference. Another doctor or pediatrician found on the server by tax code gives C.1.2
    /// with that practitioner as author. Any other outcome falls back to C.1.1.
    /// </summary>
    private void SetActivityProgress(CarePlan carePlan, CarePlan.ActivityComponent ricComponent, String performerId, String authorReference)
    {
      Logger.Debug("PerformerId " + performerId);
      if (performerId == "0000009" || String.IsNullOrEmpty(performerId))
      {
        performerId = practitionerId.IdStr;
      }
      String mgiRef = authorReference;
      if (performerId != practitionerId.IdStr)
      {
        try
        {
          IUser user = new MilleBridge.Adapter.UserAdapter(connectionParams).GetUserFromId(performerId);
          if (user.Tipo == TipoUtente.Medico || user.Tipo == TipoUtente.Pediatra)
          {
            OperationOutcome oo = null;
            var searchParams = new string[] { "identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + user.CodiceFiscale };
            var practitioners = fhirService.Search<Practitioner>(searchParams, out oo);
            if (practitioners != null && practitioners.Total > 0)
            {
              // When several practitioners match, the one with the highest numeric Id is chosen. A
              // non-numeric Id makes Convert.ToInt32 throw, and the catch below then falls back to
              // the current practitioner.
              Practitioner performer = (Practitioner)practitioners.Entry.FindAll(en => en.Resource.GetType() == typeof(Practitioner)).OrderByDescending(ord => Convert.ToInt32(ord.Resource.Id)).FirstOrDefault().Resource;
              mgiRef = "Practitioner/" + performer.Id;
            }
            else if (practitioners != null && practitioners.Total == 0)
            {
              performerId = practitionerId.IdStr;
            }
            else
            {
              performerId = practitionerId.IdStr;
            }
          }
          else
          {
            performerId = practitionerId.IdStr;
          }
        }
        catch (Exception ex)
        {
          performerId = practitionerId.IdStr;
          Logger.Error(ex);
        }
        // In every fallback mgiRef still equals authorReference, so the text C.1.1 always comes
        // with the current practitioner's reference.
        ricComponent.Progress = new List<Annotation>()
        {
          new Annotation()
          {
            Author = new ResourceReference()
            {
              Reference = mgiRef
            },
            Text = performerId != practitionerId.IdStr ? "C.1.2" : "C.1.1"
          }
        };
        return;
      }
      ricComponent.Progress = new List<Annotation>()
      {
        new Annotation()
        {
          Author = new ResourceReference()
          {
            Reference = authorReference
          },
          Text = "C.1.1"
        }
      };
    }

    /// <summary>
    /// Adds one "encounter" activity per home-care record of this patient whose service id is in
    /// the ADI/ADP table; other records are skipped. The code pairs the table's code with the fixed
    /// "ES" coding. The reason comes from a bracketed code in the note, or else from the table's
    /// icpc2 value.
    /// </summary>
    private void GetSectionAdiAdp(IIdMw idPaziente, CarePlan carePlan, JsonReference reference)
    {
      try
      {
        var adiadp = ((List<PPIP>)dataRepository.GetData(myDataTypes.AdiAdp)).FindAll(pp => pp.IdPaziente.IdStr == idPaziente.IdStr);

        foreach (PPIP item in adiadp)
        {
          Ppip t = Transcode.ADIADP.Find(p => p.rowid == item.IdPrestazioneOvisita);
          if (t != null)
          {
            var activity = new CarePlan.ActivityComponent();
            SetActivityProgress(carePlan, activity, item.Esecutore, reference.PractitionerResource);

            Coding coding = null;
            if (!string.IsNullOrEmpty(item.Nota) && item.Nota.Contains("[") && item.Nota.Contains("]"))
            {
              string codiceICD = item.Nota.Split('[', ']')[1];
              coding = new Coding() { System = "urn:oid:2.16.840.1.113883.6.103", Version = "1", Code = codiceICD, Display = item.Nota.Substring(item.Nota.IndexOf("]") + 1).Trim() };
            }
            else
            {
              coding = new Coding() { System = "urn:oid:2.16.840.1.113883.6.142", Version = "1", Code = t.icpc2, Display = Transcode.icpc2Dict[t.icpc2] };
            }

            activity.Detail = new CarePlan.DetailComponent()
            {
              Performer = carePlan.Contributor,
              Scheduled = new Timing()
              {
                EventElement = new List<FhirDateTime>()
                {
                  new FhirDateTime(item.DataEffettuazione.ToUniversalTime())
                }
              },
              Status = CarePlan.CarePlanActivityStatus.Completed,
              Category = new CodeableConcept { Text = "encounter" },
              Code = new CodeableConcept()
              {
                Coding = new List<Coding>()
                {
                  new Coding()
                  {
                    System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.9.1",
                    Version = "1",
                    Code = t.code,
                    Display = t.display
                  },
                  new Coding()
                  {
                    System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.9.2",
                    Version = "1",
                    Code = "ES",
                    Display = "Esclusivamente sanitaria"
                  }
                }
              },
              ReasonCode = new List<CodeableConcept>()
              {
                new CodeableConcept()
                {
                  Coding = new List<Coding>()
                  {
                    coding
                  }
                }
              }
            };
            carePlan.Activity.Add(activity);
          }
        }
      }
      catch (Exception)
      {
        Logger.Error("Errore estrazione adi adp " + idPaziente.IdStr);
      }
    }

    /// <summary>
    /// Adds one "drug" activity per vaccination of this patient. An already sent Immunization id is
    /// reused as the outcome reference; otherwise a fresh urn:uuid is used, which GetBundleFlussi
    /// later turns into a new Immunization. The description string is what the merge compares to
    /// detect local changes.
    /// </summary>
    private void GetSectionImmunization(IIdMw idPaziente, CarePlan carePlan, JsonReference reference)
    {
      try
      {
        var thisPatientImmunizations = ((List<Vaccino>)dataRepository.GetData(myDataTypes.Vaccini)).FindAll(pp => pp.IdPazienteMw.IdStr == idPaziente.IdStr);

        foreach (Vaccino item in thisPatientImmunizations)
        {
          var activity = new CarePlan.ActivityComponent();
          SetActivityProgress(carePlan, activity, item.IdMedicoResponsabile?.IdStr, reference.PractitionerResource);
          Tuple<string, string> catRischio = new Tuple<string, string>("CR24", "Altro");
          // The risk category defaults to CR24 "Altro" and is replaced by whatever the repository
          // finds for this vaccination.
          catRischio = dataRepository.GetCategoriaRischio(item, catRischio);

          if (item.CodiceInvio != null && item.CodiceInvio.StartsWith("Immunization"))
          {
            activity.OutcomeReference.Add(new ResourceReference()
            {
              Reference = item.CodiceInvio.Trim()
            });
          }
          else
          {
            //Store Immu reference at step1 and reuse it at step2
            activity.OutcomeReference.Add(new ResourceReference()
            {
              Reference = "urn:uuid:" + Guid.NewGuid()
            });
          }
          // The description joins name, code, site, route, lot, risk category, day of month,
          // ASL-supplied flag and first reason. Changing any of these changes the description,
          // which the merge and DeleteImmunizations treat as a local change.
          string completedString = item.Descrizione + " (" + item.CodiceCodifa + ") " + item.SitoInoculo + " " + item.ViaDiSomministrazione + " " + item.Lotto + " " +
            item.CodiceCatRischio + " " + item.DataEsecuzione.Value.Day + " " + (item.FornitoDaAsl == true ? "1" : "0") + " " +
            (item.MotivoVaccinazione.Count > 0 ? item.MotivoVaccinazione[0] : "");
          if (item.Luogo == LuogoEsecuzioneVaccino.NonEseguito)
          {
            completedString = "NON ESEGUITO - " + completedString;
          }
          activity.Detail = new CarePlan.DetailComponent()
          {
            Performer = carePlan.Contributor,
            Category = new CodeableConcept { Text = "drug" },
            Status = CarePlan.CarePlanActivityStatus.Completed,
            Description = completedString,
            Code = new CodeableConcept
            {
              Coding = new List<Coding>
              {
                new Coding
                {
                  System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.12",
                  Version = "1",
                  Code = catRischio.Item1,
                  Display = catRischio.Item2
                },
                new Coding()
                {
                  System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.13",
                  Version = "1",
                  Code = item.FornitoDaAsl == true ? "MP01" : "MP03",
                  Display = (item.FornitoDaAsl == true ? "Vaccinazione a carico SSN" : "Pagamento integrale a carico dell'assistito")
                }
              }
            }
          };
          // Uses the same extension parsing as GetResourceImmunization, so "4" and "5" add the
          // registered-only and outside-region codings that make the Immunization place "3".
          string vaccinoExt = (string)dataRepository.storage.ScalarExecute("select valore from cart_virtual where item_id='vaccino_ext' AND virtual_sub_id='" + item.Id?.Replace("'", "''") + "' AND virtual_id='vaccino' ");
          if (vaccinoExt != null && vaccinoExt.Length > 10)
          {
            vaccinoExt = vaccinoExt.Substring(10).PadRight(3, ' ').Substring(0, 3).TrimEnd();
          }
          if (!string.IsNullOrEmpty(vaccinoExt))
          {
            if (vaccinoExt == "4")
            {
              activity.Detail.Code.Coding.Add(new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.5",
                Code = "SR",
                Display = "Solo registrato"
              });
            }
            if (vaccinoExt == "5")
            {
              activity.Detail.Code.Coding.Add(new Coding()
              {
                System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.5",
                Code = "FR",
                Display = "Somministrato fuori regione"
              });
            }
          }
          // For female patients the first character of the raw extension value becomes the
          // pregnancy state, with "0" when it is empty. Any character other than "0" or "1" gets
          // the third display.
          if (dataRepository.GetPatient(idPaziente).Sesso == Sesso.Femmina)
          {
            string statoGravidanza = GetVaccineExt(item);
            if (statoGravidanza.Length >= 1)
            {
              statoGravidanza = statoGravidanza.Substring(0, 1).Trim();
            }
            if (String.IsNullOrEmpty(statoGravidanza.Trim()))
            {
              statoGravidanza = "0";
            }
            activity.Detail.Code.Coding.Add(new Coding()
            {
              System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.19",
              Code = statoGravidanza,
              Display = statoGravidanza == "0" ? "Donna non in gravidanza" : statoGravidanza == "1" ? "Donna in gravidanza" : "Donna che non esclude la gravidanza"
            });
          }
          // The local vaccination id is attached so GetBundleFlussi can find the vaccination for
          // this activity.
          activity.Detail.AddAnnotation(item.Id);
          carePlan.Activity.Add(activity);
        }
      }
      catch (Exception)
      {
        Logger.Error("Errore estrazione vaccini " + idPaziente.IdStr);
      }
    }

    /// <summary>
    /// Adds one "other" activity per indicator of this patient. The outcome reference is the id
    /// stored for the indicator's code in this period, or a fresh urn:uuid. The indicator's Id is
    /// set to that reference so GetBundleFlussi can match it back. An indicator whose value or
    /// effective time has an unexpected type is skipped.
    /// </summary>
    private void GetSectionPattiAziendali(IIdMw idPaziente, CarePlan carePlan, JsonReference references)
    {
      var pattiAziendali = (List<PattiAziendali>)dataRepository.GetData(myDataTypes.PattiAziendali);
      if ((pattiAziendali != null ? pattiAziendali.FirstOrDefault() : null) == null)
      {
        return;
      }
      pattiAziendali = pattiAziendali.FindAll(bim => bim.PatientId.IdStr == idPaziente.IdStr);
      if (pattiAziendali.FirstOrDefault() == null)
      {
        return;
      }
      foreach (PattiAziendali item in pattiAziendali)
      {
        string guid = "urn:uuid:" + Guid.NewGuid().ToString();
        var activity = new CarePlan.ActivityComponent();
        // Stored ids are keyed by the first coding's code, so an indicator keeps the same outcome
        // reference across runs in the same period.
        if (references.Data[dataInizio.ToShortDateString()].PattiAziendali != null && references.Data[dataInizio.ToShortDateString()].PattiAziendali.ContainsKey(item.Code.Coding[0].Code))
        {
          guid = references.Data[dataInizio.ToShortDateString()].PattiAziendali[item.Code.Coding[0].Code];
        }
        item.Id = guid;
        activity.OutcomeReference.Add(new ResourceReference()
        {
          Reference = guid
        });
        string numerator = String.Empty, denominator = String.Empty;
        try
        {
          // Values become description text. A quantity gives "12" plus its unit. A range of 1 to 5
          // mg gives "1/5" and "mg". A ratio of 12 over 40 gives "12 / 40". Any other value type
          // fails the Ratio cast and the indicator is skipped.
          if (item.Value is SimpleQuantity quantity)
          {
            numerator = quantity.Value.ToString();
            denominator = quantity.Unit;
          }
          else if (item.Value is FhirString)
          {
            numerator = ((FhirString)item.Value).Value;
          }
          else if (item.Value is Range)
          {
            numerator = ((Range)item.Value).Low.Value.ToString() + "/" + ((Range)item.Value).High.Value.ToString();
            denominator = ((Range)item.Value).Low.Unit;
          }
          else//Ratio
          {
            numerator = ((Ratio)item.Value).Numerator.Value.ToString() + " / " + ((Ratio)item.Value).Denominator.Value.ToString();
          }
          activity.Detail = new CarePlan.DetailComponent()
          {
            Performer = carePlan.Contributor,
            Category = new CodeableConcept { Text = "other" },
            Status = CarePlan.CarePlanActivityStatus.Completed,
            Description = item.Code.Coding[0].Display + " " + numerator + " " + denominator
          };
          // An empty performer always resolves to the current practitioner, so indicator
          // activities always carry C.1.1.
          SetActivityProgress(carePlan, activity, "", references.PractitionerResource);
          if (item.Effective != null)
          {
            DateTimeOffset? dto = ((FhirDateTime)item.Effective).ToDateTimeOffset();
            if (dto != null)
            {
              activity.Detail.Scheduled = new Timing()
              {
                EventElement = new List<FhirDateTime>()
                {
                  new FhirDateTime((DateTimeOffset)dto)
                }
              };
            }
          }
          // The tuple carries the indicator id and the contributors that GetBundleFlussi reads
          // back when it builds the Observation.
          activity.Detail.AddAnnotation(new Tuple<string, List<ResourceReference>>(item.Id, carePlan.Contributor));
          carePlan.Activity.Add(activity);
        }
        catch (Exception)
        {
          //se non RISULTATO -> non inviare
        }
      }
    }

    /// <summary>
    /// Adds "procedure" activities for this patient's procedures and health checks. Procedures are
    /// looked up in the pediatric table for a Pediatra contract and in the general table otherwise,
    /// falling back to Y100 or Y99 "Altro". Health checks are added only when their code is in the
    /// table. Any exception stops both loops with a log line.
    /// </summary>
    private void GetSectionPpip(IIdMw idPaziente, CarePlan carePlan, JsonReference reference)
    {
      try
      {
        Ppip part = null;
        String ppipSystem = string.Empty;
        var ppipsp = ((List<PPIP>)dataRepository.GetData(myDataTypes.Ppip)).FindAll(pp => pp.IdPaziente.IdStr == idPaziente.IdStr);
        foreach (PPIP item in ppipsp)
        {
          var activity = new CarePlan.ActivityComponent();
          SetActivityProgress(carePlan, activity, item.Esecutore, reference.PractitionerResource);
          if (dataRepository.GetPractitioner().Contratto == TipoContratto.Pediatra)
          {
            ppipSystem = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.8.2";
            part = Transcode.PpipPLS.FindAll(p => p.rowid == item.IdPrestazioneOvisita).DefaultIfEmpty(new Ppip() { code = "Y100", display = "Altro" }).FirstOrDefault();
          }
          else
          {
            ppipSystem = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.8.1";
            part = Transcode.Ppip.FindAll(p => p.rowid == item.IdPrestazioneOvisita).DefaultIfEmpty(new Ppip() { code = "Y99", display = "Altro" }).FirstOrDefault();
          }
          Coding coding = null;
          if (!string.IsNullOrEmpty(item.Nota) && item.Nota.Contains("[") && item.Nota.Contains("]"))
          {
            string codiceICD = item.Nota.Split('[', ']')[1];
            coding = new Coding() { System = "urn:oid:2.16.840.1.113883.6.103", Version = "1", Code = codiceICD, Display = item.Nota.Substring(item.Nota.IndexOf("]") + 1).Trim() };
          }
          else
          {
            // The reason is the bracketed note code when present. Otherwise it is the table's
            // icpc2 code, or "-69" when the table row has none.
            if (part.icpc2 != null)
            {
              coding = new Coding() { System = "urn:oid:2.16.840.1.113883.6.142", Version = "1", Code = part.icpc2, Display = Transcode.icpc2Dict[part.icpc2] };
            }
            else
            {
              coding = new Coding() { System = "urn:oid:2.16.840.1.113883.6.142", Version = "1", Code = "-69", Display = Transcode.icpc2Dict["-69"] };
            }
          }
          activity.Detail = new CarePlan.DetailComponent()
          {
            Performer = carePlan.Contributor,
            Scheduled = new Timing()
            {
              EventElement = new List<FhirDateTime>()
              {
                new FhirDateTime(item.DataEffettuazione.ToUniversalTime())
              }
            },
            Status = CarePlan.CarePlanActivityStatus.Completed,
            Category = new CodeableConcept { Text = "procedure" },
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>()
              {
                new Coding()
                {
                  System = ppipSystem,
                  Version = "1",
                  Code = part.code,
                  Display = part.display
                }
              }
            },
            ReasonCode = new List<CodeableConcept>()
            {
              new CodeableConcept()
              {
                Coding = new List<Coding>()
                {
                  coding
                }
              }
            }
          };
          carePlan.Activity.Add(activity);
          // A patient met here who is not yet in patientList is appended to it.
          if (!patientList.Contains(item.IdPaziente))
          {
            patientList.Add(item.IdPaziente);
          }
        }

        var bilanci = ((List<Accertamento>)dataRepository.GetData(myDataTypes.BilanciSalute)).FindAll(pp => pp.IdPazienteMw.IdStr == idPaziente.IdStr);
        foreach (Accertamento item in bilanci)
        {
          CodingElement b = Transcode.BilanciSalute.Find(bil => bil.rowid == item.CodiceAccertamento);
          if (b != null)
          {
            var activity = new CarePlan.ActivityComponent();
            SetActivityProgress(carePlan, activity, item.IdMedico.IdStr, reference.PractitionerResource);
            activity.Detail = new CarePlan.DetailComponent()
            {
              Performer = carePlan.Contributor,
              Scheduled = new Timing()
              {
                EventElement = new List<FhirDateTime>()
                {
                  new FhirDateTime(item.DataRegistrazione.Value.ToUniversalTime())
                }
              },
              Status = CarePlan.CarePlanActivityStatus.Completed,
              Category = new CodeableConcept { Text = "procedure" },
              Code = new CodeableConcept()
              {
                Coding = new List<Coding>()
                {
                  new Coding()
                  {
                    System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.8.2",
                    Version = "1",
                    Code = b.code,
                    Display = b.display
                  }
                }
              }
            };
            carePlan.Activity.Add(activity);
          }
        }
      }
      catch (Exception)
      {
        Logger.Error("Errore estrazione ppip  " + idPaziente.IdStr);
      }
    }

    /// <summary>
    /// Adds one "observation" activity per hospital admission of this patient, coded as diagnostic
    /// hypothesis "02" plus the admission type from GetTipoRicovero. The reason is the problem the
    /// repository links to the admission. The schedule is a Period with only a start date.
    /// </summary>
    private void GetSectionRicoveri(IIdMw idPaziente, CarePlan carePlan, JsonReference reference)
    {
      try
      {

        var ricoveri = ((List<Accertamento>)dataRepository.GetData(myDataTypes.Ricoveri)).FindAll(ric => ric.IdPazienteMw.IdStr == idPaziente.IdStr);

        foreach (var ricItem in ricoveri)
        {
          var mwImpegnative = dataRepository.GetImpegnativeRicovero(ricItem);
          var activity = new CarePlan.ActivityComponent();
          SetActivityProgress(carePlan, activity, ricItem.IdMedico.IdStr, reference.PractitionerResource);
          Tuple<string, string> tupleTipoRicovero = GetTipoRicovero(ricItem, mwImpegnative);
          Tuple<string, string> problemaRicovero = dataRepository.GetProblemaRicovero(idPaziente, ricItem);

          activity.Detail = new CarePlan.DetailComponent()
          {
            Performer = carePlan.Contributor,
            Scheduled = new Period()
            {
              Start = ricItem.DataRegistrazione.Value.ToString("yyyy-MM-dd")
            },
            Status = CarePlan.CarePlanActivityStatus.Completed,
            Category = new CodeableConcept { Text = "observation" },
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>()
              {
                new Coding()
                {
                  System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.1.1",
                  Version = "1",
                  Code = "02",
                  Display = "Ipotesi diagnostica"
                },
                new Coding()
                {
                  System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.1.2",
                  Version = "1",
                  Code = tupleTipoRicovero.Item1,
                  Display = tupleTipoRicovero.Item2
                }
              }
            },
            ReasonCode = new List<CodeableConcept>()
            {
              new CodeableConcept()
              {
                Coding = new List<Coding>()
                {
                  new Coding()
                  {
                    System = "urn:oid:2.16.840.1.113883.6.103",
                    Version = "1",
                    Code = problemaRicovero.Item1,
                    Display = problemaRicovero.Item2
                  }
                }
              }
            }
          };
          carePlan.Activity.Add(activity);
        }
      }
      catch (Exception)
      {
        Logger.Error("Errore estrazione ricovero " + idPaziente.IdStr);
      }
    }

    /// <summary>
    /// Adds one "encounter" home-visit activity per visit of this patient, except on days that also
    /// have an ADI/ADP record for the patient. Days are compared as short-date strings. The section
    /// has no catch, so a failure here reaches GetBundleFlussi's outer catch and marks the period
    /// as an extraction error.
    /// </summary>
    private void GetSectionVisiteDomiciliari(IIdMw idPaziente, CarePlan carePlan, JsonReference reference)
    {
      var visiteDom = (List<Visita>)dataRepository.GetData(myDataTypes.VisiteDomiciliari);
      List<string> adiadpDates = new List<string>();
      var adiadp = ((List<PPIP>)dataRepository.GetData(myDataTypes.AdiAdp)).FindAll(pp => pp.IdPaziente.IdStr == idPaziente.IdStr && pp.IdPaziente.IdStr == idPaziente.IdStr);
      adiadpDates.AddRange(adiadp.Select(a => a.DataEffettuazione.ToShortDateString()).Distinct());
      var visite = visiteDom.FindAll(acc => acc.IdPaziente.IdStr == idPaziente.IdStr);
      foreach (var ricItem in visite)
      {
        if (!adiadpDates.Contains(ricItem.DataEffettuazione.ToShortDateString()))
        {
          Coding codingDiag;
          if (ricItem.Icd9Diagnosi == null || !ricItem.Icd9Diagnosi.Contains("["))
          {
            codingDiag = new Coding()
            {
              System = "urn:oid:2.16.840.1.113883.6.142",
              Version = "1",
              Code = "-48",
              Display = "Chiarimenti/discussione su motivi incontro."
            };
          }
          else
          {
            string codiceICD = ricItem.Icd9Diagnosi.Split('[', ']')[1];
            codingDiag = new Coding()
            {
              System = "urn:oid:2.16.840.1.113883.6.103",
              Version = "1",
              Code = codiceICD,
              Display = ricItem.Icd9Diagnosi.Substring(ricItem.Icd9Diagnosi.IndexOf("]") + 1).Trim()
            };
          }

          var activity = new CarePlan.ActivityComponent();
          SetActivityProgress(carePlan, activity, ricItem.IdMedico.IdStr, reference.PractitionerResource);
          activity.Detail = new CarePlan.DetailComponent()
          {
            Performer = carePlan.Contributor,
            Scheduled = new Timing()
            {
              EventElement = new List<FhirDateTime>()
              {
                new FhirDateTime(ricItem.DataEffettuazione.ToUniversalTime())
              }
            },
            Status = CarePlan.CarePlanActivityStatus.Completed,
            Category = new CodeableConcept { Text = "encounter" },
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>()
              {
                new Coding()
                {
                  System = "urn:oid:2.16.840.1.113883.2.9.2.50.6.14.7.1",
                  Version = "1",
                  Code = "DD",
                  Display = "Visita a domicilio"
                }
              }
            },
            ReasonCode = new List<CodeableConcept>()
            {
              new CodeableConcept()
              {
                Coding = new List<Coding>()
                {
                  codingDiag
                }
              }
            }
          };
          carePlan.Activity.Add(activity);
        }
      }
    }

    /// <summary>
    /// Merges the freshly built CarePlan with the one on the server. Activities are marked as
    /// changed with a true annotation, and SendPatientImmunizations sends the bundle only if at
    /// least one activity carries that mark. Without a known server CarePlan, every activity is
    /// marked. With one, it also queues cancellations or rewrites of Immunizations and Observations
    /// that no longer match.
    /// </summary>
    private void MergeLocalCareplanWithOnline(Bundle localBundle, DateTime dataInizio, JsonReference references, IIdMw patientId)
    {
      bool isNewCareplan = true;
      CarePlan remoteCareplan = null;
      CarePlan localCareplan = (CarePlan)localBundle.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource;
      if (references.Data[dataInizio.ToShortDateString()].ResourceId.StartsWith("CarePlan/"))
      {
        var remoteResource = fhirService.Read<CarePlan>(references.Data[dataInizio.ToShortDateString()].ResourceId);

        if (remoteResource is CarePlan)
        {
          remoteCareplan = (CarePlan)remoteResource;
        }
        else
        {
          // A read that returns anything other than a CarePlan is turned into a connection error,
          // which GetBundleFlussi records for the period.
          throw new Exception("Problemi di connessione al server.");
        }

        if (remoteCareplan != null)
        {
          // A completed server plan makes the local one completed too, and no activity is marked
          // in that case.
          if (remoteCareplan.Status == RequestStatus.Completed)
          {
            localCareplan.Status = RequestStatus.Completed;
          }
          else if (localCareplan.Activity.Count() != remoteCareplan.Activity.Count())
          {
            // When the activity counts differ, every local activity is marked as changed. They are
            // appended to the server copy, which is not itself sent.
            foreach (var activity in localCareplan.Activity)
            {
              activity.AddAnnotation(true);
              remoteCareplan.Activity.Add(activity);
            }
          }
          else
          {
            foreach (var activity in localCareplan.Activity)
            {
              // A remote activity matches when it has the same category, and either is on hold or
              // has the same description, and has a null code or the same first codes. Drug and
              // indicator activities skip the schedule test; others also need an equal schedule.
              var previousActivities = remoteCareplan.Activity.Where(cp => cp.Detail.Category.Matches(activity.Detail.Category) &&
                (cp.Detail.Status == CarePlan.CarePlanActivityStatus.OnHold ||
              cp.Detail.Status != CarePlan.CarePlanActivityStatus.OnHold && cp.Detail.Description == activity.Detail.Description) &&
              (cp.Detail.Code == null ||
              (cp.Detail.Code.Coding.Count == 2 && cp.Detail.Code.Coding[0].Code == activity.Detail.Code.Coding[0].Code && cp.Detail.Code.Coding[1].Code == activity.Detail.Code.Coding[1].Code) ||
              cp.Detail.Code.Coding[0].Code == activity.Detail.Code.Coding[0].Code) && (cp.Detail.Category.Text == "drug" || cp.Detail.Category.Text == "other" || (cp.Detail.Scheduled != null && (cp.Detail.Scheduled.Matches(activity.Detail.Scheduled)))));
              // An activity with no remote match is marked as changed.
              if (previousActivities.Count() <= 0)
              {
                activity.AddAnnotation(true);
                remoteCareplan.Activity.Add(activity);
                isNewCareplan = false;
              }
              else
              {
                // A match that is on hold on the server passes its description and status to the
                // local activity, so the held state is kept.
                if (previousActivities.FirstOrDefault().Detail.Status == CarePlan.CarePlanActivityStatus.OnHold)
                {
                  activity.Detail.Description = previousActivities.FirstOrDefault().Detail.Description;
                  activity.Detail.Status = previousActivities.FirstOrDefault().Detail.Status;
                }
              }
            }
          }
        }

        DeleteImmunizations(localBundle, references, remoteCareplan, localCareplan, patientId);
        DeleteObservations(localBundle, references, remoteCareplan, localCareplan);
        dataRepository.SetReferences(patientId, references);
      }
      else
      {
        isNewCareplan = false;
        foreach (var activity in localCareplan.Activity)
        {
          activity.AddAnnotation(true);
        }
      }
      if (!isNewCareplan) //Se è new la lascio uguale di Default
      {
        localBundle.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource = localCareplan; //merge local and online
      }
    }

    /// <summary>
    /// For each vaccination activity on the server, decides whether its Immunization must be
    /// rewritten. A server Immunization that is still Completed and has no local counterpart is PUT
    /// back as entered-in-error. When the local activity's description differs, the Immunization is
    /// rebuilt from local data under the same id and PUT. Failures mark the period as a connection
    /// error.
    /// </summary>
    private void DeleteImmunizations(Bundle localBundle, JsonReference references, CarePlan remoteCareplan, CarePlan localCareplan, IIdMw patientId)
    {
      var remoteActivities = remoteCareplan.Activity.Where(cp => cp.Detail.Category.Text == "drug");
      var cpActivity = localCareplan.Activity.Where(cp => cp.Detail.Category.Text == "drug");
      foreach (var remoteImmu in remoteActivities)
      {
        try
        {
          string statoMostrato = cpActivity.ToList().Find(im => im.OutcomeReference.FirstOrDefault().Reference == remoteImmu.OutcomeReference.FirstOrDefault().Reference)?.Detail.Description;
          bool eliminazioneInLocale = remoteImmu.Detail.Description.Equals(statoMostrato); //Solo eliminazione CONSAPEVOLE LOCALE
          // This is true whenever local drug activities exist and the server description differs
          // from the local one, including when no local activity shares the outcome reference.
          bool oldVaccPresenteWithNewDifferent = cpActivity.Count() > 0 && !eliminazioneInLocale; //Per doseStatus countError (Vecchio Vacc + nuovo vacc annullato in locale con status countError prima di inviare)
          if (cpActivity.ToList().Count(im => im.OutcomeReference.FirstOrDefault().Reference == remoteImmu.OutcomeReference.FirstOrDefault().Reference) == 0 || oldVaccPresenteWithNewDifferent)
          {
            Immunization ss = (Immunization)fhirService.Read<Immunization>(remoteImmu.OutcomeReference.FirstOrDefault().Reference);
            if (ss.Status == Immunization.ImmunizationStatusCodes.Completed)
            {
              if (!oldVaccPresenteWithNewDifferent)
              {
                ss.Status = Immunization.ImmunizationStatusCodes.EnteredInError;
              }
              else
              {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("immunizationId", (string)cpActivity.ToList().Find(im => im.OutcomeReference.FirstOrDefault().Reference == remoteImmu.OutcomeReference.FirstOrDefault().Reference)?.Detail.Annotations(typeof(string)).FirstOrDefault());
                parameters.Add("patientId", patientId);
                ss = GetResourceImmunization(parameters, references);
                ss.Id = cpActivity.ToList().Find(im => im.OutcomeReference.FirstOrDefault().Reference == remoteImmu.OutcomeReference.FirstOrDefault().Reference).OutcomeReference.FirstOrDefault().Reference.Replace("Immunization/", "");
              }
              localBundle.Entry.Add(new Bundle.EntryComponent()
              {
                FullUrl = remoteImmu.OutcomeReference.FirstOrDefault().Reference,
                Resource = ss,
                Request = new Bundle.RequestComponent()
                {
                  Method = Bundle.HTTPVerb.PUT,
                  Url = fhirService.BaseUrl + "/" + remoteImmu.OutcomeReference.FirstOrDefault().Reference
                }
              });
            }
          }
        }
        catch (Exception ex)
        {
          Logger.Error(ex);
          references.Data[dataInizio.ToShortDateString()].IsInError = true;
          references.Data[dataInizio.ToShortDateString()].ErrorDescription = "Problemi di connessione al server.";
        }
      }
    }

    /// <summary>
    /// For each indicator activity on the server with no local activity sharing its outcome
    /// reference, reads the Observation. If it is still Registered, a PUT marking it Cancelled is
    /// added. Failures are ignored.
    /// </summary>
    private void DeleteObservations(Bundle localBundle, JsonReference references, CarePlan remoteCareplan, CarePlan localCareplan)
    {
      var remoteActivities = remoteCareplan.Activity.Where(cp => cp.Detail.Category.Text == "other");
      var cpActivity = localCareplan.Activity.Where(cp => cp.Detail.Category.Text == "other");
      foreach (var remoteObs in remoteActivities)
      {
        try
        {
          if (cpActivity.ToList().Count(im => im.OutcomeReference.FirstOrDefault().Reference == remoteObs.OutcomeReference.FirstOrDefault().Reference) == 0)
          {
            Observation ss = (Observation)fhirService.Read<Observation>(remoteObs.OutcomeReference.FirstOrDefault().Reference);
            if (ss.Status == ObservationStatus.Registered)
            {
              references.Data[dataInizio.ToShortDateString()].PattiAziendali.Remove(remoteObs.OutcomeReference.FirstOrDefault().Reference);
              ss.Status = ObservationStatus.Cancelled;
              localBundle.Entry.Add(new Bundle.EntryComponent()
              {
                FullUrl = remoteObs.OutcomeReference.FirstOrDefault().Reference,
                Resource = ss,
                Request = new Bundle.RequestComponent()
                {
                  Method = Bundle.HTTPVerb.PUT,
                  Url = fhirService.BaseUrl + "/" + remoteObs.OutcomeReference.FirstOrDefault().Reference
                }
              });
            }
          }
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Marks the Observation as changed when it has no Id or is Cancelled. It also marks it when
    /// the server copy differs in code, category or value and is not Amended. An Amended server
    /// copy is also marked, and passes its status and comment to the local one. An identical,
    /// non-amended server copy leaves the Observation unmarked.
    /// </summary>
    private void MergeLocalObservationWithOnline(Observation localObservation)
    {
      if (localObservation.Id != null)
      {
        if (localObservation.Status == ObservationStatus.Cancelled)
        {
          localObservation.AddAnnotation(true);
          return;
        }
        Observation remoteObservation = (Observation)fhirService.Read<Observation>("Observation/" + localObservation.Id);
        if (remoteObservation != null)
        {
          if ((localObservation.Code.Coding[0].Code != remoteObservation.Code.Coding[0].Code ||
            !localObservation.Category.Matches(remoteObservation.Category) || !localObservation.Value.Matches(remoteObservation.Value)) && remoteObservation.Status != ObservationStatus.Amended)
          {
            localObservation.AddAnnotation(true);
            return;
          }
          if (remoteObservation.Status == ObservationStatus.Amended)
          {
            localObservation.Status = ObservationStatus.Amended;
            localObservation.Comment = remoteObservation.Comment;
            localObservation.AddAnnotation(true);
          }
        }
      }
      else
      {
        localObservation.AddAnnotation(true);
        return;
      }
    }

    /// <summary>
    /// Builds the indicator-only bundles. Each indicator becomes an Observation entry sorted into
    /// create (POST), update (PUT with an error or a change mark) or unchanged (PUT with FullUrl
    /// cleared). Each non-empty group becomes its own bundle through GetBundlePatti. An empty
    /// indicator list throws NoResultsException.
    /// </summary>
    private void SplitPattiByMethod(List<Bundle> bundles, JsonReference references)
    {
      var PattiAziendaliLocal = (List<PattiAziendali>)dataRepository.GetData(myDataTypes.PattiAziendali);
      if (PattiAziendaliLocal.Count == 0)
      {
        throw new NoResultsException();
      }
      var observationCreare = new List<Bundle.EntryComponent>();
      var observationAggiornare = new List<Bundle.EntryComponent>();
      var observationEliminare = new List<Bundle.EntryComponent>();
      // Random.Next's upper bound is exclusive, so the added indicators get a numerator from 1 to
      // 1599 over a denominator of 1600.
      decimal randomNum = (decimal)new Random().Next(1, 1600);
      // The CREATSIER indicator is appended to the existing list when missing. Its coding system
      // embeds the practitioner's CodiceAsl.
      if (settings.AggiungiIndicatoreNonMGI)
      {
        var ninfo = PattiAziendaliLocal.Find(p => p.Code.Coding[0].Code == "CREATSIER");
        if (ninfo == null)
        {
          PattiAziendaliLocal.Add(new PattiAziendali()
          {
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>
              {
                new Coding
                {
                  Code = "CREATSIER",
                  System = "urn:oid:2.16.840.1.113883.2.9.2.50" + dataRepository.GetPractitioner().CodiceAsl + ".6.3.2",
                  Display = "Numero di pazienti con registrazione della creatinina sierica / numero di assistiti del MMG"
                }
              }
            },
            Value = new Ratio()
            {
              Numerator = new Quantity(randomNum, "", ""),
              Denominator = new Quantity(1600, "", "")
            },
            Id = "urn:uuid:" + Guid.NewGuid().ToString()
          });
        }
      }
      // Each of the ERR, TIME, TIME2 and 6999 options clears the list before adding its own
      // indicator. With several options on, only the last one enabled in this order remains.
      if (settings.AggiungiIndicatoreERR)
      {
        var ninfo = PattiAziendaliLocal.Find(p => p.Code.Coding[0].Code == "ERR");
        if (ninfo == null)
        {
          PattiAziendaliLocal.Clear();
          PattiAziendaliLocal.Add(new PattiAziendali()
          {
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>
              {
                new Coding
                {
                  Code = "ERR",
                  Display = "Indicatore ERR per Test IndicatoriPA_07"
                }
              }
            },
            Value = new Ratio()
            {
              Numerator = new Quantity(randomNum, "", ""),
              Denominator = new Quantity(1600, "", "")
            },
            Id = "urn:uuid:" + Guid.NewGuid().ToString()
          });
        }
      }
      if (settings.AggiungiIndicatoreTIME)
      {
        var ninfo = PattiAziendaliLocal.Find(p => p.Code.Coding[0].Code == "TIME");
        if (ninfo == null)
        {
          PattiAziendaliLocal.Clear();
          PattiAziendaliLocal.Add(new PattiAziendali()
          {
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>
              {
                new Coding
                {
                  Code = "TIME",
                  Display = "Indicatore TIME per Test IndicatoriPA_08"
                }
              }
            },
            Value = new Ratio()
            {
              Numerator = new Quantity(randomNum, "", ""),
              Denominator = new Quantity(1600, "", "")
            },
            Id = "urn:uuid:" + Guid.NewGuid().ToString()
          });
        }
      }
      if (settings.AggiungiIndicatoreTIME2)
      {
        var ninfo = PattiAziendaliLocal.Find(p => p.Code.Coding[0].Code == "TIME2");
        if (ninfo == null)
        {
          PattiAziendaliLocal.Clear();
          PattiAziendaliLocal.Add(new PattiAziendali()
          {
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>
              {
                new Coding
                {
                  Code = "TIME2",
                  Display = "Indicatore TIME2 per Test IndicatoriPA_08"
                }
              }
            },
            Value = new Ratio()
            {
              Numerator = new Quantity(randomNum, "", ""),
              Denominator = new Quantity(1600, "", "")
            },
            Id = "urn:uuid:" + Guid.NewGuid().ToString()
          });
        }
      }
      if (settings.AggiungiIndicatore6999)
      {
        var ninfo = PattiAziendaliLocal.Find(p => p.Code.Coding[0].Code == "6999");
        if (ninfo == null)
        {
          PattiAziendaliLocal.Clear();
          PattiAziendaliLocal.Add(new PattiAziendali()
          {
            Code = new CodeableConcept()
            {
              Coding = new List<Coding>
              {
                new Coding
                {
                  Code = "6999",
                  Display = "Indicatore ERR per Test IndicatoriPA_08"
                }
              }
            },
            Value = new Ratio()
            {
              Numerator = new Quantity(randomNum, "", ""),
              Denominator = new Quantity(1600, "", "")
            },
            Id = "urn:uuid:" + Guid.NewGuid().ToString()
          });
        }
      }

      // Runs before the loop so each indicator's Id is a stored or server id, or a fresh urn:uuid,
      // before the Observations are built from it.
      SyncObservationId(PattiAziendaliLocal, references);
      foreach (PattiAziendali item in PattiAziendaliLocal)
      {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("PattoAziendale", item);
        parameters.Add("practitionerReference", references.PractitionerResource);
        parameters.Add("organizationReferenceForMGI", references.OrganizationResource);
        var resource = Get<Observation>(parameters, references);

        var operation = Bundle.HTTPVerb.POST;
        if (!string.IsNullOrEmpty(resource.Id))
        {
          operation = Bundle.HTTPVerb.PUT;
        }
        // An indicator marked for PUT is sent as Cancelled, whatever its id.
        if (item.HttpMethod == Bundle.HTTPVerb.PUT)
        {
          resource.Status = ObservationStatus.Cancelled;
          operation = Bundle.HTTPVerb.PUT;
          try
          {
            fhirService.Read<Observation>(item.Id);
          }
          catch (Exception)
          {

          }
        }
        // FullUrl keeps a urn:uuid as it is and normalises a server id to "Observation/{id}", so
        // "7" and "Observation/7" both give "Observation/7".
        var tuple = new Tuple<Bundle.EntryComponent, Bundle.HTTPVerb>(new Bundle.EntryComponent()
        {
          FullUrl = item.Id.StartsWith("urn:uuid") ? item.Id : "Observation/" + item.Id.Replace("Observation/", ""),
          Resource = resource,
          Request = new Bundle.RequestComponent()
          {
            Method = operation,
            Url = fhirService.BaseUrl + "/Observation" + (string.IsNullOrEmpty(resource.Id) ? "" : "/" + resource.Id)
          }
        }, operation);
        // Indicators flagged in error skip the server comparison and so carry no change mark from
        // it.
        if (!item.IsInError)
        {
          MergeLocalObservationWithOnline(resource);
        }
        if (tuple.Item2 == Bundle.HTTPVerb.POST) //new resources
        {
          observationCreare.Add(tuple.Item1);
        }
        else
        {
          if (references.Data[dataInizio.ToShortDateString()].IsInError || (bool)resource.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault()) //update: change state || update: new resources
          {
            observationAggiornare.Add(tuple.Item1);
          }
          else //update: already updated resources
          {
            // Clearing FullUrl leaves these entries with no fullUrl; the MessageHeader focus then
            // gets an empty reference for each.
            tuple.Item1.FullUrl = "";
            observationEliminare.Add(tuple.Item1);
          }
        }
      }
      if (observationAggiornare.Count > 0)
      {
        var bundleAggiorna = GetBundlePatti(observationAggiornare, references);
        // Clears the comment on every Observation still Registered. Observations set to Amended by
        // the merge keep the comment copied from the server.
        bundleAggiorna.Entry.Where(obs => obs.Resource is Observation && ((Observation)obs.Resource).Status == ObservationStatus.Registered).ToList().ForEach(o =>
        {
          ((Observation)o.Resource).Status = ObservationStatus.Registered;
          ((Observation)o.Resource).Comment = null;
        });
        bundles.Add(bundleAggiorna);
      }
      if (observationCreare.Count > 0)
      {
        var bundleCrea = GetBundlePatti(observationCreare, references);
        bundleCrea.Entry.Where(obs => obs.Resource is Observation && ((Observation)obs.Resource).Status == ObservationStatus.Registered).ToList().ForEach(o =>
        {
          ((Observation)o.Resource).Status = ObservationStatus.Registered;
          ((Observation)o.Resource).Comment = null;
        });
        bundles.Add(bundleCrea);
      }
      if (observationEliminare.Count > 0)
      {
        var bundleCrea = GetBundlePatti(observationEliminare, references);
        bundleCrea.Entry.Where(obs => obs.Resource is Observation && ((Observation)obs.Resource).Status == ObservationStatus.Registered).ToList().ForEach(o =>
        {
          ((Observation)o.Resource).Status = ObservationStatus.Registered;
          ((Observation)o.Resource).Comment = null;
        });
        bundles.Add(bundleCrea);
      }
    }

    /// <summary>
    /// Gives every indicator an Id. If the stored map for the period already knows every indicator
    /// code, those ids are used and nothing is searched. Otherwise the server is searched once for
    /// this practitioner's Observations in the period. Unknown codes take the most recently updated
    /// Final Observation with the same code, or a fresh urn:uuid. New matches are added to the
    /// stored map and saved.
    /// </summary>
    private void SyncObservationId(List<PattiAziendali> Patti, JsonReference references)
    {
      OperationOutcome oo = null;
      Bundle observations = null;
      bool notCompleteSearch = false;
      foreach (var patto in Patti)
      {
        if (references.Data[dataInizio.ToShortDateString()].PattiAziendali != null && references.Data[dataInizio.ToShortDateString()].PattiAziendali.ContainsKey(patto.Code.Coding[0].Code))
        {
          patto.Id = references.Data[dataInizio.ToShortDateString()].PattiAziendali[patto.Code.Coding[0].Code];
        }
        else
        {
          notCompleteSearch = true;
          break;
        }
      }
      if (!notCompleteSearch)
      {
        //sync solo records non conosciuti!
        return;
      }
      string[] searchParams = new string[] { "performer.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + dataRepository.GetPractitioner().CodiceFiscale,
        "date=ge" + dataInizio.ToString("yyyy-MM-dd"), "date=le" + dataFine.ToString("yyyy-MM-dd")};
      // The server search runs only when SincronizzaObservation is on. Otherwise observations
      // stays null and every unknown indicator gets a new urn:uuid.
      if (settings.SincronizzaObservation)
      {
        try
        {
          observations = fhirService.Search<Observation>(searchParams, out oo);
          if (oo != null)
          {
            // The thrown error is caught just below, so a search error leaves unknown indicators
            // with new urn:uuid values.
            GenerateErrorFromOperationOutcome(oo);
          }
        }
        catch (Exception)
        {
        }
      }
      foreach (var item in Patti)
      {
        if (references.Data[dataInizio.ToShortDateString()].PattiAziendali != null && references.Data[dataInizio.ToShortDateString()].PattiAziendali.ContainsKey(item.Code.Coding[0].Code)) //Ignore search
        {
          item.Id = references.Data[dataInizio.ToShortDateString()].PattiAziendali[item.Code.Coding[0].Code];
        }
        else
        {
          // Only Final Observations count, and the most recently updated one wins when several
          // share the code.
          var foundUrnMatching = observations?.Entry.FindAll(f => ((Observation)f.Resource).Code != null && ((Observation)f.Resource).Status == ObservationStatus.Final && ((Observation)f.Resource).Code.Coding.FirstOrDefault().Code == item.Code.Coding[0].Code).OrderByDescending(ord => ord.Resource.Meta.LastUpdated).FirstOrDefault();
          if (foundUrnMatching != null)
          {
            item.Id = foundUrnMatching.Resource.Id;
            if (references.Data[dataInizio.ToShortDateString()].PattiAziendali == null)
            {
              references.Data[dataInizio.ToShortDateString()].PattiAziendali = new Dictionary<string, string>();
            }
            if (references.Data[dataInizio.ToShortDateString()].PattiAziendali.ContainsKey(item.Code.Coding[0].Code))
            {
              references.Data[dataInizio.ToShortDateString()].PattiAziendali[item.Code.Coding[0].Code] = foundUrnMatching.Resource.Id;
            }
            else
            {
              references.Data[dataInizio.ToShortDateString()].PattiAziendali.Add(item.Code.Coding[0].Code, foundUrnMatching.Resource.Id);
            }
          }
          else
          {
            item.Id = "urn:uuid:" + Guid.NewGuid().ToString();
          }
        }
      }
      // The map belongs to the patient-independent references, so it is saved with a null patient
      // id.
      dataRepository.SetReferences(null, references);
    }

    /// <summary>
    /// Fills in the server CarePlan id when the setting is on and no id is known yet. It searches
    /// by the practitioner's and patient's tax codes within the period and keeps the most recently
    /// updated CarePlan. A server-reported error throws to GetBundleFlussi, which records it.
    /// </summary>
    private void SyncCareplanId(IIdMw patientId, JsonReference references)
    {
      if (!settings.SincronizzaCarePlan)
      {
        return;
      }
      if (references.Data[dataInizio.ToShortDateString()].ResourceId.StartsWith("CarePlan/"))
      {
        return;
      }
      OperationOutcome oo = null;
      var searchParams = new string[] { "performer.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + dataRepository.GetPractitioner().CodiceFiscale,
        "patient.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + dataRepository.GetPatient(patientId).CodiceFiscale,
        "date=ge" + dataInizio.ToString("yyyy-MM-dd"), "date=le" + dataFine.ToString("yyyy-MM-dd")};
      Bundle carePlans = fhirService.Search<CarePlan>(searchParams, out oo);
      if (oo != null)
      {
        GenerateErrorFromOperationOutcome(oo);
      }
      if (carePlans != null && carePlans.Total > 0)
      {
        var carePlan = carePlans.Entry.FindAll(en => en.Resource.GetType() == typeof(CarePlan)).OrderByDescending(ord => ord.Resource.Meta.LastUpdated).FirstOrDefault();
        if (carePlan != null)
        {
          references.Data[dataInizio.ToShortDateString()].ResourceId = "CarePlan/" + carePlan.Resource.Id;
          dataRepository.SetReferences(patientId, references);
        }
      }
    }

    /// <summary>
    /// Resolves the organization's server id when the setting is on and the reference is still a
    /// urn:uuid. The id comes from OrganizationIdStore or from a search on the CodiceRegione +
    /// CodiceAsl identifier, and the first Organization found is used. When nothing is found the
    /// urn:uuid stays and a new Organization is sent.
    /// </summary>
    private void SyncOrganizationResource(JsonReference references)
    {
      if (!settings.SincronizzaMedico)
      {
        return;
      }
      if (references.OrganizationResource.StartsWith("urn:uuid:"))
      {
        // The cache key is the practitioner's tax code, so one search serves all patients built by
        // this instance.
        string idOrgLocale = dataRepository.GetPractitioner().CodiceFiscale;
        if (!OrganizationIdStore.ContainsKey(idOrgLocale))
        {
          OperationOutcome oo = null;
          var searchParams = new string[] { "identifier=urn:oid:2.16.840.1.113883.2.9.4.1.1|" + dataRepository.GetPractitioner().CodiceRegione + dataRepository.GetPractitioner().CodiceAsl};
          Bundle organizations = fhirService.Search<Organization>(searchParams, out oo);
          if (oo != null)
          {
            GenerateErrorFromOperationOutcome(oo);
          }
          if (organizations != null && organizations.Total > 0)
          {
            Organization organization = (Organization)organizations.Entry.Find(en => en.Resource.GetType() == typeof(Organization)).Resource;
            string newValue = "Organization/" + organization.Id;
            references.OrganizationResource = newValue;
            if (!OrganizationIdStore.ContainsKey(idOrgLocale))
            {
              OrganizationIdStore.Add(idOrgLocale, newValue);
            }
            else
            {
              OrganizationIdStore[idOrgLocale] = newValue;
            }
          }
        }
        else
        {
          references.OrganizationResource = OrganizationIdStore[idOrgLocale];
        }
      }
    }

    /// <summary>
    /// With the setting off, the patient always gets a fresh urn:uuid and is sent as new. With it
    /// on and the reference still a urn:uuid, the id comes from PatientIdStore or from a search on
    /// the regional registry id, using the first Patient found. A patient not found keeps the
    /// urn:uuid.
    /// </summary>
    private bool SyncPatientResource(IIdMw patientId, JsonReference references)
    {
      if (settings.SincronizzaPaziente)
      {
        Logger.Debug("SyncPatientResource " + references.PatientResource);
        if (references.PatientResource.StartsWith("urn:uuid:"))
        {
          IPaziente patientMw = dataRepository.GetPatient(patientId);
          string codiceFiscalePaziente = patientMw.CodiceFiscale;
          if (!PatientIdStore.ContainsKey(codiceFiscalePaziente))
          {
            OperationOutcome oo = null;
            string idAnagrafico = string.Empty;
            if (patientMw.IdentificativoEsterno.ContainsKey("SELRIVO"))
            {
              idAnagrafico = patientMw.IdentificativoEsterno["SELRIVO"];
            }
            // A patient without the external identifier is searched with an empty value after the
            // "|".
            var searchParams = new string[] { "identifier=urn:oid:2.16.840.1.113883.2.9.2.50.4.1.2|" + idAnagrafico };
            Bundle patients = fhirService.Search<Patient>(searchParams, out oo);
            if (oo != null)
            {
              GenerateErrorFromOperationOutcome(oo);
            }
            Logger.Debug("SyncPatientResource total " + patients.Total);
            if (patients != null && patients.Total > 0)
            {
              Patient patient = (Patient)patients.Entry.Find(en => en.Resource.GetType() == typeof(Patient)).Resource;
              string newValue = "Patient/" + patient.Id;
              references.PatientResource = newValue;
              Logger.Debug("SyncPatientResource resulta " + newValue);
              if (!PatientIdStore.ContainsKey(codiceFiscalePaziente))
              {
                PatientIdStore.Add(codiceFiscalePaziente, newValue);
              }
            }
          }
          else
          {
            references.PatientResource = PatientIdStore[codiceFiscalePaziente];
          }
        }
      }
      else
      {
        references.PatientResource = "urn:uuid:" + Guid.NewGuid();
      }
      return true;
    }

    /// <summary>
    /// Resolves the practitioner's server id while SyncOnlyFirstPractitioner allows it and the
    /// reference is not yet a Practitioner one. It searches by the practitioner's tax code, picks
    /// the highest numeric Id and saves the reference. A response with any total clears the flag; a
    /// null response leaves it set, so a later call searches again.
    /// </summary>
    private void SyncPractitionerResource(JsonReference references, IIdMw patientId, IIdMw practitonerId)
    {
      if (!settings.SincronizzaMedico)
      {
        return;
      }
      if (SyncOnlyFirstPractitioner && !references.PractitionerResource.StartsWith("Practitioner"))
      {
        string taxCode = dataRepository.GetPractitioner().CodiceFiscale;
        OperationOutcome oo = null;
        var searchParams = new string[] { "identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + dataRepository.GetPractitioner().CodiceFiscale };
        Bundle practitioners = fhirService.Search<Practitioner>(searchParams, out oo);
        if (oo != null)
        {
          GenerateErrorFromOperationOutcome(oo);
        }
        if (practitioners != null && practitioners.Total > 0)
        {
          Practitioner practitioner = (Practitioner)practitioners.Entry.FindAll(en => en.Resource.GetType() == typeof(Practitioner)).OrderByDescending(ord => Convert.ToInt32(ord.Resource.Id)).FirstOrDefault().Resource;
          string newValue = "Practitioner/" + practitioner.Id;
          references.PractitionerResource = newValue;
          dataRepository.SetReferences(patientId, references);
          SyncOnlyFirstPractitioner = false;
        }
        if (practitioners != null && practitioners.Total == 0) //Non trovo NESSUN personale su server (su server ne trovo N, ma nessuno con CF collc dal medico loc)
        {
          SyncOnlyFirstPractitioner = false;
        }
      }
    }
    /// <summary>
    /// Queries the vaccine lot service and returns the raw response body. URL, resource path and
    /// credentials come from configuration, with built-in defaults. The query uses the AIC code
    /// when given, otherwise the first antigen of the local vaccine, plus the ASL code. The call
    /// uses basic authentication and the configured client certificate, and both the request URL
    /// and the response are written to the debug log.
    /// </summary>
    public string GetLotto(string CodiceMinsan, string codiceMwVaccino, string codiceAsl, string patientId, string userId)
    {
      System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
      string serverUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti", "050");
      if (String.IsNullOrEmpty(serverUrl))
      {
        serverUrl = "https://vaccine-lots.example";
      }
      string urlFragment = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti_resource", "050");
      if (string.IsNullOrEmpty(urlFragment))
      {
        urlFragment = "ricercalotti/infolotti.svc/infolotti";
      }
      string UserName = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti_u", "050");
      if (string.IsNullOrEmpty(UserName))
      {
        UserName = "<username>";
      }
      string Password = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti_p", "050");
      if (string.IsNullOrEmpty(Password))
      {
        Password = "<password>";
      }

      RestSharp.RestRequest rq = new RestSharp.RestRequest();
      rq.Method = RestSharp.Method.Get;
      rq.Resource = urlFragment;
      if (!string.IsNullOrEmpty(CodiceMinsan))
      {
        rq.AddParameter("aic", CodiceMinsan);
      }
      else
      {
        var antigeni = new MillewinFlussiDataAccess(new IdMwUser(userId)).GetAntigeniFromVaccinoIdMw(codiceMwVaccino);
        if (antigeni.Count > 0)
        {
          rq.AddParameter("princVacc", antigeni[0].Item1);
        }
      }
      rq.AddParameter("organization", codiceAsl);
      var cert = DAO_BASE.SoapConfigurationManager.GetX509Certificate("DOGE", null);
      RestSharp.RestClient restClient = new RestSharp.RestClient(new RestSharp.RestClientOptions(serverUrl)
      {
        Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator(UserName, Password),
        ClientCertificates = new X509CertificateCollection() { cert }
      });
      var responseDialogo = restClient.Execute(rq);
      DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest("GET " + restClient.BuildUri(rq).AbsoluteUri, "SELRIVO", "cercaLotti", ".xml");
      DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(responseDialogo.Content, "SELRIVO", "cercaLotti", ".xml");
      return responseDialogo.Content;
    }

    static void InitializeLog()
    {
    }

    /// <summary>
    /// Entry point for one vaccination event. "DEL" goes straight to sending. Any other value is
    /// parsed as XML and must carry a non-empty codice_minsan, otherwise the user is warned and 2
    /// is returned. For a first COVID-19 dose with prior infection, the user may confirm the cycle
    /// is complete, which inserts a not-performed second dose with code R13.
    /// </summary>
    public int SendPatientImmunizations(string mwXml, string patientId, string userId, string dataVaccinazione, string username, string password)
    {
      var note = string.Empty;
      if (mwXml == "DEL")
      {
        note = "DEL";
      }
      else
      {
        XmlDocument evento = new XmlDocument();
        evento.LoadXml(mwXml);

        note = evento.SelectSingleNode(@"/Evento/ELENCO_PARAMETRI/codice_minsan").InnerText;
        var doseVax = evento.SelectSingleNode(@"/Evento/ELENCO_PARAMETRI/dose_vaccino")?.InnerText;
        var covidPregresso = evento.SelectSingleNode(@"/Evento/ELENCO_PARAMETRI/pregresso_covid")?.InnerText;
        var vaxName = evento.SelectSingleNode(@"/Evento/ELENCO_PARAMETRI/nome_vaccino")?.InnerText;

        if (doseVax == "1" && covidPregresso == "1" && vaxName == "COVID-19")
        {
          MilleBridge.Adapter.Interface.IVaccinoAdapter<Vaccino> vacAdapter = new MilleBridge.Adapter.VaccinoAdapter(connectionParams);
          var idVax = evento.SelectSingleNode(@"/Evento/ELENCO_PARAMETRI/id_prescrizione_mw")?.InnerText;
          Vaccino vaccinoPrimaDose = vacAdapter.GetVaccinoByID(ConvertHexToString(idVax), ConvertHexToString(patientId));
          var vaxsPrecedenti = vacAdapter.GetVaccinoByPatient(ConvertHexToString(patientId), vaccinoPrimaDose.DataRegistrazione, TipoEstrazioneVaccino.Tutti);
          // The question is asked only when no second booster of the same vaccine is recorded yet.
          // The && short-circuits, so no dialog appears otherwise.
          if (vaxsPrecedenti.FindAll(v => v.NumeroRichiamo == "2" && v.Nome == vaccinoPrimaDose.Nome).Count == 0 &&
          Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Il ciclo vaccinale è da ritenersi concluso?\n\nRispondi SI se il paziente non necessita di una seconda dose\n\nRispondi NO se il paziente necessita di una seconda dose", "Pregressa infezione SAR-Cov2", MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            // vax2 is the same object as the first dose, not a copy, so the first-dose object
            // itself gets the new id and second-dose fields before Insert.
            var vax2 = vaccinoPrimaDose;
            vax2.Id = MilleBridge.MilleBridgeUtility.getUid6();
            vax2.Dose = "2";
            vax2.Luogo = LuogoEsecuzioneVaccino.NonEseguito;
            vax2.NoVaxCodice = "R13";
            vax2.NoVaxDescrizione = "VACCINAZIONE NON PREVISTA (2° DOSE)";
            vax2.Richiesta = "2";
            vacAdapter.Insert(new List<Vaccino>() { vax2 }, false);
          }
        }
      }
      if (String.IsNullOrEmpty(note))
      {
        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Da specifiche regionali è obbligatorio inserire il vaccino anche per somministrazioni non eseguite.",
          "Invio Vaccino", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return 2;
      }
      return SendPatientImmunizations(patientId, userId, dataVaccinazione, username, password);
    }
    /// <summary>
    /// Reads the text two hex digits at a time, each pair becoming one character, so "4142" gives
    /// "AB". An odd-length input makes Substring throw on the last digit.
    /// </summary>
    public static string ConvertHexToString(String HexValue) //Convert hexadecimal value to string
    {
      String StrValue = "";
      while (HexValue.Length > 0)
      {
        StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
        HexValue = HexValue.Substring(2, HexValue.Length - 2);
      }
      return StrValue;
    }

    /// <summary>
    /// Perform a deep Copy of the object.
    /// </summary>
    /// <typeparam name="T">The type of object being copied.</typeparam>
    /// <param name="obj">The object instance to copy.</param>
    /// <returns>The copied object.</returns>
    public static T DeepClone<T>(T obj)
    {
      // Copies by a Json.NET round trip, so only what Json.NET serializes by default is carried
      // over and private fields are lost.
      var json = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
      return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
    }

    /// <summary>
    /// Sends the vaccination flow for one patient and the month of the given date. It connects to
    /// the local application, builds a SAML assertion, creates a new Flussi for the patient and
    /// builds the bundle with online sync. The bundle is sent only when some CarePlan activity is
    /// marked as changed. It returns 0 when nothing is sent, 1 when sent or when the error is a
    /// tolerated type, and 2 after an error shown to the user. The connection is always closed.
    /// </summary>
    public int SendPatientImmunizations(string patientId, string userId, string dataVaccinazione, string username, string password)
    {
      LoggerManager.AddToLogger("FlussiACN", new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "SelrivoFlussiACN.log.xml")));
      log4net.ILog LOGGER = log4net.LogManager.GetLogger("FlussiACN", "FlussiACN");
      LOGGER.Debug("SendPatientImmunizations Init");
      Elvetia.Millewin.Contract.IMillewin connection = new DAO.Millewin.Millewin();
      connection.Connetti("FlussiACNSelrivo", string.Empty, username, password, null);
      // A failed parse leaves d at DateTime.MinValue, so the period then starts in January of year
      // 1.
      DateTime.TryParseExact(dataVaccinazione, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime d);
      // With a dd/MM/yyyy culture, dropping the first three characters of the date text and
      // prefixing "01/" gives the first day of the same month. Convert.ToDateTime later parses it
      // in the same culture.
      string day = "01/" + d.ToString().Substring(3);
      string serverUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SELRIVO_url_invia_flussi_ACN", ((INorvatecUser)connection.User).CodiceRegione);
      if (string.IsNullOrEmpty(serverUrl))
      {
        serverUrl = "https://acn-api.example/acn";
      }
      Bundle bundle = null;
      var dati = new MillewinFlussiDataAccess(connection.User.IdMw);
      var patient = dati.GetPatient(IdMwPatient.GetIdMw(patientId));
      string assertionBody;
      var AUTHENTICATION_SELRIVO_2F = false;
      // The assertion body is the patient's tax code unless the national switch is "yes", in which
      // case the external registry identifier is used.
      if (!"yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SELRIVO_attiva_mpi_per_autenticazione")))
      {
        assertionBody = patient.CodiceFiscale;
      }
      else
      {
        var idAnagrafico = patient.IdentificativoEsterno.Where(i => i.Key.Equals("SELRIVO")).FirstOrDefault();
        assertionBody = idAnagrafico.Value;
      }
      global::Utility.SoapClient.SoapSecurityToken st = MilleAuth.MilleAuthHelper.GetSamlAssertionAuth2F_SELRIVO(
        nameCalled: "SendPatientImmunizations",
        serviceUrl: serverUrl,
        patientCf: patient.CFTitolare,
        assertionBody: assertionBody,
        disp: connection,
        log: _delegateLog,
        logFile: _delegateLogFile,
        samlIssuer: null);
      var b64SamlToken = Convert.ToBase64String(new UTF8Encoding().GetBytes(st.Assertion), Base64FormattingOptions.None);

      IIdMw idMWToFhir = connection.User.IdMw;
      // When the user is not a doctor, data access and the FHIR practitioner switch to the
      // patient's IDTitolare.
      if (connection.User.Tipo != TipoUtente.Medico)
      {
        dati = new MillewinFlussiDataAccess(patient.IDTitolare);
        idMWToFhir = patient.IDTitolare;
      }
      Flussi f = new Flussi(idMWToFhir, serverUrl, new Settings(), dati, b64SamlToken, LOGGER);
      var plainMesssage = "Somministrazione vaccino notificato con successo.";
      f.LoadData(IdMwPatient.GetIdMw(patientId), Convert.ToDateTime(day), null);
      try
      {
        bundle = f.GetBundleList(true, true, new CancellationToken()).FirstOrDefault();
        if (bundle == null)
        {
          return 0;
        }
        // The send happens only when at least one CarePlan activity carries the true annotation
        // added by MergeLocalCareplanWithOnline; otherwise the server already matches.
        if (bundle.Entry.Find(en => en.Resource.GetType() == typeof(CarePlan)).Resource is CarePlan ccp && ccp.Activity.Find(act => (bool)act.Annotations(typeof(bool)).DefaultIfEmpty(false).FirstOrDefault()) != null)
        {
          f.fhirService.SendBundleAndStoreId(bundle, IdMwPatient.GetIdMw(patientId), connection.User.IdMw, Convert.ToDateTime(day).ToShortDateString(), dati);
        }
        else //CarePlan esistente non cambiato perchè nessuna delle sue attività è cambiata in locale (obviously on server as well)
        {
          return 0;
        }
        try
        {
          // After sending, the references are read back so a "duplicate" error can be reported.
          // The success message is still shown afterwards.
          var reference = dati.GetReferences(Convert.ToDateTime(day).ToShortDateString(), IdMwPatient.GetIdMw(patientId));
          if (reference.Data[Convert.ToDateTime(day).ToShortDateString()].IsInError)
          {
            var msg = reference.Data[Convert.ToDateTime(day).ToShortDateString()].ErrorDescription;
            if (msg.Contains("duplicate"))
            {
              Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Errore invio vaccino: " + "\r\nFlusso ACN duplicato.\r\nEffettuare nuovamente l'invio cliccando su SALVA dalla maschera dei vaccini o cliccando INVIA dall'estrattore dei flussi.",
              "Invio Vaccino", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
          }
        }
        catch (Exception)
        {
        }
        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(plainMesssage,
              "Invio Vaccino", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return 1;
      }
      catch (Exception ex)
      {
        // The exception text is checked by the two-factor authentication helper. When it returns
        // false the exception is rethrown to the caller; otherwise the type decides the return
        // code.
        AUTHENTICATION_SELRIVO_2F = ((IAuth)new MwinAuth2F()).VerifyNotValidAuth2F(ex.Message.ToString(), "SELRIVO", "SendPatientImmunizations", connection.User.CodiceRegione, patient.CFTitolare);
        if (!AUTHENTICATION_SELRIVO_2F)
        {
          throw ex;
        }
        if (ex is FhirService.IssueException)
        {
          Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(plainMesssage,
                "Invio Vaccino", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return 1;
        }
        else if (ex is NoResultsException)
        {
          return 1;
        }
        else
        {
          Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Errore invio vaccino: " + "\r\n" + ex.Message,
                "Invio Vaccino", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return 2;
        }
      }
      finally
      {
        connection.Disconnetti();
      }
    }

    /// <summary>
    /// Issues a GET for a CodeSystem search against a fixed registry URL, presenting the given
    /// client certificate.
    /// </summary>
    private void AggiornaTabelle(X509Certificate2 cert)
    {
      System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
      RestSharp.RestRequest rq = new RestSharp.RestRequest();
      rq.Method = RestSharp.Method.Get;
      var restClient = new RestSharp.RestClient(new RestSharp.RestClientOptions("https://fhir-registry.example/v1/proxy/10047/hapi-fhir-jpaserver-STU3/fhir/CodeSystem?identifier=urn:oid:2.16.840.1.113883.2.9.2.50.6.14|2.16.840.1.113883.2.9.2.50.6.14.12") { ClientCertificates = new X509CertificateCollection() { cert } });

      var responseDialogo = restClient.Execute(rq);
    }

    /// <summary>
    /// Sends each log line both to the debug log manager, under the FlussiACN name, and to the
    /// debug message manager.
    /// </summary>
    private static void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex)
    {
      DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.Log(logString, logLevel, "FlussiACN", loggerName);
      DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, logString, logLevel);
    }

    /// <summary>
    /// Writes the text to a file named from the relative name under the project's log folder,
    /// overwriting it when asked.
    /// </summary>
    private static void _delegateLogFile(string logString, string relFileName, bool bOverwriteMode)
    {
      DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename("SELRIVO", relFileName), bOverwriteMode);
    }
  }
}
