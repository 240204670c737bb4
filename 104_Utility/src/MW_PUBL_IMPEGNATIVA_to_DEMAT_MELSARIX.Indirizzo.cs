/*
 * Writes an "Indirizzo" element for one patient while a compiled XSLT transform runs, then hands
 * control to bc. bb picks an address type, "R" or "D", from a child value, the region code and
 * whether the patient's address data has a non-empty field. FindPatientAddressField walks from the
 * document root down to the patient whose attribute matches io_id_paziente and returns a field
 * inside the requested address element. HasChildWithValue and ReadPatientAddressField are thin
 * scans over that same data.
 */
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
    /// <summary>
    /// Used as the base URI when the chosen address type is turned into a text result tree
    /// fragment.
    /// </summary>
    private const string StylesheetUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl";

    /// <summary>
    /// The type choice works like this. If child 39 is "1", it is "R" when the name-40 address has
    /// a non-empty field 30, otherwise "D". If child 39 is "2", it is "D" when name 28 has one,
    /// otherwise "R". Otherwise region "100" with a name-40 field gives "R", and the rest falls
    /// back to the same rule as for "2". Example: child 39 is "2" and field 30 under name 28 is
    /// empty, so the type is "R".
    /// </summary>
    private static void bb(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA)
    {
        XmlQueryOutput output = runtime.Output;

        string addressType;
        if (HasChildWithValue(runtime, current, 39, "1", true))
        {
            addressType = FindPatientAddressField(runtime, current, io_id_paziente, 40, 30, true) != null ? "R" : "D";
        }
        else if (HasChildWithValue(runtime, current, 39, "2", true))
        {
            addressType = FindPatientAddressField(runtime, current, io_id_paziente, 28, 30, true) != null ? "D" : "R";
        }
        else if (string.Equals(codRegione.Value, "100") && FindPatientAddressField(runtime, current, io_id_paziente, 40, 30, true) != null)
        {
            addressType = "R";
        }
        else
        {
            addressType = FindPatientAddressField(runtime, current, io_id_paziente, 28, 30, true) != null ? "D" : "R";
        }

        // Wrapping the string as a navigator lets its Value be read below and passed on to bc.
        XPathNavigator addressTypeNavigator = runtime.TextRtfConstruction(addressType, StylesheetUri);

        output.WriteStartElementLocalName("Indirizzo");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://xslt-tools.example/xslt-tools");
        // Content is written only when child 38 equals "true"; otherwise the element stays empty
        // apart from the namespace declaration.
        if (HasChildWithValue(runtime, current, 38, "true", true))
        {
            output.StartElementContentUnchecked();
            // Maps the type back to the address name it was chosen from: "R" to 40, "D" to 28.
            int addressName = string.Equals(addressTypeNavigator.Value, "R") ? 40 : 28;
            string street = ReadPatientAddressField(runtime, current, io_id_paziente, addressName, 30);
            string separator = " ";
            string number = ReadPatientAddressField(runtime, current, io_id_paziente, addressName, 31);
            // A missing field reads as "", so the street "Via Roma" with no number gives "Via Roma
            // " with a trailing space.
            output.WriteStringUnchecked(string.Concat(street, separator, number));
        }
        output.WriteEndElement();

        // Runs after the element is closed, on every branch.
        bc(runtime, current, addressTypeNavigator, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto);
    }

    /// <summary>
    /// Returns true at the first child, named by nameIndex, whose equality with value matches the
    /// matching flag. With matching false it finds any child that differs. No such child means
    /// false.
    /// </summary>
    private static bool HasChildWithValue(XmlQueryRuntime runtime, XPathNavigator context, int nameIndex, string value, bool matching)
    {
        ElementContentIterator children = default(ElementContentIterator);
        // Name index 1 supplies the namespace used in every lookup here.
        children.Create(context, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            if (string.Equals(children.Current.Value, value) == matching)
                return true;
        }
        return false;
    }

    private static string ReadPatientAddressField(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator patientId, int addressNameIndex, int fieldNameIndex)
    {
        // nonEmptyOnly is false, so the first match is returned even if it is empty.
        XPathNavigator field = FindPatientAddressField(runtime, context, patientId, addressNameIndex, fieldNameIndex, false);
        return field != null ? field.Value : "";
    }

    /// <summary>
    /// Walks the element names at indices 5, 6, 7, 8, then the given address name, then 29, then
    /// the field. It returns the first match in document order.
    /// </summary>
    private static XPathNavigator FindPatientAddressField(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator patientId, int addressNameIndex, int fieldNameIndex, bool nonEmptyOnly)
    {
        ElementContentIterator roots = default(ElementContentIterator);
        ElementContentIterator sections = default(ElementContentIterator);
        ElementContentIterator patients = default(ElementContentIterator);
        ElementContentIterator records = default(ElementContentIterator);
        ElementContentIterator addresses = default(ElementContentIterator);
        ElementContentIterator lines = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator rootNavigator = null;
        XPathNavigator attributeNavigator = null;
        string ns = runtime.GetAtomizedName(1);

        // Moving a separate navigator to the root leaves the caller's context where it was.
        rootNavigator = SyncToNavigator(rootNavigator, context);
        rootNavigator.MoveToRoot();
        roots.Create(rootNavigator, runtime.GetAtomizedName(5), ns);
        while (roots.MoveNext())
        {
            sections.Create(roots.Current, runtime.GetAtomizedName(6), ns);
            while (sections.MoveNext())
            {
                patients.Create(sections.Current, runtime.GetAtomizedName(7), ns);
                while (patients.MoveNext())
                {
                    attributeNavigator = SyncToNavigator(attributeNavigator, patients.Current);
                    // Patients whose attribute 4 is missing or differs from patientId are skipped.
                    if (!(attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(4), ns) && string.Equals(attributeNavigator.Value, patientId.Value)))
                        continue;
                    records.Create(patients.Current, runtime.GetAtomizedName(8), ns);
                    while (records.MoveNext())
                    {
                        addresses.Create(records.Current, runtime.GetAtomizedName(addressNameIndex), ns);
                        while (addresses.MoveNext())
                        {
                            lines.Create(addresses.Current, runtime.GetAtomizedName(29), ns);
                            while (lines.MoveNext())
                            {
                                fields.Create(lines.Current, runtime.GetAtomizedName(fieldNameIndex), ns);
                                while (fields.MoveNext())
                                {
                                    // With nonEmptyOnly set, empty fields are skipped and the
                                    // search goes on into later lines, addresses and records.
                                    if (!nonEmptyOnly || !string.Equals(fields.Current.Value, ""))
                                        return fields.Current;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Returns null when no patient or field matches.
        return null;
    }
}
