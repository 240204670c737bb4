using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
	public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA {
		
		private static Type[] ebTypes;
			
		static private XPathNavigator SyncToNavigator(XPathNavigator navigator, XPathNavigator nodeToMatch) {
			if (navigator != null && navigator.MoveTo(nodeToMatch)) return navigator;
			
			return nodeToMatch.Clone();
		}
		
		static private void Execute(XmlQueryRuntime runtime)
		{
			Root(runtime);
		}
		
		static private void Root(XmlQueryRuntime runtime)
		{
			XmlQueryOutput output = runtime.Output;
			output.WriteStartRoot();
			am(runtime, runtime.ExternalContext.DefaultDataSource);
			output.WriteEndRoot();
		}
		
		static private void b(XmlQueryRuntime runtime, XPathNavigator current)
		{
			XmlQueryOutput output = runtime.Output;
			string __contratto;
			if (!string.Equals(prescription_concesso_ssn(runtime), "false")) {
				output.WriteStartElementLocalName("notificaPrescrizioneRichiesta");
				output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				output.WriteNamespaceDeclaration("tool", "http://www.millewin.it/xslt-tools");
				output.WriteStartAttributeUnchecked("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
				output.WriteStringUnchecked("urn:hl7-org:v2xml");
				output.WriteEndAttributeUnchecked();
				
				ag(runtime, current);
				
				output.WriteEndElement();
				return;
			}
			
			output.WriteStartElementLocalName("invioRicettaBiancaRichiesta");
			output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclaration("tool", "http://www.millewin.it/xslt-tools");
			output.WriteStartAttributeUnchecked("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStringUnchecked("urn:hl7-org:v2xml");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("nomeApplicativoInviante");
			output.StartElementContentUnchecked();
			string _expr0;
			var _rc0 = prescription_sending_application(runtime);
			int _ri0 = -1;
			_ri0++;
			_expr0 = _ri0 >= _rc0.Count ? "" : _rc0[_ri0].Value;
			output.WriteStringUnchecked(_expr0);
			output.WriteEndElementUnchecked("nomeApplicativoInviante");
			output.WriteStartElementLocalName("prescrittore");
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("cfMedico");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(referring_doctor_codice_fiscale(runtime).Value);
			output.WriteEndElementUnchecked("cfMedico");
			output.WriteStartElementUnchecked("codiceStruttura");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(referring_doctor_codice_struttura(runtime).Value);
			output.WriteEndElementUnchecked("codiceStruttura");
			output.WriteStartElementUnchecked("tipoPrescrittore");
			output.StartElementContentUnchecked();
			__contratto = referring_doctor_contratto(runtime).Value;
			output.WriteStringUnchecked((!string.Equals(__contratto, "MSA")) 
				? ((!string.Equals(__contratto, "MSP")) 
				? ((!string.Equals(__contratto, "MMG")) 
				? ((!string.Equals(__contratto, "MCA")) 
				? ((!string.Equals(__contratto, "PLS")) 
				? ((!string.Equals(__contratto, "MTI")) 
				? ((!string.Equals(__contratto, "MSZ")) 
				? "F"
				: "Z")
				: "X")
				: "P")
				: "G")
				: "F")
				: "C")
				: "A"
			);
			output.WriteEndElementUnchecked("tipoPrescrittore");
			output.WriteStartElementUnchecked("specialClinica");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(referring_doctor_titoli_professionali(runtime).Value);
			output.WriteEndElementUnchecked("specialClinica");
			output.WriteStartElementUnchecked("numIscrizAlbo");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(referring_doctor_numero_iscrizione_albo(runtime).Value);
			output.WriteEndElementUnchecked("numIscrizAlbo");
			output.WriteStartElementUnchecked("indirMedico");
			output.StartElementContentUnchecked();
			StringConcat _runtimeStringConcat0 = new StringConcat();
			_runtimeStringConcat0.Concat(referring_doctor_domicilio_via_piazza(runtime).Value);
			_runtimeStringConcat0.Concat(", ");
			_runtimeStringConcat0.Concat(referring_doctor_domicilio_numero_civico(runtime).Value);
			_runtimeStringConcat0.Concat("|");
			_runtimeStringConcat0.Concat(referring_doctor_domicilio_cap(runtime).Value);
			_runtimeStringConcat0.Concat("|");
			_runtimeStringConcat0.Concat(referring_doctor_domicilio_comune(runtime).Value);
			_runtimeStringConcat0.Concat("|");
			_runtimeStringConcat0.Concat(referring_doctor_domicilio_sigla_provincia(runtime).Value);
			output.WriteStringUnchecked(_runtimeStringConcat0.GetResult());
			output.WriteEndElementUnchecked("indirMedico");
			
			af(runtime);
			
			output.WriteEndElement();
			output.WriteStartElementUnchecked("assistito");
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("codicePaziente");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(paziente_codice_fiscale(runtime).Value);
			output.WriteEndElementUnchecked("codicePaziente");
			output.WriteStartElementUnchecked("cognNome");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(string.Concat(paziente_cognome(runtime).Value, " ", paziente_nome(runtime).Value));
			output.WriteEndElementUnchecked("cognNome");
			output.WriteStartElementLocalName("indirizzo");
			if (XsltFunctions.NormalizeSpace(paziente_domicilio_via_piazza(runtime).Value).Length > 0) {
				output.StartElementContentUnchecked();
				StringConcat _runtimeStringConcat1 = new StringConcat();
				_runtimeStringConcat1.Concat(paziente_domicilio_via_piazza(runtime).Value);
				_runtimeStringConcat1.Concat(", ");
				_runtimeStringConcat1.Concat(paziente_domicilio_numero_civico(runtime).Value);
				_runtimeStringConcat1.Concat("|");
				_runtimeStringConcat1.Concat(paziente_domicilio_cap(runtime).Value);
				_runtimeStringConcat1.Concat("|");
				_runtimeStringConcat1.Concat(paziente_domicilio_comune(runtime).Value);
				_runtimeStringConcat1.Concat("|");
				_runtimeStringConcat1.Concat(paziente_domicilio_sigla_provincia(runtime).Value);
				output.WriteStringUnchecked(_runtimeStringConcat1.GetResult());
			}
			output.WriteEndElement();
			output.WriteEndElementUnchecked("assistito");
			output.WriteStartElementUnchecked("testata1");
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("testata1");
			output.WriteStartElementUnchecked("testata2");
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("testata2");
			
			ad(runtime, current);
			
			output.WriteEndElement();
		}
		
		static private IEnumerable<XPathNavigator> SelectByCode(XmlQueryRuntime runtime, XPathNavigator current, int groupName, int itemName, int valueName, string code)
		{
			XPathNavigator __iterRoot = current.Clone();
			if (!__iterRoot.MoveToParent() || !__iterRoot.MoveToParent()) yield break;
			XPathNavigator __attribute = null;
			ElementContentIterator __iter0 = default(ElementContentIterator);
			__iter0.Create(__iterRoot, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
			while (__iter0.MoveNext()) {
				ElementContentIterator __iter1 = default(ElementContentIterator);
				__iter1.Create(__iter0.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
				while (__iter1.MoveNext()) {
					ElementContentIterator __iter2 = default(ElementContentIterator);
					__iter2.Create(__iter1.Current, runtime.GetAtomizedName(groupName), runtime.GetAtomizedName(1));
					while (__iter2.MoveNext()) {
						ElementContentIterator __iter3 = default(ElementContentIterator);
						__iter3.Create(__iter2.Current, runtime.GetAtomizedName(itemName), runtime.GetAtomizedName(1));
						while (__iter3.MoveNext()) {
							__attribute = SyncToNavigator(__attribute, __iter3.Current);
							if (!__attribute.MoveToAttribute(runtime.GetAtomizedName(74), runtime.GetAtomizedName(1)) || !string.Equals(__attribute.Value, code)) {
								continue;
							}
							ElementContentIterator __iter4 = default(ElementContentIterator);
							__iter4.Create(__iter3.Current, runtime.GetAtomizedName(valueName), runtime.GetAtomizedName(1));
							while (__iter4.MoveNext()) {
								yield return __iter4.Current;
							}
						}
					}
				}
			}
		}
		
		static private void c(XmlQueryRuntime runtime, XPathNavigator current, IList<XPathNavigator> nodi, double somma)
		{
			XmlQueryOutput output = runtime.Output;
			if ((nodi.Count == 0)) {
				output.WriteString(XsltConvert.ToString(somma));
			}
			else {
				string codice_struttura = "";
				XPathNavigator __xt2_0 = nodi[0].Clone();
				if (__xt2_0.MoveToAttribute(runtime.GetAtomizedName(74), runtime.GetAtomizedName(1))) {
					codice_struttura = __xt2_0.Value;
				}
				XPathNavigator __searchNode0 = runtime.TextRtfConstruction(codice_struttura, "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl");
				XmlQueryNodeSequence __i = XmlQueryNodeSequence.CreateOrReuse(null);
				for (int I4 = 1; I4 < nodi.Count; I4++) {
					__i.AddClone(nodi[I4]);
				}
				
				UnionIterator _iter0 = default(UnionIterator);
				_iter0.Create(runtime);
				IEnumerator<XPathNavigator> __left0 = SelectByCode(runtime, current, 75, 76, 77, __searchNode0.Value).GetEnumerator();
				IEnumerator<XPathNavigator> __right0 = null;
				IEnumerator<XPathNavigator> __active0 = __left0;
				string codice_produzione_semi_lavorato;
				while (true) {
					XPathNavigator __i0 = __active0.MoveNext() ? __active0.Current : null;
					SetIteratorResult __whileResult0 = _iter0.MoveNext(__i0);
					if (__whileResult0 == SetIteratorResult.NeedLeftNode) {
						__active0 = __left0;
						continue;
					}
					if (__whileResult0 == SetIteratorResult.InitRightIterator) {
						__right0 = SelectByCode(runtime, current, 78, 79, 77, __searchNode0.Value).GetEnumerator();
						__active0 = __right0;
						continue;
					}
					if (__whileResult0 == SetIteratorResult.NeedRightNode) {
						__active0 = __right0;
						continue;
					}
					codice_produzione_semi_lavorato = __whileResult0 == SetIteratorResult.NoMoreNodes ? "" : _iter0.Current.Value;
					break;
				}
				c(runtime, current, __i, somma + XsltConvert.ToDouble(codice_produzione_semi_lavorato));
			}
		}
		
		static private void d(XmlQueryRuntime runtime, XPathNavigator current, IList<XPathNavigator> nodi, double somma)
		{
			XmlQueryOutput output = runtime.Output;
			if ((nodi.Count == 0)) {
				output.WriteString(XsltConvert.ToString(somma));
			}
			else {
				string codice_struttura = "";
				XPathNavigator __xt2_0 = nodi[0].Clone();
				if (__xt2_0.MoveToAttribute(runtime.GetAtomizedName(74), runtime.GetAtomizedName(1))) {
					codice_struttura = __xt2_0.Value;
				}
				XPathNavigator __searchNode1 = runtime.TextRtfConstruction(codice_struttura, "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl");
				UnionIterator _iter1 = default(UnionIterator);
				_iter1.Create(runtime);
				IEnumerator<XPathNavigator> __left1 = SelectByCode(runtime, current, 75, 76, 80, __searchNode1.Value).GetEnumerator();
				IEnumerator<XPathNavigator> __right1 = null;
				IEnumerator<XPathNavigator> __active1 = __left1;
				string unita_di_misura;
				while (true) {
					XPathNavigator __i1 = __active1.MoveNext() ? __active1.Current : null;
					SetIteratorResult __whileResult1 = _iter1.MoveNext(__i1);
					if (__whileResult1 == SetIteratorResult.NeedLeftNode) {
						__active1 = __left1;
						continue;
					}
					if (__whileResult1 == SetIteratorResult.InitRightIterator) {
						__right1 = SelectByCode(runtime, current, 78, 79, 80, __searchNode1.Value).GetEnumerator();
						__active1 = __right1;
						continue;
					}
					if (__whileResult1 == SetIteratorResult.NeedRightNode) {
						__active1 = __right1;
						continue;
					}
					unita_di_misura = __whileResult1 == SetIteratorResult.NoMoreNodes ? "" : _iter1.Current.Value;
					break;
				}
				XPathNavigator __searchNode2 = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(unita_di_misura)), "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl");
				XmlQueryNodeSequence __i2 = XmlQueryNodeSequence.CreateOrReuse(null);
				for (int I31 = 1; I31 < nodi.Count; I31++) {
					__i2.AddClone(nodi[I31]);
				}
				
				d(runtime, current, __i2, somma + XsltConvert.ToDouble(runtime.TextRtfConstruction((string.Equals(__searchNode2.Value, "NaN") ? "0" : __searchNode2.Value), "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl").Value));
			}
		}
		
		static private void e(XmlQueryRuntime runtime, XPathNavigator prescription_type_1, IList<XPathItem> codProdQuavetia, XPathNavigator codProdPrest, IList<XPathItem> descrProdPrest, IList<XPathItem> codGruppoEquival, IList<XPathItem> descrGruppoEquival, IList<XPathItem> testoLibero, IList<XPathItem> descTestoLiberoNote, IList<XPathItem> nonSost, IList<XPathItem> motivazNote, IList<XPathItem> codMotivazione, IList<XPathItem> notaProd, XPathNavigator quantita, IList<XPathItem> prescrizione1, IList<XPathItem> prescrizione2, IList<XPathItem> posologia, IList<XPathItem> nppt, IList<XPathItem> pngla)
		{
			XmlQueryOutput output = runtime.Output;
			output.WriteStartElementLocalName("dettaglioPrescrizione");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("codProdQuavetia");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(codProdQuavetia));
			output.WriteEndElementUnchecked("codProdQuavetia");
			output.WriteStartElementUnchecked("codProdPrest");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(codProdPrest.Value);
			output.WriteEndElementUnchecked("codProdPrest");
			output.WriteStartElementUnchecked("descrProdPrest");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(descrProdPrest));
			output.WriteEndElementUnchecked("descrProdPrest");
			output.WriteStartElementUnchecked("codGruppoEquival");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(codGruppoEquival));
			output.WriteEndElementUnchecked("codGruppoEquival");
			output.WriteStartElementUnchecked("descrGruppoEquival");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(descrGruppoEquival));
			output.WriteEndElementUnchecked("descrGruppoEquival");
			output.WriteStartElementUnchecked("testoLibero");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(testoLibero));
			output.WriteEndElementUnchecked("testoLibero");
			output.WriteStartElementUnchecked("descTestoLiberoNote");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(descTestoLiberoNote));
			output.WriteEndElementUnchecked("descTestoLiberoNote");
			output.WriteStartElementUnchecked("nonSost");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(nonSost));
			output.WriteEndElementUnchecked("nonSost");
			output.WriteStartElementUnchecked("motivazNote");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(motivazNote));
			output.WriteEndElementUnchecked("motivazNote");
			output.WriteStartElementUnchecked("codMotivazione");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(codMotivazione));
			output.WriteEndElementUnchecked("codMotivazione");
			output.WriteStartElementUnchecked("notaProd");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(notaProd));
			output.WriteEndElementUnchecked("notaProd");
			output.WriteStartElementUnchecked("quantita");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(quantita.Value);
			output.WriteEndElementUnchecked("quantita");
			output.WriteStartElementUnchecked("prescrizione1");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(prescrizione1));
			output.WriteEndElementUnchecked("prescrizione1");
			output.WriteStartElementUnchecked("prescrizione2");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked(XsltConvert.ToString(prescrizione2));
			output.WriteEndElementUnchecked("prescrizione2");
			if ((string.Equals(prescription_type_1.Value, "ACC") || string.Equals(prescription_type_1.Value, "RIA"))) {
				output.WriteStartElementUnchecked("tipoAccesso");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(XsltConvert.ToString(pngla));
				output.WriteEndElementUnchecked("tipoAccesso");
			}
			else {
				output.WriteStartElementUnchecked("posologia");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(XsltConvert.ToString(posologia));
				output.WriteEndElementUnchecked("posologia");
				output.WriteStartElementUnchecked("nppt");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(XsltConvert.ToString(nppt));
				output.WriteEndElementUnchecked("nppt");
			}
			output.WriteEndElement();
		}
	}
	#pragma warning restore 1591
