/*
 * Implements the extended citizen-identification call: it writes a citizen profile into the
 * request and maps the reply into a CorePatientResponseData holding AnagPatient records. The
 * request side supplies the method name, namespace, dataset version and a profiloCittadino element
 * built from Ids[0] and the Patient property. BuildOkResponse tells a single-match reply from a
 * multi-match one and uses getPatientFromParentNode to turn each citizen node into an AnagPatient.
 * A single match also gets practitioner data and exemptions. The three flags set at construction
 * only decide which list a single-match patient lands in.
 */
using PatientServer.Entities;
using PatientServer.Utils;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Xml;
using RemoteServicesCommons.Models.Core;

namespace PatientServer.Core.Utils.SOAP
{
    
    public class ICCEIdentificaCittadinoSISSXmlSOAPHelper : AbstractSISSXmlSOAPHelper<CorePatientResponseData>
    {
        /// <summary>
        /// Search profile for the request; when null, only Ids[0] and the fixed fields are sent.
        /// </summary>
        public Patient Patient { get; set; }

        /// <summary>
        /// For a single-match reply the flags are checked in the order GetNew, GetRevoked,
        /// GetCurrent. The first true one picks NewPatients, RevokedPatients or DbPatients, and
        /// with all false the patient goes in no list. Multi-match replies ignore the flags.
        /// </summary>
        private bool GetNew;
        private bool GetCurrent;
        private bool GetRevoked;

        public ICCEIdentificaCittadinoSISSXmlSOAPHelper(
                List<string> ids,
                Patient patient,
                bool getNew,
                bool getCurrent,
                bool getRevoked): base (ids)
        {
            GetNew = getNew;
            GetCurrent = getCurrent;
            GetRevoked = getRevoked;
            this.Patient = patient;
        }

        public override void AppendSOAPEnvelopeElement(XmlDocument doc, XmlNode node)
        {
            XmlNode paramBody = node.AppendChild(doc.CreateElement("profiloCittadino"));
            AppendCitizenProfileData(doc, paramBody);
        }

        /// <summary>
        /// Each optional field is written only when it has a value, in the order codiceFiscale,
        /// nome, cognome, dataNascita, codiceSesso. When both Ids[0] and Patient.FiscalCode are
        /// set, two codiceFiscale elements are written. statoPC and omettiEsenzioni are appended
        /// last with fixed values in every case.
        /// </summary>
        private void AppendCitizenProfileData(XmlDocument doc, XmlNode node)
        {
            if (Ids != null && Ids.Count > 0 && Ids[0] != null)
            {
                node.AppendChild(doc.CreateElement("codiceFiscale")).InnerText = Ids[0];
            }
            if (Patient != null)
            {
                if (Patient.FiscalCode != null && !string.IsNullOrEmpty(Patient.FiscalCode))
                {
                    node.AppendChild(doc.CreateElement("codiceFiscale")).InnerText = Patient.FiscalCode;
                }
                if (Patient.Name != null && !string.IsNullOrEmpty(Patient.Name))
                {
                    node.AppendChild(doc.CreateElement("nome")).InnerText = Patient.Name;
                }
                if (Patient.Surname != null && !string.IsNullOrEmpty(Patient.Surname))
                {
                    node.AppendChild(doc.CreateElement("cognome")).InnerText = Patient.Surname;
                }
                if (Patient != null)
                {
                    if(Patient.BirthDate != null)
                    {
                       // BirthDate is nullable; its value is written with DATE_FORMAT, so
                       // 1980-03-07 becomes 19800307.
                       node.AppendChild(doc.CreateElement("dataNascita")).InnerText = Patient.BirthDate.Value.ToString(DATE_FORMAT);
                    }
                }
                if (Patient.Gender != null && !string.IsNullOrEmpty(Patient.Gender))
                {
                    node.AppendChild(doc.CreateElement("codiceSesso")).InnerText = Patient.Gender;
                }
            }

            node.AppendChild(doc.CreateElement("statoPC")).InnerText = "S";
            node.AppendChild(doc.CreateElement("omettiEsenzioni")).InnerText = "NO";
        }

        public override string GetMethodName()
        {
            return "ICCE.identificaCittadinoEsteso";
        }

        public override string GetNamespaceUri()
        {
            return "http://www.crs.norneza.it/schemas/DCSanita/ICCE/2019-01/identificaCittadinoEsteso/";
        }

        public override string GetDataSetVersion()
        {
            return "1.0";
        }

        public override string GetResponseNodeName()
        {
            // Name of the success node that ParseSoapResponse looks for before calling
            // BuildOkResponse.
            return "esitoIdentifica";
        }

        public override CorePatientResponseData BuildOkResponse(XmlNode okNode)
        {
            CorePatientResponseData response = new CorePatientResponseData();
            // A rispostaSingola element means one citizen matched; without it the code takes the
            // multi-match branch. Paths starting with // search the whole document, not only below
            // okNode.
            XmlNode responseNode = okNode.SelectSingleNode("//rispostaSingola");
            if(responseNode != null)
            {
                // A single reply whose datiRisposta text is blank is treated as a warning: code
                // and message come from codiceWarning and descWarning instead of citizen data.
                if(!string.IsNullOrWhiteSpace(okNode.SelectSingleNode("//datiRisposta").InnerText))
                {
                    XmlNode citizenDataNode = okNode.SelectSingleNode("//datiCittadino");
                    AnagPatient patient = getPatientFromParentNode(citizenDataNode);

                    // Practitioner fields are stored as ExtraInfo entries keyed
                    // practitionerFiscalCode, practitionerName and practitionerSurname, each only
                    // when its text is not blank.
                    XmlNode practitionerNode = okNode.SelectSingleNode("//datiMedico");

                    if(practitionerNode != null)
                    {
                        XmlNode practitionerFiscalCodeNode = practitionerNode.SelectSingleNode("child::codiceFiscaleMedico");
                        if (practitionerFiscalCodeNode != null && !string.IsNullOrWhiteSpace(practitionerFiscalCodeNode.InnerText))
                        {
                            ExtraInfo extraData = new ExtraInfo { Key = "practitionerFiscalCode", Value = practitionerFiscalCodeNode.InnerText };
                            if(patient.ExtraInfo == null)
                                patient.ExtraInfo = new List<ExtraInfo>();

                            patient.ExtraInfo.Add(extraData);
                        }

                        XmlNode practitionerNameNode = practitionerNode.SelectSingleNode("child::nomeMedico");
                        if (practitionerNameNode != null && !string.IsNullOrWhiteSpace(practitionerNameNode.InnerText))
                        {
                            ExtraInfo extraData = new ExtraInfo { Key = "practitionerName", Value = practitionerNameNode.InnerText };
                            patient.ExtraInfo.Add(extraData);
                        }
                        XmlNode practitionerSurnameNode = practitionerNode.SelectSingleNode("child::cognomeMedico");
                        if (practitionerSurnameNode != null && !string.IsNullOrWhiteSpace(practitionerSurnameNode.InnerText))
                        {
                            ExtraInfo extraData = new ExtraInfo { Key = "practitionerSurname", Value = practitionerSurnameNode.InnerText };
                            patient.ExtraInfo.Add(extraData);
                        }
                    }

                    // When esenzioniGodute exists, Exemptions is set to a new list. Dates are
                    // parsed with DATE_FORMAT, while description and type are set only when not
                    // blank, and the type is mapped through ExemptionUtils.
                    XmlNode exemptionsNode = responseNode.SelectSingleNode("//esenzioniGodute");
                    if(exemptionsNode != null)
                    {
                        XmlNodeList exemptionsList = exemptionsNode.SelectNodes("//esenzione");
                        
                        patient.Exemptions = new List<Exemption>();
                        foreach (XmlNode exemptionNode in exemptionsList)
                        {
                            Exemption exemption = new Exemption();
                            // Unlike the other exemption fields, codiceEsenzione is read without
                            // GetXmlValue, so each esenzione element must contain it.
                            exemption.NationalCode = exemptionNode.SelectSingleNode("child::codiceEsenzione").InnerText;
                            string releaseDateString = GetXmlValue(exemptionNode, "child::decorrenzaEsenzione");
                            if (!string.IsNullOrWhiteSpace(releaseDateString))
                            {
                                exemption.ReleaseDate = DateTime.ParseExact(releaseDateString, DATE_FORMAT, CultureInfo.InvariantCulture);
                            }
                            string expirationDateString = GetXmlValue(exemptionNode, "child::scadenzaEsenzione");
                            if (!string.IsNullOrWhiteSpace(expirationDateString))
                            {
                                exemption.ExpireDate = DateTime.ParseExact(expirationDateString, DATE_FORMAT, CultureInfo.InvariantCulture);
                            }
                            string descriptionString = GetXmlValue(exemptionNode, "child::descrizioneEsenzione");
                            if(!string.IsNullOrWhiteSpace(descriptionString))
                            {
                                exemption.Description= descriptionString;
                            }
                            string typeString = GetXmlValue(exemptionNode, "child::tipologiaEsenzione");
                            if (!string.IsNullOrWhiteSpace(typeString))
                            {
                                exemption.Type = ExemptionUtils.MapFromNornezaTypeToMWEBType(typeString);
                            }

                            patient.Exemptions.Add(exemption);
                        }
                    }

                    // The success code and message are set only after the patient has been fully
                    // built.
                    response.Code = "0000";
                    response.Message = "Operation Successful";
                    if (GetNew)
                    {
                        response.NewPatients = new List<AnagPatient> { patient };
                    }
                    else if (GetRevoked)
                    {
                        response.RevokedPatients = new List<AnagPatient> { patient };
                    }
                    else if (GetCurrent)
                    {
                        response.DbPatients = new List<AnagPatient> { patient };
                    }
                }
                else
                {
                    response.Code = okNode.SelectSingleNode("//codiceWarning").InnerText;
                    response.Message = okNode.SelectSingleNode("//descWarning").InnerText;
                }
            }
            else
            {
                // Multi-match branch: every assistitoTrovato in the document becomes a patient in
                // NewPatients, whatever the flags. When rispostaMultipla is missing, the result is
                // still 0000 with an empty list.
                List<AnagPatient> patients = new List<AnagPatient>();
                XmlNode rispostaMultipla = okNode.SelectSingleNode("//rispostaMultipla");
                if(rispostaMultipla != null)
                {
                    foreach (XmlNode citizenDataNode in rispostaMultipla.SelectNodes("//assistitoTrovato"))
                    {
                        AnagPatient patient = getPatientFromParentNode(citizenDataNode);
                        patients.Add(patient);
                    }     
                }
                response.Code = "0000";
                response.Message = "Operation Successful";
                response.NewPatients = patients;
            }
            
            return response;
        }

        /// <summary>
        /// Maps one citizen node's children onto an AnagPatient; missing children read as empty
        /// strings, so text fields end up empty rather than null. dataNascitaCittadino is parsed
        /// unconditionally and must be present in yyyyMMdd form, or ParseExact throws
        /// FormatException. The other dates are parsed only when not blank.
        /// </summary>
        private AnagPatient getPatientFromParentNode(XmlNode parentNode)
        {
            AnagPatient patient = new AnagPatient();
            patient.FiscalCode = GetXmlValue(parentNode, "child::codiceFiscaleCittadino");
            patient.Surname = GetXmlValue(parentNode, "child::cognomeCittadino");
            patient.Name = GetXmlValue(parentNode, "child::nomeCittadino");
            patient.Gender = GetXmlValue(parentNode, "child::sessoCittadino");
            string birthDateString = GetXmlValue(parentNode, "child::dataNascitaCittadino");
            patient.BirthDate = DateTime.ParseExact(birthDateString, DATE_FORMAT, CultureInfo.InvariantCulture);
            patient.BirthCityCode = GetXmlValue(parentNode, "child::idComuneNascitaCittadino");
            patient.BirthCity = GetXmlValue(parentNode, "child::comuneNascitaCittadino");
            string deceaseDateString = GetXmlValue(parentNode, "child::dataDecesso");
            if (!string.IsNullOrWhiteSpace(deceaseDateString))
            {
                patient.DeceaseDate = DateTime.ParseExact(deceaseDateString, DATE_FORMAT, CultureInfo.InvariantCulture);
            }
            // ATS codes longer than three characters are split into a three-character RegionCode
            // and the remainder as Code, e.g. "030301" gives "030" and "301". Blank or shorter
            // values leave the Asl unset, and District joins code and description as "12
            // (Centro)".
            string assetionAslCodeValue = GetXmlValue(parentNode, "child::siglaAtsAppartenenza");
            if (!string.IsNullOrWhiteSpace(assetionAslCodeValue) && assetionAslCodeValue.Length > 3)
            {
                Asl belongingAsl = new Asl();
                belongingAsl.RegionCode = assetionAslCodeValue.Substring(0, 3);
                belongingAsl.Code= assetionAslCodeValue.Substring(3);
                belongingAsl.District = GetXmlValue(parentNode, "child::codiceDistrettoAppartenenza") + " (" + GetXmlValue(parentNode, "child::descrizioneDistrettoAppartenenza") + ")";
                patient.BelongingAsl = belongingAsl;
            }
            string assetionAssistenceCodeValue = GetXmlValue(parentNode, "child::siglaAtsAssistenza");
            if (!string.IsNullOrWhiteSpace(assetionAssistenceCodeValue) && assetionAssistenceCodeValue.Length > 3)
            {
                Asl assistanceAsl = new Asl();
                assistanceAsl.RegionCode = assetionAssistenceCodeValue.Substring(0, 3);
                assistanceAsl.Code = assetionAssistenceCodeValue.Substring(3);
                assistanceAsl.District = GetXmlValue(parentNode, "child::codiceDistrettoAssistenza") + " (" + GetXmlValue(parentNode, "child::descrizioneDistrettoAssistenza") + ")";
                patient.AssistanceAsl = assistanceAsl;
            }
            patient.BirthDistrict = GetXmlValue(parentNode, "child::provinciaNascitaCittadino");
            // A residence and then a domicile address are both added, even when all their fields
            // are empty.
            Address residenceAddress = new Address();
            residenceAddress.AddressType = AddressType.RESIDENCE;
            residenceAddress.StreetNumber = GetXmlValue(parentNode, "child::civicoResidenzaCittadino");
            residenceAddress.IstatCode = GetXmlValue(parentNode, "child::idComuneResidenzaCittadino");
            residenceAddress.City = GetXmlValue(parentNode, "child::comuneResidenzaCittadino");
            residenceAddress.District = GetXmlValue(parentNode, "child::provinciaResidenzaCittadino");
            residenceAddress.Street = GetXmlValue(parentNode, "child::indirizzoResidenzaCittadino");
            residenceAddress.PostalCode = GetXmlValue(parentNode, "child::capResidenzaCittadino");
            patient.Addresses = new List<Address> { residenceAddress };
            Address domicileAddress = new Address();
            domicileAddress.AddressType = AddressType.DOMICILE;
            domicileAddress.StreetNumber = GetXmlValue(parentNode, "child::civicoDomicilioCittadino");
            domicileAddress.IstatCode = GetXmlValue(parentNode, "child::idComuneDomicilioCittadino");
            domicileAddress.Street = GetXmlValue(parentNode, "child::indirizzoDomicilioCittadino");
            domicileAddress.City = GetXmlValue(parentNode, "child::comuneDomicilioCittadino");
            domicileAddress.District = GetXmlValue(parentNode, "child::provinciaDomicilioCittadino");
            domicileAddress.PostalCode = GetXmlValue(parentNode, "child::capDomicilioCittadino");
            patient.Addresses.Add(domicileAddress);
            string choiceDate = GetXmlValue(parentNode, "child::dataDecorrenzaIscrizione");
            if(!string.IsNullOrWhiteSpace(choiceDate))
            {
                patient.PractitionerChoiceDate = DateTime.ParseExact(choiceDate, DATE_FORMAT, CultureInfo.InvariantCulture);
            }
            patient.HealthCode = GetXmlValue(parentNode, "child::codiceSanitarioCittadino");
            // statoPC from the reply is stored as ExtraInfo with key pcState when not blank.
            string pcStateValue= GetXmlValue(parentNode, "child::statoPC");
            if(!string.IsNullOrWhiteSpace(pcStateValue))
            {
                ExtraInfo extraData = new ExtraInfo { Key = "pcState", Value = pcStateValue };
                patient.ExtraInfo.Add(extraData);
            }
            
            return patient;
        }

        /// <summary>
        /// Returns the InnerText of the first node matching xPath relative to node, or an empty
        /// string when nothing matches; the child:: paths used here select direct children only.
        /// </summary>
        private static string GetXmlValue(XmlNode node, string xPath)
        {
            XmlNode subNode = node.SelectSingleNode(xPath);
            if (subNode == null)
                return string.Empty;

            return subNode.InnerText;
        }
    }
}
