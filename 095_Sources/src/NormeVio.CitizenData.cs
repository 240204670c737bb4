/*
 * Writes the citizen-identity elements of an XML message, in a fixed order, through the XSLT
 * runtime output, and every element carries the same eight namespace declarations. Most values are
 * found by walking child elements down from root with nested element iterators and keeping the
 * first match. The birth date comes straight from a parameter. Which identity element gets text
 * depends on tipo_modulo and tipologia_della_ricetta_siss; an element whose condition fails is
 * still written, but empty. When the last element is closed, all parameters are handed to
 * Tipologia_ricetta_new, so its output follows in the same stream.
 */
#pragma warning disable 1591


public static partial class NormeVio
{
	
	/// <summary>
	/// Only tipo_modulo, tipologia_della_ricetta_siss and data_nascita_assistito are read here;
	/// every other parameter is only forwarded to Tipologia_ricetta_new at the end. A null
	/// navigator among the three that are read would throw as soon as its Value is taken.
	/// </summary>
	private static void WriteDatiCittadino(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator root, global::System.Xml.XPath.XPathNavigator codiceEsenzione, global::System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, global::System.Xml.XPath.XPathNavigator flagEsenzionePatologia, global::System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, global::System.Xml.XPath.XPathNavigator oscurata, global::System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, global::System.Xml.XPath.XPathNavigator nota_prescizione, global::System.Xml.XPath.XPathNavigator quesito_diagnostico, global::System.Xml.XPath.XPathNavigator quesito, global::System.Xml.XPath.XPathNavigator codice_asl_assistito, global::System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, global::System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, global::System.Xml.XPath.XPathNavigator urgenza_codice, global::System.Xml.XPath.XPathNavigator tipo_visita, global::System.Xml.XPath.XPathNavigator medico_firmatario_cf, global::System.Xml.XPath.XPathNavigator medico_titolare_cf, global::System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, global::System.Xml.XPath.XPathNavigator generaPromemoria, global::System.Xml.XPath.XPathNavigator flagRicElettronica, global::System.Xml.XPath.XPathNavigator tipo_modulo, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, global::System.Xml.XPath.XPathNavigator concessa, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Xml.XPath.XPathNavigator id_prescrizione) {
		// Each lookup below gets its own chain of iterators, one per level of depth. Create
		// rebinds an iterator to a new parent each time it runs, so an inner iterator starts fresh
		// for every node of the loop around it.
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav1 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav2 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav3 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav4 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav5 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav6 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav7 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav8 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav9 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav10 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav11 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav12 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav13 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav14 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav15 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav16 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav17 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav18 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav19 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav20 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav21 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav22 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav23 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav24 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		global::System.Xml.Xsl.Runtime.ElementContentIterator _iterNav25 = new global::System.Xml.Xsl.Runtime.ElementContentIterator();
		// Shared by all six lookups and set back to false before each one; a true left over from
		// an earlier lookup would stop the next search before it looks at a single node.
		bool found;
		// Every later _outputN variable is an alias of this same writer, so all text and elements
		// land in one stream in the order the calls are made.
		global::System.Xml.Xsl.Runtime.XmlQueryOutput _output1 = runtime.Output;
		// The namespace declarations are written right after the start tag and before any content
		// is started; they cannot be moved below StartElementContentUnchecked.
		_output1.WriteStartElementLocalName("codiceFiscaleCittadino");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		// An exact, case-sensitive string comparison: "9" or "09 " does not match, and the element
		// is then closed with no content.
		if ((tipo_modulo.Value == "09")) {
			// The three code groups tested for codiceFiscaleCittadino, idCittadinoSTP and
			// numIdentPers do not overlap, so for one value at most one of the three gets text.
			// For example, "ST" fills only idCittadinoSTP, "" fills only codiceFiscaleCittadino,
			// and "XY" leaves all three empty.
			if (((tipologia_della_ricetta_siss.Value == "") || ((tipologia_della_ricetta_siss.Value == "NA") || (tipologia_della_ricetta_siss.Value == "ND")))) {
				// Content is started only inside the branch; when the branch is skipped, the
				// WriteEndElement below closes the element straight after its declarations, which
				// gives an empty element.
				_output1.StartElementContentUnchecked();
				global::System.Xml.Xsl.Runtime.XmlQueryOutput _output2 = _output1;
				// Starts as an empty string, so a search that finds nothing still writes an
				// element that is present but empty, instead of leaving it out.
				string codiceFiscale = "";
				found = false;
				// Each Create iterates the child elements of the given parent that have one local
				// name from the runtime's atomized name table, all in the namespace at index 1.
				// This search goes four levels down from root.
				_iterNav1.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
				// Every loop condition tests !found, so the whole nest stops at the first match in
				// document order. If the first child at the top level already holds a match deep
				// down, its later siblings are never visited.
				while (!found && _iterNav1.MoveNext()) {
					_iterNav2.Create(_iterNav1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
					while (!found && _iterNav2.MoveNext()) {
						_iterNav3.Create(_iterNav2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
						while (!found && _iterNav3.MoveNext()) {
							_iterNav4.Create(_iterNav3.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
							// A single MoveNext rather than a loop: only the first matching leaf
							// under the current parent is read. A parent with no such leaf lets
							// the search go on with the next node one level up.
							if (_iterNav4.MoveNext()) {
								// The node's string value, meaning all the text inside it, joined.
								codiceFiscale = _iterNav4.Current.Value;
								found = true;
							}
						}
					}
				}
				// Writes the text without checking the writer's state; an empty string adds no
				// characters.
				_output2.WriteStringUnchecked(codiceFiscale);
			}
		}
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("idCittadinoSTP");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		if ((tipo_modulo.Value == "09")) {
			if ((tipologia_della_ricetta_siss.Value == "ST")) {
				_output1.StartElementContentUnchecked();
				global::System.Xml.Xsl.Runtime.XmlQueryOutput _output3 = _output1;
				string idStp = "";
				// The reset is needed because the codiceFiscaleCittadino lookup may have set found
				// to true.
				found = false;
				_iterNav5.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
				while (!found && _iterNav5.MoveNext()) {
					_iterNav6.Create(_iterNav5.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
					while (!found && _iterNav6.MoveNext()) {
						_iterNav7.Create(_iterNav6.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
						while (!found && _iterNav7.MoveNext()) {
							_iterNav8.Create(_iterNav7.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
							if (_iterNav8.MoveNext()) {
								idStp = _iterNav8.Current.Value;
								found = true;
							}
						}
					}
				}
				// Runs only for "ST" with tipo_modulo "09"; an empty idStp still gives an empty
				// element.
				_output3.WriteStringUnchecked(idStp);
			}
		}
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("numIdentPers");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		if ((tipo_modulo.Value == "09")) {
			// Four codes are accepted here, for example "EE"; any other value, including an empty
			// one, leaves numIdentPers empty.
			if ((((tipologia_della_ricetta_siss.Value == "UE") || (tipologia_della_ricetta_siss.Value == "NE")) || ((tipologia_della_ricetta_siss.Value == "NX") || (tipologia_della_ricetta_siss.Value == "EE")))) {
				_output1.StartElementContentUnchecked();
				global::System.Xml.Xsl.Runtime.XmlQueryOutput _output4 = _output1;
				string numIdentPers = "";
				found = false;
				_iterNav9.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
				while (!found && _iterNav9.MoveNext()) {
					_iterNav10.Create(_iterNav9.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
					while (!found && _iterNav10.MoveNext()) {
						_iterNav11.Create(_iterNav10.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
						while (!found && _iterNav11.MoveNext()) {
							// This path is one level deeper than the others: from the third level
							// it goes through another child element before reading the leaf, five
							// levels in all.
							_iterNav12.Create(_iterNav11.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
							while (!found && _iterNav12.MoveNext()) {
								_iterNav13.Create(_iterNav12.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
								if (_iterNav13.MoveNext()) {
									numIdentPers = _iterNav13.Current.Value;
									found = true;
								}
							}
						}
					}
				}
				// Only the first leaf found across the five levels is written, for the same reason
				// as in the other lookups.
				_output4.WriteStringUnchecked(numIdentPers);
			}
		}
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("cognomeCittadino");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		// Unlike the three identity elements above, the surname depends only on tipo_modulo, not
		// on the recipe type.
		if ((tipo_modulo.Value == "09")) {
			_output1.StartElementContentUnchecked();
			global::System.Xml.Xsl.Runtime.XmlQueryOutput _output5 = _output1;
			string cognome = "";
			found = false;
			_iterNav14.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
			while (!found && _iterNav14.MoveNext()) {
				_iterNav15.Create(_iterNav14.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
				while (!found && _iterNav15.MoveNext()) {
					_iterNav16.Create(_iterNav15.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
					while (!found && _iterNav16.MoveNext()) {
						_iterNav17.Create(_iterNav16.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
						if (_iterNav17.MoveNext()) {
							cognome = _iterNav17.Current.Value;
							found = true;
						}
					}
				}
			}
			// XPath substring counts from 1 and keeps at most 50 characters. A 60-character
			// surname is cut to its first 50; a 10-character one passes through unchanged; an
			// empty one stays empty.
			_output5.WriteStringUnchecked(global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(cognome, 1, 50));
		}
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("nomeCittadino");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		// Same condition as the surname: with any tipo_modulo other than "09", nomeCittadino is
		// written empty.
		if ((tipo_modulo.Value == "09")) {
			_output1.StartElementContentUnchecked();
			global::System.Xml.Xsl.Runtime.XmlQueryOutput _output6 = _output1;
			string nome = "";
			found = false;
			_iterNav18.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
			while (!found && _iterNav18.MoveNext()) {
				_iterNav19.Create(_iterNav18.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
				while (!found && _iterNav19.MoveNext()) {
					_iterNav20.Create(_iterNav19.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
					while (!found && _iterNav20.MoveNext()) {
						_iterNav21.Create(_iterNav20.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
						if (_iterNav21.MoveNext()) {
							nome = _iterNav21.Current.Value;
							found = true;
						}
					}
				}
			}
			// Cut to 50 characters in the same way as the surname, so a 51st character and beyond
			// never reach the output.
			_output6.WriteStringUnchecked(global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(nome, 1, 50));
		}
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("sessoCittadino");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		// No condition guards this element: content is always started, so sessoCittadino always
		// gets the lookup result, even when that result is empty.
		_output1.StartElementContentUnchecked();
		global::System.Xml.Xsl.Runtime.XmlQueryOutput _output7 = _output1;
		string sesso = "";
		found = false;
		_iterNav22.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
		while (!found && _iterNav22.MoveNext()) {
			_iterNav23.Create(_iterNav22.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
			while (!found && _iterNav23.MoveNext()) {
				_iterNav24.Create(_iterNav23.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
				while (!found && _iterNav24.MoveNext()) {
					// The leaf has its own local name but is reached through the same first three
					// levels as the surname and first name.
					_iterNav25.Create(_iterNav24.Current, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
					if (_iterNav25.MoveNext()) {
						sesso = _iterNav25.Current.Value;
						found = true;
					}
				}
			}
		}
		// If no leaf matched at any level, the empty default is written and the element stays
		// empty.
		_output7.WriteStringUnchecked(sesso);
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("dataNascitaCittadino");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		_output1.StartElementContentUnchecked();
		// The birth date is written exactly as the parameter's string value holds it, with no
		// lookup and no formatting, whatever tipo_modulo is.
		_output1.WriteStringUnchecked(data_nascita_assistito.Value);
		_output1.WriteEndElement();

		_output1.WriteStartElementLocalName("etaCittadino");
		_output1.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPr" +
				"escrittoreDC/");
		_output1.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		_output1.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		_output1.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		_output1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		_output1.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		_output1.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		_output1.WriteNamespaceDeclarationUnchecked("my", "my:my");
		_output1.WriteEndElement();
		// The arguments are passed in the reverse of this method's own parameter order. The same
		// runtime and root go along, so whatever the callee writes follows etaCittadino in the
		// same output.
		Tipologia_ricetta_new(runtime, root, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
	}
}

#pragma warning restore 1591
