/*
 * Supplies the observations for a practitioner's monthly send and keeps the outcome in a
 * JsonReference stored in the user's ini JSON and user options. LoadData must run first: it
 * decrypts and parses the month's local XML bundle into Patti. GetData returns Patti, and both
 * reply handlers walk it. Each handler starts with GetReferences, which reloads the stored state,
 * fills resource references, ensures the month entry and saves it. The handler then updates the
 * header, ids and error state and calls SetReferences. SetError, SetWarning and
 * ProcessErrorResponse do nothing here.
 */
using Beans;
using Beans.Interface;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Utility;

namespace Elvetia.Selrivo
{
    public class MillewinPattiAziendaliDataAccess : IDataRepository
    {
        /// <summary>
        /// Null until LoadData runs; GetData returns it whatever dataType asks for, and both reply
        /// handlers iterate it.
        /// </summary>
        List<PattiAziendali> Patti { get; set; }
        public override object GetData(myDataTypes dataType)
        {
            return Patti;
        }
        public override List<Impegnativa> GetImpegnativeRicovero(Accertamento ric)
        {
            return null;
        }
        /// <summary>
        /// A private copy built the same way as the base field, used by this class's own user
        /// adapters.
        /// </summary>
        private DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

        public MillewinPattiAziendaliDataAccess(IIdMw practitionerId) : base(practitionerId)
        {
        }

        public override JsonReference GetReferences(string firstDayOfMonth, IIdMw patientId = null)
        {
            try
            {
                // The stored ini JSON replaces the cached references only when it parses and holds
                // a non-blank flussiStore; parse errors are ignored and the previous state is
                // kept.
                IUserAdapter<IUser> ua = new UserAdapter(_connectionParams);
                string jsonExtraInfo = ua.GetUtIni(Practitioner.IdMw.IdStr);
                if (!string.IsNullOrWhiteSpace(jsonExtraInfo))
                {
                    try
                    {
                        Beans.ConfigManager.UserExtraInfo extraInfo = JsonConvert.DeserializeObject<Beans.ConfigManager.UserExtraInfo>(jsonExtraInfo);
                        if (!string.IsNullOrWhiteSpace(extraInfo.flussiStore))
                        {
                            this.references = JsonConvert.DeserializeObject<JsonReference>(extraInfo.flussiStore);
                        }
                    }
                    catch (Exception) { }
                }

                // A flussiStore of "null" deserializes to null, which this fallback replaces with
                // an empty object.
                if (this.references == null)
                {
                    this.references = new JsonReference();
                }


                List<MilleBridge.DBModel.user_opzioni> opzioni = storage.GetGenericUserOpzioni(Practitioner.IdMw.IdStr, " opzione = 'selrivo_practitioner' OR opzione = 'selrivo_organization' OR opzione = 'selrivo_mgi' ");

                // Practitioner and organization fall back to a fresh urn:uuid reference when no
                // option exists. SetReferences stores a practitioner only once it is not a
                // urn:uuid and never stores the organization, so these fallbacks are regenerated
                // on each call.
                if (opzioni.FindIndex(o => o.opzione == "selrivo_practitioner") == -1)
                {
                    references.PractitionerResource = "urn:uuid:" + System.Guid.NewGuid().ToString();
                }
                else
                {
                    references.PractitionerResource = opzioni.Find(o => o.opzione == "selrivo_practitioner").valore;
                }

                if (opzioni.FindIndex(o => o.opzione == "selrivo_mgi") == -1)
                {
                    references.PractitionerMGI = "";
                }
                else
                {
                    references.PractitionerMGI = opzioni.Find(o => o.opzione == "selrivo_mgi").valore;
                }

                if (opzioni.FindIndex(o => o.opzione == "selrivo_organization") == -1)
                {
                    references.OrganizationResource = "urn:uuid:" + System.Guid.NewGuid().ToString();
                }
                else
                {
                    references.OrganizationResource = opzioni.Find(o => o.opzione == "selrivo_organization").valore;
                }

                // Adds the month entry on first use, stamped in DateTime ticks, so callers can
                // index Data[firstDayOfMonth] directly.
                if (this.references.Data == null || !this.references.Data.ContainsKey(firstDayOfMonth))
                {
                    if (this.references.Data == null)
                        this.references.Data = new Dictionary<string, JsonMonthReference>();

                    this.references.Data.Add(firstDayOfMonth, new JsonMonthReference()
                    {
                        DateCreation = DateTime.Now.Ticks,
                        LastUpdate = DateTime.Now.Ticks
                    });
                }

                // Every read also saves the state. Any failure above is swallowed and the cached
                // references are returned as they are, possibly without the month entry.
                this.SetReferences(patientId, this.references);
            }
            catch (Exception) { }

            return this.references;
        }

        public override List<IIdMw> LoadData(IIdMw patientId, DateTime dataInizio, DateTime dataFine)
        {
            this.Patti = new List<PattiAziendali>();

            FhirXmlParser parser = new FhirXmlParser();
            Encoding encoding = Encoding.GetEncoding("iso-8859-1");
            // Looks in Gpg\PA, relative to the current directory, for "{fiscal
            // code}_{year}_{MM}_PA.xml" with the month padded to two digits, so month 3 gives
            // "03". No match leaves Patti empty.
            string[] fileList = Directory.GetFiles("Gpg\\PA\\", string.Format("{0}_{1}_{2}_PA.xml", ((INorvatecUser)this.Practitioner).CodiceFiscale, dataInizio.Year.ToString(), dataInizio.Month.ToString().PadLeft(2, '0')));
            for (int i_file = 0; i_file < fileList.Length; i_file++)
            {
                string currFile = fileList[i_file];
                try
                {
                    string content = "";

                    byte[] fileContents = File.ReadAllBytes(currFile);
                    // Files are RC4-encrypted with a fixed key taken as Latin-1 bytes; decoding
                    // with Latin-1 turns each byte into one character.
                    fileContents = FlussiAcnSelrivo.tools.RC4.Decrypt(encoding.GetBytes("RC4_KEY_PLACEHOLDER"), fileContents);
                    content = encoding.GetString(fileContents);

                    encoding.GetString(encoding.GetPreamble());
                    // A UTF-8 byte-order mark read as Latin-1 appears as these three characters
                    // and is cut off before parsing.
                    if (content.StartsWith("ï»¿"))
                    {
                        content = content.Remove(0, 3);
                    }

                    Bundle bundle = null;
                    XmlReaderSettings settings = new XmlReaderSettings
                    {
                        ConformanceLevel = ConformanceLevel.Auto,
                        IgnoreWhitespace = true,
                        IgnoreComments = true
                    };

                    using (var reader = XmlReader.Create(new StringReader(content)))
                    {
                        bundle = parser.Parse<Bundle>(reader);
                    }

                    foreach (Bundle.EntryComponent entry in bundle.Entry)
                    {
                        // Every entry must hold an Observation, or the cast throws; its fields and
                        // the entry's request method are copied into a PattiAziendali.
                        Observation def = (Observation)entry.Resource;
                        PattiAziendali d = new PattiAziendali()
                        {
                            Subject = def.Subject,
                            Category = def.Category,
                            Code = def.Code,
                            Value = def.Value,
                            Component = def.Component,
                            Effective = def.Effective,
                            HttpMethod = entry.Request.Method
                        };

                        this.Patti.Add(d);
                    }

                }
                catch (Exception)
                {
                    // Errors propagate, and observations added from earlier files stay in Patti.
                    throw;
                }
            }

            // Always returns null; the loaded data is reached through GetData.
            return null;
        }

        public override void ProcessBundleResponse(Bundle request, Bundle response, IIdMw patientId, string dataInizio, string saml, FhirService service)
        {
            JsonReference references = GetReferences(dataInizio, patientId);

            // A location containing "Practitioner" gives "Practitioner/" plus its second path
            // segment, so "Practitioner/42/_history/1" yields "Practitioner/42", which
            // SetReferences then stores as an option.
            if (response.Entry.Find(entry => entry.Response.Location.Contains("Practitioner")) != null)
                references.PractitionerResource = "Practitioner/" + response.Entry.Find(entry => entry.Response.Location.Contains("Practitioner")).Response.Location.Split(new char[] { '/' })[1];

            foreach (PattiAziendali item in this.Patti)
            {
                try
                {
                    // The header reference is taken the same way, and each observation is matched
                    // to the reply Observation with the same first coding code. A missing header
                    // or match throws and is swallowed, so that observation is skipped.
                    item.MessageHeader = "MessageHeader/" + response.Entry.Find(entry => entry.Response.Location.Contains("MessageHeader")).Response.Location.Split(new char[] { '/' })[1];
                    string id = "Observation/" + response.Entry.Find(entry => (entry.Resource is Observation) && (((Observation)entry.Resource).Code.Coding[0].Code == item.Code.Coding[0].Code)).Resource.Id;

                    if (references.Data[dataInizio].PattiAziendali == null)
                    {
                        references.Data[dataInizio].PattiAziendali = new Dictionary<string, string>();
                    }

                    if (!references.Data[dataInizio].PattiAziendali.ContainsKey(item.Code.Coding[0].Code))
                        references.Data[dataInizio].PattiAziendali.Add(item.Code.Coding[0].Code, id);
                }
                catch (Exception) { }
            }

            // GetReferences normally adds this entry already; this handles the case where it
            // failed before doing so.
            if (references.Data == null || !references.Data.ContainsKey(dataInizio))
            {
                if (references.Data == null)
                    references.Data = new Dictionary<string, JsonMonthReference>();

                references.Data.Add(dataInizio, new JsonMonthReference()
                {
                    DateCreation = DateTime.Now.Ticks,
                    LastUpdate = DateTime.Now.Ticks
                });
            }

            // The month's header comes from the first observation, so an empty Patti throws here;
            // error fields are cleared because a Bundle reply counts as success.
            references.Data[dataInizio].MessageHeader = this.Patti[0].MessageHeader;
            references.Data[dataInizio].IsInError = false;
            references.Data[dataInizio].ErrorDescription = "";
            references.Data[dataInizio].ErrorValueBase64 = "";

            SetReferences(patientId, references);
        }

        public override void ProcessErrorResponse(Hl7.Fhir.Model.OperationOutcome response, IIdMw patientId, string dataInizio)
        {
        }

        public override void ProcessOperationOutcomeResponse(OperationOutcome response, IIdMw patientId, string dataInizio)
        {
            JsonReference references = GetReferences(dataInizio, patientId);

            // A Duplicate issue counts as success. The first location starting with
            // "MessageHeader/", or null if there is none, becomes the header for the month and for
            // every observation, and their error state is cleared.
            OperationOutcome.IssueComponent success = response.Issue?.Find(r => r.Code.Value == OperationOutcome.IssueType.Duplicate);

            if (success != null)
            {
                string messageHeader = success.Location.Where(loc => loc.StartsWith("MessageHeader/")).FirstOrDefault(),
                    observation = success.Location.Where(loc => loc.StartsWith("Observation/")).FirstOrDefault();

                references.Data[dataInizio].MessageHeader = messageHeader;
                references.Data[dataInizio].IsInError = false;
                references.Data[dataInizio].ErrorValueBase64 = "";

                foreach (PattiAziendali p in this.Patti)
                {
                    p.MessageHeader = messageHeader;
                    p.IsInError = false;
                    p.ErrorValueBase64 = "";
                }

                SetReferences(patientId, references);
            }
            else
            {
                // Any other outcome is an error. The first extension's Base64Binary payload is
                // decoded as UTF-8 text, or left empty when Extension is null. It is stored with
                // the gathered issue text on the month and on every observation.
                string previousResponse = response.Extension != null ? Encoding.UTF8.GetString(((Base64Binary)response.Extension[0].Value).Value) : "";
                string errors = string.Empty;
                foreach (OperationOutcome.IssueComponent issue in response.Issue)
                {
                    if (issue.Details != null)
                    {
                        foreach (Coding errDetail in issue.Details.Coding)
                        {
                            errors += "- " + errDetail.Display + "\r\n";
                        }
                    }
                    else
                    {
                        errors = issue.Diagnostics;
                    }
                }

                foreach (PattiAziendali p in this.Patti)
                {
                    p.IsInError = true;
                    p.ErrorValueBase64 = previousResponse;
                    p.ErrorDescription = errors;
                }

                references.Data[dataInizio].ErrorValueBase64 = previousResponse;
                references.Data[dataInizio].ErrorDescription = errors;
                references.Data[dataInizio].IsInError = true;
                SetReferences(patientId, references);
            }


        }

        public override bool SetReferences(IIdMw patientId, JsonReference data)
        {
            List<KeyValuePair<string, string>> opts = new List<KeyValuePair<string, string>>();

            // Only a practitioner reference other than a generated urn:uuid is stored, while the
            // MGI option is always written, even when empty.
            if (!string.IsNullOrEmpty(data.PractitionerResource) && !data.PractitionerResource.StartsWith("urn:uuid"))
            {
                KeyValuePair<string, string> k = new KeyValuePair<string, string>("selrivo_practitioner", data.PractitionerResource);
                opts.Add(k);
            }

            KeyValuePair<string, string> kmgi = new KeyValuePair<string, string>("selrivo_mgi", data.PractitionerMGI);
            opts.Add(kmgi);

            storage.SetUserOpzioni(this.Practitioner.IdMw.IdStr, opts);

            IUserAdapter<IUser> ua = new UserAdapter(_connectionParams);

            // The ini value is built from a new UserExtraInfo holding the practitioner's printer
            // settings, the direct-print flag, the substitute and the serialized references, not
            // from the value read in GetReferences.
            Beans.ConfigManager.UserExtraInfo extraInfo = new Beans.ConfigManager.UserExtraInfo();

            extraInfo.defaultprinter = Practitioner.DefaultPrinter;
            extraInfo.defaultprinter_nossn = Practitioner.DefaultPrinterNoSSN;
            extraInfo.defaultprinter_demat = Practitioner.DefaultPrinterDemat;
            extraInfo.defaultprinter_demat_coll = Practitioner.DefaultPrinterDematColl;
            // True only when StampaDiretta is 1.
            extraInfo.stampadiretta = Practitioner.StampaDiretta == 1 ? true : false;
            // Stores the current substitute's id when one is set, otherwise the practitioner's own
            // id.
            extraInfo.substitute = Practitioner.SostitutoAttualeIdMw == null ? Practitioner.IdMw.IdStr : Practitioner.SostitutoAttualeIdMw.IdStr;
            extraInfo.flussiStore = Newtonsoft.Json.JsonConvert.SerializeObject(data);

            ua.SetUtIni(Practitioner.IdMw.IdStr, Newtonsoft.Json.JsonConvert.SerializeObject(extraInfo));

            // Returns true whenever the writes above don't throw.
            return true;
        }

        /// <summary>
        /// Empty, so failures FhirService reports through SetError leave no record in this
        /// repository.
        /// </summary>
        public override void SetError(string error, IIdMw patientId, string dataInizio)
        {
        }

        public override void SetWarning(string warning, IIdMw patientId, string dataInizio)
        {
        }
    }

    /// <summary>
    /// An Observation extended with one observation's send state: the patient id, the reply header,
    /// the error text and payload, the error flag and the HTTP method from its source bundle entry.
    /// </summary>
    class PattiAziendali : Observation
    {
        public IIdMw PatientId { get; set; }
        public string ErrorValueBase64 { get; set; }
        public string MessageHeader { get; set; }
        public string ErrorDescription { get; set; }
        public bool IsInError { get; set; }
        public Bundle.HTTPVerb? HttpMethod { get; set; }
    }
}
