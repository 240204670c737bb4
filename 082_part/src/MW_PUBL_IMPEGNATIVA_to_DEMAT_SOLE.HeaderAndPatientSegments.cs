/*
 * Builds the HL7 v2 XML segments MSH, PID and PD1, plus a list of prescription properties, by
 * writing elements straight into the runtime's output stream in the urn:hl7-org:v2xml namespace.
 * Each Write method reads its values through accessor methods that take the runtime. Each one
 * emits start tag, content, text and end tag in a strict sequence, so it must be called when the
 * output sits where its segment belongs. bianca switches parts of the output: the VID.3 code in
 * MSH for OMP messages, and the birth, sex and address fields of PID. WritePrescriptionProperties
 * picks which catalog-version property to emit and routes one value through a temporary result
 * fragment for reshaping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    /// <summary>
    /// msg_1 and msg_2 both feed MSH.9, and msg_1 alone decides whether MSH.12 gets a VID.3
    /// component and which code it carries.
    /// </summary>
    private static void WriteMessageHeader(XmlQueryRuntime runtime, string msg_1, string msg_2)
    {
        XmlQueryOutput output;
        output = runtime.Output;
        // The segment root uses the checked WriteStartElement, which handles whatever state the
        // output is in when this is called. The children use Unchecked calls, which rely on each
        // start, content-start and end being paired exactly as written.
        output.WriteStartElement("", "MSH", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "MSH.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // MSH.1 and MSH.2 hold the HL7 field separator and encoding characters as literal text. In
        // C# "\\&" is one backslash, so MSH.2 becomes the four characters ^~\&.
        output.WriteStringUnchecked("|");
        output.WriteEndElementUnchecked("", "MSH.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("^~\\&");
        output.WriteEndElementUnchecked("", "MSH.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // Each accessor is called afresh where its value is written, so MSH.3, MSH.7 and MSH.10
        // reflect the source at that moment.
        output.WriteStringUnchecked(prescription_sending_application(runtime));
        output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "MSH.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(prescription_timestamp(runtime).Value);
        output.WriteEndElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "MSH.7", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "MSG.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(msg_1);
        output.WriteEndElementUnchecked("", "MSG.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSG.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(msg_2);
        output.WriteEndElementUnchecked("", "MSG.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSG.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // MSG.3 joins the two parts with an underscore: msg_1 "OMP" and msg_2 "O09" give
        // "OMP_O09".
        output.WriteStringUnchecked(string.Concat(msg_1, "_", msg_2));
        output.WriteEndElementUnchecked("", "MSG.3", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "MSH.9", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.10", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(prescription_id(runtime).Value);
        output.WriteEndElementUnchecked("", "MSH.10", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.11", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "PT.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // PT.1 is fixed to "P", and PT.2 is still written, as an element with no text between its
        // tags.
        output.WriteStringUnchecked("P");
        output.WriteEndElementUnchecked("", "PT.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PT.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "PT.2", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "MSH.11", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "MSH.12", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "VID.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("2.5");
        output.WriteEndElementUnchecked("", "VID.1", "urn:hl7-org:v2xml");
        // Comparisons are ordinal and case-sensitive. "OMG" yields VID.3 "0.5", and "OMP" with
        // bianca true yields "1.0". Any other case, OMP with bianca false included, leaves MSH.12
        // holding only VID.1 "2.5".
        if (string.Equals(msg_1, "OMG"))
        {
            output.WriteStartElementUnchecked("", "VID.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("0.5");
            output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "VID.3", "urn:hl7-org:v2xml");
        }
        else if (string.Equals(msg_1, "OMP") && bianca(runtime))
        {
            output.WriteStartElementUnchecked("", "VID.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("1.0");
            output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "VID.3", "urn:hl7-org:v2xml");
        }
        output.WriteEndElementUnchecked("", "MSH.12", "urn:hl7-org:v2xml");
        // The checked end closes the MSH root opened by the checked start.
        output.WriteEndElement();
    }

    /// <summary>
    /// Emits properties in a fixed order: print format, MAC address, one catalog-version property
    /// chosen by prescription type, then the internal-prescription flag, each passed to k with a
    /// value sequence and two labels. It finishes by handing the follow-up list to an.
    /// </summary>
    private static void WritePrescriptionProperties(XmlQueryRuntime runtime, IList<XPathItem> piano_terapeutico_FOLLOW_UP)
    {
        // sourceUri is used only as the base URI for the temporary fragments built in the SOLE and
        // formulary branches.
        const string sourceUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl";
        // Each sequence local starts empty and is filled by CreateOrReuse just before its single
        // use.
        XmlQueryItemSequence printFormat = default(XmlQueryItemSequence), macAddress = default(XmlQueryItemSequence);
        XmlQueryNodeSequence soleVersion = default(XmlQueryNodeSequence);
        XmlQueryItemSequence soleDate = default(XmlQueryItemSequence);
        XmlQueryNodeSequence formularyVersion = default(XmlQueryNodeSequence);
        XmlQueryItemSequence internalPrescription = default(XmlQueryItemSequence);
        XmlQueryOutput output;
        output = runtime.Output;
        // The print format is the fixed string "A5", turned into an atomic value so k gets a
        // sequence rather than a plain string.
        printFormat = XmlQueryItemSequence.CreateOrReuse(printFormat, XmlILStorageConverter.StringToAtomicValue("A5", 0, runtime));
        k(runtime, printFormat, "Stampa", "Formato Stampa");
        macAddress = XmlQueryItemSequence.CreateOrReuse(macAddress, XmlILStorageConverter.StringToAtomicValue(prescription_mac_address(runtime), 0, runtime));
        k(runtime, macAddress, "MAC", "Indirizzo MAC");
        // Only the exact values "ACC" or "RIA" take the catalog branch. Anything else, lowercase
        // spellings included, falls to the formulary branch.
        if (string.Equals(prescription_type_1(runtime).Value, "ACC") || string.Equals(prescription_type_1(runtime).Value, "RIA"))
        {
            bool isSoleCatalog = false;
            // Stops at the first catalogo_nome node whose value is exactly "Integrazione_SOLE". An
            // empty node list leaves isSoleCatalog false, so the generic catalog property is
            // written.
            foreach (XPathNavigator catalogName in catalogo_nome(runtime))
            {
                if (string.Equals(catalogName.Value, "Integrazione_SOLE"))
                {
                    isSoleCatalog = true;
                    break;
                }
            }
            if (!isSoleCatalog)
            {
                IList<XPathItem> versionItems = XmlILStorageConverter.NavigatorsToItems(catalogo_versione(runtime));
                // The version is appended to both labels. A first version "3.1" gives
                // "VersioneCatalogo3.1" and "Versione Catalogo 3.1", and no version node gives the
                // bare "VersioneCatalogo" and "Versione Catalogo ".
                string version = FirstValue(catalogo_versione(runtime));
                k(runtime, versionItems, string.Concat("VersioneCatalogo", version), string.Concat("Versione Catalogo ", version));
            }
            else
            {
                // Redirects output into a temporary fragment, so what af writes lands there and
                // not in the HL7 stream. EndRtfConstruction below must run before any further k
                // call to restore the real output.
                runtime.StartRtfConstruction(sourceUri, out output);
                // XPath substring is 1-based and takes a length, so positions 6 to 15 are kept.
                // "abcde0123456789" becomes "0123456789", and a string shorter than 6 characters
                // gives an empty string.
                soleDate = XmlQueryItemSequence.CreateOrReuse(soleDate, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(FirstValue(catalogo_versione(runtime)), 6.0, 10.0), 0, runtime));
                af(runtime, soleDate);
                // Closes the fragment, takes its string value and replaces every "-" with "/"
                // before wrapping it as a text node. Text "12-34-5678" becomes "12/34/5678".
                soleVersion = XmlQueryNodeSequence.CreateOrReuse(soleVersion, runtime.TextRtfConstruction(XsltFunctions.Translate(runtime.EndRtfConstruction(out output).Value, "-", "/"), sourceUri));
                k(runtime, soleVersion, "VersioneSOLE", "Versione Catalogo SOLE");
            }
        }
        else
        {
            string version;
            // A blank or whitespace-only first version falls back to "Catalogo Mw". A non-blank
            // one is used as read, without normalizing, so " 5.2 " keeps its spaces.
            if (XsltFunctions.NormalizeSpace(FirstValue(catalogo_versione(runtime))).Length > 0)
            {
                version = FirstValue(catalogo_versione(runtime));
            }
            else
            {
                version = "Catalogo Mw";
            }
            // Wrapping the string as a text-node fragment gives k a node sequence, the same shape
            // as the SOLE branch passes.
            formularyVersion = XmlQueryNodeSequence.CreateOrReuse(formularyVersion, runtime.TextRtfConstruction(version, sourceUri));
            k(runtime, formularyVersion, "VersioneProntuario", "Versione Prontuario Farmaceutico");
        }
        // The internal-prescription flag is written as the fixed value "0".
        internalPrescription = XmlQueryItemSequence.CreateOrReuse(internalPrescription, XmlILStorageConverter.StringToAtomicValue("0", 0, runtime));
        k(runtime, internalPrescription, "RicettaInterna", "Ricetta Interna");
        an(runtime, piano_terapeutico_FOLLOW_UP);
    }

    /// <summary>
    /// Returns the string value of the first navigator and ignores the rest. An empty list gives ""
    /// rather than an index error, which the version checks above depend on.
    /// </summary>
    private static string FirstValue(IList<XPathNavigator> navigators)
    {
        return navigators.Count > 0 ? navigators[0].Value : "";
    }

    /// <summary>
    /// Writes PID from the paziente_* accessors. PID.3 and PID.5 are always present, PID.7, PID.8
    /// and PID.11 only when bianca is false, and am is called last inside the segment.
    /// </summary>
    private static void WritePatientIdentification(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output;
        output = runtime.Output;
        output.WriteStartElement("", "PID", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclaration("tool", "http://www.millewin.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "PID.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CX.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // PID.3 pairs the patient's identifier with a fixed assigning authority in CX.4 and the
        // type code "NNITA" in CX.5.
        output.WriteStringUnchecked(paziente_codice_fiscale(runtime).Value);
        output.WriteEndElementUnchecked("", "CX.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CX.4", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Ministero Finanze");
        output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "CX.4", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CX.5", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NNITA");
        output.WriteEndElementUnchecked("", "CX.5", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PID.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PID.5", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XPN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_cognome(runtime).Value);
        output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XPN.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XPN.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_nome(runtime).Value);
        output.WriteEndElementUnchecked("", "XPN.2", "urn:hl7-org:v2xml");
        // The title goes into XPN.6 only when longer than one character: "Dr" is written, while ""
        // or a single letter is dropped.
        if (paziente_titolo(runtime).Value.Length > 1)
        {
            output.WriteStartElementUnchecked("", "XPN.6", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_titolo(runtime).Value);
            output.WriteEndElementUnchecked("", "XPN.6", "urn:hl7-org:v2xml");
        }
        output.WriteEndElementUnchecked("", "PID.5", "urn:hl7-org:v2xml");
        // With bianca true, the segment ends up with PID.3, PID.5 and whatever am writes.
        if (!bianca(runtime))
        {
            output.WriteStartElementUnchecked("", "PID.7", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_nascita_data(runtime).Value);
            output.WriteEndElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "PID.7", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "PID.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            // A source sex of "X" is written as "U". Every other value, such as "M" or "F", passes
            // through unchanged.
            output.WriteStringUnchecked(!string.Equals(paziente_sesso(runtime).Value, "X") ? paziente_sesso(runtime).Value : "U");
            output.WriteEndElementUnchecked("", "PID.8", "urn:hl7-org:v2xml");
            // PID.11 is opened unconditionally, but its content is started only inside the street
            // check below.
            output.WriteStartElementUnchecked("", "PID.11", "urn:hl7-org:v2xml");
            if (paziente_residenza_via_piazza(runtime).Value.Length > 0)
            {
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "XAD.1", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "SAD.1", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                // Street and civic number are joined with one space. "Via Roma" with an empty
                // number gives "Via Roma " with a trailing space.
                output.WriteStringUnchecked(string.Concat(paziente_residenza_via_piazza(runtime).Value, " ", paziente_residenza_numero_civico(runtime).Value));
                output.WriteEndElementUnchecked("", "SAD.1", "urn:hl7-org:v2xml");
                output.WriteEndElementUnchecked("", "XAD.1", "urn:hl7-org:v2xml");
            }
            // This uses the checked WriteStartElement because PID.11's content has not been
            // started when the street is empty. The checked call handles that pending start tag,
            // and the checked WriteEndElement matches it.
            output.WriteStartElement("", "XAD.3", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_residenza_comune(runtime).Value);
            output.WriteEndElement();
            output.WriteStartElementUnchecked("", "XAD.4", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_residenza_codice_regione(runtime).Value);
            output.WriteEndElementUnchecked("", "XAD.4", "urn:hl7-org:v2xml");
            // XAD.5 postcode and XAD.8 province are omitted when empty. XAD.3, XAD.4 and XAD.9 are
            // written even if their values are empty.
            if (paziente_residenza_cap(runtime).Value.Length > 0)
            {
                output.WriteStartElementUnchecked("", "XAD.5", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(paziente_residenza_cap(runtime).Value);
                output.WriteEndElementUnchecked("", "XAD.5", "urn:hl7-org:v2xml");
            }
            output.WriteStartElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            // XAD.7 is fixed to "L" whenever an address is written.
            output.WriteStringUnchecked("L");
            output.WriteEndElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
            if (paziente_residenza_sigla_provincia(runtime).Value.Length > 0)
            {
                output.WriteStartElementUnchecked("", "XAD.8", "urn:hl7-org:v2xml");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(paziente_residenza_sigla_provincia(runtime).Value);
                output.WriteEndElementUnchecked("", "XAD.8", "urn:hl7-org:v2xml");
            }
            output.WriteStartElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_residenza_codice_comune_istat(runtime).Value);
            output.WriteEndElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "PID.11", "urn:hl7-org:v2xml");
        }
        // am is called inside PID after the optional fields in both bianca cases, so anything it
        // writes becomes part of this segment.
        am(runtime);
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes PD1 with two PD1.3 repeats, the first tagged "ASLA" from the assistenza values and
    /// the second "ASLR" from the appartenenza values, followed by PD1.12 from
    /// prescription_oscurata.
    /// </summary>
    private static void WritePatientAdditionalDemographics(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output;
        output = runtime.Output;
        output.WriteStartElement("", "PD1", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // XON.1 is written as an empty element in both repeats, and only XON.3 and XON.7 carry
        // text.
        output.WriteEndElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // Region and code are concatenated with no separator: "080" and "101" give "080101", and
        // an empty part simply vanishes from the result.
        output.WriteStringUnchecked(string.Concat(paziente_asl_assistenza_regione(runtime).Value, paziente_asl_assistenza_codice(runtime).Value));
        output.WriteEndElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("ASLA");
        output.WriteEndElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        // The second PD1.3 repeat must follow the first, since the order of repeats is the only
        // thing setting the ASLA entry apart from the ASLR one besides XON.7.
        output.WriteStartElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(string.Concat(paziente_asl_appartenenza_regione(runtime).Value, paziente_asl_appartenenza_codice(runtime).Value));
        output.WriteEndElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("ASLR");
        output.WriteEndElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PD1.12", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // Only the exact string "true" yields "Y". Any other value, such as "True", "1" or "",
        // yields "N".
        output.WriteStringUnchecked(!string.Equals(prescription_oscurata(runtime), "true") ? "N" : "Y");
        output.WriteEndElementUnchecked("", "PD1.12", "urn:hl7-org:v2xml");
        output.WriteEndElement();
    }
}
