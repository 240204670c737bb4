/*
 * Writes one computed-name "Prescrizione_SAL" element per prescription item, in two numbered
 * passes over the children of the context node. calculate_root numbers nested items from 1, writes
 * each one's regional code and collected names, then hands off to calculate_prescrizione.
 * calculate_prescrizione continues the numbering for a second group of items. Code, exemption and
 * name lookups join an item's id attribute against row elements reached from the document root.
 * All output goes through the shared runtime writer, so each start element must be closed before
 * the next item begins.
 */
using System;
using System.Collections;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {
  private const string SourceUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN.xsl";

  /// <summary>
  /// The counter runs across all outer children, so grandchildren of several parents get
  /// consecutive numbers, e.g. two parents with two items each give Prescrizione_SAL1 to
  /// Prescrizione_SAL4.
  /// </summary>
  private static void calculate_root(XmlQueryRuntime runtime, XPathNavigator actus, XPathNavigator COD_ESENZIONE, XPathNavigator tipo_impegnativa)
  {
    XPathNavigator idAttribute = null;
    XmlQueryNodeSequence names = null;
    XmlQueryOutput output = runtime.Output;
    int number = 0;
    foreach (XPathNavigator prescrizione in SelectChildren(runtime, actus, 61)) {
      foreach (XPathNavigator prescrizioneBase in SelectChildren(runtime, prescrizione, 62)) {
        number++;
        idAttribute = SyncToNavigator(idAttribute, prescrizioneBase);
        // A missing id attribute yields an empty id, which then matches only rows whose id
        // attribute is empty.
        XPathNavigator id = runtime.TextRtfConstruction((!(idAttribute.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) ? "" : idAttribute.Value), SourceUri);
        double position = XsltConvert.ToDouble(number);
        output.WriteStartElementComputed((("Prescrizione_SAL") + (XsltConvert.ToString(position))), 0);
        WriteCodiceNomenclatoreRegionale(runtime, output, prescrizioneBase, id, tipo_impegnativa);
        // The sequence is reset for each item, so names gathered for the previous item do not
        // carry over.
        names = XmlQueryNodeSequence.CreateOrReuse(names);
        AddNames(runtime, names, prescrizioneBase, id.Value);
        cu(runtime, prescrizioneBase, names, position, id, COD_ESENZIONE, tipo_impegnativa);
        output.WriteEndElement();
      }
    }
    calculate_prescrizione(runtime, actus, tipo_impegnativa, COD_ESENZIONE);
  }

  /// <summary>
  /// Numbering starts after an offset equal to the count of every element child of the first-level
  /// children, whatever their name.
  /// </summary>
  private static void calculate_prescrizione(XmlQueryRuntime runtime, XPathNavigator actus, XPathNavigator tipo_impegnativa, XPathNavigator COD_ESENZIONE)
  {
    XPathNavigator idAttribute = null;
    XmlQueryNodeSequence names = null;
    XmlQueryOutput output = runtime.Output;
    int number = 0;
    foreach (XPathNavigator prescrizione in SelectChildren(runtime, actus, 61)) {
      NodeKindContentIterator elements = default(NodeKindContentIterator);
      elements.Create(prescrizione, XPathNodeType.Element);
      while (elements.MoveNext()) {
        number++;
      }
    }
    // The count is stored as text and parsed back below, e.g. number 3 becomes "3" and then 3.0.
    XPathNavigator prescrizioniCount = runtime.TextRtfConstruction(XsltConvert.ToString((XsltConvert.ToDouble(number))), SourceUri);
    int index = 0;
    foreach (XPathNavigator section in SelectChildren(runtime, actus, 122)) {
      foreach (XPathNavigator entry in SelectChildren(runtime, section, 123)) {
        index++;
        idAttribute = SyncToNavigator(idAttribute, entry);
        XPathNavigator id = runtime.TextRtfConstruction((!(idAttribute.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) ? "" : idAttribute.Value), SourceUri);
        // With an offset of 3, the second entry gets position 5 and element Prescrizione_SAL5.
        double position = XsltConvert.ToDouble(index) + XsltConvert.ToDouble(prescrizioniCount.Value);
        output.WriteStartElementComputed((("Prescrizione_SAL") + (XsltConvert.ToString(position))), 1);
        WriteCodiceNomenclatoreRegionale(runtime, output, entry, id, tipo_impegnativa);
        names = XmlQueryNodeSequence.CreateOrReuse(names);
        AddNames(runtime, names, entry, id.Value);
        calculate_nome_prescizione(runtime, entry, names, position, id, prescrizioniCount, COD_ESENZIONE, tipo_impegnativa);
        output.WriteEndElement();
      }
    }
  }

  /// <summary>
  /// Writes a Prescrizione1 element that stays empty unless the item's first collected name
  /// contains the registered sign.
  /// </summary>
  private static void calculate_nome_prescizione(XmlQueryRuntime runtime, XPathNavigator actus, IList<XPathNavigator> nome_prescrizione, double i, XPathNavigator io_id_prescrizione, XPathNavigator elenco_righe_impegnativa_count, XPathNavigator COD_ESENZIONE, XPathNavigator tipo_impegnativa)
  {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartElementLocalName("Prescrizione1");
    string firstName = (nome_prescrizione.Count > 0) ? nome_prescrizione[0].Value : "";
    if ((XsltFunctions.Contains(firstName, "®"))) {
      output.StartElementContentUnchecked();
      string firstValue = null;
      bool hasEmptyValue = false;
      // The scan stops at the first empty value, and any empty value forces the fallback digit.
      foreach (XPathNavigator value in SelectIdentifierValues(runtime, actus)) {
        if (firstValue == null) {
          firstValue = value.Value;
        }
        if (String.Equals(value.Value, "")) {
          hasEmptyValue = true;
          break;
        }
      }
      // XPath substring is 1-based, so this takes the first character, e.g. "27A" gives "2"; no
      // values, or any empty value, gives "4".
      string digit = (firstValue == null || hasEmptyValue) ? "4" : XsltFunctions.Substring(firstValue, 1d, 1d);
      output.WriteStringUnchecked(runtime.TextRtfConstruction(digit, SourceUri).Value);
    }
    output.WriteEndElement();
  }

  /// <summary>
  /// Only type "A" or "V" selects a lookup table; any other type leaves the element empty.
  /// </summary>
  private static void WriteCodiceNomenclatoreRegionale(XmlQueryRuntime runtime, XmlQueryOutput output, XPathNavigator current, XPathNavigator id, XPathNavigator tipo_impegnativa)
  {
    output.WriteStartElementLocalName("CodiceNomenclatoreRegionale");
    if ((String.Equals(tipo_impegnativa.Value, "A"))) {
      WriteCode(runtime, output, current, id, 81, 82);
    }
    else if ((String.Equals(tipo_impegnativa.Value, "V"))) {
      WriteCode(runtime, output, current, id, 116, 117);
    }
    output.WriteEndElement();
  }

  /// <summary>
  /// The exemption is written only when no code was found; the two conditions exclude each other,
  /// so at most one string is written.
  /// </summary>
  private static void WriteCode(XmlQueryRuntime runtime, XmlQueryOutput output, XPathNavigator current, XPathNavigator id, int tableName, int rowName)
  {
    XPathNavigator code = runtime.TextRtfConstruction(FirstCode(runtime, current, tableName, rowName, id.Value), SourceUri);
    if ((code.Value.Length > 0)) {
      output.WriteString(code.Value);
    }
    if ((code.Value.Length == 0)) {
      output.WriteString(FirstExemption(runtime, current, tableName, rowName, id.Value));
    }
  }

  /// <summary>
  /// Rows without the expected child structure are skipped and the search moves on to the next
  /// matching row; the result is empty only when no matching row yields a code.
  /// </summary>
  private static string FirstCode(XmlQueryRuntime runtime, XPathNavigator current, int tableName, int rowName, string id)
  {
    foreach (XPathNavigator row in SelectRows(runtime, current, tableName, rowName, id)) {
      foreach (XPathNavigator group in SelectChildren(runtime, row, 120)) {
        foreach (XPathNavigator code in SelectChildren(runtime, group, 121)) {
          return code.Value;
        }
      }
    }
    return "";
  }

  /// <summary>
  /// Returns the first exemption child of the first matching row that has one, or an empty string.
  /// </summary>
  private static string FirstExemption(XmlQueryRuntime runtime, XPathNavigator current, int tableName, int rowName, string id)
  {
    foreach (XPathNavigator row in SelectRows(runtime, current, tableName, rowName, id)) {
      foreach (XPathNavigator exemption in SelectChildren(runtime, row, 143)) {
        return exemption.Value;
      }
    }
    return "";
  }

  /// <summary>
  /// Clones are added so that the stored names do not depend on navigators the iterators keep
  /// reusing.
  /// </summary>
  private static void AddNames(XmlQueryRuntime runtime, XmlQueryNodeSequence names, XPathNavigator current, string id)
  {
    foreach (XPathNavigator row in SelectRows(runtime, current, 47, 48, id)) {
      foreach (XPathNavigator name in SelectChildren(runtime, row, 65)) {
        names.AddClone(name);
      }
    }
  }

  /// <summary>
  /// Lazily yields every row, under the given table, whose id attribute equals id; rows that lack
  /// the attribute never match.
  /// </summary>
  private static IEnumerable<XPathNavigator> SelectRows(XmlQueryRuntime runtime, XPathNavigator current, int tableName, int rowName, string id)
  {
    // The search starts from the document root, so the result does not depend on where current is
    // positioned.
    XPathNavigator root = current.Clone();
    root.MoveToRoot();
    XPathNavigator attribute = null;
    foreach (XPathNavigator document in SelectChildren(runtime, root, 3)) {
      foreach (XPathNavigator table in SelectChildren(runtime, document, tableName)) {
        foreach (XPathNavigator row in SelectChildren(runtime, table, rowName)) {
          attribute = SyncToNavigator(attribute, row);
          if ((attribute.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(attribute.Value, id))) {
            yield return row;
          }
        }
      }
    }
  }

  /// <summary>
  /// Yields every value element under every identifier data block of the document, in document
  /// order, regardless of current's position.
  /// </summary>
  private static IEnumerable<XPathNavigator> SelectIdentifierValues(XmlQueryRuntime runtime, XPathNavigator current)
  {
    XPathNavigator root = current.Clone();
    root.MoveToRoot();
    foreach (XPathNavigator document in SelectChildren(runtime, root, 3)) {
      foreach (XPathNavigator identifier in SelectChildren(runtime, document, 0)) {
        foreach (XPathNavigator data in SelectChildren(runtime, identifier, 2)) {
          foreach (XPathNavigator value in SelectChildren(runtime, data, 50)) {
            yield return value;
          }
        }
      }
    }
  }

  /// <summary>
  /// Lazily wraps the child element iterator; the name indexes are passed to GetAtomizedName as
  /// given, and the namespace index is always 1.
  /// </summary>
  private static IEnumerable<XPathNavigator> SelectChildren(XmlQueryRuntime runtime, XPathNavigator parent, int name)
  {
    ElementContentIterator children = default(ElementContentIterator);
    children.Create(parent, runtime.GetAtomizedName(name), runtime.GetAtomizedName(1));
    while (children.MoveNext()) {
      yield return children.Current;
    }
  }
}
