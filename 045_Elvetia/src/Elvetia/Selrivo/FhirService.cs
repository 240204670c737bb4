/*
 * Searches a practitioner's patients and sends bundles to a remote FHIR server through the
 * inherited client, then hands each reply to an IDataRepository by its type. Bundle replies go to
 * ProcessBundleResponse and OperationOutcome replies go to ProcessOperationOutcomeResponse. An
 * outcome is then checked for detail code 6999, which raises SendToQueueException. It is also
 * checked for a Duplicate issue, which counts as accepted; any other outcome is an error.
 * InviaPattiAziendali records most failures in the month's reference state and swallows them,
 * while SendBundleAndStoreId lets them reach the caller.
 */
using Beans.Exceptions;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.FhirManager;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using System;
using System.Collections.Generic;
using System.Text;

namespace Elvetia.Selrivo
{
    public class FhirService : FhirManager
    {
        /// <summary>
        /// Thrown by SendBundleAndStoreId when entries of a Bundle reply carry issue codings; the
        /// message joins their distinct Display texts.
        /// </summary>
        [Serializable]
        public class IssueException : Exception
        {
            public IssueException() { }
            public IssueException(string message) : base(message) { }
            public IssueException(string message, Exception innerException) : base(message, innerException) { }
            protected IssueException(
              System.Runtime.Serialization.SerializationInfo info,
              System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Adapts the four-argument log delegate to the base class's three-argument form by passing
        /// null as the fourth argument on every call.
        /// </summary>
        public FhirService(string baseUrl, LogExFunction delegateLog, LogFileFunction delegateLogFile) : base(baseUrl, (s, l, n) => delegateLog(s, l, n, null), delegateLogFile)
        {
        }

        public Bundle GetMyPatients(string cfMedico, string url)
        {
            Type klass = Type.GetType("Hl7.Fhir.Model.Patient, Hl7.Fhir.R4B");
            // Base64SamlToken holds the SAML assertion as Base64; it is decoded to UTF-8 text
            // before the search gets it.
            string saml = Encoding.UTF8.GetString(Convert.FromBase64String(Base64SamlToken));
            // A null or empty url falls back to the fixed gateway address. The first parameter
            // filters by the practitioner's identifier, with cfMedico appended after the bar, and
            // _elements=identifier asks for identifiers only. The cast throws if the result is not
            // a Bundle.
            return (Bundle)FhirServiceSearchCore(
                string.IsNullOrEmpty(url) ? "https://fhir-gateway.example/getMyPatients" : url,
                klass,
                new string[] { "general-practitioner.identifier=urn:oid:2.16.840.1.113883.2.9.4.3.2|" + cfMedico, "_elements=identifier" },
                saml, Certificate, 30000, _delegateLog, _delegateLogFile);
        }

        public void InviaPattiAziendali(Bundle bundle, IIdMw practitionerId, string dataInizioPeriodo, IDataRepository dataRepository)
        {
            // Gathers issue text for the catch below, which stores it instead of the exception
            // message; it stays empty for Bundle replies and send failures.
            string errors = "";

            try
            {
                Resource r = SendBundle(bundle);

                if (r is Bundle)
                {
                    dataRepository.ProcessBundleResponse(bundle, (Bundle)r, null, dataInizioPeriodo, string.Empty, null);
                }

                if (r is OperationOutcome)
                {
                    dataRepository.ProcessOperationOutcomeResponse((OperationOutcome)r, null, dataInizioPeriodo);

                    // An issue whose detail codings include code 6999 ends processing with
                    // SendToQueueException, which the first catch rethrows; an issue with null
                    // Details never matches.
                    if (((OperationOutcome)r).Issue.Find(iss => iss.Details?.Coding.Find(cod => cod.Code == "6999") != null) != null)
                    {
                        throw new SendToQueueException();
                    }

                    foreach (OperationOutcome.IssueComponent issue in ((OperationOutcome)r).Issue)
                    {
                        if (issue.Details != null)
                        {
                            foreach (Coding errDetail in issue.Details.Coding)
                            {
                                // Each coding adds one line, so codings "A" and "B" give "- A\r\n-
                                // B\r\n"; an issue without Details replaces what was gathered with
                                // its Diagnostics.
                                errors += "- " + errDetail.Display + "\r\n";
                            }
                        }
                        else
                        {
                            errors = issue.Diagnostics;
                        }
                    }

                    // Without a Duplicate issue the outcome is a rejection, and the exception
                    // thrown here is caught and recorded below; with one, the method returns
                    // normally.
                    if (((OperationOutcome)r).Issue?.Find(r1 => r1.Code.Value == OperationOutcome.IssueType.Duplicate) == null)
                    {
                        throw new Exception("Sono presenti uno o più errori nel formato dei dati inviati.");
                    }

                }
            }
            catch (SendToQueueException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Every failure except SendToQueueException lands here: the month's entry is
                // flagged in error with the gathered text, or the exception message if none, and
                // saved with a null patient.
                JsonReference references = dataRepository.GetReferences(dataInizioPeriodo, null);

                references.Data[dataInizioPeriodo].IsInError = true;
                references.Data[dataInizioPeriodo].ErrorDescription = string.IsNullOrEmpty(errors) ? ex.Message : errors;

                dataRepository.SetReferences(null, references);

                // A message containing "time" in any case, such as "The operation has timed out",
                // becomes SendToQueueException, which leaves the method because it is thrown
                // inside a catch. Other failures return normally once recorded.
                if (ex.Message.ToLower().Contains("time"))
                {
                    references.Data[dataInizioPeriodo].ErrorDescription = "Nessuna risposta ricevuta dal server regionale. (Timeout)";
                    throw new SendToQueueException();
                }
            }
        }

        public void SendBundleAndStoreId(Bundle bundle, IIdMw patientId, IIdMw practitionerId, string dataInizioPeriodo, IDataRepository dataRepository)
        {

            Resource r = null;

            // When SendBundle throws, r stays null, so after SetError the final else branch
            // records the no-response message as well and throws.
            try
            {
                r = SendBundle(bundle);
            }
            catch (Exception ex)
            {
                dataRepository.SetError(ex.Message, patientId, dataInizioPeriodo);
            }

            if (r is Bundle)
            {
                dataRepository.ProcessBundleResponse(bundle, (Bundle)r, patientId, dataInizioPeriodo, this.Base64SamlToken, this);

                // Entries whose response outcome is an OperationOutcome with issues count as
                // rejected, and their coding Display texts are kept once each: two entries both
                // reporting "X" give one "X". Issues without codings add nothing, so no
                // IssueException follows for them.
                var errs = ((Bundle)r).Entry.FindAll(en => en.Response.Outcome is OperationOutcome && ((OperationOutcome)en.Response.Outcome).Issue.Count > 0);

                if (errs.Count > 0)
                {
                    List<string> errMessages = new List<string>();
                    foreach (var entry in errs)
                    {
                        foreach (var issue in ((OperationOutcome)entry.Response.Outcome).Issue)
                        {
                            foreach (var coding in issue.Details?.Coding ?? new List<Coding>())
                            {
                                if (!errMessages.Contains(coding.Display))
                                    errMessages.Add(coding.Display);
                            }
                        }
                    }

                    if (errMessages.Count > 0)
                        throw new IssueException(string.Join("\n\r", errMessages.ToArray()));
                }
            }
            else if (r is OperationOutcome)
            {
                dataRepository.ProcessOperationOutcomeResponse((OperationOutcome)r, patientId, dataInizioPeriodo);
                // Same checks as InviaPattiAziendali, but nothing here is caught: both exceptions
                // reach the caller, and a Duplicate issue returns normally.
                if (((OperationOutcome)r).Issue.Find(iss => iss.Details?.Coding.Find(cod => cod.Code == "6999") != null) != null)
                {
                    throw new SendToQueueException();
                }

                if (((OperationOutcome)r).Issue?.Find(r1 => r1.Code.Value == OperationOutcome.IssueType.Duplicate) == null)
                {
                    throw new Exception("Sono presenti uno o più errori nel formato dei dati inviati.");
                }
            }
            else
            {
                dataRepository.SetError("Nessuna risposta ricevuta dal server regionale.", patientId, dataInizioPeriodo);
                throw new Exception("Nessuna risposta ricevuta dal server regionale.");
            }
        }
    }
}
