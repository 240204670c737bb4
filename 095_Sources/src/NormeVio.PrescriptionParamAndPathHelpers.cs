	/*
	 * Helpers for an XSLT-style transform that turn prescription items into SOAP parameter
	 * elements, plus a few string tests and reshapers. Write walks each matching child element of
	 * the given node and reads fields through ValueOnPath and ExistsOnPath. It builds temporary
	 * result-tree fragments, then writes a param element with datiPrescrizione and citizen data
	 * before handing the rest to WriteDatiPrescrizione. The path helpers all rest on
	 * FirstNodeOnPath, a depth-first search over child elements named by atomized-name indexes.
	 * AddAllOnPath collects every node on a path, and AddFirstRep seeds a sequence with the first
	 * entry from vReps.
	 */
	using System;
	using System.Collections;
	using System.Xml;
	using System.Xml.Xsl;
	using System.Xml.XPath;
	using System.Xml.Xsl.Runtime;
	using System.Collections.Generic;

	public static partial class NormeVio
	{
		/// <summary>
		/// The double translate keeps only digits and the characters in not_digits_allowed. The
		/// inner call strips those, leaving just the unwanted characters, and the outer call
		/// deletes those from the value. For "12-a/3" with "/" allowed, the inner result is "-a"
		/// and the output is "12/3".
		/// </summary>
		private static void escapeSpecialCharProva(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator  node, string not_digits_allowed)
		{
			XmlQueryOutput output = runtime.Output;
			output.WriteStringUnchecked(XsltFunctions.Translate(node.Value, XsltFunctions.Translate(node.Value, "0123456789" + not_digits_allowed, ""), ""));
		}

		/// <summary>
		/// Writes "true" only when text is non-blank and holds nothing but digits and whitespace,
		/// since digits become spaces and the rest must normalize to empty. "12 3" gives "true",
		/// while "12a" and "" give "false".
		/// </summary>
		private static void Esiste(XmlQueryRuntime runtime, string text)
		{
			XmlQueryOutput output = runtime.Output;
			output.WriteString((!string.Equals(XsltFunctions.NormalizeSpace(text), "") ? (!string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(text, "0123456789", "          ")), "") ? "false" : "true") : "false"));
		}

		/// <summary>
		/// Recursively drops everything up to the first space, or failing that the first comma, and
		/// writes what is left, so only the last token is output: "Via Roma, 12" becomes "Roma,
		/// 12", then "12". A trailing separator stops the recursion early because substring-after
		/// is then empty, so "12 " is written as is.
		/// </summary>
		private static void EstraiIndirizzi(XmlQueryRuntime runtime, string text)
		{
			System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
			if (XsltFunctions.SubstringAfter(text," ").Length != 0)
			{
				EstraiIndirizzi(runtime, XsltFunctions.SubstringAfter(text," "))
				;
				return;
			}
			if (XsltFunctions.SubstringAfter(text,",").Length != 0)
			{
				EstraiIndirizzi(runtime, XsltFunctions.SubstringAfter(text,","))
				;
				return;
			}
			output.WriteString(text);
		}

		/// <summary>
		/// Unlike Esiste, only the first character is tested. The result is "true" when the value
		/// is non-blank and starts with a digit or whitespace, so "5abc" gives "true" and "a5"
		/// gives "false".
		/// </summary>
		private static void IsNumeric(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator  node)
		{
			XmlQueryOutput output = runtime.Output;
			output.WriteStringUnchecked((!string.Equals(XsltFunctions.NormalizeSpace(node.Value), "") ? (!string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(XsltFunctions.Substring(node.Value, 1d, 1d), "0123456789", "          ")), "") ? "false" : "true") : "false"));
		}

		private static void Write(XmlQueryRuntime runtime, XPathNavigator  stack)
		{
			XmlQueryNodeSequence partsSequence = default(XmlQueryNodeSequence);
			XmlQueryNodeSequence partsRepsSequence = default(XmlQueryNodeSequence);
			XmlQueryNodeSequence descriptionSequence = default(XmlQueryNodeSequence);
			XmlQueryNodeSequence descriptionRepsSequence = default(XmlQueryNodeSequence);
			XPathNavigator attributeNavigator = default(XPathNavigator);
			XmlQueryOutput output = runtime.Output;
			ElementContentIterator items = default(ElementContentIterator);
			// Visits each child element of stack with local name atom 4 in namespace atom 1, and
			// each one yields one complete param element.
			items.Create(stack, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
			while (items.MoveNext())
			{
				XPathNavigator item = items.Current;

				// Code under path 11/12/13, or "" when the path has no node; it picks which
				// citizen identifier element is filled below.
				string codeText = ValueOnPath(runtime, item, 11, 12, 13);
				XPathNavigator codeRtf = runtime.TextRtfConstruction(codeText.Length > 0 ? ValueOnPath(runtime, item, 11, 12, 13) : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");
				string codeValue = codeRtf.Value;
				// Only these seven codes count as a category; any other code leaves categoryRtf
				// empty, which the codiceFiscaleCittadino branch treats like NA and ND.
				bool knownCategory = string.Equals(codeValue, "ND") || string.Equals(codeValue, "NA") || string.Equals(codeValue, "NE") || string.Equals(codeValue, "NX") || string.Equals(codeValue, "ST") || string.Equals(codeValue, "UE") || string.Equals(codeValue, "EE");
				XPathNavigator categoryRtf = runtime.TextRtfConstruction(knownCategory ? codeValue : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");

				// StartRtfConstruction swaps output for a fragment writer until EndRtfConstruction
				// restores the outer one, so this text lands in descriptionRtf and not in the
				// result. It holds the path 14 and 15 values joined by " - " when both have a
				// non-empty node, else whichever one does, else nothing.
				runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl", out output);
				if (ExistsOnPath(runtime, item, HasValue, 11, 12, 14) && ExistsOnPath(runtime, item, HasValue, 11, 12, 15))
				{
					output.WriteStringUnchecked(string.Concat(ValueOnPath(runtime, item, 11, 12, 14), " - ", ValueOnPath(runtime, item, 11, 12, 15)));
				}
				else if (ExistsOnPath(runtime, item, HasValue, 11, 12, 14))
				{
					output.WriteStringUnchecked(ValueOnPath(runtime, item, 11, 12, 14));
				}
				else if (ExistsOnPath(runtime, item, HasValue, 11, 12, 15))
				{
					output.WriteStringUnchecked(ValueOnPath(runtime, item, 11, 12, 15));
				}
				XPathNavigator descriptionRtf = runtime.EndRtfConstruction(out output);

				// Written to the restored outer output; param and datiPrescrizione stay open until
				// the two WriteEndElement calls that end the loop body.
				output.WriteStartElementLocalName("param");
				output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
				output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
				output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
				output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
				output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
				output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
				output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
				output.WriteNamespaceDeclarationUnchecked("my", "my:my");
				output.WriteStartElementLocalName("datiPrescrizione");
				output.StartElementContentUnchecked();
				output.WriteStartElementUnchecked("progressivoPrescrizione");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked("1");
				output.WriteEndElementUnchecked("progressivoPrescrizione");
				output.WriteStartElementUnchecked("tipoPrescrizione");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked("F");
				output.WriteEndElementUnchecked("tipoPrescrizione");

				// All three identifier elements are always written, but only the one matching the
				// category gets content. Empty, NA or ND fill codiceFiscaleCittadino, ST fills
				// idCittadinoSTP, and UE or EE fill numIdentPers from a different path. NE and NX
				// leave all three empty.
				output.WriteStartElementLocalName("codiceFiscaleCittadino");
				if (string.Equals(categoryRtf.Value, "") || string.Equals(categoryRtf.Value, "NA") || string.Equals(categoryRtf.Value, "ND"))
				{
					output.StartElementContentUnchecked();
					output.WriteStringUnchecked(ValueOnPath(runtime, item, 16, 17, 18, 19));
				}
				output.WriteEndElement();

				output.WriteStartElementLocalName("idCittadinoSTP");
				if (string.Equals(categoryRtf.Value, "ST"))
				{
					output.StartElementContentUnchecked();
					output.WriteStringUnchecked(ValueOnPath(runtime, item, 16, 17, 18, 19));
				}
				output.WriteEndElement();

				output.WriteStartElementLocalName("numIdentPers");
				if (string.Equals(categoryRtf.Value, "UE") || string.Equals(categoryRtf.Value, "EE"))
				{
					output.StartElementContentUnchecked();
					output.WriteStringUnchecked(ValueOnPath(runtime, item, 16, 17, 18, 20, 21));
				}
				output.WriteEndElement();

				// Surname and name are cut to their first 50 characters and the street address to
				// 40; the house number is not cut.
				output.WriteStartElementUnchecked("cognomeCittadino");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(XsltFunctions.Substring(ValueOnPath(runtime, item, 16, 17, 18, 22), 1d, 50d));
				output.WriteEndElementUnchecked("cognomeCittadino");

				output.WriteStartElementUnchecked("nomeCittadino");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(XsltFunctions.Substring(ValueOnPath(runtime, item, 16, 17, 18, 23), 1d, 50d));
				output.WriteEndElementUnchecked("nomeCittadino");

				output.WriteStartElementUnchecked("indirizzoDomicilioCittadino");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(XsltFunctions.Substring(ValueOnPath(runtime, item, 16, 17, 18, 24, 25, 26), 1d, 40d));
				output.WriteEndElementUnchecked("indirizzoDomicilioCittadino");

				output.WriteStartElementUnchecked("civicoDomicilioCittadino");
				output.StartElementContentUnchecked();
				output.WriteStringUnchecked(ValueOnPath(runtime, item, 16, 17, 18, 24, 25, 27));
				output.WriteEndElementUnchecked("civicoDomicilioCittadino");

				// A nested fragment built while param is still open: every node on path 11/12/14
				// plus the first vReps entry go to Root, whose output becomes partsRtf. The outer
				// writer is restored afterwards.
				runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl", out output);
				partsSequence = XmlQueryNodeSequence.CreateOrReuse(partsSequence);
				AddAllOnPath(runtime, item, partsSequence, 0, new int[] { 11, 12, 14 });
				partsRepsSequence = XmlQueryNodeSequence.CreateOrReuse(partsRepsSequence);
				AddFirstRep(runtime, partsRepsSequence);
				Root(runtime, partsSequence, partsRepsSequence);
				XPathNavigator partsRtf = runtime.EndRtfConstruction(out output);

				// The type code is "4" when path 11/12/15 has no node or any node there is empty.
				// Otherwise it is the first character of the first node's value, so "2 - text"
				// gives "2".
				string typeCode;
				if (!ExistsOnPath(runtime, item, null, 11, 12, 15))
				{
					typeCode = "4";
				}
				else if (ExistsOnPath(runtime, item, IsEmptyValue, 11, 12, 15))
				{
					typeCode = "4";
				}
				else
				{
					typeCode = XsltFunctions.Substring(ValueOnPath(runtime, item, 11, 12, 15), 1d, 1d);
				}
				XPathNavigator typeRtf = runtime.TextRtfConstruction(typeCode, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");

				runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl", out output);
				// Same Root call as for partsRtf, but over the description fragment built earlier
				// instead of the path nodes.
				descriptionSequence = XmlQueryNodeSequence.CreateOrReuse(descriptionSequence, descriptionRtf);
				descriptionRepsSequence = XmlQueryNodeSequence.CreateOrReuse(descriptionRepsSequence);
				AddFirstRep(runtime, descriptionRepsSequence);
				Root(runtime, descriptionSequence, descriptionRepsSequence);
				XPathNavigator descriptionPartsRtf = runtime.EndRtfConstruction(out output);

				// The atom 28 attribute is read through a separate navigator synced to item, so
				// moving it leaves item in place. A missing attribute becomes an empty text
				// fragment.
				attributeNavigator = XmlQueryRuntime.SyncToNavigator(attributeNavigator, item);
				WriteDatiPrescrizione(runtime, item, partsRtf, typeRtf, descriptionPartsRtf, descriptionRtf, categoryRtf, codeRtf, runtime.TextRtfConstruction(!attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? "" : attributeNavigator.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl"));
				// Closes datiPrescrizione, then param.
				output.WriteEndElement();
				output.WriteEndElement();
			}
		}

		/// <summary>
		/// Predicate for ExistsOnPath that accepts nodes whose string value is non-empty.
		/// </summary>
		private static bool HasValue(string value)
		{
			return !string.Equals(value, "");
		}

		/// <summary>
		/// Predicate accepting only nodes with an empty string value, used to spot a blank type
		/// field.
		/// </summary>
		private static bool IsEmptyValue(string value)
		{
			return string.Equals(value, "");
		}

		/// <summary>
		/// Depth-first search along path, one atomized child-element name per level in namespace
		/// atom 1. It returns the first node at full depth, in document order, whose value passes
		/// accept, or any node when accept is null. A branch with no accepted node makes it
		/// backtrack to the next sibling. An empty path tests context itself, and null means no
		/// match.
		/// </summary>
		private static XPathNavigator FirstNodeOnPath(XmlQueryRuntime runtime, XPathNavigator context, Func<string, bool> accept, int depth, int[] path)
		{
			if (depth == path.Length)
			{
				return accept == null || accept(context.Value) ? context : null;
			}
			ElementContentIterator children = default(ElementContentIterator);
			children.Create(context, runtime.GetAtomizedName(path[depth]), runtime.GetAtomizedName(1));
			while (children.MoveNext())
			{
				XPathNavigator found = FirstNodeOnPath(runtime, children.Current, accept, depth + 1, path);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Value of the first node at the end of path with no filter, so an empty first node gives
		/// "" even when a later one has text; no node also gives "".
		/// </summary>
		private static string ValueOnPath(XmlQueryRuntime runtime, XPathNavigator context, params int[] path)
		{
			XPathNavigator node = FirstNodeOnPath(runtime, context, null, 0, path);
			return node != null ? node.Value : "";
		}

		/// <summary>
		/// True when some node at the end of path passes accept; with HasValue that means any
		/// non-empty node, not just the first.
		/// </summary>
		private static bool ExistsOnPath(XmlQueryRuntime runtime, XPathNavigator context, Func<string, bool> accept, params int[] path)
		{
			return FirstNodeOnPath(runtime, context, accept, 0, path) != null;
		}

		/// <summary>
		/// Adds clones of every node at the end of path to sequence, in document order. The path
		/// needs at least one entry, since path[depth] is read before the depth check.
		/// </summary>
		private static void AddAllOnPath(XmlQueryRuntime runtime, XPathNavigator context, XmlQueryNodeSequence sequence, int depth, int[] path)
		{
			ElementContentIterator children = default(ElementContentIterator);
			children.Create(context, runtime.GetAtomizedName(path[depth]), runtime.GetAtomizedName(1));
			while (children.MoveNext())
			{
				if (depth == path.Length - 1)
				{
					sequence.AddClone(children.Current);
				}
				else
				{
					AddAllOnPath(runtime, children.Current, sequence, depth + 1, path);
				}
			}
		}

		/// <summary>
		/// Adds a clone of the first entry returned by vReps, or nothing when that list is empty;
		/// Write passes the result to Root as its second sequence.
		/// </summary>
		private static void AddFirstRep(XmlQueryRuntime runtime, XmlQueryNodeSequence sequence)
		{
			IList<XPathNavigator> reps = vReps(runtime);
			if (reps.Count > 0)
			{
				sequence.AddClone(reps[0]);
			}
		}
	}
