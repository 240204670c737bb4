/*
 * Turns one XML prescription string into an HL7 CDA ClinicalDocument. GetDocument creates an empty
 * document and hands it to CreateDocumentFromMillewinXml, which parses the XML and finds the
 * prescription node. It classifies the prescription into a TipoImpegnativa and derives region and
 * domain identifiers, then fills the header fields. Next it calls builders in a fixed order:
 * patient, participants, author, custodian, legal authenticator, then body sections. The
 * ClinicalDocument, the parsed XmlDocument and the prescription node are the state these static
 * builders share. Each body section is appended to the structured body's component list in call
 * order, so that call order is the section order in the document.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using HL7SDK.Cda;
using System.Globalization;

namespace Elvetia
{
    /// <summary>
    /// All members are static and hold no fields, so nothing is kept between conversions. Each
    /// builder receives the ClinicalDocument being filled and adds to it. Calling a builder twice
    /// on one document adds a second participant, author or section rather than replacing the
    /// first.
    /// </summary>
    internal class CDA2Prescrizione
    {
        /// <summary>
        /// Any exception from XML parsing, XPath evaluation or date parsing inside
        /// CreateDocumentFromMillewinXml reaches the caller unchanged. In that case no document is
        /// returned, so a half-filled ClinicalDocument never leaves this method.
        /// </summary>
        internal static ClinicalDocument GetDocument(string xmlMillewin)
        {
            ClinicalDocument documento = new ClinicalDocument();

            CreateDocumentFromMillewinXml(documento, xmlMillewin);

            return documento;
        }

        #region <<<<< Enum Section >>>>>
        /// <summary>
        /// TipoImpregnativa picks one of these values. RiempiCheck uses it for the document code
        /// and its translation, and the closing switch uses it to pick the body builder.
        /// Farmaceutica goes to ElaboraFarmaceutica. Specialistica, Riabilitativa and PresidiAusili
        /// share ElaboraSpecialistica. Ricovero and RichiestaTrasporto share
        /// ElaboraRichiestaTrasporto.
        /// </summary>
        public enum TipoImpegnativa
        {
            Farmaceutica,
            Specialistica,
            Ricovero,
            Riabilitativa,
            PresidiAusili,
            RichiestaTrasporto
        }
        /// <summary>
        /// Chooses which form of the priority RilevaPriorità returns. HL7Code is the code it works
        /// out itself. The other three members each select one of its three dictionaries, using
        /// that code as the key.
        /// </summary>
        public enum enRitornoPriorità
        {
            HL7Code,
            HL7Description,
            SogeiCode,
            SogeiDescription
        }

        #endregion

        /// <summary>
        /// Start di tutto il processo di creazione documento CDA2.
        /// </summary>
        public static void CreateDocumentFromMillewinXml(ClinicalDocument document, string mwXml)
        {
            // LoadXml throws XmlException on malformed input before anything has been written to
            // the document. A bad input string therefore stops the conversion with the document
            // still empty.
            XmlDocument docMillewin = new XmlDocument();
            docMillewin.LoadXml(mwXml);

            XmlNode ImpegnativaXmlNode;

            TipoImpegnativa tipoImpeganativa;
            // This is a two-step lookup: a node is selected from the document, then a child of
            // that node. The second SelectSingleNode is called on the first result without a null
            // check, so the input must contain both levels. The node found here is the
            // prescription node read by most of the builders below.
            ImpegnativaXmlNode = docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(~921752246 ^ -921749785)).SelectSingleNode(ConstantStrings.StringLookup.GetString(-1717354108 ^ -1717347720));
            // Classification has to happen here, before RiempiCheck and the closing switch,
            // because both branch on tipoImpeganativa.
            tipoImpeganativa = TipoImpregnativa(docMillewin, ImpegnativaXmlNode);

            string idDominioOID = string.Empty;
            // The out argument overwrites the empty initial value of idDominioOID. It receives the
            // raw text read from the prescription node, and the return value is the identifier
            // that GetIdDominio chose from that text.
            string idDominio = GetIdDominio(ImpegnativaXmlNode, out idDominioOID);

            string idRegioneOID = string.Empty;
            // GetIdRegione always assigns both outputs. If none of its checks match, the caller
            // gets the default region pair set at the top of that method.
            string idRegione = GetIdRegione(ImpegnativaXmlNode, out idRegioneOID);

            // These three values are read relative to the prescription node. medicoCodiceFiscale
            // is later compared with the prescriber's own fiscal code and used as the author and
            // legal authenticator identifier.
            string prescrizioneCodiceAssistito = Utility.ValueNull(ImpegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(1228519424)) ^ -1228516330)));
            string medicoCodiceFiscale = Utility.ValueNull(ImpegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(1107777454 - -1016497744) ^ 2124267980)));
            string medicoCodiceRegionale = Utility.ValueNull(ImpegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1842465225 ^ -1842465113)));

            // These two paths are evaluated against the whole XmlDocument, not the prescription
            // node. codiceAsl goes into several identifier roots, the custodian extension and the
            // ASL qualifier; prescrizioneIdentificativo goes into the document id and the
            // custodian extension.
            string codiceAsl = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(441884187 << 2 ^ 1767531756)));
            string prescrizioneIdentificativo = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(42896656 << 5 ^ 1372700470)));

            // The realm code is a single CS entry added to the document's RealmCode collection.
            // Only its Code is set.
            HL7SDK.Cda.ICSCollection realmCodeCollection = ((CDAElement)document).RealmCode;
            CS realmCod = new CS();
            ((CD)realmCod).Code = ConstantStrings.StringLookup.GetString(841371061 ^ 841370703);
            realmCodeCollection.Add(realmCod);

            ((CDAElement)document).TypeId.Root = ConstantStrings.StringLookup.GetString(unchecked(472696218 - -1882357490) ^ -1939913074);
            ((CDAElement)document).TypeId.Extension = ConstantStrings.StringLookup.GetString(1138037372 << 5 ^ 2057457072);

            // Utility.GeneraUID builds setId from the doctor's fiscal code, the ASL code and the
            // prescription identifier. The same value becomes the extension of both Id and SetId
            // below; each of those takes its root from its own ConstantStrings.StringLookup entry.
            string setId = Utility.GeneraUID(medicoCodiceFiscale, codiceAsl, prescrizioneIdentificativo);

            document.Id.Extension = setId;
            document.Id.Root = ConstantStrings.StringLookup.GetString(-1151450035 ^ -1151444567);

            document.SetId.Extension = setId;
            document.SetId.Root = ConstantStrings.StringLookup.GetString(unchecked(24617483 - 1536130061) ^ -1511507942);

            // The version number is fixed at 1. Every conversion produces a first version and does
            // not track earlier ones.
            document.VersionNumber.Value = 1;

            ((CDAElement)document).TemplateId.Add(new II() { Root = ConstantStrings.StringLookup.GetString(unchecked(-1280947654 + -274526766) ^ -1555479022) });

            // Fills document.Code and its translation with qualifiers for domain, ASL and region.
            // It needs the classification and the identifiers computed above, which is why it runs
            // only after them.
            RiempiCheck(document, tipoImpeganativa, idDominioOID, idDominio, idRegioneOID, idRegione, codiceAsl);

            // The confidentiality code, its code system and its system name all come from
            // ConstantStrings.StringLookup. None of them depend on the input XML.
            document.ConfidentialityCode.Code = ConstantStrings.StringLookup.GetString(1905803507 >> 5 ^ 59556139);
            document.ConfidentialityCode.CodeSystem = ConstantStrings.StringLookup.GetString(785559669 ^ 785560391);
            document.ConfidentialityCode.CodeSystemName = ConstantStrings.StringLookup.GetString(785559669 ^ 785560343);

            // The creation timestamp is two node values joined around a separator string, then
            // parsed with ParseExact in a fixed format. Passing null as the provider means the
            // current culture's format info is used. If either value is missing or the joined text
            // does not match the format exactly, a FormatException ends the conversion.
            DateTime prescrizioneCreationDateTime = DateTime.ParseExact(
                Utility.ValueNull(ImpegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(1461851419 ^ 1461848897))) +
                ConstantStrings.StringLookup.GetString(336225294 ^ 336226250) +
                Utility.ValueNull(ImpegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(1905803507 >> 5 ^ 59563143))),
                ConstantStrings.StringLookup.GetString(1056940176 ^ 1056941208),
                null, DateTimeStyles.None);
            // EffectiveTime stores the timestamp as text in a second format. The parsed DateTime
            // itself is passed on to the author and the legal authenticator, which set it through
            // AsDateTime.
            document.EffectiveTime.Value = prescrizioneCreationDateTime.ToString(ConstantStrings.StringLookup.GetString(1985705068 ^ 1985702600));

            // The language code is a constant and is not read from the input.
            document.LanguageCode.Code = ConstantStrings.StringLookup.GetString(2059868615 ^ 2059869585);

            // The patient goes in first as the only RecordTarget. Its birth date is parsed
            // exactly, so a bad birth date also stops the conversion here.
            RtrnSP_Paziente(document, docMillewin);

            // Always adds one participant, in one of two shapes depending on whether a
            // foreign-state value and the assisted-person code are both present.
            RtrnSP_Medico(document, docMillewin, prescrizioneCodiceAssistito);

            // Adds a second participant, but only when the prescriber recorded on the prescription
            // is a different fiscal code from medicoCodiceFiscale.
            RtrnS_PrescrizioneXml(document, ImpegnativaXmlNode, medicoCodiceFiscale, codiceAsl);

            // Author and legal authenticator both receive prescrizioneCreationDateTime, so their
            // times always equal the document's effective time.
            RtrnPri_MedicoRicetta(document, docMillewin, medicoCodiceFiscale, medicoCodiceRegionale, codiceAsl, prescrizioneCreationDateTime);

            // Despite its name, this call fills the custodian organization identifier. It joins
            // codiceAsl and prescrizioneIdentificativo with no separator.
            RtrnS_annullamentoXml(document, codiceAsl, prescrizioneIdentificativo);

            RtrnPri_MedicoAnnullamentoRicetta(document, docMillewin, medicoCodiceFiscale, prescrizioneCreationDateTime);

            // This section is added unconditionally and first, so it is always the first component
            // of the structured body.
            ElaboraPDF_AggiungiSezioneXml(document, ImpegnativaXmlNode, codiceAsl);

            // The annotation section comes next, and only when the note text is non-empty. The
            // section added by the switch below is therefore either second or third.
            RtrnS_AnnotazioniXml(document, ImpegnativaXmlNode);

            // The six cases cover every TipoImpegnativa value. Exactly one body builder runs, and
            // it appends its section last.
            switch (tipoImpeganativa)
            {
                case TipoImpegnativa.Farmaceutica:
                    ElaboraFarmaceutica(document, docMillewin, ImpegnativaXmlNode);
                    break;
                case TipoImpegnativa.Specialistica:
                case TipoImpegnativa.Riabilitativa:
                case TipoImpegnativa.PresidiAusili:
                    ElaboraSpecialistica(document, docMillewin, ImpegnativaXmlNode);
                    break;
                case TipoImpegnativa.Ricovero:
                case TipoImpegnativa.RichiestaTrasporto:
                    ElaboraRichiestaTrasporto(document, docMillewin, ImpegnativaXmlNode);
                    break;
            }
            // Both properties are cleared after every builder has run. Nothing assigned to them
            // earlier in this method is kept.
            document.DataEnterer = null;
            document.ComponentOf = null;

        }

        /// <summary>
        /// Seleziona il tipo di impegnativa (farmaceutica o specialistica).
        /// </summary>
        private static TipoImpegnativa TipoImpregnativa(XmlDocument docMillewin, XmlNode impegnativaXmlNode)
        {
            // The classification reads a class value from the prescription node and checks it
            // against three constants. The first adds a check on a whole-document value that
            // splits Ricovero from Specialistica. The second tests, in order: two regime values,
            // two typology values, then the second character of the branch code. Any other class
            // value stays Farmaceutica, which is also this initial value.
            TipoImpegnativa tipoImpeganativa = TipoImpegnativa.Farmaceutica;
            string classe = Utility.ValueNull(impegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(1705191466 - 784105214) ^ 921102764)));
            if (classe == ConstantStrings.StringLookup.GetString(1138037372 << 5 ^ 2057441060))
            {
                tipoImpeganativa = TipoImpegnativa.Farmaceutica;
            }
            else if (classe == ConstantStrings.StringLookup.GetString(unchecked(-1026545167 + -47193372) ^ -1073739113))
            {
                // In this branch a single whole-document value equal to one constant means
                // Ricovero. Anything else, including a missing value, gives Specialistica.
                if (Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(1649452018)) ^ -1649468252))) == ConstantStrings.StringLookup.GetString(-647742342 >> 2 ^ -161919330))
                {
                    tipoImpeganativa = TipoImpegnativa.Ricovero;
                }
                else
                {
                    tipoImpeganativa = TipoImpegnativa.Specialistica;
                }
            }
            else if (classe == ConstantStrings.StringLookup.GetString(-117428964 ^ -117426786))
            {
                // These three values are read only in this branch and only feed the checks below.
                // The order of the checks decides ties: a regime match wins even when the typology
                // would also match.
                string prescrizioneRegimeErogativo = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(880051124 << 5 ^ -1903151932)));
                string prescrizioneCodiceTipologiaRicovero = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(1886606241 - 436886865) ^ 1449703386)));
                string prescrizioneCodiceBranca = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1784219072 << 2 ^ 1453042676)));

                // Either of the two regime values means a transport request. The typology and
                // branch code are then not looked at.
                if (prescrizioneRegimeErogativo == ConstantStrings.StringLookup.GetString(-1069344134 << 1 ^ -2138671296) || prescrizioneRegimeErogativo == ConstantStrings.StringLookup.GetString(441884187 << 2 ^ 1767521196))
                {
                    tipoImpeganativa = TipoImpegnativa.RichiestaTrasporto;
                }
                else if (prescrizioneCodiceTipologiaRicovero == ConstantStrings.StringLookup.GetString(-1173845196 ^ -1173844632))
                {
                    tipoImpeganativa = TipoImpegnativa.Riabilitativa;
                }
                else if (prescrizioneCodiceTipologiaRicovero == ConstantStrings.StringLookup.GetString(-986754891 ^ -986770567))
                {
                    tipoImpeganativa = TipoImpegnativa.PresidiAusili;
                }
                //Se il campo prescrizioneCodiceBranca è numerico allora è un impegnativa per
                //prestazione specialistica, altrimenti per presidi
                else if (prescrizioneCodiceBranca.Length > 1 && Utility.IsNumeric(prescrizioneCodiceBranca.Substring(1, 1)))
                {
                    tipoImpeganativa = TipoImpegnativa.Specialistica;
                }
                else
                {
                    tipoImpeganativa = TipoImpegnativa.PresidiAusili;
                }
            }
            else
            {
                // This explicit assignment repeats the initial value. Any class value that matches
                // none of the three constants is treated as a pharmaceutical prescription.
                tipoImpeganativa = TipoImpegnativa.Farmaceutica;
            }
            return tipoImpeganativa;
        }

        #region <<<<< Method Section >>>>>

        /// <summary>
        /// Adds an annotation section only when the prescription node carries note text. The
        /// section holds a coded title, a narrative content element wrapping the note, and one Act
        /// entry in event mood. The content's XmlId and the entry's text reference both come from
        /// ConstantStrings.StringLookup. In CDA a text reference points to a narrative element by
        /// its ID, so the two have to be changed together.
        /// </summary>
        private static void RtrnS_AnnotazioniXml(ClinicalDocument document, XmlNode impegnativaXmlNode)
        {
            string annotazione = Utility.ValueNull(impegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(-690182449 ^ -690178047)));
            // An empty note adds nothing at all: no empty section and no entry.
            if (annotazione.Length > 0)
            {
                Component3 component = new Component3();

                component.Section.Code.Code = ConstantStrings.StringLookup.GetString(unchecked(1886606241 - 436886865) ^ 1449715874);
                component.Section.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1461851419 ^ 1461853297);
                component.Section.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(1720288339 << 4 ^ 1754811560);
                component.Section.Code.CodeSystemVersion = ConstantStrings.StringLookup.GetString(1357231419 >> 6 ^ 21208946);
                component.Section.Code.DisplayName = ConstantStrings.StringLookup.GetString(1642556290 >> 4 ^ 102656444);

                component.Section.Title.Text = ConstantStrings.StringLookup.GetString(1138037372 << 5 ^ 2057457836);

                StrucDocContent content = new HL7SDK.Cda.StrucDocContent();
                content.XmlId = ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641246158);
                content.Items.Add(annotazione);
                component.Section.Text.Items.Add(content);

                Entry entry = new Entry();
                entry.AsAct.MoodCode = HL7SDK.Cda.x_DocumentActMood.EVN;
                entry.AsAct.ClassCode = HL7SDK.Cda.x_ActClassDocumentEntryAct.ACT;
                entry.AsAct.Code.Code = ConstantStrings.StringLookup.GetString(unchecked(532504421 + -743745600) ^ -211244939);
                entry.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1985705068 ^ 1985702704);
                entry.AsAct.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(-453139504 ^ -453133242);
                entry.AsAct.Code.DisplayName = ConstantStrings.StringLookup.GetString(1865978168 ^ 1836369570 ^ 38553676);
                // The reference is fixed, not built from the content. The link between entry and
                // narrative holds only while the two StringLookup strings agree.
                entry.AsAct.Text.Reference.Value = ConstantStrings.StringLookup.GetString(unchecked(-1054041459 - 642309029) ^ -1696357960);

                component.Section.Entry.Add(entry);

                document.Component.AsStructuredBody.Component.Add(component);
            }
        }

        /// <summary>
        /// medicoCodiceFiscale and prescrittoreCodiceFiscale are both read from the prescription
        /// node, through different paths. The comparison is an ordinal string equality, so a
        /// difference in case or spacing alone makes the participant appear. If both values are
        /// empty they are equal and nothing is added.
        /// </summary>
        private static void RtrnS_PrescrizioneXml(ClinicalDocument document, XmlNode impegnativa, string medicoCodiceFiscale, string codiceAsl)
        {
            string prescrittoreCodiceFiscale = Utility.ValueNull(impegnativa.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-2061916377 - -560067020) ^ -1501844083)));
            string prescrittoreCodiceAziendale = Utility.ValueNull(impegnativa.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(24617483 - 1536130061) ^ -1511518144)));

            if (prescrittoreCodiceFiscale != medicoCodiceFiscale)
            {
                Participant1 partecipante = new Participant1();
                partecipante.TypeCode = ConstantStrings.StringLookup.GetString(441884187 << 2 ^ 1767535870);
                partecipante.FunctionCode.Code = ConstantStrings.StringLookup.GetString(2135433079 ^ 2135435637);
                partecipante.FunctionCode.CodeSystem = ConstantStrings.StringLookup.GetString(1720288339 << 4 ^ 1754821412);
                partecipante.FunctionCode.DisplayName = ConstantStrings.StringLookup.GetString(892092872 ^ 892106648);
                // The scoping organization first gets an id carrying the prescriber's fiscal code
                // under a fixed root.
                partecipante.AssociatedEntity.ClassCode = ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32613023);

                partecipante.AssociatedEntity.ScopingOrganization.Id.Add(new HL7SDK.Cda.II()
                {
                    Root = ConstantStrings.StringLookup.GetString(1972136862 ^ 1972134878),
                    Extension = prescrittoreCodiceFiscale,
                    AssigningAuthorityName = ConstantStrings.StringLookup.GetString(unchecked(-(1228519424)) ^ -1228521184)
                });

                // The company-code id is added only when that code is non-empty. Its root is a
                // prefix, codiceAsl and a suffix joined together; for codiceAsl "201" the root is
                // prefix + "201" + suffix.
                if (prescrittoreCodiceAziendale != string.Empty)
                {
                    partecipante.AssociatedEntity.ScopingOrganization.Id.Add(new HL7SDK.Cda.II()
                    {
                        Root = ConstantStrings.StringLookup.GetString(2064206821 >> 4 ^ 129015188) + codiceAsl + ConstantStrings.StringLookup.GetString(unchecked(1705191466 - 784105214) ^ 921084018),
                        Extension = prescrittoreCodiceAziendale
                    });
                }

                // Participants accumulate in document.Participant. This one, when present, follows
                // the participant added earlier by RtrnSP_Medico.
                document.Participant.Add(partecipante);
            }
        }

        /// <summary>
        /// Adds one identifier to the custodian organization. Its extension is codiceAsl followed
        /// directly by prescrizioneIdentificativo; for "201" and "12345" it is "20112345". No
        /// separator is inserted, so the join cannot be split back apart without knowing the field
        /// lengths.
        /// </summary>
        private static void RtrnS_annullamentoXml(ClinicalDocument document, string codiceAsl, string prescrizioneIdentificativo)
        {
            document.Custodian.AssignedCustodian.RepresentedCustodianOrganization.Id.Add(new HL7SDK.Cda.II()
            {
                Root = ConstantStrings.StringLookup.GetString(399692728 >> 4 ^ 24978829),
                AssigningAuthorityName = ConstantStrings.StringLookup.GetString(1865978168 ^ 1836369570 ^ 38559594),
                Extension = codiceAsl + prescrizioneIdentificativo
            });
        }

        /// <summary>
        /// Builds the pharmaceutical body section from a node list selected from the whole
        /// document. It makes a narrative table with one row per node and a SubstanceAdministration
        /// entry per node. Both loops walk the same prestazioniASL list, so rows and entries
        /// correspond one to one, in document order. The section is appended to the structured body
        /// only after all entries are in.
        /// </summary>
        private static void ElaboraFarmaceutica(ClinicalDocument document, XmlDocument docMillewin, XmlNode impegnativaXmlNode)
        {
            XmlNodeList prestazioniASL = docMillewin.SelectNodes(ConstantStrings.StringLookup.GetString(1044588471 ^ 1044579095));

            Component3 sect = new Component3();

            sect.Section.Code.Code = ConstantStrings.StringLookup.GetString(~1120311987 ^ -1120320404);
            sect.Section.Code.CodeSystem = ConstantStrings.StringLookup.GetString(-1330744616 ^ -1330742350);
            sect.Section.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(unchecked(-934988006 - 1799281083) ^ 1560696007);
            sect.Section.Code.CodeSystemVersion = ConstantStrings.StringLookup.GetString(unchecked(472696218 - -1882357490) ^ -1939911382);
            sect.Section.Code.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(307452719 - -1658494511) ^ 1965938796);

            sect.Section.Title.Text = ConstantStrings.StringLookup.GetString(-1774323195 ^ -1774331051);

            StrucDocTable table = new StrucDocTable();
            StrucDocTr tr = BuildSectionPrescrizioneFarmaceutica();
            // Besides building the rows, this call adds the table to the section's narrative text.
            // Head and body are attached after that, which works because the section holds a
            // reference to this same table object.
            StrucDocTbody tbody = BuildSectionPrescrizioneFarmaceuticaTableBody(prestazioniASL, sect, table);
            table.Thead.Tr.Add(tr);
            table.Tbody.Add(tbody);

            foreach (XmlNode prestazioneFarmaceutica in prestazioniASL)
            {
                // The reference attribute read here is appended to the entry's original-text
                // reference prefix. The narrative row for this node builds its XmlId from an
                // attribute of the same node.
                string prestazioneReferenceID = Utility.ValueNull(prestazioneFarmaceutica.Attributes[ConstantStrings.StringLookup.GetString(unchecked(-(1226331077)) ^ -1226338985)]);

                Entry entry = new Entry();

                // The drug gets two codings. The primary code is read from one child node, and a
                // translation in a second code system is read from another. Both code systems and
                // their names are constants.
                entry.AsSubstanceAdministration.Consumable.ManufacturedProduct.AsLabeledDrug.Code.Code = Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(1238655475 << 1 ^ -1817647412)));
                entry.AsSubstanceAdministration.Consumable.ManufacturedProduct.AsLabeledDrug.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1056940176 ^ 1056933336);
                entry.AsSubstanceAdministration.Consumable.ManufacturedProduct.AsLabeledDrug.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(-1330744616 ^ -1330751654);
                entry.AsSubstanceAdministration.Consumable.ManufacturedProduct.AsLabeledDrug.Code.Translation.Add
                (
                    new HL7SDK.Cda.CD()
                    {
                        Code = Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(553908084 + 304883054) ^ 858798414))),
                        CodeSystem = ConstantStrings.StringLookup.GetString(1238655475 << 1 ^ -1817647582),
                        CodeSystemName = ConstantStrings.StringLookup.GetString(-1856477169 ^ -1856483845),
                    });
                // The reference value is a prefix joined to the node's reference ID, so each
                // drug's original text points at its own narrative row rather than at a shared
                // one.
                entry.AsSubstanceAdministration.Consumable.ManufacturedProduct.AsLabeledDrug.Code.OriginalText.Reference.Value = ConstantStrings.StringLookup.GetString(917272962 ^ 917265332) + prestazioneReferenceID;
                entry.AsSubstanceAdministration.Consumable.ManufacturedProduct.AsLabeledDrug.Name.Text = Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(411031187)) ^ -411037845)));

                // A COMP relationship carries the requested supply. Its IndependentInd gets both a
                // false value and a NullFlavor from ConstantStrings.StringLookup.
                HL7SDK.Cda.EntryRelationship rel = new HL7SDK.Cda.EntryRelationship();
                rel.TypeCode = HL7SDK.Cda.x_ActRelationshipEntryRelationship.COMP;
                rel.AsSupply.MoodCode = HL7SDK.Cda.x_DocumentSubstanceMood.RQO;
                rel.AsSupply.IndependentInd.Value = false;
                rel.AsSupply.IndependentInd.NullFlavor = ConstantStrings.StringLookup.GetString(unchecked(-(-363624039)) ^ 363614291);
                // The repetition count comes from a path built as prefix + reference ID + suffix,
                // evaluated against the prescription node. The node must exist, and its text must
                // be an integer from -32768 to 32767 for Convert.ToInt16. Otherwise the call
                // throws and the whole conversion stops. For reference ID "3" with text "2" the
                // supply quantity becomes 2.
                int prestazioneRipetizioniQty = Convert.ToInt16(impegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(1986802463 - 690641739) ^ 1296167888) + prestazioneReferenceID + ConstantStrings.StringLookup.GetString(783037604 << 5 ^ -712593402)).InnerText);
                rel.AsSupply.Quantity.Value = prestazioneRipetizioniQty;
                entry.AsSubstanceAdministration.EntryRelationship.Add(rel);


                string SogeiNomenclatura = Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1451289474 << 2 ^ -1510180924)));
                // A nomenclature relationship is added only for non-empty text that differs from
                // one excluded constant. Its code is left-padded with zeros to three characters:
                // "7" becomes "007", "12" becomes "012", and longer values are kept as they are.
                // Unlike the table cell, no substring is removed first, so the entry and the
                // narrative can show different text.
                if ((SogeiNomenclatura.Length > 0) && (SogeiNomenclatura != ConstantStrings.StringLookup.GetString(1642556290 >> 4 ^ 102650076)))
                {
                    HL7SDK.Cda.EntryRelationship SPC = new HL7SDK.Cda.EntryRelationship();
                    SPC.AsAct.ClassCode = HL7SDK.Cda.x_ActClassDocumentEntryAct.ACT;
                    SPC.AsAct.MoodCode = HL7SDK.Cda.x_DocumentActMood.EVN;

                    SPC.AsAct.Code.Code = (SogeiNomenclatura.PadLeft(3, '0'));
                    SPC.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1865978168 ^ 1836369570 ^ 38564336);
                    SPC.AsAct.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(841371061 ^ 841378579);

                    entry.AsSubstanceAdministration.EntryRelationship.Add(SPC);
                }

                // The comment attribute, when non-empty, is placed between a prefix and a suffix
                // to form a path that is evaluated against the whole document. The text found
                // becomes the code of a REFR observation attached to this entry.
                string commento = Utility.ValueNull(prestazioneFarmaceutica.Attributes[ConstantStrings.StringLookup.GetString(1720288339 << 4 ^ 1754818508)]);
                if (commento.Length > 0)
                {
                    string xpath = ConstantStrings.StringLookup.GetString(2064206821 >> 4 ^ 129021858) + commento + ConstantStrings.StringLookup.GetString(~-820678821 ^ 820687678);
                    string commentoTesto = Utility.ValueNull(docMillewin.SelectSingleNode(xpath));

                    HL7SDK.Cda.EntryRelationship components = new HL7SDK.Cda.EntryRelationship();
                    components.TypeCode = HL7SDK.Cda.x_ActRelationshipEntryRelationship.REFR;
                    components.AsObservation.Code.Code = commentoTesto;
                    components.AsObservation.Code.CodeSystem = ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32618281);
                    components.AsObservation.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(-1784219072 << 2 ^ 1453050610);
                    entry.AsSubstanceAdministration.EntryRelationship.Add(components);

                }

                sect.Section.Entry.Add(entry);

            }
            // The section is added after the loop, so an empty node list still yields a section
            // with a header-only table and no entries.
            document.Component.AsStructuredBody.Component.Add(sect);

        }

        /// <summary>
        /// Builds the specialist body section, which is also used for the rehabilitation and aids
        /// types. Table rows and Observation entries in request mood both come from the prestazioni
        /// list. Each entry's priority is derived from the prescription node, not from the
        /// individual line, so every entry and every row in the priority column carries the same
        /// priority.
        /// </summary>
        private static void ElaboraSpecialistica(ClinicalDocument document, XmlDocument docMillewin, XmlNode impegnativaXmlNode)
        {
            XmlNodeList prestazioniASL = docMillewin.SelectNodes(ConstantStrings.StringLookup.GetString(-900316412 ^ -900308070));
            XmlNodeList prestazioni = docMillewin.SelectNodes(ConstantStrings.StringLookup.GetString(-429069629 ^ 543815017 ^ -972734550));

            Component3 sect = new Component3();

            sect.Section.Code.Code = ConstantStrings.StringLookup.GetString(891882545 ^ 891890961);
            sect.Section.Code.CodeSystem = ConstantStrings.StringLookup.GetString(-621060830 ^ 2101460682 ^ -1480922494);
            sect.Section.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(-900316412 ^ -900314468);
            sect.Section.Code.CodeSystemVersion = ConstantStrings.StringLookup.GetString(1552836307 >> 3 ^ 194102652);
            sect.Section.Code.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(-(-1801908340)) ^ 1801900358);

            sect.Section.Title.Text = ConstantStrings.StringLookup.GetString(-1451289474 << 2 ^ -1510182744);

            StrucDocTable table = new StrucDocTable();
            StrucDocTr tr = BuildSectionPrescrizioni();
            StrucDocTbody tbody = BuildSectionPrescrizioniTableBody(prestazioni, prestazioniASL, sect, table, impegnativaXmlNode);
            table.Thead.Tr.Add(tr);
            table.Tbody.Add(tbody);

            // Each node yields one Observation entry. Its code and display name are read from two
            // child nodes, and its original-text reference is a prefix joined to the node's
            // reference attribute.
            foreach (XmlNode node in prestazioni)
            {
                string prestazioneReferenceID = Utility.ValueNull(node.Attributes[ConstantStrings.StringLookup.GetString(1982329780 ^ 1982321368)]);

                Entry entry = new Entry();

                entry.AsObservation.ClassCode = ConstantStrings.StringLookup.GetString(unchecked(-934988006 - 1799281083) ^ 1560693391);
                entry.AsObservation.MoodCode = HL7SDK.Cda.x_ActMoodDocumentObservation.RQO;

                entry.AsObservation.Code.Code = Utility.ValueNull(node.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(1228519424)) ^ -1228510828)));
                entry.AsObservation.Code.CodeSystem = ConstantStrings.StringLookup.GetString(unchecked(-(1893485317)) ^ -1893493457);
                entry.AsObservation.Code.DisplayName = Utility.ValueNull(node.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1646012687 ^ -1646005023)));
                entry.AsObservation.Code.OriginalText.Reference.Value = ConstantStrings.StringLookup.GetString(~1120311987 ^ -1120319622) + prestazioneReferenceID;

                // RilevaPriorità is called four times per entry, and each call rebuilds its
                // dictionaries and re-reads the prescription node. Because the inputs do not
                // change, the code, description, translation code and translation description
                // always describe the same priority. When no priority check matches, the code is
                // empty and the three lookups also return empty strings.
                entry.AsObservation.PriorityCode.Code = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.HL7Code);
                entry.AsObservation.PriorityCode.DisplayName = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.HL7Description);
                entry.AsObservation.PriorityCode.CodeSystem = ConstantStrings.StringLookup.GetString(unchecked(-(-1801908340)) ^ 1801900578);
                entry.AsObservation.PriorityCode.CodeSystemName = ConstantStrings.StringLookup.GetString(-621060830 ^ 2101460682 ^ -1480933012);
                entry.AsObservation.PriorityCode.Translation.Add
                (
                    new CD()
                    {
                        Code = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.SogeiCode),
                        CodeSystemName = ConstantStrings.StringLookup.GetString(1226024541 ^ 1226015939),
                        CodeSystem = ConstantStrings.StringLookup.GetString(-1451289474 << 2 ^ -1510182086),
                        DisplayName = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.SogeiDescription)
                    });

                // A non-empty menu-option attribute becomes part of a path evaluated against the
                // whole document. The text found becomes the code of a REFR observation in request
                // mood nested in this entry. Without the attribute no relationship is added.
                string menuOpzio = Utility.ValueNull(node.Attributes[ConstantStrings.StringLookup.GetString(~1701551273 ^ -1701559894)]);
                if (menuOpzio.Length > 0)
                {
                    string xpath = ConstantStrings.StringLookup.GetString(841371061 ^ 841379497) + menuOpzio + ConstantStrings.StringLookup.GetString(1384066242 ^ 1384058712);
                    string menuOpzioAls = Utility.ValueNull(docMillewin.SelectSingleNode(xpath));

                    HL7SDK.Cda.EntryRelationship rel = new HL7SDK.Cda.EntryRelationship();
                    rel.TypeCode = HL7SDK.Cda.x_ActRelationshipEntryRelationship.REFR;
                    rel.AsObservation.ClassCode = ConstantStrings.StringLookup.GetString(917272962 ^ 917270098);
                    rel.AsObservation.MoodCode = HL7SDK.Cda.x_ActMoodDocumentObservation.RQO;

                    rel.AsObservation.Code.Code = menuOpzioAls;
                    rel.AsObservation.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1313065657 ^ 1313073529);
                    rel.AsObservation.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(unchecked(731943087 - -1546059436) ^ -2016957271);

                    entry.AsObservation.EntryRelationship.Add(rel);
                }
                // The repeat number is read the same way as the pharmaceutical supply quantity:
                // prefix + reference ID + suffix against the prescription node. It needs an
                // existing node whose text fits Convert.ToInt16, or the conversion stops with an
                // exception.
                int prestazioneRipetizioniQty = Convert.ToInt16(impegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32616685) + prestazioneReferenceID + ConstantStrings.StringLookup.GetString(2064206821 >> 4 ^ 129019960)).InnerText);
                entry.AsObservation.RepeatNumber.Value = prestazioneRipetizioniQty;

                sect.Section.Entry.Add(entry);
            }

            document.Component.AsStructuredBody.Component.Add(sect);
        }

        /// <summary>
        /// Crea la sezione relativa alle prestazioni sanitarie per la ricetta per farmaceutica.
        /// </summary>
        private static StrucDocTr BuildSectionPrescrizioneFarmaceutica()
        {
            // Produces the header row of the pharmaceutical table. Its four cells, in this order,
            // must line up with the four td cells that
            // BuildSectionPrescrizioneFarmaceuticaTableBody adds to each row. Adding or removing a
            // column means changing both methods.
            StrucDocTr tr = new StrucDocTr();

            StrucDocTh th1 = new StrucDocTh();
            th1.Items.Add(ConstantStrings.StringLookup.GetString(unchecked(-963184357 - -1612273419) ^ 649090896));

            StrucDocTh th2 = new StrucDocTh();
            th2.Items.Add(ConstantStrings.StringLookup.GetString(-453139504 ^ -453139368));

            StrucDocTh th3 = new StrucDocTh();
            th3.Items.Add(ConstantStrings.StringLookup.GetString(-827763652 ^ -827763806));

            StrucDocTh th4 = new StrucDocTh();
            th4.Items.Add(ConstantStrings.StringLookup.GetString(1563402554 ^ 194724677 ^ 1454695869));


            // The cells are appended in the order th1 to th4, and that order is the column order
            // in the narrative.
            tr.Items.Add(th1);
            tr.Items.Add(th2);
            tr.Items.Add(th3);
            tr.Items.Add(th4);

            return tr;
        }

        /// <summary>
        /// Crea la sezione relativa alle prestazioni sanitarie per la ricetta per specialistica.
        /// </summary>
        private static StrucDocTr BuildSectionPrescrizioni()
        {
            // Header row shared by the specialist and transport sections. Its three cells line up
            // with the three td cells per row in BuildSectionPrescrizioniTableBody, the second of
            // which holds the priority code.
            StrucDocTr tr = new StrucDocTr();

            StrucDocTh th1 = new StrucDocTh();
            th1.Items.Add(ConstantStrings.StringLookup.GetString(unchecked(-(-353303597)) ^ 353303541));

            StrucDocTh th2 = new StrucDocTh();
            th2.Items.Add(ConstantStrings.StringLookup.GetString(unchecked(-350587299 - -1008238678) ^ 657653429));

            StrucDocTh th3 = new StrucDocTh();
            th3.Items.Add(ConstantStrings.StringLookup.GetString(-986754891 ^ -986752855));

            tr.Items.Add(th1);
            tr.Items.Add(th2);
            tr.Items.Add(th3);

            return tr;
        }

        #region << Build StrucDoc Table Body >>

        /// <summary>
        /// Crea una nuova sezione per la ricetta farmaceutica.
        /// </summary>
        private static StrucDocTbody BuildSectionPrescrizioneFarmaceuticaTableBody(XmlNodeList prestazioniASL, Component3 componente, StrucDocTable tabella)
        {
            // Attaching the table to the section text here is a side effect the caller relies on;
            // ElaboraFarmaceutica never adds the table itself. Running this method twice on one
            // section would put the table in its text twice.
            componente.Section.Text.Items.Add(tabella);

            StrucDocTbody body = new StrucDocTbody();

            foreach (XmlNode prestazioneFarmaceutica in prestazioniASL)
            {
                // A fixed substring is removed from the nomenclature text before padding. If the
                // text is non-empty afterwards it is left-padded with zeros to three characters,
                // for example "5" becomes "005". Empty text stays empty rather than becoming
                // "000".
                string SogeiNomenclatura = Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(1072027144 >> 2 ^ 267998142))).Replace(ConstantStrings.StringLookup.GetString(-440503078 ^ -1042701073 ^ 610793041), "");
                if (SogeiNomenclatura.Length > 0)
                {
                    SogeiNomenclatura = SogeiNomenclatura.PadLeft(3, '0');
                }

                StrucDocTr trow = new StrucDocTr();

                StrucDocTd td1 = new StrucDocTd();

                StrucDocContent content = new HL7SDK.Cda.StrucDocContent();
                // The XmlId is a prefix joined to an attribute of the node. Entries point at this
                // row through a reference built from the node's reference attribute, so changing
                // either prefix or attribute can break that link.
                content.XmlId = ConstantStrings.StringLookup.GetString(112073311 ^ -691353186 ^ -798690005) + Utility.ValueNull(prestazioneFarmaceutica.Attributes[ConstantStrings.StringLookup.GetString(-524848283 ^ -524856823)]);
                content.Items.Add(Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1842465225 ^ -1842474959))));
                td1.Items.Add(content);

                StrucDocTd td2 = new StrucDocTd();
                td2.Items.Add(Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(1044588471 ^ 1044578495))));

                StrucDocTd td3 = new StrucDocTd();
                td3.Items.Add(Utility.ValueNull(prestazioneFarmaceutica.SelectSingleNode(ConstantStrings.StringLookup.GetString(1056940176 ^ 1056933772))));

                StrucDocTd td4 = new StrucDocTd();
                // The fourth cell holds the cleaned and padded nomenclature, matching the fourth
                // header cell.
                td4.Items.Add(SogeiNomenclatura);
                trow.Items.Add(td1);
                trow.Items.Add(td2);
                trow.Items.Add(td3);
                trow.Items.Add(td4);

                body.Tr.Add(trow);

            }
            return body;
        }


        /// <summary>
        /// Crea una nuova tabella relativa alla presciuzione di prestazioni sanitarie.
        /// </summary>
        private static StrucDocTbody BuildSectionPrescrizioniTableBody(XmlNodeList prestazioni, XmlNodeList prestazioniASL, Component3 componente, StrucDocTable tabella, XmlNode prescrizioneOpzioniSogeiNode)
        {
            // Like the pharmaceutical body builder, this adds the table to the section text before
            // any rows exist. Both ElaboraSpecialistica and ElaboraRichiestaTrasporto depend on
            // that, since neither adds the table itself.
            componente.Section.Text.Items.Add(tabella);

            StrucDocTbody body = new StrucDocTbody();

            // Rows come only from the prestazioni list, the same list the callers' entry loops
            // walk, so rows and entries correspond one to one.
            foreach (XmlNode prestazione in prestazioni)
            {
                StrucDocTr trow = new StrucDocTr();

                StrucDocTd td1 = new StrucDocTd();

                StrucDocContent content = new HL7SDK.Cda.StrucDocContent();
                content.XmlId = ConstantStrings.StringLookup.GetString(-1646012687 ^ -1646006245) + Utility.ValueNull(prestazione.Attributes[ConstantStrings.StringLookup.GetString(-2013535144 ^ -1853270797 ^ 376607175)]);
                content.Items.Add(Utility.ValueNull(prestazione.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1809813654 ^ -1809822342))));

                td1.Items.Add(content);

                //Cella 2 Priorità della prestazione (Classe di priorità)
                StrucDocTd td2 = new StrucDocTd();
                // The priority cell is computed from the prescription node passed in, not from the
                // current line. Every row therefore shows the same code, or an empty cell when no
                // priority check matched.
                td2.Items.Add(RilevaPriorità(prescrizioneOpzioniSogeiNode, enRitornoPriorità.HL7Code));

                StrucDocTd td3 = new StrucDocTd();
                td3.Items.Add(Utility.ValueNull(prestazione.SelectSingleNode(ConstantStrings.StringLookup.GetString(1799588778 ^ -387539674 ^ -2086325872))));

                trow.Items.Add(td1);
                trow.Items.Add(td2);
                trow.Items.Add(td3);

                body.Tr.Add(trow);

            }
            return body;
        }

        #endregion

        /// <summary>
        /// Works out one priority code from the prescription node that callers pass in, and returns
        /// either that code or a value looked up with it. All three dictionaries are rebuilt on
        /// every call, and the node is read again each time.
        /// </summary>
        private static string RilevaPriorità(XmlNode prestazioniASL, enRitornoPriorità enRP)
        {
            // Each map has four entries, and the keys within one map must be distinct. A duplicate
            // key in a collection initializer makes Dictionary.Add throw ArgumentException on
            // every call.
            Dictionary<string, string> PrieCSSogei = new Dictionary<string, string>()
            {
                { ConstantStrings.StringLookup.GetString(unchecked(-934988006 - 1799281083) ^ 1560697629), ConstantStrings.StringLookup.GetString(172194687 ^ 172195127) },
                { ConstantStrings.StringLookup.GetString(892092872 ^ 892094342), ConstantStrings.StringLookup.GetString(-32266928 ^ -32267514) },
                { ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641252056), ConstantStrings.StringLookup.GetString(unchecked(281987742 - -695956350) ^ 977942654) },
                { ConstantStrings.StringLookup.GetString(-453139504 ^ -453139016), ConstantStrings.StringLookup.GetString(1972136862 ^ 1972137456) }
            };

            Dictionary<string, string> PrieCSDsc = new Dictionary<string, string>()
            {
                { ConstantStrings.StringLookup.GetString(unchecked(-716363112 - 163425359) ^ -879790069), ConstantStrings.StringLookup.GetString(-690182449 ^ -690184005) },
                { ConstantStrings.StringLookup.GetString(-1173845196 ^ -1173844614), ConstantStrings.StringLookup.GetString(unchecked(-963184357 - -1612273419) ^ 649090724) },
                { ConstantStrings.StringLookup.GetString(unchecked(-(-363624039)) ^ 363622459), ConstantStrings.StringLookup.GetString(-117428964 ^ -117429372) },
                { ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131766329), ConstantStrings.StringLookup.GetString(841371061 ^ 841370375) }
            };

            Dictionary<string, string> PrieHL7dsc = new Dictionary<string, string>()
            {
                { ConstantStrings.StringLookup.GetString(-1538062362 ^ -1538063964), ConstantStrings.StringLookup.GetString(~672334415 ^ -672334988) },
                { ConstantStrings.StringLookup.GetString(unchecked(-(1649452018)) ^ -1649452480), ConstantStrings.StringLookup.GetString(-37647858 ^ -37647138) },
                { ConstantStrings.StringLookup.GetString(1436572760 << 4 ^ 1510327260), ConstantStrings.StringLookup.GetString(~672334415 ^ -672335020) },
                { ConstantStrings.StringLookup.GetString(unchecked(-2061916377 - -560067020) ^ -1501847909), ConstantStrings.StringLookup.GetString(1865978168 ^ 1836369570 ^ 38556012) }
            };

            // An empty string is what comes back when none of the four checks below match.
            string PrioritàIsReallyThisOne = "";
            // The four checks are independent if statements, not an else-if chain, so when several
            // match, the last one wins. If the first and third both hold, the code set by the
            // third is the one returned.
            if (Utility.ValueNull(prestazioniASL.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131766611))) == ConstantStrings.StringLookup.GetString(-32266928 ^ -32267700))
            {
                PrioritàIsReallyThisOne = ConstantStrings.StringLookup.GetString(~-820678821 ^ 820680422);
            }
            if (Utility.ValueNull(prestazioniASL.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-963184357 - -1612273419) ^ 649090830))) == ConstantStrings.StringLookup.GetString(1960688635 ^ 391145090 ^ 1670240869))
            {
                PrioritàIsReallyThisOne = ConstantStrings.StringLookup.GetString(1138037372 << 5 ^ 2057456078);
            }
            if (Utility.ValueNull(prestazioniASL.SelectSingleNode(ConstantStrings.StringLookup.GetString(917272962 ^ 917274304))) == ConstantStrings.StringLookup.GetString(unchecked(-1026545167 + -47193372) ^ -1073738807))
            {
                PrioritàIsReallyThisOne = ConstantStrings.StringLookup.GetString(1905803507 >> 5 ^ 59556955);
            }
            if (Utility.ValueNull(prestazioniASL.SelectSingleNode(ConstantStrings.StringLookup.GetString(1319181219 ^ 1319181567))) == ConstantStrings.StringLookup.GetString(-1330744616 ^ -1330743868))
            {
                PrioritàIsReallyThisOne = ConstantStrings.StringLookup.GetString(2064039553 ^ 2064038121);
            }

            // The code is looked up in the three dictionaries with TryGetValue. If no check
            // matched, or the code is not a key, every form except HL7Code returns an empty
            // string.
            string valore;
            switch (enRP)
            {
                case enRitornoPriorità.HL7Code:
                    return PrioritàIsReallyThisOne;
                case enRitornoPriorità.HL7Description:
                    return PrieHL7dsc.TryGetValue(PrioritàIsReallyThisOne, out valore) ? valore : "";
                case enRitornoPriorità.SogeiCode:
                    return PrieCSSogei.TryGetValue(PrioritàIsReallyThisOne, out valore) ? valore : "";
                case enRitornoPriorità.SogeiDescription:
                    return PrieCSDsc.TryGetValue(PrioritàIsReallyThisOne, out valore) ? valore : "";
                default:
                    return "";
            }
        }

        private static void RtrnPri_MedicoAnnullamentoRicetta(ClinicalDocument document, XmlDocument docMillewin, string medicoCodiceFiscale, DateTime prescrizioneCreationDateTime)
        {
            // The legal authenticator is stamped with the prescription's creation time, not with
            // the time of the conversion.
            document.LegalAuthenticator.Time.AsDateTime = prescrizioneCreationDateTime;
            document.LegalAuthenticator.SignatureCode.Code = ConstantStrings.StringLookup.GetString(-1414655980 ^ -1414654340);

            // It is identified by medicoCodiceFiscale under a fixed root and assigning-authority
            // name. This is the same fiscal code the author carries.
            document.LegalAuthenticator.AssignedEntity.Id.Add(new HL7SDK.Cda.II()
            {
                Root = ConstantStrings.StringLookup.GetString(880051124 << 5 ^ -1903132992),
                Extension = medicoCodiceFiscale,
                AssigningAuthorityName = ConstantStrings.StringLookup.GetString(-1717354108 ^ -1717351938)
            });

            // The name has the given part first and the family part second, each read from the
            // whole document. Missing values go through Utility.ValueNull like every other read.
            HL7SDK.Cda.PN name = new HL7SDK.Cda.PN();
            name.Items.Add(new HL7SDK.Cda.engiven()
            {
                Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(1238102589)) ^ -1238095115)))
            });

            name.Items.Add(new HL7SDK.Cda.enfamily()
            {
                Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-1476395870 - 1573861306) ^ 1244717858)))
            });

            document.LegalAuthenticator.AssignedEntity.AssignedPerson.Name.Add(name);
        }

        /// <summary>
        /// Builds the section for hospital admission and transport requests. It shares the
        /// three-column table and row builder with the specialist section, but its entries are Acts
        /// with class ACCM in request mood. Unlike the specialist entries, these carry no repeat
        /// number.
        /// </summary>
        private static void ElaboraRichiestaTrasporto(ClinicalDocument document, XmlDocument docMillewin, XmlNode impegnativaXmlNode)
        {
            XmlNodeList prestazioniASL = docMillewin.SelectNodes(ConstantStrings.StringLookup.GetString(unchecked(-2061916377 - -560067020) ^ -1501841299));
            XmlNodeList prestazioni = docMillewin.SelectNodes(ConstantStrings.StringLookup.GetString(-1412795881 ^ -1412804073));

            Component3 sect = new Component3();

            sect.Section.Code.Code = ConstantStrings.StringLookup.GetString(-440503078 ^ -1042701073 ^ 610791701);
            sect.Section.Code.CodeSystem = ConstantStrings.StringLookup.GetString(-1717354108 ^ -1717352210);
            sect.Section.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(-343918484 ^ -343920140);
            sect.Section.Code.CodeSystemVersion = ConstantStrings.StringLookup.GetString(1357231419 >> 6 ^ 21208946);
            sect.Section.Code.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(2014501191 - -207368978) ^ -2073088661);

            sect.Section.Title.Text = ConstantStrings.StringLookup.GetString(1384066242 ^ 1384058258);

            StrucDocTable table = new StrucDocTable();
            StrucDocTr tr = BuildSectionPrescrizioni();
            StrucDocTbody tbody = BuildSectionPrescrizioniTableBody(prestazioni, prestazioniASL, sect, table, impegnativaXmlNode);
            table.Thead.Tr.Add(tr);
            table.Tbody.Add(tbody);

            // One Act entry per node in prestazioni, the same list the table rows come from. The
            // reference attribute read here is joined to a prefix to form the entry's
            // original-text reference.
            foreach (XmlNode node in prestazioni)
            {
                string nodeRef = Utility.ValueNull(node.Attributes[ConstantStrings.StringLookup.GetString(-440503078 ^ -1042701073 ^ 610791769)]);

                Entry entry = new Entry();

                entry.AsAct.MoodCode = HL7SDK.Cda.x_DocumentActMood.RQO;
                entry.AsAct.ClassCode = HL7SDK.Cda.x_ActClassDocumentEntryAct.ACCM;

                entry.AsAct.Code.Code = Utility.ValueNull(node.SelectSingleNode(ConstantStrings.StringLookup.GetString(~921752246 ^ -921760547)));
                entry.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(-1411726560 ^ 1540320876 ^ -267023208);
                entry.AsAct.Code.DisplayName = Utility.ValueNull(node.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-963184357 - -1612273419) ^ 649097782)));
                entry.AsAct.Code.OriginalText.Reference.Value = ConstantStrings.StringLookup.GetString(-1369606937 ^ -1369614639) + nodeRef;

                // As in the specialist section, the priority comes from the prescription node, so
                // every entry in this section carries the same priority code, description and
                // translation.
                entry.AsAct.PriorityCode.Code = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.HL7Code);
                entry.AsAct.PriorityCode.DisplayName = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.HL7Description);
                entry.AsAct.PriorityCode.CodeSystem = ConstantStrings.StringLookup.GetString(unchecked(-1476395870 - 1573861306) ^ 1244718782);
                entry.AsAct.PriorityCode.CodeSystemName = ConstantStrings.StringLookup.GetString(2059868615 ^ 2059877187);
                entry.AsAct.PriorityCode.Translation.Add
                (
                    new CD()
                    {
                        Code = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.SogeiCode),
                        CodeSystemName = ConstantStrings.StringLookup.GetString(unchecked(1986802463 - 690641739) ^ 1296168266),
                        CodeSystem = ConstantStrings.StringLookup.GetString(1555366586 ^ 1555374200),
                        DisplayName = RilevaPriorità(impegnativaXmlNode, enRitornoPriorità.SogeiDescription)
                    });

                // A non-empty menu-option attribute becomes part of a path evaluated against the
                // whole document. The text found becomes the code of a REFR Act in event mood,
                // unlike the observation in request mood used in the specialist section.
                string menuOpzio = Utility.ValueNull(node.Attributes[ConstantStrings.StringLookup.GetString(1384066242 ^ 1384058430)]);
                if (menuOpzio.Length > 0)
                {
                    string xpath = ConstantStrings.StringLookup.GetString(-1646012687 ^ -1646004755) + menuOpzio + ConstantStrings.StringLookup.GetString(850562917 ^ 850570495);
                    string menuOpzioAls = Utility.ValueNull(docMillewin.SelectSingleNode(xpath));

                    HL7SDK.Cda.EntryRelationship rel = new HL7SDK.Cda.EntryRelationship();
                    rel.TypeCode = HL7SDK.Cda.x_ActRelationshipEntryRelationship.REFR;
                    rel.AsAct.MoodCode = HL7SDK.Cda.x_DocumentActMood.EVN;
                    rel.AsAct.Code.Code = menuOpzioAls;
                    rel.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(-1697568825 ^ -1697577977);
                    rel.AsAct.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(unchecked(-1476395870 - 1573861306) ^ 1244718874);

                    entry.AsAct.EntryRelationship.Add(rel);
                }

                sect.Section.Entry.Add(entry);

            }
            document.Component.AsStructuredBody.Component.Add(sect);
        }

        /// <summary>
        /// Adds exactly one Author, with the prescription's creation time and the doctor's fiscal
        /// code as its first identifier. Two strings from ConstantStrings.StringLookup surround
        /// codiceAsl to form the root of a second identifier carrying the regional code.
        /// </summary>
        private static void RtrnPri_MedicoRicetta(ClinicalDocument document, XmlDocument docMillewin, string medicoCodiceFiscale, string medicoCodiceRegionale, string codiceAsl, DateTime prescrizioneCreationDateTime)
        {
            Author result = new Author();
            result.Time.AsDateTime = prescrizioneCreationDateTime;

            result.AssignedAuthor.Id.Add(new HL7SDK.Cda.II()
            {
                Root = ConstantStrings.StringLookup.GetString(-117428964 ^ -117430948),
                Extension = medicoCodiceFiscale,
                AssigningAuthorityName = ConstantStrings.StringLookup.GetString(unchecked(-(-353303597)) ^ 353301773)
            });

            // The regional identifier is added only when the regional code is non-empty, so an
            // empty code leaves the author with one identifier.
            if (medicoCodiceRegionale != string.Empty)
            {
                result.AssignedAuthor.Id.Add(new HL7SDK.Cda.II()
                {
                    Root = ConstantStrings.StringLookup.GetString(892092872 ^ 892094690) + codiceAsl + ConstantStrings.StringLookup.GetString(-986754891 ^ -986752533),
                    Extension = medicoCodiceRegionale
                });
            }

            // The name is built as given then family, from two whole-document paths, and added to
            // the author's person.
            HL7SDK.Cda.PN name = new HL7SDK.Cda.PN();
            name.Items.Add(new HL7SDK.Cda.engiven()
            {
                Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(1461851419 ^ 1461858861)))
            });

            name.Items.Add(new HL7SDK.Cda.enfamily()
            {
                Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(-496158389 >> 4 ^ -31001506)))
            });

            result.AssignedAuthor.AsPerson.Name.Add(name);
            document.Author.Add(result);
        }

        /// <summary>
        /// Always adds one participant, in one of two shapes. When both the foreign-state value and
        /// prescrizioneCodiceAssistito are non-empty, the participant gets a function code, a
        /// null-flavoured time and an address holding only the country. Otherwise it gets a type
        /// code, a class code and an organization identifier. TypeCode and the organization id are
        /// set only in the second shape.
        /// </summary>
        private static void RtrnSP_Medico(ClinicalDocument document, XmlDocument docMillewin, string prescrizioneCodiceAssistito)
        {
            Participant1 partecipante = new Participant1();

            string statoEstero = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1369606937 ^ -1369619867)));
            // Both values must be non-empty. If only one is present, for example a foreign state
            // without an assisted-person code, the domestic branch runs and the foreign state is
            // not written.
            if (statoEstero != string.Empty && prescrizioneCodiceAssistito != string.Empty)
            {
                partecipante.FunctionCode.Code = ConstantStrings.StringLookup.GetString(unchecked(1886606241 - 436886865) ^ 1449721204);
                partecipante.FunctionCode.CodeSystemName = ConstantStrings.StringLookup.GetString(1319959311 ^ 1319956537);
                partecipante.FunctionCode.CodeSystem = ConstantStrings.StringLookup.GetString(1319959311 ^ 1319956587);
                partecipante.Time.NullFlavor = ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131769797);

                AD indirizzo = new AD();
                adxpcountry nazione = new adxpcountry();
                ((BIN)nazione).Text = statoEstero;
                indirizzo.Items.Add(nazione);
                partecipante.AssociatedEntity.ScopingOrganization.Addr.Add(indirizzo);
            }
            else
            {
                // The organization extension is aziendaCodice followed directly by
                // strutturaCodice, with no separator. For "120" and "0045" it is "1200045". It is
                // marked Displayable.
                string strutturaCodice = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(1357231419 >> 6 ^ 21209536)));
                string aziendaCodice = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(~921752246 ^ -921756935)));

                partecipante.TypeCode = ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641249306);
                partecipante.AssociatedEntity.ClassCode = ConstantStrings.StringLookup.GetString(880051124 << 5 ^ -1903134180);
                partecipante.AssociatedEntity.ScopingOrganization.Id.Add(new HL7SDK.Cda.II()
                {
                    Root = ConstantStrings.StringLookup.GetString(-117428964 ^ -117430870),
                    Extension = aziendaCodice + strutturaCodice,
                    AssigningAuthorityName = ConstantStrings.StringLookup.GetString(1905803507 >> 5 ^ 59558647),
                    Displayable = true
                });
            }

            document.Participant.Add(partecipante);
        }

        /// <summary>
        /// Builds the only RecordTarget: an identifier from the patient's fiscal code, a residence
        /// address, a gender code, a birthplace, a birth time and a name. The anonymity flag
        /// decides whether birthplace and name carry values or only a NullFlavor. Residence, gender
        /// and birth time are written in both cases.
        /// </summary>
        private static void RtrnSP_Paziente(ClinicalDocument document, XmlDocument docMillewin)
        {
            // The patient is treated as anonymous only when the node value equals one specific
            // constant. Any other value, including an empty one, counts as not anonymous.
            bool pazienteAnonimo = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1069344134 << 1 ^ -2138698592))) == ConstantStrings.StringLookup.GetString(1072027144 >> 2 ^ 268006046);
            string pazienteCodiceFiscale = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(1603682123 ^ -58246155 ^ -1559151502)));

            RecordTarget recordTarget = new RecordTarget();
            recordTarget.PatientRole.Id.Add(new HL7SDK.Cda.II()
            {
                Root = ConstantStrings.StringLookup.GetString(unchecked(1886606241 - 436886865) ^ 1449721360),
                AssigningAuthorityName = ConstantStrings.StringLookup.GetString(441884187 << 2 ^ 1767534614),
                Extension = pazienteCodiceFiscale
            });

            // The residence parts are added in a fixed order: city, postal code, census tract,
            // street, house number, country. Every part is present even when its source value is
            // empty.
            AD residenza = new AD();

            adxpcity citta = new adxpcity();
            ((BIN)citta).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-735276252 - -1481223731) ^ 745961475)));
            // An empty value does not drop the part. The part stays in the address with empty text
            // and gets a NullFlavor from ConstantStrings.StringLookup. The same rule applies to
            // each of the next four parts.
            if (((BIN)citta).Text == string.Empty)
            {
                ((DataTypeElement)citta).NullFlavor = ConstantStrings.StringLookup.GetString(unchecked(1493033444 - -1190775513) ^ -1611159767);
            }
            residenza.Items.Add(citta);

            adxppostalCode cap = new adxppostalCode();
            ((BIN)cap).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(~1120311987 ^ -1120314184)));
            if (((BIN)cap).Text == string.Empty)
            {
                ((DataTypeElement)cap).NullFlavor = ConstantStrings.StringLookup.GetString(-146386259 ^ -146384583);
            }
            residenza.Items.Add(cap);

            adxpcensusTract codiceComune = new adxpcensusTract();
            ((BIN)codiceComune).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(~921752246 ^ -921757753)));
            if (((BIN)codiceComune).Text == string.Empty)
            {
                ((DataTypeElement)codiceComune).NullFlavor = ConstantStrings.StringLookup.GetString(-32266928 ^ -32264508);
            }
            residenza.Items.Add(codiceComune);

            adxpstreetName via = new adxpstreetName();
            ((BIN)via).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-1026545167 + -47193372) ^ -1073727587)));
            if (((BIN)via).Text == string.Empty)
            {
                ((DataTypeElement)via).NullFlavor = ConstantStrings.StringLookup.GetString(87731752 ^ 87729596);
            }
            residenza.Items.Add(via);

            adxphouseNumber civico = new adxphouseNumber();
            ((BIN)civico).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(1056940176 ^ 1056938848)));
            if (((BIN)civico).Text == string.Empty)
            {
                ((DataTypeElement)civico).NullFlavor = ConstantStrings.StringLookup.GetString(441884187 << 2 ^ 1767535608);
            }
            residenza.Items.Add(civico);

            // The residence country is a constant, not read from the input.
            adxpcountry nazione = new adxpcountry();
            ((BIN)nazione).Text = ConstantStrings.StringLookup.GetString(-37647858 ^ -37643578);
            residenza.Items.Add(nazione);

            recordTarget.PatientRole.Addr.Add(residenza);

            recordTarget.PatientRole.Patient.AdministrativeGenderCode.CodeSystem = ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131771017);
            recordTarget.PatientRole.Patient.AdministrativeGenderCode.Code = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-350587299 - -1008238678) ^ 657639981)));

            // For an anonymous patient the birthplace address is kept but holds no parts, only a
            // NullFlavor. Otherwise it gets city, census tract and a constant country.
            AD luogoNascita = new AD();
            if (!pazienteAnonimo)
            {
                adxpcity cittaNascita = new adxpcity();
                ((BIN)cittaNascita).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(1493033444 - -1190775513) ^ -1611165271)));
                luogoNascita.Items.Add(cittaNascita);

                adxpcensusTract comuneNascita = new adxpcensusTract();
                ((BIN)comuneNascita).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-1280947654 + -274526766) ^ -1555470960)));
                luogoNascita.Items.Add(comuneNascita);

                adxpcountry nazioneNascita = new adxpcountry();
                ((BIN)nazioneNascita).Text = ConstantStrings.StringLookup.GetString(-1784219072 << 2 ^ 1453062600);
                luogoNascita.Items.Add(nazioneNascita);
            }
            else
            {
                ((DataTypeElement)luogoNascita).NullFlavor = ConstantStrings.StringLookup.GetString(1982329780 ^ 1982325024);
            }
            recordTarget.PatientRole.Patient.Birthplace.Place.Addr = luogoNascita;

            // The birth date is parsed exactly with one format from ConstantStrings.StringLookup
            // and the current culture. This happens for anonymous patients as well, so the birth
            // date node must be present and well formed in every input, or a FormatException ends
            // the conversion.
            DateTime dataNascita = DateTime.ParseExact(
                Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(-117428964 ^ -117435614))),
                ConstantStrings.StringLookup.GetString(87731752 ^ 87735554),
                null, DateTimeStyles.None);
            recordTarget.PatientRole.Patient.BirthTime.AsDateTime = dataNascita;

            // For an anonymous patient the name holds no parts and carries only a NullFlavor.
            // Otherwise it is family then given, in that order.
            PN nome = new PN();
            if (!pazienteAnonimo)
            {
                enfamily cognome = new enfamily();
                ((ENXP)cognome).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1411726560 ^ 1540320876 ^ -267021412)));
                nome.Items.Add(cognome);

                engiven nomeProprio = new engiven();
                ((ENXP)nomeProprio).Text = Utility.ValueNull(docMillewin.SelectSingleNode(ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32615331)));
                nome.Items.Add(nomeProprio);
            }
            else
            {
                ((DataTypeElement)nome).NullFlavor = ConstantStrings.StringLookup.GetString(-496158389 >> 4 ^ -31014656);
            }
            recordTarget.PatientRole.Patient.Name.Add(nome);

            document.RecordTarget.Add(recordTarget);
        }

        /// <summary>
        /// Sets document.Code from the prescription type and adds one translation carrying
        /// qualifier pairs. The translation's code system is fixed, while its code and display
        /// depend on the type. The qualifiers come in this order: the domain pair, only when
        /// idDominioOID is non-empty, then the ASL pair, then the region pair.
        /// </summary>
        private static void RiempiCheck(ClinicalDocument document, TipoImpegnativa tipoImpeganativa, string idDominioOID, string idDominio, string idRegioneOID, string idRegione, string codiceAsl)
        {
            document.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1960688635 ^ 391145090 ^ 1670239251);
            document.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(-2013535144 ^ -1853270797 ^ 376617267);
            document.Code.CodeSystemVersion = ConstantStrings.StringLookup.GetString(1238655475 << 1 ^ -1817654720);

            // The six cases cover every TipoImpegnativa value, so document.Code.Code is always
            // assigned. The code system, name and version set above are the same for all types.
            switch (tipoImpeganativa) {
                case TipoImpegnativa.Farmaceutica:
                    document.Code.Code = ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131760645);
                    document.Code.DisplayName = ConstantStrings.StringLookup.GetString(-2106744395 >> 3 ^ -263349168);
                    break;
                case TipoImpegnativa.Specialistica:
                    document.Code.Code = ConstantStrings.StringLookup.GetString(-102838579 ^ -102832531);
                    document.Code.DisplayName = ConstantStrings.StringLookup.GetString(-827763652 ^ -827753330);
                    break;
                case TipoImpegnativa.Riabilitativa:
                    document.Code.Code = ConstantStrings.StringLookup.GetString(-1330744616 ^ -1330750518);
                    document.Code.DisplayName = ConstantStrings.StringLookup.GetString(-524848283 ^ -524854719);
                    break;
                case TipoImpegnativa.Ricovero:
                    document.Code.Code = ConstantStrings.StringLookup.GetString(-1411726560 ^ 1540320876 ^ -267025366);
                    document.Code.DisplayName = ConstantStrings.StringLookup.GetString(-827763652 ^ -827753148);
                    break;
                case TipoImpegnativa.PresidiAusili:
                    document.Code.Code = ConstantStrings.StringLookup.GetString(-1646012687 ^ -1646002321);
                    document.Code.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(1705191466 - 784105214) ^ 921075868);
                    break;
                case TipoImpegnativa.RichiestaTrasporto:
                    document.Code.Code = ConstantStrings.StringLookup.GetString(-1842465225 ^ -1842471879);
                    document.Code.DisplayName = ConstantStrings.StringLookup.GetString(-524848283 ^ -524854971);
                    break;
            }

            HL7SDK.Cda.CD cd = new HL7SDK.Cda.CD();

            cd.CodeSystem = ConstantStrings.StringLookup.GetString(1436572760 << 4 ^ 1510338528);
            cd.CodeSystemName = ConstantStrings.StringLookup.GetString(1799588778 ^ -387539674 ^ -2086323178);
            // The translation's code and display depend on the type as well, again with one case
            // per enum value.
            switch (tipoImpeganativa)
            {
                case TipoImpegnativa.Farmaceutica:
                    cd.Code = ConstantStrings.StringLookup.GetString(unchecked(24617483 - 1536130061) ^ -1511518424);
                    cd.DisplayName = ConstantStrings.StringLookup.GetString(-1849996240 ^ -1849989440);
                    break;
                case TipoImpegnativa.Specialistica:
                    cd.Code = ConstantStrings.StringLookup.GetString(unchecked(731943087 - -1546059436) ^ -2016959363);
                    cd.DisplayName = ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131761519);
                    break;
                case TipoImpegnativa.Ricovero:
                    cd.Code = ConstantStrings.StringLookup.GetString(880051124 << 5 ^ -1903141386);
                    cd.DisplayName = ConstantStrings.StringLookup.GetString(112073311 ^ -691353186 ^ -798689201);
                    break;
                case TipoImpegnativa.Riabilitativa:
                    cd.Code = ConstantStrings.StringLookup.GetString(1319181219 ^ 1319186463);
                    cd.DisplayName = ConstantStrings.StringLookup.GetString(497954950 ^ 497949522);
                    break;
                case TipoImpegnativa.PresidiAusili:
                    cd.Code = ConstantStrings.StringLookup.GetString(unchecked(1107777454 - -1016497744) ^ 2124280306);
                    cd.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(-(1226331077)) ^ -1226342369);
                    break;
                case TipoImpegnativa.RichiestaTrasporto:
                    cd.Code = ConstantStrings.StringLookup.GetString(-2013535144 ^ -1853270797 ^ 376609993);
                    cd.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(-(411031187)) ^ -411040489);
                    break;
            }

            // The ASL qualifier carries codiceAsl itself as its value code. Its display name is
            // filled only when the code is found in the map below.
            HL7SDK.Cda.CR cr1 = new HL7SDK.Cda.CR();
            cr1.Name.Code = ConstantStrings.StringLookup.GetString(-283636141 ^ -283630959);
            cr1.Name.CodeSystem = ConstantStrings.StringLookup.GetString(-102838579 ^ -102832979);
            cr1.Name.CodeSystemName = ConstantStrings.StringLookup.GetString(1072027144 >> 2 ^ 268001048);
            cr1.Name.DisplayName = ConstantStrings.StringLookup.GetString(917272962 ^ 917263688);
            cr1.Value.Code = codiceAsl;
            cr1.Value.CodeSystem = ConstantStrings.StringLookup.GetString(-827763652 ^ -827752868);
            cr1.Value.CodeSystemName = ConstantStrings.StringLookup.GetString(-1849996240 ^ -1849989462);

            // Maps ASL codes to display names, with 20 entries. The keys must be distinct; a
            // duplicate would make the collection initializer throw on every call.
            Dictionary<string, string> descrizioniAsl = new Dictionary<string, string>()
            {
                { ConstantStrings.StringLookup.GetString(unchecked(731943087 - -1546059436) ^ -2016959583), ConstantStrings.StringLookup.GetString(-1069344134 << 1 ^ -2138695348) },
                { ConstantStrings.StringLookup.GetString(-1840419480 >> 5 ^ -57522577), ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32618769) },
                { ConstantStrings.StringLookup.GetString(-621060830 ^ 2101460682 ^ -1480929562), ConstantStrings.StringLookup.GetString(~672334415 ^ -672345120) },
                { ConstantStrings.StringLookup.GetString(1072027144 >> 2 ^ 267999386), ConstantStrings.StringLookup.GetString(1056940176 ^ 1056935426) },
                { ConstantStrings.StringLookup.GetString(-2069485732 >> 4 ^ -129347753), ConstantStrings.StringLookup.GetString(-117428964 ^ -117439504) },
                { ConstantStrings.StringLookup.GetString(-227508568 ^ -227519612), ConstantStrings.StringLookup.GetString(1436572760 << 4 ^ 1510337220) },
                { ConstantStrings.StringLookup.GetString(-827763652 ^ -827754230), ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641241868) },
                { ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32618921), ConstantStrings.StringLookup.GetString(399692728 >> 4 ^ 24969953) },
                { ConstantStrings.StringLookup.GetString(347455466 ^ 347443872), ConstantStrings.StringLookup.GetString(unchecked(-(-363624039)) ^ 363611775) },
                { ConstantStrings.StringLookup.GetString(1138037372 << 5 ^ 2057462484), ConstantStrings.StringLookup.GetString(unchecked(281987742 - -695956350) ^ 977931896) },
                { ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641241558), ConstantStrings.StringLookup.GetString(2064039553 ^ 2064027171) },
                { ConstantStrings.StringLookup.GetString(unchecked(-(-3721058)) ^ 3729930), ConstantStrings.StringLookup.GetString(-1697568825 ^ -1697573095) },
                { ConstantStrings.StringLookup.GetString(~1120311987 ^ -1120305762), ConstantStrings.StringLookup.GetString(~-140593116 ^ 140605121) },
                { ConstantStrings.StringLookup.GetString(unchecked(-(-671944027)) ^ 671948841), ConstantStrings.StringLookup.GetString(unchecked(281987742 - -695956350) ^ 977932104) },
                { ConstantStrings.StringLookup.GetString(1436572760 << 4 ^ 1510336764), ConstantStrings.StringLookup.GetString(2056319042 << 2 ^ -364646246) },
                { ConstantStrings.StringLookup.GetString(-1131766865 ^ -1131760087), ConstantStrings.StringLookup.GetString(-418518978 >> 5 ^ -13082993) },
                { ConstantStrings.StringLookup.GetString(-1411726560 ^ 1540320876 ^ -267026212), ConstantStrings.StringLookup.GetString(-1173845196 ^ -1173833414) },
                { ConstantStrings.StringLookup.GetString(unchecked(-963184357 - -1612273419) ^ 649100732), ConstantStrings.StringLookup.GetString(1072027144 >> 2 ^ 267995080) },
                { ConstantStrings.StringLookup.GetString(1238655475 << 1 ^ -1817645502), ConstantStrings.StringLookup.GetString(-1774323195 ^ -1774335861) },
                { ConstantStrings.StringLookup.GetString(1603682123 ^ -58246155 ^ -1559156464), ConstantStrings.StringLookup.GetString(~672334415 ^ -672346242) }
            };

            string descrizioneAsl;
            // The null check is needed because TryGetValue throws ArgumentNullException on a null
            // key. A code not in the map leaves the qualifier without a display name instead of
            // failing.
            if (codiceAsl != null && descrizioniAsl.TryGetValue(codiceAsl, out descrizioneAsl))
            {
                cr1.Value.DisplayName = descrizioneAsl;
            }

            HL7SDK.Cda.CR cr2 = new HL7SDK.Cda.CR();
            cr2.Name.Code = ConstantStrings.StringLookup.GetString(892092872 ^ 892105412);
            cr2.Name.CodeSystem = ConstantStrings.StringLookup.GetString(1226024541 ^ 1226017853);
            cr2.Name.CodeSystemName = ConstantStrings.StringLookup.GetString(441884187 << 2 ^ 1767527158);
            cr2.Name.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(1756508381 + 462104454) ^ -2076349577);
            cr2.Value.CodeSystem = ConstantStrings.StringLookup.GetString(-1784219072 << 2 ^ 1453048672);
            cr2.Value.CodeSystemName = ConstantStrings.StringLookup.GetString(940375738 ^ 1577339063 ^ 1711840407);
            // The region qualifier carries the region identifier as its code and the region OID as
            // its display name. Both come from GetIdRegione, which always assigns them.
            cr2.Value.Code = idRegione;
            cr2.Value.DisplayName = idRegioneOID;

            // The domain qualifier is built only when the raw domain text read from the
            // prescription is non-empty. Its value code is that raw text, not the identifier
            // GetIdDominio chose.
            if (idDominioOID.Length > 0)
            {
                HL7SDK.Cda.CR cr4 = new HL7SDK.Cda.CR();
                cr4.Name.Code = ConstantStrings.StringLookup.GetString(-1412795881 ^ -1412808365);
                cr4.Name.CodeSystem = ConstantStrings.StringLookup.GetString(unchecked(-1026545167 + -47193372) ^ -1073731915);
                cr4.Name.CodeSystemName = ConstantStrings.StringLookup.GetString(399692728 >> 4 ^ 24971169);
                cr4.Name.DisplayName = ConstantStrings.StringLookup.GetString(53993008 ^ 53996924);
                cr4.Value.CodeSystem = ConstantStrings.StringLookup.GetString(-37647858 ^ -37642130);
                cr4.Value.CodeSystemName = ConstantStrings.StringLookup.GetString(917272962 ^ 917263128);
                cr4.Value.Code = idDominioOID;
                cd.Qualifier.Add(cr4);
            }
            // Adding the ASL and region qualifiers after the optional domain qualifier keeps the
            // domain pair first whenever it is present.
            cd.Qualifier.Add(cr1);
            cd.Qualifier.Add(cr2);
            document.Code.Translation.Add(cd);
        }

        /// <summary>
        /// Always adds one section with a fixed code and title and one Act entry in event mood. A
        /// child of the prescription node decides the content. If the child is missing, the
        /// paragraph text and the entry's code, code system and reference are all constants. If it
        /// is present, the code comes from the prescription node and the code system depends on the
        /// child's type value.
        /// </summary>
        private static void ElaboraPDF_AggiungiSezioneXml(ClinicalDocument document, XmlNode impegnativaXmlNode, string codiceAsl)
        {
            XmlNode sezioneXmlNode = impegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(-986754891 ^ -986749987));

            Component3 component = new Component3();

            component.Section.Code.Code = ConstantStrings.StringLookup.GetString(1865978168 ^ 1836369570 ^ 38560996);
            component.Section.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1072027144 >> 2 ^ 268008680);
            component.Section.Code.CodeSystemName = ConstantStrings.StringLookup.GetString(unchecked(532504421 + -743745600) ^ -211239235);
            component.Section.Code.CodeSystemVersion = ConstantStrings.StringLookup.GetString(unchecked(-1026545167 + -47193372) ^ -1073740429);
            component.Section.Code.DisplayName = ConstantStrings.StringLookup.GetString(unchecked(-716363112 - 163425359) ^ -879800871);

            component.Section.Title.Text = ConstantStrings.StringLookup.GetString(-1784219072 << 2 ^ 1453054674);

            Entry entry = new Entry();
            entry.AsAct.ClassCode = HL7SDK.Cda.x_ActClassDocumentEntryAct.ACT;
            entry.AsAct.MoodCode = HL7SDK.Cda.x_DocumentActMood.EVN;

            StrucDocParagraph paragraph = new StrucDocParagraph();
            StrucDocContent content = new HL7SDK.Cda.StrucDocContent();

            // Only the presence of the child node is tested, so an empty child still takes the
            // second branch.
            if (sezioneXmlNode == null)
            {
                content.XmlId = ConstantStrings.StringLookup.GetString(unchecked(-(-363624039)) ^ 363611535);
                content.Items.Add(ConstantStrings.StringLookup.GetString(-453139504 ^ -453142572));
                paragraph.Items.Add(content);
                component.Section.Text.Items.Add(paragraph);

                entry.AsAct.Code.Code = ConstantStrings.StringLookup.GetString(172194687 ^ 172183363);
                entry.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641239248);
                entry.AsAct.Code.OriginalText.Reference.Value = ConstantStrings.StringLookup.GetString(-1784219072 << 2 ^ 1453055358);
            }
            else
            {
                string sezioneCodiceTipo = Utility.ValueNull(sezioneXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-735276252 - -1481223731) ^ 745960907)));
                // The type value is read from the child node, but the code itself is read from the
                // prescription node. The code can therefore be empty even though the child exists.
                string sezioneCodice = Utility.ValueNull(impegnativaXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(-1717354108 ^ -1717340848)));

                content.XmlId = ConstantStrings.StringLookup.GetString(-440503078 ^ -1042701073 ^ 610788671);
                // The narrative shows a fixed prefix followed by the code, and the entry carries
                // the bare code as its value.
                content.Items.Add(ConstantStrings.StringLookup.GetString(unchecked(-(-671944027)) ^ 671955017) + sezioneCodice);
                paragraph.Items.Add(content);
                component.Section.Text.Items.Add(paragraph);

                entry.AsAct.Code.Code = sezioneCodice;
                // A non-empty type value gives a code system built as prefix + codiceAsl + suffix;
                // for codiceAsl "201" that is prefix + "201" + suffix. An empty type value gives a
                // fixed code system instead.
                if (sezioneCodiceTipo != string.Empty)
                {
                    entry.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(1563402554 ^ 194724677 ^ 1454697301) + codiceAsl + ConstantStrings.StringLookup.GetString(1313065657 ^ 1313079187);
                }
                else
                {
                    entry.AsAct.Code.CodeSystem = ConstantStrings.StringLookup.GetString(253901994 ^ 248752195 ^ 32612817);
                }
                entry.AsAct.Code.OriginalText.Reference.Value = ConstantStrings.StringLookup.GetString(841371061 ^ 841382081);
            }

            component.Section.Entry.Add(entry);

            document.Component.AsStructuredBody.Component.Add(component);
        }

        #endregion

        #region <<<<< Utility Section >>>>>

        /// <summary>
        /// Starts from a default identifier and OID pair, then runs three independent checks on
        /// prescription-node values. Each match overwrites both outputs. Because the checks are not
        /// chained with else, the last matching check wins. When nothing matches, the defaults are
        /// returned, so the out parameter is always assigned.
        /// </summary>
        private static string GetIdRegione(XmlNode prescrizioneXmlNode, out string prescrizioneRegioneOID)
        {
            string prescrizioneRegioneID = string.Empty;
            prescrizioneRegioneID = ConstantStrings.StringLookup.GetString(-1646012687 ^ -1646014285);
            prescrizioneRegioneOID = ConstantStrings.StringLookup.GetString(unchecked(-1280947654 + -274526766) ^ -1555470398);

            if (Utility.ValueNull(prescrizioneXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(24617483 - 1536130061) ^ -1511515614))) == ConstantStrings.StringLookup.GetString(1865978168 ^ 1836369570 ^ 38555782))
            {
                prescrizioneRegioneID = ConstantStrings.StringLookup.GetString(-2008900292 >> 1 ^ -1004441240);
                prescrizioneRegioneOID = ConstantStrings.StringLookup.GetString(unchecked(307452719 - -1658494511) ^ 1965934242);
            }

            if (Utility.ValueNull(prescrizioneXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(1893485317)) ^ -1893468949))) == ConstantStrings.StringLookup.GetString(unchecked(-(1893485317)) ^ -1893485593))
            {
                prescrizioneRegioneID = ConstantStrings.StringLookup.GetString(-2008900292 >> 1 ^ -1004451594);
                prescrizioneRegioneOID = ConstantStrings.StringLookup.GetString(-1414655980 ^ -1414639554);
            }

            if (Utility.ValueNull(prescrizioneXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(-690182449 ^ -690166129))) == ConstantStrings.StringLookup.GetString(~-140593116 ^ 140591303))
            {
                prescrizioneRegioneID = ConstantStrings.StringLookup.GetString(53993008 ^ 53991538);
                prescrizioneRegioneOID = ConstantStrings.StringLookup.GetString(-1414655980 ^ -1414647846);
            }
            return prescrizioneRegioneID;
        }

        private static string GetIdDominio(XmlNode prescrizioneXmlNode, out string prescrizioneDominioOID)
        {
            // The out value is the raw text read from the prescription node and is handed back as
            // it was read. RiempiCheck uses this raw text both to decide whether to add the domain
            // qualifier and as that qualifier's value code.
            prescrizioneDominioOID = Utility.ValueNull(prescrizioneXmlNode.SelectSingleNode(ConstantStrings.StringLookup.GetString(unchecked(-(1238102589)) ^ -1238101547)));
            string prescrizioneDominioID;

            // If the raw text equals any of four constants, the first identifier is chosen. Any
            // other text, including an empty one, selects the second. The comparison is an exact
            // ordinal match, so a difference in case or spacing falls through to the second.
            if (prescrizioneDominioOID == ConstantStrings.StringLookup.GetString(1357231419 >> 6 ^ 21213408)
                || prescrizioneDominioOID == ConstantStrings.StringLookup.GetString(172194687 ^ 172178213)
                || prescrizioneDominioOID == ConstantStrings.StringLookup.GetString(-37647858 ^ -37634510)
                || prescrizioneDominioOID == ConstantStrings.StringLookup.GetString(-1809813654 ^ -1809830136))
            {
                prescrizioneDominioID = ConstantStrings.StringLookup.GetString(unchecked(24617483 - 1536130061) ^ -1511496300);
            }
            else
            {
                prescrizioneDominioID = ConstantStrings.StringLookup.GetString(unchecked(-(641252492)) ^ -641268990);
            }

            return prescrizioneDominioID;
        }
        #endregion
    }
}
