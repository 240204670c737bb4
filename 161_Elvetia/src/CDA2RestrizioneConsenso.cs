/*
 * Builds a consent-restriction CDA document by reusing the CDA2Consenso base flow and replacing
 * its consent-specific parts. GetConsenso returns null. CreaComponent adds a single section
 * instead of per-consent rows, and that section's table and observation entry are both driven by
 * the inherited ConfidentialityCode. CreaComponent and CreaBodyTabellaConsensi read that value, so
 * it must hold the intended code when they run. CreateDocumentFromMillewinXml runs the base
 * construction first, then appends a related parent document with fixed identifiers.
 */
using System.Xml;
using System.Collections.Generic;

using HL7SDK.Cda;

namespace Elvetia
{
    internal class CDA2RestrizioneConsenso : CDA2Consenso
    {
        /// <summary>
        /// This builder creates no Consenso per node, so any caller of this override receives null.
        /// </summary>
        internal override Consenso GetConsenso(XmlNode nodeConsenso)
        {
            return null;
        }

        internal override void CreaComponent(ClinicalDocument document, XmlDocument xmlDoc, XmlNode nodoPublPaziente)
        {
            XmlNodeList nodes = xmlDoc.SelectNodes(ConstantStrings.StringLookup.VSb8aYHvXo(-1151450035 ^ -1151446283));

            // The list stays empty; the table body below builds its rows from ConfidentialityCode
            // alone.
            List<Consenso> lstConsensi = new List<Consenso>();

            Component3 objComponent = new Component3();
            objComponent.Section.TemplateId.Add(new II()
            {
                Root = ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(-(-363624039)) ^ 363618595)
            });
            objComponent.Section.Title.Text = ConstantStrings.StringLookup.VSb8aYHvXo(53993008 ^ 53987762);

            StrucDocTable objTable = new StrucDocTable();
            // The table gets exactly one body, the two-row body built by CreaBodyTabellaConsensi.
            StrucDocTbody objBody = CreaBodyTabellaConsensi(objComponent, lstConsensi);
            objTable.Tbody.Add(objBody);
            objComponent.Section.Text.Items.Add(objTable);

            // entry del commento sul codice di confidenzialità
            Entry objEntry = new Entry();

            // A single event-mood observation records the confidentiality code itself rather than
            // individual consents.
            objEntry.AsObservation.ClassCode = ConstantStrings.StringLookup.VSb8aYHvXo(~672334415 ^ -672339360);
            objEntry.AsObservation.MoodCode = x_ActMoodDocumentObservation.EVN;

            objEntry.AsObservation.Code.Code = ConfidentialityCode;
            objEntry.AsObservation.Code.CodeSystem = ConstantStrings.StringLookup.VSb8aYHvXo(42896656 << 5 ^ 1372692786);
            // The reference is a lookup prefix followed by the code, the same prefix-plus-code
            // pattern used for the XmlId of the code content in the table.
            objEntry.AsObservation.Code.OriginalText.Reference.Value = ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(-716363112 - 163425359) ^ -879793773) + ConfidentialityCode;
            // Exactly one translation is attached, and its code and system are fixed lookup
            // values, not derived from ConfidentialityCode.
            objEntry.AsObservation.Code.Translation.Add(new HL7SDK.Cda.CD()
                {
                    Code = ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(2014501191 - -207368978) ^ -2073093197),
                    CodeSystem = ConstantStrings.StringLookup.VSb8aYHvXo(2056319042 << 2 ^ -364652272)
            });

            objComponent.Section.Entry.Add(objEntry);
            // The section is appended after any components the document's structured body already
            // holds.
            document.Component.AsStructuredBody.Component.Add(objComponent);
        }

        internal override StrucDocTbody CreaBodyTabellaConsensi(Component3 component, List<Consenso> listaConsensi)
        {
            // Produces two rows: the first has one empty data cell, and the second has a header
            // cell with the labelled confidentiality code followed by an empty data cell.
            StrucDocTbody objBody = new StrucDocTbody();

            StrucDocTr objRiga=new StrucDocTr();
            StrucDocTd objColonna = new StrucDocTd();

            StrucDocTh objTitoloCodice = new StrucDocTh();
            objTitoloCodice.Items.Add(ConstantStrings.StringLookup.VSb8aYHvXo(172194687 ^ 172188459));
            objColonna.Items.Add("");

            objRiga.Items.Add(objColonna);
            objBody.Tr.Add(objRiga);

            // riga con il codice di consenso
            objRiga = new StrucDocTr();
            objColonna = new StrucDocTd();

            StrucDocTh objValoreConsenso= new StrucDocTh();
            StrucDocContent objCodice = new StrucDocContent();

            // The id combines a lookup prefix with ConfidentialityCode, so each code gives the
            // content element a distinct id.
            objCodice.XmlId = ConstantStrings.StringLookup.VSb8aYHvXo(-453139504 ^ -453138956) + ConfidentialityCode;
            string codiceConfidenzialita = ConfidentialityCode;
            // Each of three known codes selects its own label text. Any other code leaves the
            // content element without text, but its XmlId is still set.
            if (codiceConfidenzialita == ConstantStrings.StringLookup.VSb8aYHvXo(2056319042 << 2 ^ -364658140))
            {
                objCodice.Items.Add(ConstantStrings.StringLookup.VSb8aYHvXo(2059868615 ^ 2059862351));
            }
            else if (codiceConfidenzialita == ConstantStrings.StringLookup.VSb8aYHvXo(2059868615 ^ 2059870107))
            {
                objCodice.Items.Add(ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(1493033444 - -1190775513) ^ -1611156443));
            }
            else if (codiceConfidenzialita == ConstantStrings.StringLookup.VSb8aYHvXo(-1697568825 ^ -1697562811))
            {
                objCodice.Items.Add(ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(-716363112 - 163425359) ^ -879794439));
            }
            objValoreConsenso.Items.Add(objCodice);

            // The header cell is added before the empty data cell, so the code appears in the
            // first column of the row.
            objRiga.Items.Add(objValoreConsenso);
            objRiga.Items.Add(objColonna);

            objBody.Tr.Add(objRiga);

            return objBody;
        }

        public override void CreateDocumentFromMillewinXml(ClinicalDocument document, string mwXml)
        {
            // The base construction runs first, so the related document is added to an already
            // populated document.
            base.CreateDocumentFromMillewinXml(document, mwXml);

            RelatedDocument objDoc = new RelatedDocument();
            // The parent document's extension and root come from fixed lookup values, not from
            // mwXml.
            objDoc.ParentDocument.Id.Add(new II()
            {
                Extension = ConstantStrings.StringLookup.VSb8aYHvXo(-1354853376 ^ -1354854300),
                Root = ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(-(1238102589)) ^ -1238103699)
            });

            document.RelatedDocument.Add(objDoc);
        }

    }
}
