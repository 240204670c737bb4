#pragma warning disable 1591

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
	
	static Type[] ebTypes = null;

	private const string SourceUri = "file:///c:/Users/developer/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl";

	// Helper methods
	
	private static XPathNavigator SyncToNavigator(XPathNavigator navigatorThis, XPathNavigator navigatorToThat) {
		if (navigatorThis != null && navigatorThis.MoveTo(navigatorToThat))
			return navigatorThis;
		return navigatorToThat.Clone();
	}

	// Entry point
	
	private static void Execute(XmlQueryRuntime runtime) {
		Root(runtime);
	}
	
	private static void Root(XmlQueryRuntime runtime) {
		XmlQueryOutput output = runtime.Output;
		output.WriteStartRoot();
		
		ScUrgenza(runtime, runtime.ExternalContext.DefaultDataSource);
		output.WriteEndRoot();
	}
	
	// Named Templates
	
	private static void WritePrescriptionMessage(XmlQueryRuntime runtime, XPathNavigator prescription) {
		XmlQueryItemSequence empty_note = null;
		XmlQueryNodeSequence prescription_privacy_iter_parm = null;
		XmlQueryNodeSequence telefono_iter_parm = null;
		XmlQueryNodeSequence note_nodes = null;
		XmlQueryNodeSequence note_text_iter_parm = null;
		ElementContentIterator note_group_iter = default(ElementContentIterator);
		ElementContentIterator note_item_iter = default(ElementContentIterator);
		ElementContentIterator note_flag_iter = default(ElementContentIterator);
		ElementContentIterator note_value_iter = default(ElementContentIterator);
		XmlQueryOutput output = runtime.Output;
		if (string.Equals(prescription_type_1(runtime).Value, "ACC") || string.Equals(prescription_type_1(runtime).Value, "RIA")) {
			output.WriteStartElement("", "OMG_O19", "urn:hl7-org:v2xml");
			output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
			output.WriteStartAttributeUnchecked("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStringUnchecked("urn:hl7-org:v2xml ../hl7/hl7v2xsd/2.5/OMG_O19.xsd");
			output.WriteEndAttributeUnchecked();
			MSH(runtime, "OMG", "O19");
			empty_note = XmlQueryItemSequence.CreateOrReuse(empty_note, XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
			NTE(runtime, empty_note);
			output.WriteStartElement("", "OMG_O19.PATIENT", "urn:hl7-org:v2xml");
			PID(runtime);
			PV1(runtime);
			prescription_privacy_iter_parm = XmlQueryNodeSequence.CreateOrReuse(prescription_privacy_iter_parm, prescription_privacy(runtime));
			NTE(runtime, prescription_privacy_iter_parm, "LivCons", "Livello Consenso SOLE");
			if (XsltFunctions.NormalizeSpace(codice_esenzione(runtime).Value).Length == 0) {
				WriteFasciaReddito(runtime, prescription);
			}
			output.WriteStartElement("", "OMG_O19.PATIENT_VISIT", "urn:hl7-org:v2xml");
			PV1_3(runtime);
			output.WriteEndElement();
			output.WriteEndElement();
			ORC_O19(runtime, prescription);
			output.WriteEndElement();
		}
		else if (bianca(runtime)) {
			output.WriteStartElement("", "OMP_O09", "urn:hl7-org:v2xml");
			output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
			output.WriteStartAttributeUnchecked("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStringUnchecked("urn:hl7-org:v2xml ../hl7/hl7v2xsd/2.5/OMP_O09.xsd");
			output.WriteEndAttributeUnchecked();
			MSH(runtime, "OMP", "O09");
			XPathNavigator telefono = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(referring_doctor_telefono(runtime).Value).Length > 0 ? XsltFunctions.Translate(referring_doctor_telefono(runtime).Value, " ", "") : XsltFunctions.Translate(referring_doctor_telefono_cellulare(runtime).Value, " ", ""), SourceUri);
			string telefono_formattato;
			if (XsltFunctions.StartsWith(telefono.Value, "+")) {
				runtime.StartRtfConstruction(SourceUri, out output);
				FormatTelefonoInternazionale(runtime, telefono, "+|");
				telefono_formattato = runtime.EndRtfConstruction(out output).Value;
			}
			else {
				string prefisso = "+39|";
				runtime.StartRtfConstruction(SourceUri, out output);
				FormatTelefono(runtime, telefono);
				telefono_formattato = string.Concat(prefisso, runtime.EndRtfConstruction(out output).Value);
			}
			XPathNavigator telefono_prescrittore = runtime.TextRtfConstruction(telefono_formattato, SourceUri);
			telefono_iter_parm = XmlQueryNodeSequence.CreateOrReuse(telefono_iter_parm, telefono_prescrittore);
			NTE(runtime, telefono_iter_parm, "TelefonoPrescrittore", "Telefono Prescrittore");
			output.WriteStartElement("", "OMP_O09.PATIENT", "urn:hl7-org:v2xml");
			PID(runtime);
			output.WriteStartElement("", "OMP_O09.PATIENT_VISIT", "urn:hl7-org:v2xml");
			PV1_3(runtime);
			output.WriteEndElement();
			output.WriteEndElement();
			ORC_O09_Bianca(runtime, prescription, telefono_prescrittore);
			output.WriteEndElement();
		}
		else {
			output.WriteStartElement("", "OMP_O09", "urn:hl7-org:v2xml");
			output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
			output.WriteStartAttributeUnchecked("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStringUnchecked("urn:hl7-org:v2xml ../hl7/hl7v2xsd/2.5/OMP_O09.xsd");
			output.WriteEndAttributeUnchecked();
			MSH(runtime, "OMP", "O09");
			runtime.StartRtfConstruction(SourceUri, out output);
			note_nodes = XmlQueryNodeSequence.CreateOrReuse(note_nodes);
			note_group_iter.Create(prescription, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
			while (note_group_iter.MoveNext()) {
				
				note_item_iter.Create(note_group_iter.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
				while (note_item_iter.MoveNext()) {
					
					bool flagged = false;
					note_flag_iter.Create(note_item_iter.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
					while (note_flag_iter.MoveNext()) {
						if (string.Equals(note_flag_iter.Current.Value, "true")) {
							flagged = true;
							break;
						}
					}
					if (!flagged)
						continue;
					note_value_iter.Create(note_item_iter.Current, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
					while (note_value_iter.MoveNext()) {
						note_nodes.AddClone(note_value_iter.Current);
					}
				}
			}
			NoteText(runtime, note_nodes);
			XPathNavigator group_var_1 = runtime.EndRtfConstruction(out output);
			note_text_iter_parm = XmlQueryNodeSequence.CreateOrReuse(note_text_iter_parm, group_var_1);
			NTE(runtime, note_text_iter_parm);
			output.WriteStartElement("", "OMP_O09.PATIENT", "urn:hl7-org:v2xml");
			PID(runtime);
			PV1(runtime);
			prescription_privacy_iter_parm = XmlQueryNodeSequence.CreateOrReuse(prescription_privacy_iter_parm, prescription_privacy(runtime));
			NTE(runtime, prescription_privacy_iter_parm, "LivCons", "Livello Consenso SOLE");
			if (XsltFunctions.NormalizeSpace(codice_esenzione(runtime).Value).Length == 0) {
				WriteFasciaReddito(runtime, prescription);
			}
			output.WriteStartElement("", "OMP_O09.PATIENT_VISIT", "urn:hl7-org:v2xml");
			PV1_3(runtime);
			output.WriteEndElement();
			output.WriteEndElement();
			ORC_O09(runtime, prescription, group_var_1);
			output.WriteEndElement();
		}
	}
	
	private static void WriteFasciaReddito(XmlQueryRuntime runtime, XPathNavigator prescription) {
		XmlQueryNodeSequence codici = null;
		ElementContentIterator collection_2_iter_3_mapping = default(ElementContentIterator);
		ElementContentIterator collection_4_iter_5_mapping = default(ElementContentIterator);
		ElementContentIterator collection_6_iter_7_mapping = default(ElementContentIterator);
		ElementContentIterator codici_iter = default(ElementContentIterator);
		XPathNavigator copy_of_document_root_0 = SyncToNavigator(null, prescription);
		copy_of_document_root_0.MoveToRoot();
		collection_2_iter_3_mapping.Create(copy_of_document_root_0, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
		while (collection_2_iter_3_mapping.MoveNext()) {
			
			collection_4_iter_5_mapping.Create(collection_2_iter_3_mapping.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
			while (collection_4_iter_5_mapping.MoveNext()) {
				
				collection_6_iter_7_mapping.Create(collection_4_iter_5_mapping.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
				while (collection_6_iter_7_mapping.MoveNext()) {
					
					if (!HasCodiceFasciaReddito(runtime, collection_6_iter_7_mapping.Current))
						continue;
					codici = XmlQueryNodeSequence.CreateOrReuse(codici);
					codici_iter.Create(collection_6_iter_7_mapping.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
					while (codici_iter.MoveNext()) {
						codici.AddClone(codici_iter.Current);
					}
					NTE(runtime, codici, "FasciaReddito", "Fascia di Reddito");
				}
			}
		}
	}
	
	private static bool HasCodiceFasciaReddito(XmlQueryRuntime runtime, XPathNavigator esenzione) {
		ElementContentIterator codici_iter = default(ElementContentIterator);
		codici_iter.Create(esenzione, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
		while (codici_iter.MoveNext()) {
			string codice = codici_iter.Current.Value;
			if (string.Equals(codice, "RE1") || string.Equals(codice, "RE2") || string.Equals(codice, "RE3") || string.Equals(codice, "QB") || string.Equals(codice, "QM"))
				return true;
		}
		return false;
	}
}
