/*
 * Writes one XSL-FO table row through the runtime's XmlQueryOutput, showing four label and value
 * pairs side by side. The first value comes straight from a navigator argument, and the other
 * three are read from child elements of the current context node. Every cell is built the same
 * way: a zero-padded table-cell holds one Helvetica block, and that block holds two 9pt inlines
 * carrying a fixed label and then the value, each inline opening with a zero-length leader. All
 * writing goes in sequence to the one shared output, so every start call must be matched by its
 * end call in exact reverse order. A missing child element yields an empty value rather than an
 * error.
 */
#pragma warning disable 1591

    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    public static partial class @DEMAT_TOSCANA_to_PROMEMORIA
    {
        /// <summary>
        /// Writes the row into runtime.Output and returns nothing, so the caller must have the
        /// output positioned where a table-row may start. The current navigator is the context
        /// whose children supply the last three values, and esenzione supplies the first value
        /// directly.
        /// </summary>
        private static void x(
                    System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
                    System.Xml.XPath.XPathNavigator current, 
                    System.Xml.XPath.XPathNavigator esenzione, 
                    System.Xml.XPath.XPathNavigator altezza_fustella)
        {
            // One writer is used for the entire row. The local aliases made further down refer to
            // this same object, so all text lands in one stream in document order.
            XmlQueryOutput output = runtime.Output;
            // Only this opening call and the final WriteEndElement are the checked versions. Every
            // call between them is unchecked and relies on this code calling them in a valid
            // order.
            output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // Declaring these prefixes on the row puts them in scope for every element written
            // below it. The elements emitted here are all in the XSL-FO namespace, which is bound
            // by the row's own start call.
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
            output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
            output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
            output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Attributes must be written after the namespace declarations and before
            // StartElementContentUnchecked. Once element content has begun, no more attributes can
            // be added to the row. The value 5.4pt sets the row height.
            output.WriteStartAttributeUnchecked("height");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // From here on the row only receives its four child cells. Each cell is opened and
            // fully closed before the next one starts.
            output.StartElementContentUnchecked();
            {
                {
                    // First cell, holding the exemption label and value. All four padding sides
                    // are set to 0pt, so the text sits against the cell edges.
                    output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("padding-top");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-left");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-bottom");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-right");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    // Ends the cell's attribute list. The block written next is the cell's only
                    // child.
                    output.StartElementContentUnchecked();
                    // paragrafo
                    {
                        // The block sets shared text properties for the cell: Helvetica, 8pt and
                        // language IT. Both inlines inside it override font-size with 9pt, so the
                        // visible label and value text is set at 9pt.
                        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("space-after");
                        output.WriteStringUnchecked("0pt");
                        output.WriteEndAttributeUnchecked();
                        // With conditionality set to retain, the zero space-after is kept rather
                        // than discarded at a break. It must be written after space-after, as a
                        // separate attribute.
                        output.WriteStartAttributeUnchecked("space-after.conditionality");
                        output.WriteStringUnchecked("retain");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("line-height");
                        output.WriteStringUnchecked("1.3190500000000002");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-family");
                        output.WriteStringUnchecked("Helvetica");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked("8pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("language");
                        output.WriteStringUnchecked("IT");
                        output.WriteEndAttributeUnchecked();
                        // The block's content is exactly two inlines, label first and value
                        // second, and nothing else. Any text added between them would appear in
                        // the printed line.
                        output.StartElementContentUnchecked();
                        {
                            // Label inline. It holds a leader and a fixed text, and no input is
                            // read here.
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    // A leader of length 0pt takes no horizontal space. It is
                                    // emitted as an empty element, so StartElementContentUnchecked
                                    // and the end call follow immediately with nothing between
                                    // them.
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                // Fixed label text. No space character is written between it and
                                // the value in the next inline, so any gap depends on the value
                                // text itself.
                                output.WriteStringUnchecked("ESENZIONE:");
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        {
                            // Value inline, with the same shape as the label inline so that both
                            // render at 9pt on one line.
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                // The whole string value of the esenzione node is written, read
                                // directly with no fallback, so the caller must pass a navigator.
                                // For an element, that string is all its descendant text joined
                                // together.
                                output.WriteStringUnchecked(esenzione.Value);
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        // Closing the block and then the cell returns the writer to row level,
                        // which is required before the next table-cell can be started.
                        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                    }
                    // Ending the table-cell here, after its block, keeps the nesting of row, cell,
                    // block, inline and leader balanced.
                    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                }
                {
                    // Second cell, holding the province label and value. Its markup matches the
                    // first cell except for the label text and where the value comes from.
                    output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("padding-top");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-left");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-bottom");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-right");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    // paragrafo
                    {
                        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("space-after");
                        output.WriteStringUnchecked("0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("space-after.conditionality");
                        output.WriteStringUnchecked("retain");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("line-height");
                        output.WriteStringUnchecked("1.3190500000000002");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-family");
                        output.WriteStringUnchecked("Helvetica");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked("8pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("language");
                        output.WriteStringUnchecked("IT");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        {
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                output.WriteStringUnchecked("SIGLA PROVINCIA:");
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        {
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                // The alias is the same XmlQueryOutput object, so writing through
                                // it keeps the text inside the inline opened above.
                                XmlQueryOutput provinceOutput = output;
                                // A fresh iterator is made for each lookup and is not shared with
                                // the other cells, so each search starts from the first child of
                                // current.
                                ElementContentIterator provinceIterator = new ElementContentIterator();
                                // Create sets the iterator to walk the child elements of current
                                // whose local name and namespace match the two atomized names
                                // fetched from the runtime by index. The namespace index 1 is the
                                // same in all three lookups, and only the local-name index
                                // differs.
                                provinceIterator.Create(current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                                // Only the first matching child counts. If MoveNext returns false
                                // because no child matches, an empty string is written and the
                                // inline holds just its leader. For example, if current has two
                                // matching children with values "A" and "B", the cell prints the
                                // label followed by "A", and "B" is never read.
                                provinceOutput.WriteStringUnchecked((provinceIterator.MoveNext() == false ? "" : provinceIterator.Current.Value));
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                    }
                    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                }
                {
                    // Third cell, holding the health authority code, built the same way as the
                    // province cell.
                    output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("padding-top");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-left");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-bottom");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-right");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    // paragrafo
                    {
                        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("space-after");
                        output.WriteStringUnchecked("0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("space-after.conditionality");
                        output.WriteStringUnchecked("retain");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("line-height");
                        output.WriteStringUnchecked("1.3190500000000002");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-family");
                        output.WriteStringUnchecked("Helvetica");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked("8pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("language");
                        output.WriteStringUnchecked("IT");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        {
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                // Up to this point the label text is the only difference from the
                                // province cell. The value inline below repeats the same pattern.
                                output.WriteStringUnchecked("CODICE ASL:");
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        {
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                // Same aliasing as in the province cell: healthAuthorityOutput and
                                // output are one writer.
                                XmlQueryOutput healthAuthorityOutput = output;
                                ElementContentIterator healthAuthorityIterator = new ElementContentIterator();
                                // Same lookup as the province cell but with name index 45, so a
                                // different child of current is read while the namespace stays the
                                // same.
                                healthAuthorityIterator.Create(current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                                // As in the province cell, a missing child gives an empty string,
                                // and any matches after the first are ignored.
                                healthAuthorityOutput.WriteStringUnchecked((healthAuthorityIterator.MoveNext() == false ? "" : healthAuthorityIterator.Current.Value));
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                    }
                    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                }
                {
                    // Fourth and last cell, holding regional provisions, again as a fixed label
                    // followed by a child value of current.
                    output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("padding-top");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-left");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-bottom");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("padding-right");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    // paragrafo
                    {
                        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("space-after");
                        output.WriteStringUnchecked("0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("space-after.conditionality");
                        output.WriteStringUnchecked("retain");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("line-height");
                        output.WriteStringUnchecked("1.3190500000000002");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-family");
                        output.WriteStringUnchecked("Helvetica");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked("8pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("language");
                        output.WriteStringUnchecked("IT");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        {
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                output.WriteStringUnchecked("DISPOSIZIONI REGIONALI:");
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        {
                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                            output.WriteStartAttributeUnchecked("font-size");
                            output.WriteStringUnchecked("9pt");
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            {
                                {
                                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                    output.WriteStartAttributeUnchecked("leader-length");
                                    output.WriteStringUnchecked("0pt");
                                    output.WriteEndAttributeUnchecked();
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                }
                                // The alias shares the writer, so the regional value is written
                                // into the inline opened just above and closed right after.
                                XmlQueryOutput regionalOutput = output;
                                ElementContentIterator regionalIterator = new ElementContentIterator();
                                // Name index 46 picks the child element for this cell. The pairing
                                // of each index with its label is fixed only by their position in
                                // this method, so changing an index changes which element feeds
                                // which label.
                                regionalIterator.Create(current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                                // Current.Value is the string value of the matched element, so any
                                // nested markup inside it is flattened to text. The empty-string
                                // fallback keeps the cell present even when the data has no such
                                // child.
                                regionalOutput.WriteStringUnchecked((regionalIterator.MoveNext() == false ? "" : regionalIterator.Current.Value));
                            }
                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        }
                        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                    }
                    // After this cell closes, the writer is back at row level with all four cells
                    // written, so the enclosing table receives four cells from each call.
                    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                }
            }
            // This checked WriteEndElement closes the table-row opened by the checked
            // WriteStartElement at the start. It must run last, after all four cells are closed;
            // otherwise it would close whichever inner element was still open instead of the row.
            output.WriteEndElement();
        }
    }

#pragma warning restore 1591
