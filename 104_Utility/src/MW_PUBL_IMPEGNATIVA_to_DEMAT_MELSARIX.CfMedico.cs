/*
 * Writes two text-only output elements, CfMedico1 and then CfMedico2, during an XSLT transform run
 * through the XmlQueryRuntime. Each element holds a value taken from the input document by nested
 * element walks that start at the document root. au writes the first element and then calls av,
 * which writes the second and then calls aw, so CfMedico1 always precedes CfMedico2. Each method
 * works like an XSLT choose: a chain of tests, guarded by codRegione being "070", selects one
 * source path, and when any test fails a fallback path decides instead. The methods share no
 * fields; they pass along the runtime, the context navigator and the two parameter navigators, and
 * io_id_paziente is only forwarded.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Xml.Schema;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {

    /// <summary>
    /// Builds CfMedico1. Using name atoms by index, the main path runs from the root through atoms
    /// 5, 13, 75, 15, 8 and 21, all in namespace atom 1; the fallback path uses 14 in place of 75.
    /// The first main-path value is used only when all of these hold: codRegione is "070", some
    /// main-path value differs from the first literal code, some main-path value differs from the
    /// second, and the first value under atom 76 does not contain the first main-path value.
    /// Otherwise the first fallback value is written, or empty text if there is none.
    /// </summary>
    private static void au(XmlQueryRuntime runtime, XPathNavigator contextNavigator, XPathNavigator io_id_paziente, XPathNavigator codRegione)
    {
        // The six iterators are value-type walkers reused by every scan below; each Create call
        // resets one to the children of its context that match a local name atom and a namespace
        // atom, so no state carries over from an earlier scan.
        ElementContentIterator step1 = default(ElementContentIterator);
        ElementContentIterator step2 = default(ElementContentIterator);
        ElementContentIterator step3 = default(ElementContentIterator);
        ElementContentIterator step4 = default(ElementContentIterator);
        ElementContentIterator step5 = default(ElementContentIterator);
        ElementContentIterator step6 = default(ElementContentIterator);
        // root starts null; SyncToNavigator then yields a navigator positioned like
        // contextNavigator, and MoveToRoot lifts it to the document root, so every path here is
        // absolute whatever node the caller's context is on.
        XPathNavigator root = null;
        XPathNavigator firstNode;
        XmlQueryOutput output = runtime.Output;

        // The namespace declaration must come after the start tag and before
        // StartElementContentUnchecked closes the tag's attribute section; after that only content
        // can be written, here the single text node at the end.
        output.WriteStartElementLocalName("CfMedico1");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();

        // str1 stays null until the guarded branch assigns it; null, not empty, is what lets the
        // fallback at the end run.
        string str1 = null;
        // string.Equals here is ordinal and case-sensitive, so only the exact text "070" enters
        // the branch; "70" or " 070" goes straight to the fallback.
        if (string.Equals(codRegione.Value, "070")) {
            // This flag mirrors an XPath general != test: it turns true as soon as any main-path
            // node has a value other than the first literal code, and it stays false when the path
            // selects no nodes. Example: values "X" and the code itself give true because of "X";
            // a single node equal to the code, or no node at all, gives false.
            bool differsFromFirstCode = false;
            root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
            root.MoveToRoot();
            // step1 lists the root's child elements with atom 5; each deeper Create narrows to the
            // children of the current node, so the whole nest visits the path's nodes in document
            // order.
            step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            // Every loop condition rechecks the flag, so the nest stops at the first differing
            // value instead of walking the rest of the document.
            while (!differsFromFirstCode && step1.MoveNext()) {
                step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                while (!differsFromFirstCode && step2.MoveNext()) {
                    step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                    while (!differsFromFirstCode && step3.MoveNext()) {
                        step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                        while (!differsFromFirstCode && step4.MoveNext()) {
                            step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (!differsFromFirstCode && step5.MoveNext()) {
                                step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                while (!differsFromFirstCode && step6.MoveNext()) {
                                    // Plain assignment is enough because every enclosing loop
                                    // exits the moment the flag turns true, so the flag never
                                    // falls back to false.
                                    differsFromFirstCode = !string.Equals(step6.Current.Value, "00962520110");
                                }
                            }
                        }
                    }
                }
            }

            // The second code is checked only when the first test holds, and the containment test
            // only when both hold, as in an and-chain; failing any of them leaves str1 null.
            if (differsFromFirstCode) {
                // The same existential test against the second literal code, and a different node
                // may satisfy it. Example: values {first code, second code} pass both tests, since
                // each value differs from the other code, even though no single node differs from
                // both.
                bool differsFromSecondCode = false;
                // Each scan restarts from the root; the early exit above left the iterators
                // mid-walk, and the Create calls below reset them.
                root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                root.MoveToRoot();
                step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!differsFromSecondCode && step1.MoveNext()) {
                    step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                    while (!differsFromSecondCode && step2.MoveNext()) {
                        step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                        while (!differsFromSecondCode && step3.MoveNext()) {
                            step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                            while (!differsFromSecondCode && step4.MoveNext()) {
                                step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                while (!differsFromSecondCode && step5.MoveNext()) {
                                    step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                    while (!differsFromSecondCode && step6.MoveNext()) {
                                        differsFromSecondCode = !string.Equals(step6.Current.Value, "81004790093");
                                    }
                                }
                            }
                        }
                    }
                }

                if (differsFromSecondCode) {
                    // firstNode serves as the stop flag for first-match scans: it is reset to null
                    // before each scan, and the loops end once it holds a node, which gives the
                    // first match in document order.
                    firstNode = null;
                    root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                    root.MoveToRoot();
                    step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (firstNode == null && step1.MoveNext()) {
                        step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                        while (firstNode == null && step2.MoveNext()) {
                            step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                            while (firstNode == null && step3.MoveNext()) {
                                step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                while (firstNode == null && step4.MoveNext()) {
                                    // At the fifth step this walk takes atom-76 children of the
                                    // atom-15 elements instead of going down through atoms 8 and
                                    // 21.
                                    step5.Create(step4.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                                    // Only the first atom-76 child of each atom-15 element is
                                    // looked at, and the first atom-15 element that has one ends
                                    // the scan.
                                    if (step5.MoveNext()) {
                                        firstNode = step5.Current;
                                    }
                                }
                            }
                        }
                    }
                    // str2 is empty when no atom-76 element exists; otherwise it is that element's
                    // string value, meaning its concatenated text.
                    string str2 = (firstNode == null) ? string.Empty : firstNode.Value;

                    // A fresh first-match scan of the full main path; firstNode must be cleared
                    // again or the loops would not run at all.
                    firstNode = null;
                    root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                    root.MoveToRoot();
                    step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (firstNode == null && step1.MoveNext()) {
                        step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                        while (firstNode == null && step2.MoveNext()) {
                            step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                            while (firstNode == null && step3.MoveNext()) {
                                step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                while (firstNode == null && step4.MoveNext()) {
                                    step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                    while (firstNode == null && step5.MoveNext()) {
                                        step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                        if (step6.MoveNext()) {
                                            firstNode = step6.Current;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // str3 is the first main-path value, or empty when the path selects nothing.
                    string str3 = (firstNode == null) ? string.Empty : firstNode.Value;

                    // XsltFunctions.Contains follows XPath contains(), which is true for an empty
                    // second argument, so an empty or missing main-path value fails this test and
                    // sends the output to the fallback. Example: str2 "AB123" with str3 "123" is
                    // contained and falls back; str3 "999" takes the branch.
                    if (!XsltFunctions.Contains(str2, str3)) {
                        // This scan repeats the str3 walk, so str1 gets the same first main-path
                        // value; it cannot be empty here, because an empty str3 would have been
                        // contained in str2.
                        firstNode = null;
                        root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                        root.MoveToRoot();
                        step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        while (firstNode == null && step1.MoveNext()) {
                            step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                            while (firstNode == null && step2.MoveNext()) {
                                step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                                while (firstNode == null && step3.MoveNext()) {
                                    step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                    while (firstNode == null && step4.MoveNext()) {
                                        step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                        while (firstNode == null && step5.MoveNext()) {
                                            step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                            if (step6.MoveNext()) {
                                                firstNode = step6.Current;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        str1 = (firstNode == null) ? string.Empty : firstNode.Value;
                    }
                }
            }
        }

        // The fallback runs when codRegione is not "070" or when any guard test failed. It takes
        // the first value on the path that has atom 14 in place of 75 and writes empty text when
        // no such node exists.
        if (str1 == null) {
            firstNode = null;
            root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
            root.MoveToRoot();
            step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (firstNode == null && step1.MoveNext()) {
                step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                while (firstNode == null && step2.MoveNext()) {
                    // Only this third step differs from the main path; the other five atoms are
                    // the same.
                    step3.Create(step2.Current, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1));
                    while (firstNode == null && step3.MoveNext()) {
                        step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                        while (firstNode == null && step4.MoveNext()) {
                            step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (firstNode == null && step5.MoveNext()) {
                                step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                if (step6.MoveNext()) {
                                    firstNode = step6.Current;
                                }
                            }
                        }
                    }
                }
            }
            str1 = (firstNode == null) ? string.Empty : firstNode.Value;
        }

        // The single text node is written while the element is in content mode, which
        // StartElementContentUnchecked set up; the element is then closed before av opens the next
        // one.
        output.WriteStringUnchecked(str1);
        output.WriteEndElement();
        // av lists codRegione before io_id_paziente, so the arguments are swapped here to match;
        // passing them in au's order would compare the wrong value with "070".
        av(runtime, contextNavigator, codRegione, io_id_paziente);
    }

    /// <summary>
    /// Builds CfMedico2 the same way, but its value comes from the path with atom 77 at the third
    /// step; the other steps stay 5, 13, 15, 8 and 21. Under codRegione "070", the atom-77 value is
    /// chosen only if some atom-77 value differs from some atom-75 value and au's two code tests
    /// and containment test also pass. Otherwise the atom-77 value is chosen only if some atom-77
    /// value differs from some value on the atom-14 path; if none does, empty text is written.
    /// </summary>
    private static void av(XmlQueryRuntime runtime, XPathNavigator contextNavigator, XPathNavigator codRegione, XPathNavigator io_id_paziente)
    {
        ElementContentIterator step1 = default(ElementContentIterator);
        ElementContentIterator step2 = default(ElementContentIterator);
        ElementContentIterator step3 = default(ElementContentIterator);
        ElementContentIterator step4 = default(ElementContentIterator);
        ElementContentIterator step5 = default(ElementContentIterator);
        ElementContentIterator step6 = default(ElementContentIterator);
        // The inner iterators and innerRoot let a second full walk run inside the innermost loop
        // of the first; the outer iterators keep their place while every inner node is compared
        // with step6.Current.
        ElementContentIterator innerStep1 = default(ElementContentIterator);
        ElementContentIterator innerStep2 = default(ElementContentIterator);
        ElementContentIterator innerStep3 = default(ElementContentIterator);
        ElementContentIterator innerStep4 = default(ElementContentIterator);
        ElementContentIterator innerStep5 = default(ElementContentIterator);
        ElementContentIterator innerStep6 = default(ElementContentIterator);
        XPathNavigator root = null;
        XPathNavigator innerRoot = null;
        XPathNavigator firstNode;
        XmlQueryOutput output = runtime.Output;

        output.WriteStartElementLocalName("CfMedico2");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();

        // As in au, null marks that no branch has chosen a value yet; a chosen atom-77 node whose
        // text is empty sets str1 to the empty string, and that still skips the fallback.
        string str1 = null;
        if (string.Equals(codRegione.Value, "070")) {
            // This flag mirrors an XPath != between two node sets: it is true when any pair, one
            // atom-77 node and one atom-75 node, has unequal values. Example: 77 values {"A"}
            // against 75 values {"A"} give false; {"A"} against {"A","B"} give true through the
            // pair A and B; an empty set on either side gives false.
            bool valuesDiffer = false;
            root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
            root.MoveToRoot();
            step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!valuesDiffer && step1.MoveNext()) {
                step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                while (!valuesDiffer && step2.MoveNext()) {
                    step3.Create(step2.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                    while (!valuesDiffer && step3.MoveNext()) {
                        step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                        while (!valuesDiffer && step4.MoveNext()) {
                            step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (!valuesDiffer && step5.MoveNext()) {
                                step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                while (!valuesDiffer && step6.MoveNext()) {
                                    // The inner walk restarts from the document root for every
                                    // outer node, so its cost grows with the product of the two
                                    // node counts; innerRoot is a separate navigator re-synced and
                                    // moved to the root each time.
                                    innerRoot = XmlQueryRuntime.SyncToNavigator(innerRoot, contextNavigator);
                                    innerRoot.MoveToRoot();
                                    innerStep1.Create(innerRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                                    while (!valuesDiffer && innerStep1.MoveNext()) {
                                        innerStep2.Create(innerStep1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                                        while (!valuesDiffer && innerStep2.MoveNext()) {
                                            innerStep3.Create(innerStep2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                                            while (!valuesDiffer && innerStep3.MoveNext()) {
                                                innerStep4.Create(innerStep3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                                while (!valuesDiffer && innerStep4.MoveNext()) {
                                                    innerStep5.Create(innerStep4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                                    while (!valuesDiffer && innerStep5.MoveNext()) {
                                                        innerStep6.Create(innerStep5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                                        while (!valuesDiffer && innerStep6.MoveNext()) {
                                                            // step6.Current stays on the same outer node for the
                                                            // whole inner walk, so each outer value is checked
                                                            // against every inner value until a mismatch ends
                                                            // both nests.
                                                            valuesDiffer = !string.Equals(step6.Current.Value, innerStep6.Current.Value);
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
                }
            }

            // These three tests are the same as au's and read the same atom-75 paths; only the
            // value taken at the end differs.
            if (valuesDiffer) {
                // Existential test against the first literal code, which stays false when the
                // atom-75 path is empty.
                bool differsFromFirstCode = false;
                root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                root.MoveToRoot();
                step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!differsFromFirstCode && step1.MoveNext()) {
                    step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                    while (!differsFromFirstCode && step2.MoveNext()) {
                        step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                        while (!differsFromFirstCode && step3.MoveNext()) {
                            step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                            while (!differsFromFirstCode && step4.MoveNext()) {
                                step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                while (!differsFromFirstCode && step5.MoveNext()) {
                                    step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                    while (!differsFromFirstCode && step6.MoveNext()) {
                                        differsFromFirstCode = !string.Equals(step6.Current.Value, "00962520110");
                                    }
                                }
                            }
                        }
                    }
                }

                if (differsFromFirstCode) {
                    // Existential test against the second literal code; it may be met by a
                    // different node than the previous test.
                    bool differsFromSecondCode = false;
                    root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                    root.MoveToRoot();
                    step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (!differsFromSecondCode && step1.MoveNext()) {
                        step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                        while (!differsFromSecondCode && step2.MoveNext()) {
                            step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                            while (!differsFromSecondCode && step3.MoveNext()) {
                                step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                while (!differsFromSecondCode && step4.MoveNext()) {
                                    step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                    while (!differsFromSecondCode && step5.MoveNext()) {
                                        step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                        while (!differsFromSecondCode && step6.MoveNext()) {
                                            differsFromSecondCode = !string.Equals(step6.Current.Value, "81004790093");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (differsFromSecondCode) {
                        // First atom-76 value in document order, found the same way as in au.
                        firstNode = null;
                        root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                        root.MoveToRoot();
                        step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        while (firstNode == null && step1.MoveNext()) {
                            step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                            while (firstNode == null && step2.MoveNext()) {
                                step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                                while (firstNode == null && step3.MoveNext()) {
                                    step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                    while (firstNode == null && step4.MoveNext()) {
                                        step5.Create(step4.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                                        if (step5.MoveNext()) {
                                            firstNode = step5.Current;
                                        }
                                    }
                                }
                            }
                        }
                        // str2 is empty when no atom-76 element exists.
                        string str2 = (firstNode == null) ? string.Empty : firstNode.Value;

                        // First atom-75 value, the string whose containment in str2 is tested
                        // next.
                        firstNode = null;
                        root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                        root.MoveToRoot();
                        step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        while (firstNode == null && step1.MoveNext()) {
                            step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                            while (firstNode == null && step2.MoveNext()) {
                                step3.Create(step2.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                                while (firstNode == null && step3.MoveNext()) {
                                    step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                    while (firstNode == null && step4.MoveNext()) {
                                        step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                        while (firstNode == null && step5.MoveNext()) {
                                            step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                            if (step6.MoveNext()) {
                                                firstNode = step6.Current;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // str3 is empty when the atom-75 path is missing, and the test below then
                        // fails.
                        string str3 = (firstNode == null) ? string.Empty : firstNode.Value;

                        // When str2 contains str3, including when str3 is empty, str1 stays null
                        // and the fallback below decides.
                        if (!XsltFunctions.Contains(str2, str3)) {
                            // The value taken comes from the atom-77 path, not the atom-75 path
                            // the tests read.
                            firstNode = null;
                            root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                            root.MoveToRoot();
                            step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                            while (firstNode == null && step1.MoveNext()) {
                                step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                                while (firstNode == null && step2.MoveNext()) {
                                    step3.Create(step2.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                                    while (firstNode == null && step3.MoveNext()) {
                                        step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                        while (firstNode == null && step4.MoveNext()) {
                                            step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                            while (firstNode == null && step5.MoveNext()) {
                                                step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                                if (step6.MoveNext()) {
                                                    firstNode = step6.Current;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // valuesDiffer showed that at least one atom-77 node exists, so this
                            // is the text of the first one, which can still be empty.
                            str1 = (firstNode == null) ? string.Empty : firstNode.Value;
                        }
                    }
                }
            }
        }

        // The fallback for CfMedico2 runs when codRegione is not "070" or when any test above
        // failed; it tests the atom-77 values again against the atom-14 path instead of reusing
        // the branch's result.
        if (str1 == null) {
            // The same pairwise != as above, but the inner walk uses atom 14 at its third step.
            // Example: 77 values {"A"} against 14 values {"A"} give false, and the element gets
            // empty text.
            bool valuesDiffer = false;
            root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
            root.MoveToRoot();
            step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!valuesDiffer && step1.MoveNext()) {
                step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                while (!valuesDiffer && step2.MoveNext()) {
                    step3.Create(step2.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                    while (!valuesDiffer && step3.MoveNext()) {
                        step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                        while (!valuesDiffer && step4.MoveNext()) {
                            step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (!valuesDiffer && step5.MoveNext()) {
                                step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                while (!valuesDiffer && step6.MoveNext()) {
                                    innerRoot = XmlQueryRuntime.SyncToNavigator(innerRoot, contextNavigator);
                                    innerRoot.MoveToRoot();
                                    innerStep1.Create(innerRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                                    while (!valuesDiffer && innerStep1.MoveNext()) {
                                        innerStep2.Create(innerStep1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                                        while (!valuesDiffer && innerStep2.MoveNext()) {
                                            innerStep3.Create(innerStep2.Current, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1));
                                            while (!valuesDiffer && innerStep3.MoveNext()) {
                                                innerStep4.Create(innerStep3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                                                while (!valuesDiffer && innerStep4.MoveNext()) {
                                                    innerStep5.Create(innerStep4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                                    while (!valuesDiffer && innerStep5.MoveNext()) {
                                                        innerStep6.Create(innerStep5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                                        while (!valuesDiffer && innerStep6.MoveNext()) {
                                                            valuesDiffer = !string.Equals(step6.Current.Value, innerStep6.Current.Value);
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
                }
            }

            // With a mismatch found, the output is the first atom-77 value in document order,
            // which need not be the node that produced the mismatch.
            if (valuesDiffer) {
                firstNode = null;
                root = XmlQueryRuntime.SyncToNavigator(root, contextNavigator);
                root.MoveToRoot();
                step1.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (firstNode == null && step1.MoveNext()) {
                    step2.Create(step1.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                    while (firstNode == null && step2.MoveNext()) {
                        step3.Create(step2.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                        while (firstNode == null && step3.MoveNext()) {
                            step4.Create(step3.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                            while (firstNode == null && step4.MoveNext()) {
                                step5.Create(step4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                while (firstNode == null && step5.MoveNext()) {
                                    step6.Create(step5.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                    if (step6.MoveNext()) {
                                        firstNode = step6.Current;
                                    }
                                }
                            }
                        }
                    }
                }
                str1 = (firstNode == null) ? string.Empty : firstNode.Value;
            } else {
                // No differing pair was found, including the case where either path is empty, so
                // the element is written with empty text rather than a copy of the atom-14 value.
                str1 = string.Empty;
            }
        }

        // The element is closed before aw is called, so whatever aw writes follows CfMedico2
        // instead of being nested inside it.
        output.WriteStringUnchecked(str1);
        output.WriteEndElement();
        // The runtime and context navigator are handed on unchanged, and io_id_paziente is passed
        // before codRegione.
        aw(runtime, contextNavigator, io_id_paziente, codRegione);
    }
}
