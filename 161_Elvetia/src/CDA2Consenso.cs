/*
 * Turns an XML string whose root is MillewinXML into an HL7 CDA ClinicalDocument describing a
 * patient's consents. GetDocument stores a one-letter confidentiality code on the instance and
 * then calls CreateDocumentFromMillewinXml, which reads that field while filling the header. The
 * header covers realm, template ids, document ids, type code, confidentiality, send time, patient,
 * author, custodian and legal authenticator. CreaComponent then asks the subclass's GetConsenso to
 * turn each Consenso node into a Consenso object. The ones marked DaInviare become two narrative
 * tables plus one coded entry each, and the entries link to table cells through matching
 * "global:id#n" strings.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;
using HL7SDK.Cda;

namespace Elvetia
{
    /// <summary>
    /// Subclasses must supply GetConsenso. They may override CreateDocumentFromMillewinXml,
    /// CreaComponent and CreaBodyTabellaConsensi, but the id numbering shared by the consent table
    /// and the entries has to stay in step.
    /// </summary>
    internal abstract class CDA2Consenso
    {
        #region Proprietà

    		/// <summary>
		/// Modalità di scambio
		/// </summary>
		internal string ConfidentialityCode;

        #endregion

        #region Enumeratori

        /// <summary>
        /// Prescription kinds with explicit numeric values 0 to 5, so each member's integer value
        /// is fixed regardless of declaration order.
        /// </summary>
        public enum TipoImpegnativa {
	        Farmaceutica = 0,
	        Specialistica = 1,
	        Ricovero = 2,
	        Riabilitativa = 3,
	        PresidiAusili = 4,
	        RichiestaTrasporto = 5
        }

        /// <summary>
        /// Selects which form GetPriorita returns: the bare one-letter code, its long HL7
        /// description, or the paired Sogei code or description.
        /// </summary>
        public enum enRitornoPriorità {
        HL7Code = 0,
        HL7Description = 1,
        SogeiCode = 2,
        SogeiDescription = 3
        }

        #endregion

        #region Funzioni

        /// <summary>
        /// Called once per /MillewinXML/Consensi/Consenso node by CreaComponent; the returned
        /// object is read for DaInviare straight away, so a null return throws
        /// NullReferenceException there.
        /// </summary>
        internal abstract Consenso GetConsenso(XmlNode nodeConsenso);

        /// <summary>
        /// Builds a fresh ClinicalDocument on each call, but the confidentiality letter is kept in
        /// an instance field, so concurrent calls on one instance share that field.
        /// </summary>
        internal ClinicalDocument GetDocument(string xmlMillewin,CDA2Creator.enConfidentialityCode confidentialityCode) {
            ClinicalDocument document = new ClinicalDocument();
            // Keeps only the first character of the enum member's name; a member whose name starts
            // with R would give "R".
            this.ConfidentialityCode = confidentialityCode.ToString().Substring(0, 1);
            this.CreateDocumentFromMillewinXml(document, xmlMillewin);

            return document;

        } //GeneraCDA

        public virtual void CreateDocumentFromMillewinXml(ClinicalDocument document, string mwXml)
        {
            #region Intestazione del documento
            //-------------------------------------------------------------------------
			//INTESTAZIONE DEL DOCUMENTO
			//-------------------------------------------------------------------------
            XmlDocument xmlIntestazione = new XmlDocument();
            // LoadXml throws XmlException on malformed input before any part of the document is
            // filled.
            xmlIntestazione.LoadXml(mwXml);
            // If the root element is not MillewinXML this returns null, and the next
            // SelectSingleNode call on it throws NullReferenceException.
            XmlNode xmlNodeIntestazione = xmlIntestazione.SelectSingleNode("/MillewinXML");
            string sCodiceAzienda = Utility.ValueNull(xmlNodeIntestazione.SelectSingleNode("CodiceAzienda"));
            string sCodiceUSL = Utility.ValueNull(xmlNodeIntestazione.SelectSingleNode("CodiceUSL"));
            string sUsing = Utility.ValueNull(xmlNodeIntestazione.SelectSingleNode("Using"));
            string sCodiceComune = Utility.ValueNull(xmlNodeIntestazione.SelectSingleNode("Comune"));
            //Realm & Template
            document.RealmCode.Add(new CS { Code = "IT" });
            // Fixed CDA type id pair; together with the template ids below it declares which
            // document model the output follows.
            document.TypeId.Root = "2.16.840.1.113883.1.3";
            document.TypeId.Extension = "POCD_HD000040";
            document.TemplateId.Add(new II { Root = "2.16.840.1.113883.3.27.1776.1" });
            document.TemplateId.Add(new II { Root = "2.16.840.1.113883.2.9.10.1.4" });
            document.TemplateId.Add(new II { Root = "2.16.840.1.113883.2.9.10.1.4.4", Extension = "1.0" });
            //Id
            string sCodiceDocumento = Utility.GeneraUID(sCodiceAzienda, sUsing, sCodiceComune);
			// The same generated code is used as the extension of both Id and SetId; only the
			// roots differ, in the segment after 2.9.
			document.Id.Extension = sCodiceDocumento;
			// The placeholders are replaced literally; with sUsing "080" and sCodiceComune "123"
			// the root becomes "2.16.840.1.113883.2.9.2.080.123".
			document.Id.Root = "2.16.840.1.113883.2.9.2.{0}.{1}".Replace("{0}", sUsing).Replace("{1}", sCodiceComune);
			//Identificatore fisso del documento
			document.SetId.Extension = sCodiceDocumento;
			document.SetId.Root = "2.16.840.1.113883.2.9.3.{0}.{1}".Replace("{0}", sUsing).Replace("{1}", sCodiceComune);
			//Versione fissa del documento
			document.VersionNumber.Value = 1;

			//Tipo documento
            this.ImpostaTipoDocumento(document);

            // The title is left as an empty string rather than null.
            document.Title.Text = string.Empty;

            //ConfidentialityCode "personal information data handling - history of payment (i.e., how did the patient/member pay charges)"
            //Modalità di trattamento dei dati personali  cronologia dei pagamenti indica il comportamento (abitudini) (es come ha pagato le prestazioni il paziente)
			document.ConfidentialityCode.Code = (this.ConfidentialityCode == string.Empty) ? "V" : this.ConfidentialityCode;
			document.ConfidentialityCode.CodeSystem =  "2.16.840.1.113883.5.25";
            document.ConfidentialityCode.CodeSystemName = "HL7 Confidentiality via HL7 Normative Edition 2004";

			//Logical Id
			DateTime dtDataInvio = DateTime.ParseExact(Utility.ValueNull(xmlNodeIntestazione.SelectSingleNode("DataInvio")) + Utility.ValueNull(xmlNodeIntestazione.SelectSingleNode("OraInvio")), "yyyyMMddHH:mm:ss", null, DateTimeStyles.None);
			// Re-emits the send time without the colons, for example an OraInvio of 14:05:09 ends
			// in "140509".
			document.EffectiveTime.Value = dtDataInvio.ToString("yyyyMMddHHmmss");
			document.LanguageCode.Code = "it-IT";
			
			// The patient is read from /MillewinXML/Impegnativa/Paziente, while the patient table
			// in CreaComponent reads Nome and Cognome directly under the root node.
			this.CreaRecordTarget(document, xmlIntestazione);
			//-------------------------------------------------------------------------
			//Author
			this.CreaAuthor(document,sCodiceAzienda,sCodiceUSL,sUsing,dtDataInvio);

			//-------------------------------------------------------------------------
			//Custodian
			this.CreaCustodian(document,sUsing,sCodiceComune);

			//-------------------------------------------------------------------------
			//LegalAuthenticator
			this.CreaLegalAuthenticator(document,sCodiceAzienda,dtDataInvio);
			#endregion

            // Runs after the header so the body is attached to a document whose header is
            // complete; when no consent is to be sent it adds nothing.
            this.CreaComponent(document, xmlIntestazione,xmlNodeIntestazione);
			//-------------------------------------------------------------------------
			//DataEnterer
			//NON VALORIZZO IL DATA ENTERER PERCH' VALORIZZO SIA L'AUTHOR CHE IL LEGAL AUTHENTICATOR;

			//-------------------------------------------------------------------------
			//InformationRecipient
			//NON VALORIZZO L'INFORMATION RECIPIENT

			//-------------------------------------------------------------------------
			//Authenticator
			//NON VALORIZZO L'AUTHENTICATOR

			//-------------------------------------------------------------------------
			//ComponentOf
			//NON VALORIZZO COMPONENT OF

			document.DataEnterer = null;
            // DataEnterer and ComponentOf are explicitly nulled after the body is built, so
            // neither is present in the output.
            document.ComponentOf = null;
        }

        internal virtual void CreaComponent(ClinicalDocument document, XmlDocument xmlDoc, XmlNode nodoPublPaziente)
        {
            // The absolute path means the node passed as nodoPublPaziente is not used to find
            // consents; node order in the XML sets table and entry order.
            XmlNodeList nodoList = xmlDoc.SelectNodes("/MillewinXML/Consensi/Consenso");

            List<Consenso> listaConsensi = new List<Consenso>();
            foreach (XmlNode node in nodoList)
            {
                Consenso cons = this.GetConsenso(node);
                // Only consents flagged DaInviare are kept, so the later loops see a pre-filtered
                // list.
                if (cons.DaInviare) listaConsensi.Add(cons);
            }

            // With no consent to send, no section is created and the structured body keeps
            // whatever components it already had.
            if (listaConsensi.Count == 0) return;

            Component3 component = new Component3();

            #region PL17 – Consenso informato relativo alla prestazione sanitaria

            // The single section gets this template id, both tables, and one entry per consent.
            component.Section.TemplateId.Add(new II { Root = "2.16.840.1.113883.2.9.10.1.4.19.13.2.15" });

            component.Section.Title.Text = "Informazioni sulla prestazione sanitaria";


            StrucDocTable sdt1 = new StrucDocTable();

            // First table: one header/value row naming the patient.
            StrucDocTbody sdb1 = this.CreaBodyTabellaPaziente(component, nodoPublPaziente);
            sdt1.Tbody.Add(sdb1);
            component.Section.Text.Items.Add(sdt1);

            StrucDocTable sdt2 = new StrucDocTable();

            // Second table: one row per consent, with a content element whose XmlId the entries
            // below point to.
            StrucDocTbody sdb2 = this.CreaBodyTabellaConsensi(component, listaConsensi);
            sdt2.Tbody.Add(sdb2);
            component.Section.Text.Items.Add(sdt2);

            // count restarts at 1 for the entries and walks the same list in the same order as
            // CreaBodyTabellaConsensi. Three consents therefore give references global:id#1 to
            // global:id#3, which match the three content XmlIds.
            int count = 0;
            foreach (Consenso consenso in listaConsensi)
            {
                Entry entry = new Entry();
                count++;
                entry.AsObservation.ClassCode = "OBS";
                entry.AsObservation.MoodCode = x_ActMoodDocumentObservation.EVN;
                // The consent code comes from the subclass-built object; the code system is fixed
                // for every consent.
                entry.AsObservation.Code.Code = consenso.Codice;
                entry.AsObservation.Code.CodeSystem = "1.3.6.1.4.1.12559.11.10.1.3.1.1.2";
                //parte che aggiunge il riferimento 
                //global:id#1
                entry.AsObservation.Code.OriginalText.Reference.Value = "global:id#" + count.ToString();
                // A BN (boolean) value carries the consent's Attiva flag, and ValueSpecified is
                // set so the value is marked as present.
                entry.AsObservation.Value.Add(new BN { Value = consenso.Attiva, ValueSpecified = true });
                component.Section.Entry.Add(entry);
            }
            // The section is added only once all entries are attached.
            document.Component.AsStructuredBody.Component.Add(component);

            #endregion
        }

        /// <summary>
        /// Produces one row: a "Paziente" header cell and a cell holding first name, a space and
        /// surname. If both names are empty the cell is a single space.
        /// </summary>
        private StrucDocTbody CreaBodyTabellaPaziente(Component3 component, XmlNode nodoPublPaziente)
        {
            #region Tabella 1 Informazioni paziente

            StrucDocTbody sdb1 = new StrucDocTbody();

            StrucDocTr sdr11 = new StrucDocTr();
            StrucDocTd sdd111 = new StrucDocTd();
            StrucDocTh sdth1 = new StrucDocTh();

            string nome = Utility.ValueNull(nodoPublPaziente.SelectSingleNode("Nome"));
            string cognome = Utility.ValueNull(nodoPublPaziente.SelectSingleNode("Cognome"));

            sdth1.Items.Add("Paziente");
            sdd111.Items.Add(nome + " " + cognome);

            sdr11.Items.Add(sdth1);
            sdr11.Items.Add(sdd111);

            sdb1.Tr.Add(sdr11);
            return sdb1;

            #endregion
        }

        /// <summary>
        /// The row order and the numbering here must match the entry loop in CreaComponent, because
        /// each entry refers to its row's content by XmlId.
        /// </summary>
        internal virtual StrucDocTbody CreaBodyTabellaConsensi(Component3 component,List<Consenso> listaConsensi)
        {
            #region Tabella di benefici esenzioni

            StrucDocTbody sdb2 = new StrucDocTbody();

            int count = 0;
            foreach (Consenso consenso in listaConsensi)
            {
                // count advances only for consents that are sent. With the list already filtered
                // by CreaComponent nothing is skipped, so numbering starts at 1 and matches the
                // entries.
                if (!consenso.DaInviare)
                {
                    continue;
                }
                count++;

                StrucDocTr sdr = new StrucDocTr();
                StrucDocTd sdd = new StrucDocTd();

                StrucDocTh strucDocTh = new StrucDocTh();

                StrucDocContent strucDocContent = new StrucDocContent();
                // The XmlId string is identical to the reference value written on the matching
                // entry.
                strucDocContent.XmlId = "global:id#" + count.ToString();

                strucDocContent.Items.Add(consenso.Descrizione);

                strucDocTh.Items.Add(strucDocContent);

                // The value cell shows "Si" when the consent is active and "No" otherwise.
                sdd.Items.Add(consenso.Attiva ? "Si" : "No");

                sdr.Items.Add(strucDocTh);
                sdr.Items.Add(sdd);

                sdb2.Tr.Add(sdr);
            }

            return sdb2;

            #endregion
        }

        /// <summary>
        /// Derives a one-letter priority from two child nodes and returns it in the form chosen by
        /// tipo. The three tables are rebuilt on every call.
        /// </summary>
        private string GetPriorita(XmlNode nodo, enRitornoPriorità tipo)
        {

            // Priorità di trattamento
            Dictionary<string, string> sogeiCodici = new Dictionary<string, string>
            {
            { "U", "UR" },
            { "B", "BR" },
            { "D", "DF" },
            { "P", "PD" }
            };

            // Each table is keyed by the same four letters U, B, D and P, which are the only
            // values codice can take besides "".
            Dictionary<string, string> sogeiDescrizioni = new Dictionary<string, string>
            {
            { "U", "Urgente" },
            { "B", "Breve" },
            { "D", "Differibile" },
            { "P", "Programmabile" }
            };

            Dictionary<string, string> hl7Descrizioni = new Dictionary<string, string>
            {
            { "U", "Urgente con ricovero nelle successive 24 ore (1grado - Splenico)" },
            { "B", "Breve con ricovero nei 10 gg successivi ( 2 grado - Acuto )" },
            { "D", "Differibile con ricovero dai 10 ai 30 gg successivi (3 grado - Cronico sostanzialmente stabile)" },
            { "P", "Programmabile con ricovero superiore a 30 gg successivi (4 grado - cronico non stabilizzato )" }
            };

            // The four checks below are not exclusive, so a later match overwrites an earlier one.
            // With PriorTrattam "BR" and PrioritàTrattamento "B" the result is "P", and a
            // SogeiCode request returns "PD".
            string codice = "";
            //priorità di trattamento
            if (Utility.ValueNull(nodo.SelectSingleNode("PriorTrattam")) == "UR")
            {
                codice = "U";
            }
            //priorità di trattamento
            if (Utility.ValueNull(nodo.SelectSingleNode("PrioritàTrattamento")) == "P")
            {
                codice = "B";
            }
            //priorità di trattamento
            if (unchecked(Utility.ValueNull(nodo.SelectSingleNode("PriorTrattam")) == "BR"))
            {
                codice = "D";
            }
            //priorità di trattamento
            if (Utility.ValueNull(nodo.SelectSingleNode("PrioritàTrattamento")) == "B")
            {
                codice = "P";
            }

            // When no check matched, codice stays "". HL7Code then returns "", while the three
            // lookup cases throw KeyNotFoundException.
            switch (tipo)
            {
                case enRitornoPriorità.HL7Code:
                    return codice;
                case enRitornoPriorità.HL7Description:
                    return hl7Descrizioni[codice];
                case enRitornoPriorità.SogeiCode:
                    return sogeiCodici[codice];
                case enRitornoPriorità.SogeiDescription:
                    return sogeiDescrizioni[codice];
                default:
                    return "";

            }
        }

        /// <summary>
        /// Builds a four-column header row: code, OID, description and an active flag.
        /// </summary>
        private StrucDocTr CreaIntestazioneEsenzione()
        {

            #region Tabella esenzione
            StrucDocTr sdr23 = new StrucDocTr();
            StrucDocTh sdh23_1 = new StrucDocTh();
            sdh23_1.Items.Add("CODICE");

            StrucDocTh sdh23_2 = new StrucDocTh();
            sdh23_2.Items.Add("OiD");

            StrucDocTh sdh23_3 = new StrucDocTh();
            sdh23_3.Items.Add("DESCRIZIONE");

            StrucDocTh sdh23_4 = new StrucDocTh();
            sdh23_4.Items.Add("ATTIVO?");

            sdr23.Items.Add(sdh23_1);
            sdr23.Items.Add(sdh23_2);
            sdr23.Items.Add(sdh23_3);
            sdr23.Items.Add(sdh23_4);

            return sdr23;
            #endregion
        }

        /// <summary>
        /// Builds a three-column header row: code, OID and description, with no active column.
        /// </summary>
        private StrucDocTr CreaIntestazioneBeneficio()
        {
            #region Tabella beneficio
            StrucDocTr sdr24 = new StrucDocTr();
            StrucDocTh sdh24_1 = new StrucDocTh();
            sdh24_1.Items.Add("CODICE");

            StrucDocTh sdh24_2 = new StrucDocTh();
            sdh24_2.Items.Add("OID");

            StrucDocTh sdh24_3 = new StrucDocTh();
            sdh24_3.Items.Add("DESCRIZIONE");

            sdr24.Items.Add(sdh24_1);
            sdr24.Items.Add(sdh24_2);
            sdr24.Items.Add(sdh24_3); 
            #endregion
            return sdr24;
        }

        /// <summary>
        /// The signing time equals the send time parsed from the header, and the signer is
        /// identified only by the azienda code.
        /// </summary>
        private void CreaLegalAuthenticator(ClinicalDocument document, string sCodiceAzienda, DateTime dtDataInvio)
        {
            document.LegalAuthenticator.Time.AsDateTime = dtDataInvio;
            document.LegalAuthenticator.SignatureCode.Code = "S";
            document.LegalAuthenticator.AssignedEntity.Id.Add(new II { Root = "2.16.840.1.113883.2.9.3", Extension = sCodiceAzienda, AssigningAuthorityName = "Ministero della Salute - CNIPA" });
        }

        /// <summary>
        /// The extension concatenates the two codes with no separator; "080" and "123" give
        /// "080123".
        /// </summary>
        private void CreaCustodian(ClinicalDocument document, string sUsing, string sCodiceComune)
        {
            document.Custodian.AssignedCustodian.RepresentedCustodianOrganization.Id.Add(new II { Root = "2.16.840.1.113883.2.9.4", AssigningAuthorityName = "Ministero della Salute - CNIPA", Extension = sUsing + sCodiceComune });
        }

        /// <summary>
        /// The author time equals the send time. A second id is added only when CodiceUSL is not
        /// empty, and its root ends with sUsing followed by a dot, for example
        /// "2.16.840.1.113883.2.9.2.080.".
        /// </summary>
        private void CreaAuthor(ClinicalDocument document, string sCodiceAzienda, string sCodiceUSL, string sUsing, DateTime dtDataInvio)
		{
			Author structDocAutore = new Author();
			structDocAutore.Time.AsDateTime = dtDataInvio;
			structDocAutore.AssignedAuthor.Id.Add(new II { Root = "2.16.840.1.113883.2.9.4", Extension = sCodiceAzienda, AssigningAuthorityName = "Ministero della Salute - CNIPA" });
			if (sCodiceUSL != string.Empty) {
				structDocAutore.AssignedAuthor.Id.Add(new II { Root = "2.16.840.1.113883.2.9.2" + "." + sUsing + ".", Extension = sCodiceUSL });
			}
			document.Author.Add(structDocAutore);
		}

        /// <summary>
        /// Sets the LOINC document code and adds one translation; that translation carries a
        /// qualifier whose value code is "D".
        /// </summary>
        private void ImpostaTipoDocumento(ClinicalDocument document)
        {
            document.Code.CodeSystem = "2.16.840.1.113883.6.1";
            document.Code.CodeSystemName = "LOINC";
            document.Code.CodeSystemVersion = "2.16";
            document.Code.Code = "57176-4";
            document.Code.DisplayName = "Consenso";
            CD tipoImpegnativa = new CD
            {
                CodeSystem = "1.3.6.1.4.1.12559.11.10.2.1.1.4",
                CodeSystemName = "M2_TIPO_IMPEG_SIMF",
                Code = "57833-6",
                DisplayName = "Dati Tecnici",
                CodeSystemVersion = "2.3.5.1"
            };
            CR riferimento = new CR();
            riferimento.Value.Code = "D";
            riferimento.Value.CodeSystem = "TIPO_IMPEG_SIMF";
            riferimento.Value.CodeSystemName = "TIPO_IMPEG_SIMF";

            tipoImpegnativa.Qualifier.Add(riferimento);

            document.Code.Translation.Add(tipoImpegnativa);

        }

        /// <summary>
        /// Chooses between two forms of participant. When both the COMUNE attribute and
        /// sCodiceAziendaErogatore are present, it writes a function code with an unknown time and
        /// an address whose country part holds the comune. Otherwise it writes a PRF/PROV
        /// participant identified by ASL plus comune code.
        /// </summary>
        private void CreaPrescParticipant(ClinicalDocument document, XmlDocument xmlDoc, string sCodiceAziendaErogatore)
        {
            //2.4  PrescParticipant - L’Azienda Sanitaria che ha effettuato la prescrizione
            Participant1 prescParticipantProvVisitante = new Participant1();

            string comuneVisitante = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/IpPAsl/@COMUNE"));

            if ((comuneVisitante != string.Empty) && (sCodiceAziendaErogatore != string.Empty))
            {
                prescParticipantProvVisitante.FunctionCode.Code = "PRISC";
                prescParticipantProvVisitante.FunctionCode.CodeSystemName = "Participation Function Code ";
                prescParticipantProvVisitante.FunctionCode.CodeSystem = "1.3.6.1.4.1.12559.11.10.2.2.3.4";
                prescParticipantProvVisitante.Time.NullFlavor = "UNK";

                AD ad = new AD();
                ad.Items.Add(new adxpcountry { Text = comuneVisitante });
                prescParticipantProvVisitante.AssociatedEntity.ScopingOrganization.Addr.Add(ad);
            }
            else
            {
                string comuneIP = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/IpPAsl/@CODICECOMUNE"));
                string aslErogante = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/ErogPAsl/ASL"));

                //2.4.1 
                prescParticipantProvVisitante.TypeCode = "PRF";
                prescParticipantProvVisitante.AssociatedEntity.ClassCode = "PROV";
                // The extension joins the ASL code and the comune code directly; either one may be
                // empty, which leaves only the other.
                prescParticipantProvVisitante.AssociatedEntity.ScopingOrganization.Id.Add(new II { Root = "2.16.840.1.113883.2.9.2", Extension = aslErogante + comuneIP, AssigningAuthorityName = "AZIENDA SANITARIA PROVINCIALE", Displayable = true });
            }

            document.Participant.Add(prescParticipantProvVisitante);
        }

        private void CreaRecordTarget(ClinicalDocument document, XmlDocument xmlDoc)
        {
            // A Cittadinanza value of "9" sets notPrivacy to 1. In that case the birthplace and
            // the name are written only as UNK null flavors; any other value, including empty,
            // fills them in.
            int notPrivacy = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Cittadinanza")) == "9" ? 1 : 0;
            string cf = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/CodFiscale"));

            //-------------------------------------------------------------------------
            RecordTarget tagPatientRole = new RecordTarget();
            // The patient id is the CodFiscale value under the fixed root shown, with no check for
            // an empty value.
            tagPatientRole.PatientRole.Id.Add(new II { Root = "2.16.840.1.113883.2.9.4.3.2", AssigningAuthorityName = "AZIENDA SANITARIA PROVINCIALE", Extension = cf });
            AD adr = new AD();
            adr.Items.Add(new adxpcity { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Comres/@COMUNE")) });
            // The PROVINCIA attribute goes into the postalCode part and CODICECOMUNE into the
            // censusTract part; the country is always "IT".
            adr.Items.Add(new adxppostalCode { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Comres/@PROVINCIA")) });
            adr.Items.Add(new adxpcensusTract { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Comres/@CODICECOMUNE")) });
            adr.Items.Add(new adxpstreetName { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Residenza")) });
            adr.Items.Add(new adxphouseNumber { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/NumeroCivico")) });
            adr.Items.Add(new adxpcountry { Text = "IT" });
            tagPatientRole.PatientRole.Addr.Add(adr);
            //-------------------------------------------------------------------------
            //se il paziente non ha cittadinanza italiana luogo di nascita e nome restano non valorizzati (UNK)
            tagPatientRole.PatientRole.Patient.AdministrativeGenderCode.CodeSystem = "2.16.840.1.113883.5.1";
            tagPatientRole.PatientRole.Patient.AdministrativeGenderCode.Code = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Sesso"));
            AD addr = new AD();
            if (notPrivacy == 0)
            {
                addr.Items.Add(new adxpcity { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/CComNasc/@COMUNE")) });
                addr.Items.Add(new adxpcensusTract { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/CComNasc/@CODICECOMUNE")) });
                addr.Items.Add(new adxpcountry { Text = "IT" });
            }
            else
            {
                addr.NullFlavor = "UNK";
            }
            tagPatientRole.PatientRole.Patient.Birthplace.Place.Addr = addr;

            // DataDiNascita must be exactly eight digits in yyyyMMdd form; an empty or differently
            // formatted value throws FormatException, so the patient is never added.
            DateTime dataNascita = DateTime.ParseExact(Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/DataDiNascita")), "yyyyMMdd", null, DateTimeStyles.None);
            tagPatientRole.PatientRole.Patient.BirthTime.AsDateTime = dataNascita;
            //-------------------------------------------------------------------------
            PN tagName = new PN();
            if (notPrivacy == 0)
            {
                tagName.Items.Add(new enfamily { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Cognome")) });
                tagName.Items.Add(new engiven { Text = Utility.ValueNull(xmlDoc.SelectSingleNode("/MillewinXML/Impegnativa/Paziente/Nome")) });
            }
            else
            {
                tagName.NullFlavor = "UNK";
            }

            tagPatientRole.PatientRole.Patient.Name.Add(tagName);

            // The record target is added only after every patient field has been built, so an
            // exception above leaves the document without a patient.
            document.RecordTarget.Add(tagPatientRole);
        }
        #endregion

    }
}
