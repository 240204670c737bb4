/*
 * Builds address elements for a patient. It picks an address type, 'R' or 'D', from the values of
 * aq's name-31 children and from which patient section holds a non-empty leaf 34. It then writes
 * Indirizzo, Cap and Citta from that section. FindPatientField searches the source document from
 * its root for the row whose id attribute matches io_id_paziente, and GetPatientFieldValue turns a
 * missing field into an empty string. o calls p and p calls q, and the computed tipo_indirizzo is
 * passed along so that every element reads the same section.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {

private static void o(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA) {
	ElementContentIterator firstPlanIterator = default(ElementContentIterator);
	ElementContentIterator secondPlanIterator = default(ElementContentIterator);
	ElementContentIterator flagIterator = default(ElementContentIterator);
	XmlQueryOutput ar = ap.Output;

	bool planIsOne = false;
	// Scans aq's name-31 children. If any one of them equals "1", the first rule is used, whatever
	// its position among the children.
	firstPlanIterator.Create(aq, ap.GetAtomizedName(31), ap.GetAtomizedName(1));
	while (firstPlanIterator.MoveNext()) {
		if (string.Equals(firstPlanIterator.Current.Value, "1")) {
			planIsOne = true;
			break;
		}
	}

	string addressType;
	if (planIsOne) {
		// Uses section 35 ('R') when it holds a non-empty leaf 34 for the patient, and otherwise
		// falls back to 'D'. Because skipEmpty is true, an empty value does not count as present.
		addressType = FindPatientField(ap, aq, io_id_paziente, 35, 34, true) != null ? "R" : "D";
	} else {
		bool planIsTwo = false;
		secondPlanIterator.Create(aq, ap.GetAtomizedName(31), ap.GetAtomizedName(1));
		while (secondPlanIterator.MoveNext()) {
			if (string.Equals(secondPlanIterator.Current.Value, "2")) {
				planIsTwo = true;
				break;
			}
		}
		// The same rule holds for "2" and for any other value: section 32 gives 'D' when it has a
		// non-empty leaf 34, and otherwise the type is 'R'. For example, plan value "3" with an
		// empty section 32 gives 'R'.
		if (planIsTwo) {
			addressType = FindPatientField(ap, aq, io_id_paziente, 32, 34, true) != null ? "D" : "R";
		} else {
			addressType = FindPatientField(ap, aq, io_id_paziente, 32, 34, true) != null ? "D" : "R";
		}
	}
	// Wrapped as a result-tree fragment so that p and q receive it as a navigator. The comparisons
	// read it back through Value.
	XPathNavigator tipo_indirizzo = ap.TextRtfConstruction(addressType, "file:///c:/Users/developer/source/repos/MilleCommons/MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");

	// <xsl:element name="Indirizzo">
	ar.WriteStartElementLocalName("Indirizzo");
	// Content is written only if some name-36 child of aq has a value other than "true". If there
	// are no such children, or all of them are "true", Indirizzo is emitted empty. For example,
	// the values "true" and "false" do produce content.
	bool writeContent = false;
	flagIterator.Create(aq, ap.GetAtomizedName(36), ap.GetAtomizedName(1));
	while (flagIterator.MoveNext()) {
		if (!string.Equals(flagIterator.Current.Value, "true")) {
			writeContent = true;
			break;
		}
	}
	if (writeContent) {
		ar.StartElementContentUnchecked();
		string address;
		// <xsl:when test="$tipo_indirizzo = 'R'">
		if (string.Equals(tipo_indirizzo.Value, "R")) {
			// Joins leaf 34 and leaf 37 with a space. A missing leaf becomes "", so a missing leaf
			// 37 leaves a trailing space.
			address = string.Concat(GetPatientFieldValue(ap, aq, io_id_paziente, 35, 34), " ", GetPatientFieldValue(ap, aq, io_id_paziente, 35, 37));
		} else {
			address = string.Concat(GetPatientFieldValue(ap, aq, io_id_paziente, 32, 34), " ", GetPatientFieldValue(ap, aq, io_id_paziente, 32, 37));
		}
		ar.WriteStringUnchecked(address);
	}
	// Runs in both branches, so the element is closed before p writes the sibling elements.
	ar.WriteEndElement();
	// <xsl:call-template name="Cap">
	p(ap, aq, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario);
}

private static void p(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator contratto_medico_intestatario) {
	ElementContentIterator capFlagIterator = default(ElementContentIterator);
	ElementContentIterator cittaFlagIterator = default(ElementContentIterator);
	XmlQueryOutput ar = ap.Output;

	// <xsl:element name="Cap">
	ar.WriteStartElementLocalName("Cap");
	bool writeCap = false;
	capFlagIterator.Create(aq, ap.GetAtomizedName(36), ap.GetAtomizedName(1));
	while (capFlagIterator.MoveNext()) {
		if (!string.Equals(capFlagIterator.Current.Value, "true")) {
			writeCap = true;
			break;
		}
	}
	if (writeCap) {
		ar.StartElementContentUnchecked();
		string cap;
		// <xsl:when test="$tipo_indirizzo = 'R'">
		if (string.Equals(tipo_indirizzo.Value, "R")) {
			// Uses the same section choice as the address, so Cap matches Indirizzo.
			cap = GetPatientFieldValue(ap, aq, io_id_paziente, 35, 38);
		} else {
			cap = GetPatientFieldValue(ap, aq, io_id_paziente, 32, 38);
		}
		ar.WriteStringUnchecked(cap);
	}
	ar.WriteEndElement();

	// <xsl:element name="Citta">
	ar.WriteStartElementLocalName("Citta");
	// The name-36 check is repeated for each element with the same rule, so Cap and Citta are
	// empty in exactly the same cases as Indirizzo.
	bool writeCitta = false;
	cittaFlagIterator.Create(aq, ap.GetAtomizedName(36), ap.GetAtomizedName(1));
	while (cittaFlagIterator.MoveNext()) {
		if (!string.Equals(cittaFlagIterator.Current.Value, "true")) {
			writeCitta = true;
			break;
		}
	}
	if (writeCitta) {
		ar.StartElementContentUnchecked();
		string citta;
		// <xsl:when test="$tipo_indirizzo = 'R'">
		if (string.Equals(tipo_indirizzo.Value, "R")) {
			citta = GetPatientFieldValue(ap, aq, io_id_paziente, 35, 39);
		} else {
			citta = GetPatientFieldValue(ap, aq, io_id_paziente, 32, 39);
		}
		ar.WriteStringUnchecked(citta);
	}
	ar.WriteEndElement();
	q(ap, aq, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo);
}

/// <summary>
/// Here skipEmpty is false, so the first matching leaf is returned even when it is empty, and a
/// missing leaf becomes "".
/// </summary>
private static string GetPatientFieldValue(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator io_id_paziente, int sectionNameIndex, int leafNameIndex) {
	XPathNavigator field = FindPatientField(ap, aq, io_id_paziente, sectionNameIndex, leafNameIndex, false);
	return field != null ? field.Value : "";
}

/// <summary>
/// Returns the first leaf in document order along the path: root, name-4, name-5, name-6 rows,
/// name-7 groups, the given section, name-33 entries, then the given leaf. Returns null when
/// nothing matches.
/// </summary>
private static XPathNavigator FindPatientField(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator io_id_paziente, int sectionNameIndex, int leafNameIndex, bool skipEmpty) {
	ElementContentIterator roots = default(ElementContentIterator);
	ElementContentIterator datasets = default(ElementContentIterator);
	ElementContentIterator rows = default(ElementContentIterator);
	ElementContentIterator groups = default(ElementContentIterator);
	ElementContentIterator sections = default(ElementContentIterator);
	ElementContentIterator entries = default(ElementContentIterator);
	ElementContentIterator leaves = default(ElementContentIterator);
	XPathNavigator rootNavigator = default(XPathNavigator);
	XPathNavigator rowNavigator = default(XPathNavigator);

	// Starts from the document root rather than from aq, so the same patient rows are found
	// wherever aq is positioned.
	rootNavigator = SyncToNavigator(rootNavigator, aq);
	rootNavigator.MoveToRoot();
	roots.Create(rootNavigator, ap.GetAtomizedName(4), ap.GetAtomizedName(1));
	while (roots.MoveNext()) {
		datasets.Create(roots.Current, ap.GetAtomizedName(5), ap.GetAtomizedName(1));
		while (datasets.MoveNext()) {
			rows.Create(datasets.Current, ap.GetAtomizedName(6), ap.GetAtomizedName(1));
			while (rows.MoveNext()) {
				rowNavigator = SyncToNavigator(rowNavigator, rows.Current);
				// Skips any row that lacks the name-3 attribute or whose attribute value differs
				// from io_id_paziente's value.
				if (!(rowNavigator.MoveToAttribute(ap.GetAtomizedName(3), ap.GetAtomizedName(1)) && string.Equals(rowNavigator.Value, io_id_paziente.Value))) {
					continue;
				}
				groups.Create(rows.Current, ap.GetAtomizedName(7), ap.GetAtomizedName(1));
				while (groups.MoveNext()) {
					sections.Create(groups.Current, ap.GetAtomizedName(sectionNameIndex), ap.GetAtomizedName(1));
					while (sections.MoveNext()) {
						entries.Create(sections.Current, ap.GetAtomizedName(33), ap.GetAtomizedName(1));
						while (entries.MoveNext()) {
							leaves.Create(entries.Current, ap.GetAtomizedName(leafNameIndex), ap.GetAtomizedName(1));
							while (leaves.MoveNext()) {
								// With skipEmpty set, empty leaves are passed over and the search
								// goes on into later entries, sections and rows.
								if (!skipEmpty || !string.Equals(leaves.Current.Value, "")) {
									return leaves.Current;
								}
							}
						}
					}
				}
			}
		}
	}
	return null;
}
}
