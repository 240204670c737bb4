/*
 * Builds one HL7 order element per request node and computes values from the default input
 * document that are cached for the rest of the run. aw walks the union of two request sequences
 * under the context node. For each request it writes an OMG_O19.ORDER element whose content comes
 * from h, i and j, using a timing value found by matching a shared attribute under the request's
 * grandparent. ax walks a subtree, handing a matching element whose ancestry reaches a document
 * root to b and otherwise copying text. The remaining methods each compute one value on first
 * call, store it in a numbered global slot of the runtime and return the stored value afterwards.
 * Because catalogo_versione_per_invio reads catalogo_versione and prescription_sending_application
 * reads catalogo_versione_per_invio through their accessors, the slots fill on demand in any call
 * order.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
	/// <summary>
	/// Emits one ORDER element for each request node, where requests are the union of two two-level
	/// child paths under context. It writes only to runtime.Output and returns when the union runs
	/// out.
	/// </summary>
	private static void aw(XmlQueryRuntime runtime, XPathNavigator context)
	{
		// The iterators are structs declared once and re-initialized with Create wherever they are
		// used. The sequences are recycled through CreateOrReuse, so one set of locals serves
		// every order in the loop.
		UnionIterator requests = default(UnionIterator);
		ElementContentIterator leftGroups = default(ElementContentIterator), leftItems = default(ElementContentIterator), rightGroups = default(ElementContentIterator), rightItems = default(ElementContentIterator);
		XmlQueryItemSequence headerArgument = default(XmlQueryItemSequence);
		XPathNavigator parentNavigator = default(XPathNavigator), grandParentNavigator = default(XPathNavigator);
		ElementContentIterator timingRoots = default(ElementContentIterator), timingSections = default(ElementContentIterator), timingGroups = default(ElementContentIterator), timingEntries = default(ElementContentIterator);
		XPathNavigator entryKey = default(XPathNavigator), requestKey = default(XPathNavigator);
		ElementContentIterator timingValues = default(ElementContentIterator);
		XmlQueryItemSequence timingArgument = default(XmlQueryItemSequence);
		XmlQueryNodeSequence itemNodes = default(XmlQueryNodeSequence);
		ElementContentIterator itemGroups = default(ElementContentIterator), items = default(ElementContentIterator);
		XmlQueryNodeSequence childNodes104 = default(XmlQueryNodeSequence);
		ElementContentIterator childIterator104 = default(ElementContentIterator), labelIterator = default(ElementContentIterator), qualifierIterator = default(ElementContentIterator), qualifierScan = default(ElementContentIterator), qualifierValue = default(ElementContentIterator);
		XmlQueryNodeSequence childNodes106 = default(XmlQueryNodeSequence);
		ElementContentIterator childIterator106 = default(ElementContentIterator);
		XmlQueryNodeSequence childNodes107 = default(XmlQueryNodeSequence);
		ElementContentIterator childIterator107 = default(ElementContentIterator);
		XmlQueryNodeSequence childNodes108 = default(XmlQueryNodeSequence);
		ElementContentIterator childIterator108 = default(ElementContentIterator);
		XmlQueryNodeSequence childNodes109 = default(XmlQueryNodeSequence);
		ElementContentIterator childIterator109 = default(ElementContentIterator);
		XmlQueryNodeSequence childNodes110 = default(XmlQueryNodeSequence);
		ElementContentIterator childIterator110 = default(ElementContentIterator);
		XmlQueryOutput output = runtime.Output;
		int orderNumber = 0;
		requests.Create(runtime);
		leftGroups.Create(context, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
		bool leftItemsCreated = false;
		bool rightItemsCreated = false;
		// step starts at NeedLeftNode so the first pass pulls from the left path. After that, the
		// value returned by UnionIterator.MoveNext decides which side is read next.
		SetIteratorResult step = SetIteratorResult.NeedLeftNode;
		while (true)
		{
			XPathNavigator candidate = null;
			if (step == SetIteratorResult.NeedLeftNode)
			{
				while (true)
				{
					// leftItemsCreated guards the first MoveNext, because leftItems holds nothing
					// until a group has been found. When one group's items run out, the next group
					// is opened.
					if (leftItemsCreated && leftItems.MoveNext())
					{
						candidate = leftItems.Current;
						break;
					}
					// With no groups left, candidate stays null, which tells the union that this
					// side is exhausted.
					if (!leftGroups.MoveNext())
						break;
					leftItems.Create(leftGroups.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
					leftItemsCreated = true;
				}
			}
			else if (step == SetIteratorResult.InitRightIterator || step == SetIteratorResult.NeedRightNode)
			{
				if (step == SetIteratorResult.InitRightIterator)
				{
					// The right path is opened only when the union first asks for it.
					// rightItemsCreated is reset so that stale items are not read before a right
					// group exists.
					rightGroups.Create(context, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
					rightItemsCreated = false;
				}
				while (true)
				{
					if (rightItemsCreated && rightItems.MoveNext())
					{
						candidate = rightItems.Current;
						break;
					}
					if (!rightGroups.MoveNext())
						break;
					rightItems.Create(rightGroups.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
					rightItemsCreated = true;
				}
			}
			// The union merges both sides in document order and yields a node present on both
			// sides only once. It returns HaveCurrentNode only when a node is ready to be emitted.
			step = requests.MoveNext(candidate);
			if (step == SetIteratorResult.NoMoreNodes)
				return;
			// Any request for more input loops back to fetch from the side asked for, without
			// emitting anything.
			if (step == SetIteratorResult.NeedLeftNode || step == SetIteratorResult.InitRightIterator || step == SetIteratorResult.NeedRightNode)
				continue;

			// orderNumber counts only emitted nodes, so the first ORDER gets position 1, the
			// second 2, and so on.
			orderNumber++;
			output.WriteStartElement("", "OMG_O19.ORDER", "urn:hl7-org:v2xml");
			output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclaration("tool", "http://www.xslt-tools.example/xslt-tools");
			// h receives a one-item sequence holding the empty string, and its output lands inside
			// ORDER before TIMING.
			headerArgument = XmlQueryItemSequence.CreateOrReuse(headerArgument, XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
			h(runtime, headerArgument);
			output.WriteStartElement("", "OMG_O19.TIMING", "urn:hl7-org:v2xml");
			string timingValue = "";
			// The timing lookup starts two levels above the request. If either parent move fails,
			// timingValue stays empty.
			parentNavigator = XmlQueryRuntime.SyncToNavigator(parentNavigator, requests.Current);
			if (parentNavigator.MoveToParent())
			{
				grandParentNavigator = XmlQueryRuntime.SyncToNavigator(grandParentNavigator, parentNavigator);
				if (grandParentNavigator.MoveToParent())
				{
					bool found = false;
					timingRoots.Create(grandParentNavigator, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
					// found stops every nested loop at the first match, so only the first matching
					// entry in document order is used.
					while (!found && timingRoots.MoveNext())
					{
						timingSections.Create(timingRoots.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
						while (!found && timingSections.MoveNext())
						{
							timingGroups.Create(timingSections.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
							while (!found && timingGroups.MoveNext())
							{
								timingEntries.Create(timingGroups.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
								while (!found && timingEntries.MoveNext())
								{
									entryKey = XmlQueryRuntime.SyncToNavigator(entryKey, timingEntries.Current);
									// An entry or request lacking the key attribute never matches.
									// The request's attribute is re-read for each entry and yields
									// the same value every time.
									if (entryKey.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)))
									{
										requestKey = XmlQueryRuntime.SyncToNavigator(requestKey, requests.Current);
										if (requestKey.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)))
										{
											if (string.Equals(entryKey.Value, requestKey.Value))
											{
												timingValues.Create(timingEntries.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
												// A matching entry with no value child leaves found
												// false, so the search continues with later entries.
												if (timingValues.MoveNext())
												{
													timingValue = timingValues.Current.Value;
													found = true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// The value is whitespace-normalized, e.g. "  a   b " becomes "a b". It is then
			// wrapped as a text tree and passed to i with another empty-string argument, so i
			// writes inside TIMING.
			XPathNavigator timing = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(timingValue), "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
			timingArgument = XmlQueryItemSequence.CreateOrReuse(timingArgument, XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
			i(runtime, timing, timingArgument);
			// Closing TIMING here puts everything j writes after it, still inside ORDER.
			output.WriteEndElement();
			// Passed to j as a double, e.g. the third emitted request gives 3.0.
			double position = XsltConvert.ToDouble(orderNumber);
			itemNodes = XmlQueryNodeSequence.CreateOrReuse(itemNodes);
			// itemNodes flattens the items of every group under the request into one list in
			// document order. A request with none passes an empty list.
			itemGroups.Create(requests.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
			while (itemGroups.MoveNext())
			{
				items.Create(itemGroups.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
				while (items.MoveNext())
					itemNodes.AddClone(items.Current);
			}
			// Each childNodes sequence collects the request's direct children of one name. Clones
			// are stored because the iterator's Current navigator moves on.
			childNodes104 = XmlQueryNodeSequence.CreateOrReuse(childNodes104);
			childIterator104.Create(requests.Current, runtime.GetAtomizedName(104), runtime.GetAtomizedName(1));
			while (childIterator104.MoveNext())
				childNodes104.AddClone(childIterator104.Current);
			labelIterator.Create(requests.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
			// The first child's value is used, or "" when there is none.
			string label = !labelIterator.MoveNext() ? "" : labelIterator.Current.Value;
			qualifierIterator.Create(requests.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
			string qualifierSuffix = "";
			// The suffix is built only when the first qualifier child exists and is non-empty.
			if ((!qualifierIterator.MoveNext() ? "" : qualifierIterator.Current.Value).Length > 0)
			{
				qualifierScan.Create(requests.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
				while (qualifierScan.MoveNext())
				{
					// Qualifiers equal to "--" are skipped. If every qualifier is "--", the suffix
					// stays empty and the description is just the label.
					if (string.Equals(qualifierScan.Current.Value, "--"))
						continue;
					string opening = " (";
					qualifierValue.Create(requests.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
					// The text placed in parentheses is always the first qualifier child's value,
					// not the one the scan stopped on.
					qualifierSuffix = opening + (!qualifierValue.MoveNext() ? "" : qualifierValue.Current.Value) + ")";
					break;
				}
			}
			// Example: label "X" with first qualifier "Y" gives "X (Y)". Reading back the text
			// tree's Value returns the suffix string itself.
			string description = label + runtime.TextRtfConstruction(qualifierSuffix, "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl").Value;
			childNodes106 = XmlQueryNodeSequence.CreateOrReuse(childNodes106);
			childIterator106.Create(requests.Current, runtime.GetAtomizedName(106), runtime.GetAtomizedName(1));
			while (childIterator106.MoveNext())
				childNodes106.AddClone(childIterator106.Current);
			childNodes107 = XmlQueryNodeSequence.CreateOrReuse(childNodes107);
			childIterator107.Create(requests.Current, runtime.GetAtomizedName(107), runtime.GetAtomizedName(1));
			while (childIterator107.MoveNext())
				childNodes107.AddClone(childIterator107.Current);
			// Passed to j unchanged as its seventh argument.
			string emptyArgument = "";
			// Both values are fetched again for every order and handed straight to j.
			string summary = prescription_sintesi(runtime);
			string reason = prescription_motivo(runtime);
			childNodes108 = XmlQueryNodeSequence.CreateOrReuse(childNodes108);
			childIterator108.Create(requests.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
			while (childIterator108.MoveNext())
				childNodes108.AddClone(childIterator108.Current);
			childNodes109 = XmlQueryNodeSequence.CreateOrReuse(childNodes109);
			childIterator109.Create(requests.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
			while (childIterator109.MoveNext())
				childNodes109.AddClone(childIterator109.Current);
			childNodes110 = XmlQueryNodeSequence.CreateOrReuse(childNodes110);
			childIterator110.Create(requests.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
			while (childIterator110.MoveNext())
				childNodes110.AddClone(childIterator110.Current);
			// The argument order must match j's parameter list, since several neighbouring
			// arguments share the same types.
			j(runtime, position, itemNodes, childNodes104, description, childNodes106, childNodes107, emptyArgument, summary, reason, childNodes108, childNodes109, childNodes110);
			// Closes ORDER, so every write made by h, i and j for this request stays inside its
			// own element.
			output.WriteEndElement();
		}
	}

	/// <summary>
	/// Applies a rule to one node: a matching element is handed to b. Otherwise the node's children
	/// are visited recursively and text-like nodes are copied to the output.
	/// </summary>
	private static void ax(XmlQueryRuntime runtime, XPathNavigator node)
	{
		AncestorIterator ancestors = default(AncestorIterator);
		ContentIterator children = default(ContentIterator);
		XmlQueryOutput output = runtime.Output;
		// Stays -1 unless the element test below succeeds, and 0 selects b.
		int match = -1;
		if (node.NodeType == XPathNodeType.Element)
		{
			// The element must match the qualified name at atomized indices 0 and 1.
			if (runtime.IsQNameEqual(node, 0, 1))
			{
				// The walk excludes the node itself and stops at the first Root ancestor. A node
				// in a fragment with no root therefore does not match.
				ancestors.Create(node, runtime.GetTypeFilter(XPathNodeType.All), false);
				while (ancestors.MoveNext())
				{
					if (ancestors.Current.NodeType == XPathNodeType.Root)
					{
						match = 0;
						break;
					}
				}
			}
		}
		if (match == 0)
		{
			// b handles the matched element entirely, and its content is not walked here.
			b(runtime, node);
			return;
		}
		// 508 sets bits 2 to 8 of XPathNodeType (Attribute through Comment), so the test is zero
		// only for Root and Element. For example, Element gives 1<<1 = 2 and 2 & 508 = 0, so its
		// children are visited.
		if (((1 << (int)node.NodeType) & 508) == 0)
		{
			children.Create(node);
			while (children.MoveNext())
				ax(runtime, children.Current);
		}
		else if (((1 << (int)node.NodeType) & 395) == 0)
		{
			// 395 sets the bits for Root, Element, Namespace, ProcessingInstruction and Comment,
			// so only Attribute, Text and the two whitespace kinds reach here. For example, Text
			// gives 1<<4 = 16, 16 & 508 = 16 and 16 & 395 = 0. Comments and processing
			// instructions produce no output.
			output.WriteString(node.Value);
		}
	}

	/// <summary>
	/// Returns every node reached from the document root through three child steps, in document
	/// order, cached in global slot 0.
	/// </summary>
	private static IList<XPathNavigator> progetto(XmlQueryRuntime runtime)
	{
		XmlQueryNodeSequence nodes = default(XmlQueryNodeSequence);
		ElementContentIterator rootIterator = default(ElementContentIterator);
		XPathNavigator document = default(XPathNavigator);
		ElementContentIterator sectionIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
		// The walk runs once per runtime, and later calls just return the stored list.
		if (!runtime.IsGlobalComputed(0))
		{
			nodes = XmlQueryNodeSequence.CreateOrReuse(nodes);
			// The walk always reads the default data source, not any context node, so every caller
			// sees the same result.
			document = XmlQueryRuntime.SyncToNavigator(document, runtime.ExternalContext.DefaultDataSource);
			document.MoveToRoot();
			rootIterator.Create(document, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (rootIterator.MoveNext())
			{
				sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (sectionIterator.MoveNext())
				{
					valueIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
					while (valueIterator.MoveNext())
						nodes.AddClone(valueIterator.Current);
				}
			}
			// An empty list is stored when nothing matches, and it still counts as computed.
			runtime.SetGlobalValue(0, nodes);
		}
		return (IList<XPathNavigator>)runtime.GetGlobalValue(0);
	}

	/// <summary>
	/// Same walk as progetto with a fourth child step, collecting every matching value node into
	/// global slot 1.
	/// </summary>
	private static IList<XPathNavigator> catalogo_nome(XmlQueryRuntime runtime)
	{
		XmlQueryNodeSequence nodes = default(XmlQueryNodeSequence);
		ElementContentIterator rootIterator = default(ElementContentIterator);
		XPathNavigator document = default(XPathNavigator);
		ElementContentIterator sectionIterator = default(ElementContentIterator), catalogIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
		if (!runtime.IsGlobalComputed(1))
		{
			nodes = XmlQueryNodeSequence.CreateOrReuse(nodes);
			document = XmlQueryRuntime.SyncToNavigator(document, runtime.ExternalContext.DefaultDataSource);
			document.MoveToRoot();
			rootIterator.Create(document, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (rootIterator.MoveNext())
			{
				sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (sectionIterator.MoveNext())
				{
					catalogIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
					while (catalogIterator.MoveNext())
					{
						valueIterator.Create(catalogIterator.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
						while (valueIterator.MoveNext())
							nodes.AddClone(valueIterator.Current);
					}
				}
			}
			runtime.SetGlobalValue(1, nodes);
		}
		return (IList<XPathNavigator>)runtime.GetGlobalValue(1);
	}

	/// <summary>
	/// Identical to catalogo_nome except for the name of the last step, and cached in global slot
	/// 2.
	/// </summary>
	private static IList<XPathNavigator> catalogo_versione(XmlQueryRuntime runtime)
	{
		XmlQueryNodeSequence nodes = default(XmlQueryNodeSequence);
		ElementContentIterator rootIterator = default(ElementContentIterator);
		XPathNavigator document = default(XPathNavigator);
		ElementContentIterator sectionIterator = default(ElementContentIterator), catalogIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
		if (!runtime.IsGlobalComputed(2))
		{
			nodes = XmlQueryNodeSequence.CreateOrReuse(nodes);
			document = XmlQueryRuntime.SyncToNavigator(document, runtime.ExternalContext.DefaultDataSource);
			document.MoveToRoot();
			rootIterator.Create(document, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (rootIterator.MoveNext())
			{
				sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (sectionIterator.MoveNext())
				{
					catalogIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
					while (catalogIterator.MoveNext())
					{
						valueIterator.Create(catalogIterator.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
						while (valueIterator.MoveNext())
							nodes.AddClone(valueIterator.Current);
					}
				}
			}
			runtime.SetGlobalValue(2, nodes);
		}
		return (IList<XPathNavigator>)runtime.GetGlobalValue(2);
	}

	/// <summary>
	/// Derives a version text from the first catalogo_versione node and caches it as a text tree in
	/// global slot 3.
	/// </summary>
	private static XPathNavigator catalogo_versione_per_invio(XmlQueryRuntime runtime)
	{
		XmlQueryItemSequence checkArgument = default(XmlQueryItemSequence), formatArgument = default(XmlQueryItemSequence);
		if (!runtime.IsGlobalComputed(3))
		{
			IList<XPathNavigator> versions = catalogo_versione(runtime);
			int index = -1;
			// index becomes 0, so the first version node is read, and an empty list gives "".
			index++;
			// substring-after returns the text after the first "-", or "" when there is none. For
			// example, "A-1-2" gives "1-2".
			string versionSuffix = XsltFunctions.SubstringAfter(index >= versions.Count ? "" : versions[index].Value, "-");
			XmlQueryOutput rtfOutput;
			// ae's output is captured into a temporary tree instead of the result document, and
			// only its string value is tested.
			runtime.StartRtfConstruction("file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out rtfOutput);
			checkArgument = XmlQueryItemSequence.CreateOrReuse(checkArgument, XmlILStorageConverter.StringToAtomicValue(versionSuffix, 0, runtime));
			ae(runtime, checkArgument);
			string version;
			// Only the exact string "true" takes this branch. Any other output, including "",
			// gives "K".
			if (string.Equals(runtime.EndRtfConstruction(out rtfOutput).Value, "true"))
			{
				string prefix = "O";
				runtime.StartRtfConstruction("file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out rtfOutput);
				formatArgument = XmlQueryItemSequence.CreateOrReuse(formatArgument, XmlILStorageConverter.StringToAtomicValue(versionSuffix, 0, runtime));
				af(runtime, formatArgument);
				// af's output has every "-" turned into "/", so an output of "1-2" yields "O1/2".
				version = prefix + XsltFunctions.Translate(runtime.EndRtfConstruction(out rtfOutput).Value, "-", "/");
			}
			else
			{
				version = "K";
			}
			// Stored as a text node, so callers read it through .Value.
			runtime.SetGlobalValue(3, runtime.TextRtfConstruction(version, "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
		}
		return (XPathNavigator)runtime.GetGlobalValue(3);
	}

	/// <summary>
	/// Concatenates five values from the default document with fixed separators, in the form p1.p2
	/// p3_CAT&lt;version&gt;_POST&lt;p4&gt;&lt;p5&gt;, and caches the result in global slot 4.
	/// </summary>
	private static string prescription_sending_application(XmlQueryRuntime runtime)
	{
		StringConcat result = default(StringConcat);
		XPathNavigator navigator1 = default(XPathNavigator);
		ElementContentIterator rootIterator1 = default(ElementContentIterator), sectionIterator1 = default(ElementContentIterator), groupIterator1 = default(ElementContentIterator), valueIterator1 = default(ElementContentIterator);
		XPathNavigator navigator2 = default(XPathNavigator);
		ElementContentIterator rootIterator2 = default(ElementContentIterator), sectionIterator2 = default(ElementContentIterator), groupIterator2 = default(ElementContentIterator), valueIterator2 = default(ElementContentIterator);
		XPathNavigator navigator3 = default(XPathNavigator);
		ElementContentIterator rootIterator3 = default(ElementContentIterator), sectionIterator3 = default(ElementContentIterator), groupIterator3 = default(ElementContentIterator), valueIterator3 = default(ElementContentIterator);
		XPathNavigator navigator4 = default(XPathNavigator);
		ElementContentIterator rootIterator4 = default(ElementContentIterator), sectionIterator4 = default(ElementContentIterator), groupIterator4 = default(ElementContentIterator), valueIterator4 = default(ElementContentIterator);
		XPathNavigator navigator5 = default(XPathNavigator);
		ElementContentIterator rootIterator5 = default(ElementContentIterator), sectionIterator5 = default(ElementContentIterator), groupIterator5 = default(ElementContentIterator), valueIterator5 = default(ElementContentIterator);
		if (!runtime.IsGlobalComputed(4))
		{
			// Emptying the concatenation buffer makes sure nothing from earlier use of the struct
			// carries into the result.
			result.Clear();

			string part1 = "";
			bool found = false;
			navigator1 = XmlQueryRuntime.SyncToNavigator(navigator1, runtime.ExternalContext.DefaultDataSource);
			navigator1.MoveToRoot();
			rootIterator1.Create(navigator1, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			// The first group element that has the wanted child supplies the part. Groups lacking
			// it are skipped, and if no group has it the part is "".
			while (!found && rootIterator1.MoveNext())
			{
				sectionIterator1.Create(rootIterator1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (!found && sectionIterator1.MoveNext())
				{
					groupIterator1.Create(sectionIterator1.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
					while (!found && groupIterator1.MoveNext())
					{
						valueIterator1.Create(groupIterator1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
						if (valueIterator1.MoveNext())
						{
							part1 = valueIterator1.Current.Value;
							found = true;
						}
					}
				}
			}
			// Each part is whitespace-normalized before it is appended.
			result.Concat(XsltFunctions.NormalizeSpace(part1));
			result.Concat(".");

			string part2 = "";
			found = false;
			navigator2 = XmlQueryRuntime.SyncToNavigator(navigator2, runtime.ExternalContext.DefaultDataSource);
			navigator2.MoveToRoot();
			rootIterator2.Create(navigator2, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (!found && rootIterator2.MoveNext())
			{
				sectionIterator2.Create(rootIterator2.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (!found && sectionIterator2.MoveNext())
				{
					groupIterator2.Create(sectionIterator2.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
					while (!found && groupIterator2.MoveNext())
					{
						valueIterator2.Create(groupIterator2.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
						if (valueIterator2.MoveNext())
						{
							part2 = valueIterator2.Current.Value;
							found = true;
						}
					}
				}
			}
			result.Concat(XsltFunctions.NormalizeSpace(part2));
			result.Concat(" ");

			string part3 = "";
			found = false;
			navigator3 = XmlQueryRuntime.SyncToNavigator(navigator3, runtime.ExternalContext.DefaultDataSource);
			navigator3.MoveToRoot();
			rootIterator3.Create(navigator3, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (!found && rootIterator3.MoveNext())
			{
				sectionIterator3.Create(rootIterator3.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (!found && sectionIterator3.MoveNext())
				{
					groupIterator3.Create(sectionIterator3.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
					while (!found && groupIterator3.MoveNext())
					{
						valueIterator3.Create(groupIterator3.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
						if (valueIterator3.MoveNext())
						{
							part3 = valueIterator3.Current.Value;
							found = true;
						}
					}
				}
			}
			result.Concat(XsltFunctions.NormalizeSpace(part3));
			result.Concat("_");
			// This call computes global slots 3 and 2 on first use.
			result.Concat("CAT" + catalogo_versione_per_invio(runtime).Value);
			result.Concat("_");
			string postPrefix = "POST";

			string part4 = "";
			found = false;
			navigator4 = XmlQueryRuntime.SyncToNavigator(navigator4, runtime.ExternalContext.DefaultDataSource);
			navigator4.MoveToRoot();
			rootIterator4.Create(navigator4, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (!found && rootIterator4.MoveNext())
			{
				sectionIterator4.Create(rootIterator4.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (!found && sectionIterator4.MoveNext())
				{
					groupIterator4.Create(sectionIterator4.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
					while (!found && groupIterator4.MoveNext())
					{
						valueIterator4.Create(groupIterator4.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
						if (valueIterator4.MoveNext())
						{
							part4 = valueIterator4.Current.Value;
							found = true;
						}
					}
				}
			}
			// POST is joined directly to part4, and part5 follows with no separator. For example,
			// parts A to E with version K give "A.B C_CATK_POSTDE".
			result.Concat(postPrefix + XsltFunctions.NormalizeSpace(part4));

			string part5 = "";
			found = false;
			navigator5 = XmlQueryRuntime.SyncToNavigator(navigator5, runtime.ExternalContext.DefaultDataSource);
			navigator5.MoveToRoot();
			rootIterator5.Create(navigator5, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (!found && rootIterator5.MoveNext())
			{
				sectionIterator5.Create(rootIterator5.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (!found && sectionIterator5.MoveNext())
				{
					groupIterator5.Create(sectionIterator5.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
					while (!found && groupIterator5.MoveNext())
					{
						valueIterator5.Create(groupIterator5.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
						if (valueIterator5.MoveNext())
						{
							part5 = valueIterator5.Current.Value;
							found = true;
						}
					}
				}
			}
			result.Concat(XsltFunctions.NormalizeSpace(part5));
			// The finished string is stored once, and later calls skip all five walks.
			runtime.SetGlobalValue(4, result.GetResult());
		}
		return (string)runtime.GetGlobalValue(4);
	}

	/// <summary>
	/// Returns the normalized value of the first child at name index 13 found under the group
	/// elements, or "" when there is none.
	/// </summary>
	private static string prescription_mac_address(XmlQueryRuntime runtime)
	{
		ElementContentIterator rootIterator = default(ElementContentIterator);
		XPathNavigator document = default(XPathNavigator);
		ElementContentIterator sectionIterator = default(ElementContentIterator), groupIterator = default(ElementContentIterator), valueIterator = default(ElementContentIterator);
		if (!runtime.IsGlobalComputed(5))
		{
			string macAddress = "";
			bool found = false;
			document = XmlQueryRuntime.SyncToNavigator(document, runtime.ExternalContext.DefaultDataSource);
			document.MoveToRoot();
			rootIterator.Create(document, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (!found && rootIterator.MoveNext())
			{
				sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
				while (!found && sectionIterator.MoveNext())
				{
					groupIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
					while (!found && groupIterator.MoveNext())
					{
						valueIterator.Create(groupIterator.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
						if (valueIterator.MoveNext())
						{
							macAddress = valueIterator.Current.Value;
							found = true;
						}
					}
				}
			}
			// The normalized value is stored in global slot 5, so the walk runs only once per
			// runtime.
			runtime.SetGlobalValue(5, XsltFunctions.NormalizeSpace(macAddress));
		}
		return (string)runtime.GetGlobalValue(5);
	}
}
