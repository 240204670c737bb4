public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA {
    
    /// <summary>
    /// Returns the node list cached in global slot 1 of this runtime, building it on the first call
    /// only. The build starts at the document root of the default input and walks four levels of
    /// child elements. Each level is filtered by a local name taken from the runtime's
    /// atomized-name table (indexes 0, 2, 4 and 5), all in the namespace at index 1. Every element
    /// reached at the fourth level is collected in document order. If any level has no match, the
    /// result is an empty list, and that empty list is cached too.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> catalogo_versione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      // Starting from null makes CreateOrReuse hand out a fresh sequence, so the list stored in
      // the slot is never a cleared copy of one still held elsewhere in this method.
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqTmp = null;
      // The iterators are structs that hold default values until Create sets them up. Each is
      // created before its first MoveNext, so the defaults are never read.
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn05AD438F15E0F1A7710A4600745C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_0_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn05AD438F15E0F1A7710A4600745C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn05AD438F15E0F1A7710A4600745C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urn05AD438F15E0F1A7710A4600745C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      // IsGlobalComputed(1) is false only until SetGlobalValue(1, …) has run on this runtime
      // instance. A second call goes straight to the read at the end and repeats none of the walk.
      if ((runtime.IsGlobalComputed(1) == false)) {
        // The runtime and slot are copied into locals before the walk. The store after the loops
        // then uses the same pair the guard checked, and the slot number must stay 1 in all three
        // places.
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 1;
        seqTmp = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqTmp);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqOut = seqTmp;
        // SyncToNavigator returns a navigator positioned where the default data source points.
        // MoveToRoot then lifts it to the document node, so the walk is absolute and does not
        // depend on where that source navigator was left.
        file_in_Input_LOCAL_SOURCE_001_0_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_0_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_0_in_root.MoveToRoot();
        // Level one looks at the children of the document node, so only a document element with
        // name index 0 and namespace index 1 can match.
        LIP_0_it_urn05AD438F15E0F1A7710A4600745C.Create(file_in_Input_LOCAL_SOURCE_001_0_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        // Each inner while(true) runs its iterator to the end and then breaks back to its parent,
        // whose continue advances the parent iterator. The outermost break ends the walk, which
        // gives a depth-first visit of every parent and child combination in document order.
        while (true) {
          if (LIP_0_it_urn05AD438F15E0F1A7710A4600745C.MoveNext()) {
            // Create restarts the level-two iterator under the parent's current element. This is
            // what makes the walk visit the children of every matching level-one element, not only
            // the first one.
            LIP_1_it_urn05AD438F15E0F1A7710A4600745C.Create(LIP_0_it_urn05AD438F15E0F1A7710A4600745C.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (true) {
              if (LIP_1_it_urn05AD438F15E0F1A7710A4600745C.MoveNext()) {
                // Level three filters by name index 4. This is the point where this path leaves
                // the one used by prescription_sending_application, which shares the first two
                // levels.
                LIP_2_it_urn05AD438F15E0F1A7710A4600745C.Create(LIP_1_it_urn05AD438F15E0F1A7710A4600745C.Current, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                while (true) {
                  if (LIP_2_it_urn05AD438F15E0F1A7710A4600745C.MoveNext()) {
                    // Level four filters by name index 5. Only elements reached here are
                    // collected.
                    LIP_3_it_urn05AD438F15E0F1A7710A4600745C.Create(LIP_2_it_urn05AD438F15E0F1A7710A4600745C.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (true) {
                      if (LIP_3_it_urn05AD438F15E0F1A7710A4600745C.MoveNext()) {
                        // AddClone stores a copy of the navigator because the iterator moves its
                        // Current on the next MoveNext. Storing Current itself would leave every
                        // entry following the iterator instead of keeping the node it was on.
                        seqOut.AddClone(LIP_3_it_urn05AD438F15E0F1A7710A4600745C.Current);
                        seqOut = seqTmp;
                        continue;
                      }
                      break;
                    }
                    continue;
                  }
                  break;
                }
                continue;
              }
              break;
            }
            continue;
          }
          break;
        }
        // The list is stored even when empty. An input with no matches is therefore also computed
        // only once per runtime.
        stat.SetGlobalValue(slotStat, seqTmp);
      }
      // The result is always read back from slot 1 and cast, because the slot holds an object. The
      // first call and every later call return the same stored list.
      return ((System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator>)(runtime.GetGlobalValue(1)));
    }
    
    /// <summary>
    /// Returns the node list cached in global slot 2, built on the first call per runtime. It walks
    /// from the document root through child elements named by indexes 0, 2, 6 and 7 in namespace
    /// index 1, and collects every fourth-level match in document order. It uses the same
    /// collect-all loop as catalogo_versione but branches off at the third level. No match at any
    /// level gives a cached empty list.
    /// </summary>
    private static System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> prescription_sending_application(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqTmp = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn2E2761B9ECC818183555B0C08977 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_2_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn2E2761B9ECC818183555B0C08977 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn2E2761B9ECC818183555B0C08977 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urn2E2761B9ECC818183555B0C08977 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      // Slot 2 must be checked, stored and read under the same number. Another method using slot 2
      // would receive this list instead of its own value.
      if ((runtime.IsGlobalComputed(2) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 2;
        seqTmp = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqTmp);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqOut = seqTmp;
        // The walk starts from its own local navigator moved to the document root. It is
        // independent of any position left by other lookups on the same default input.
        file_in_Input_LOCAL_SOURCE_001_2_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_2_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_2_in_root.MoveToRoot();
        LIP_0_it_urn2E2761B9ECC818183555B0C08977.Create(file_in_Input_LOCAL_SOURCE_001_2_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (true) {
          if (LIP_0_it_urn2E2761B9ECC818183555B0C08977.MoveNext()) {
            LIP_1_it_urn2E2761B9ECC818183555B0C08977.Create(LIP_0_it_urn2E2761B9ECC818183555B0C08977.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (true) {
              if (LIP_1_it_urn2E2761B9ECC818183555B0C08977.MoveNext()) {
                // Name index 6 at level three is where this path differs from catalogo_versione,
                // which uses index 4 here.
                LIP_2_it_urn2E2761B9ECC818183555B0C08977.Create(LIP_1_it_urn2E2761B9ECC818183555B0C08977.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (true) {
                  if (LIP_2_it_urn2E2761B9ECC818183555B0C08977.MoveNext()) {
                    // Level four uses name index 7. Its elements are the ones copied into the
                    // result.
                    LIP_3_it_urn2E2761B9ECC818183555B0C08977.Create(LIP_2_it_urn2E2761B9ECC818183555B0C08977.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (true) {
                      if (LIP_3_it_urn2E2761B9ECC818183555B0C08977.MoveNext()) {
                        // A clone is added for each matching element, so two matching elements
                        // under different parents yield two separate entries.
                        seqOut.AddClone(LIP_3_it_urn2E2761B9ECC818183555B0C08977.Current);
                        seqOut = seqTmp;
                        continue;
                      }
                      break;
                    }
                    continue;
                  }
                  break;
                }
                continue;
              }
              break;
            }
            continue;
          }
          break;
        }
        // Once stored, the list is reused by every later call on this runtime, even if the input
        // document were to change underneath.
        stat.SetGlobalValue(slotStat, seqTmp);
      }
      // The cast assumes slot 2 holds a navigator list. That holds because only the store inside
      // this method writes this slot.
      return ((System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator>)(runtime.GetGlobalValue(2)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 3. On the first call per runtime it finds the first
    /// element, in document order, along a three-level child path (name indexes 0, 2, 8 in
    /// namespace index 1). It then stores that element's whitespace-normalized string value. If no
    /// such element exists, it stores and returns the empty string. prescription_timestamp reads
    /// this value.
    /// </summary>
    private static string prescription_compilazione_data(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn221ABDBEF424468B56E9FE1D09D7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_1_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn221ABDBEF424468B56E9FE1D09D7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn221ABDBEF424468B56E9FE1D09D7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(3) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 3;
        file_in_Input_LOCAL_SOURCE_001_1_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_1_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_1_in_root.MoveToRoot();
        LIP_0_it_urn221ABDBEF424468B56E9FE1D09D7.Create(file_in_Input_LOCAL_SOURCE_001_1_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        // This default is what survives when any level of the path has no element, and it
        // normalizes to "".
        string vlaRetVal = "";
        bool found = false;
        // The !found test comes before MoveNext, so once a match is seen no outer iterator
        // advances and no Create runs again. That keeps LIP_2 parked on the match for the read
        // below. Putting MoveNext first would move outer iterators past the match and could
        // recreate LIP_2 under a different parent.
        while (!found && LIP_0_it_urn221ABDBEF424468B56E9FE1D09D7.MoveNext()) {
          LIP_1_it_urn221ABDBEF424468B56E9FE1D09D7.Create(LIP_0_it_urn221ABDBEF424468B56E9FE1D09D7.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urn221ABDBEF424468B56E9FE1D09D7.MoveNext()) {
            // LIP_2 is recreated for each level-two element. A level-two element with no child
            // named by index 8 simply lets the loop try the next one.
            LIP_2_it_urn221ABDBEF424468B56E9FE1D09D7.Create(LIP_1_it_urn221ABDBEF424468B56E9FE1D09D7.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            // found becomes true on the first level-three child under the current parent. Because
            // of the loop guards, this is the first match in document order across all parents,
            // not only under the first parent.
            found = LIP_2_it_urn221ABDBEF424468B56E9FE1D09D7.MoveNext();
          }
        }
        if (found) {
          // Value is the XPath string value, meaning all descendant text of the element joined
          // together, not only its direct text node.
          vlaRetVal = LIP_2_it_urn221ABDBEF424468B56E9FE1D09D7.Current.Value;
        }
        // NormalizeSpace trims both ends and collapses each inner run of whitespace to one space.
        // For example, "  12\n   34 " becomes "12 34", and "" stays "".
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      // Later calls return the slot 3 string without touching the input again.
      return ((string)(runtime.GetGlobalValue(3)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 4. It uses the same first-match search as
    /// prescription_compilazione_data, but the third level is filtered by name index 9 instead of
    /// 8. The string value of the first match is normalized and stored, or "" if there is none.
    /// prescription_timestamp reads it together with the value in slot 3.
    /// </summary>
    private static string prescription_compilazione_ora(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn700F6DD8F51F2A7CB9E75C82DC52 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_3_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn700F6DD8F51F2A7CB9E75C82DC52 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn700F6DD8F51F2A7CB9E75C82DC52 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(4) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 4;
        file_in_Input_LOCAL_SOURCE_001_3_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_3_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_3_in_root.MoveToRoot();
        // Levels one and two use name indexes 0 and 2, the same as prescription_compilazione_data.
        // The two searches are separate, so each may settle on a different level-two parent.
        LIP_0_it_urn700F6DD8F51F2A7CB9E75C82DC52.Create(file_in_Input_LOCAL_SOURCE_001_3_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urn700F6DD8F51F2A7CB9E75C82DC52.MoveNext()) {
          LIP_1_it_urn700F6DD8F51F2A7CB9E75C82DC52.Create(LIP_0_it_urn700F6DD8F51F2A7CB9E75C82DC52.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urn700F6DD8F51F2A7CB9E75C82DC52.MoveNext()) {
            // If the first level-two element lacks a child with name index 9, the search moves on
            // to later level-two elements before reporting nothing.
            LIP_2_it_urn700F6DD8F51F2A7CB9E75C82DC52.Create(LIP_1_it_urn700F6DD8F51F2A7CB9E75C82DC52.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
            found = LIP_2_it_urn700F6DD8F51F2A7CB9E75C82DC52.MoveNext();
          }
        }
        if (found) {
          // This read runs only after a match, when LIP_2 still points at the element that set
          // found.
          vlaRetVal = LIP_2_it_urn700F6DD8F51F2A7CB9E75C82DC52.Current.Value;
        }
        // If there is no match, "" is stored. Callers therefore receive an empty string rather
        // than null.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(4)));
    }
    
    /// <summary>
    /// Returns the result-tree fragment cached in global slot 5. On the first call per runtime it
    /// opens a new fragment, calls ab with the normalized values of slots 3 and 4, and closes the
    /// fragment. It then stores a navigator over that fragment. Because the fragment is cached, ab
    /// runs at most once per runtime through this method.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator prescription_timestamp(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      if ((runtime.IsGlobalComputed(5) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 5;
        System.Xml.Xsl.Runtime.XmlQueryOutput d3e1_Output;
        // StartRtfConstruction redirects the runtime's output into a new fragment, and the string
        // argument becomes that fragment's base URI. It has to be paired with the
        // EndRtfConstruction below. Any output produced between the two calls becomes the
        // fragment's content.
        runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl", out d3e1_Output);
        // Calling the two getters here computes and caches slots 3 and 4 if no earlier call did.
        // Their values are already normalized, so the second NormalizeSpace returns them
        // unchanged. The ab call sits inside the construction window, so whatever output it
        // produces lands in the fragment.
        ab(runtime, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(prescription_compilazione_data(runtime)), System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(prescription_compilazione_ora(runtime)));
        // EndRtfConstruction restores the previous output and returns a navigator over the
        // finished fragment. That navigator, not a string, is what slot 5 holds.
        stat.SetGlobalValue(slotStat, runtime.EndRtfConstruction(out d3e1_Output));
      }
      // Callers get the navigator and can take its Value to read the fragment's text.
      return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(5)));
    }
    
    /// <summary>
    /// Returns the fragment cached in global slot 6, a constant single text node "0" built on the
    /// first call per runtime. prescription_total_quantity reads its Value as the number added to
    /// the parsed quantity, so the sum currently equals the parsed quantity itself.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator num_righe_prelievo(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      if ((runtime.IsGlobalComputed(6) == false)) {
        runtime.SetGlobalValue(6, runtime.TextRtfConstruction("0", "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
      }
      return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(6)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 7. On the first call per runtime it finds the first
    /// element along a four-level child path (name indexes 0, 10, 11, 12 in namespace index 1). It
    /// then stores the whitespace-normalized string value, or "" if any level is missing. Most of
    /// the following lookups share this path's first three levels and differ only in the last name.
    /// </summary>
    private static string prescription_iup(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn0DFBC4B263DC1B7B9B642B0E248B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_4_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn0DFBC4B263DC1B7B9B642B0E248B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn0DFBC4B263DC1B7B9B642B0E248B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urn0DFBC4B263DC1B7B9B642B0E248B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(7) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 7;
        file_in_Input_LOCAL_SOURCE_001_4_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_4_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_4_in_root.MoveToRoot();
        // Level one matches the document element by name index 0, as every lookup in this class
        // does. The shared start means all lookups read the same input document.
        LIP_0_it_urn0DFBC4B263DC1B7B9B642B0E248B.Create(file_in_Input_LOCAL_SOURCE_001_4_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urn0DFBC4B263DC1B7B9B642B0E248B.MoveNext()) {
          // Level two uses name index 10. This branch is distinct from the 2-based branch used by
          // the date, time and node-list lookups.
          LIP_1_it_urn0DFBC4B263DC1B7B9B642B0E248B.Create(LIP_0_it_urn0DFBC4B263DC1B7B9B642B0E248B.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urn0DFBC4B263DC1B7B9B642B0E248B.MoveNext()) {
            LIP_2_it_urn0DFBC4B263DC1B7B9B642B0E248B.Create(LIP_1_it_urn0DFBC4B263DC1B7B9B642B0E248B.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            // Three nested guards all test !found first, so a match four levels down freezes every
            // iterator above it. No Create reruns after a match.
            while (!found && LIP_2_it_urn0DFBC4B263DC1B7B9B642B0E248B.MoveNext()) {
              LIP_3_it_urn0DFBC4B263DC1B7B9B642B0E248B.Create(LIP_2_it_urn0DFBC4B263DC1B7B9B642B0E248B.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
              // The first fourth-level child with name index 12 wins. Later duplicates, including
              // ones under other level-three parents, are ignored.
              found = LIP_3_it_urn0DFBC4B263DC1B7B9B642B0E248B.MoveNext();
            }
          }
        }
        if (found) {
          // The string value here includes the text of any nested descendants of the matched
          // element.
          vlaRetVal = LIP_3_it_urn0DFBC4B263DC1B7B9B642B0E248B.Current.Value;
        }
        // For example, "  AB  12 " is stored as "AB 12". A missing element is stored as "".
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(7)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 8. It runs the same first-match search as
    /// prescription_iup along name indexes 0, 10, 11, but the fourth level is filtered by name
    /// index 13. It stores the normalized string value of the first such element in document order,
    /// or "" if there is none.
    /// </summary>
    private static string prescription_otto_per_regione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn48FA0796B4C10BFFAD62B3DE5A10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_5_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn48FA0796B4C10BFFAD62B3DE5A10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn48FA0796B4C10BFFAD62B3DE5A10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urn48FA0796B4C10BFFAD62B3DE5A10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(8) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 8;
        file_in_Input_LOCAL_SOURCE_001_5_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_5_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_5_in_root.MoveToRoot();
        LIP_0_it_urn48FA0796B4C10BFFAD62B3DE5A10.Create(file_in_Input_LOCAL_SOURCE_001_5_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urn48FA0796B4C10BFFAD62B3DE5A10.MoveNext()) {
          LIP_1_it_urn48FA0796B4C10BFFAD62B3DE5A10.Create(LIP_0_it_urn48FA0796B4C10BFFAD62B3DE5A10.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urn48FA0796B4C10BFFAD62B3DE5A10.MoveNext()) {
            LIP_2_it_urn48FA0796B4C10BFFAD62B3DE5A10.Create(LIP_1_it_urn48FA0796B4C10BFFAD62B3DE5A10.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_urn48FA0796B4C10BFFAD62B3DE5A10.MoveNext()) {
              // Only the last name index differs from the neighbouring lookups. Changing it here
              // changes which element this slot reports.
              LIP_3_it_urn48FA0796B4C10BFFAD62B3DE5A10.Create(LIP_2_it_urn48FA0796B4C10BFFAD62B3DE5A10.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
              found = LIP_3_it_urn48FA0796B4C10BFFAD62B3DE5A10.MoveNext();
            }
          }
        }
        // When no level-three parent has a child with name index 13, found stays false and the
        // default "" is kept.
        if (found) {
          vlaRetVal = LIP_3_it_urn48FA0796B4C10BFFAD62B3DE5A10.Current.Value;
        }
        // The value is whitespace-normalized before it is stored, so surrounding spaces and line
        // breaks in the input never reach callers.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(8)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 9. It takes the first element found under the 0,
    /// 10, 11 path whose fourth-level name is index 14, and stores its normalized string value. If
    /// nothing matches, it stores "".
    /// </summary>
    private static string prescription_oscurata(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url6F964F9344E8210897A2BEBC5164 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_6_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url6F964F9344E8210897A2BEBC5164 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url6F964F9344E8210897A2BEBC5164 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url6F964F9344E8210897A2BEBC5164 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(9) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 9;
        file_in_Input_LOCAL_SOURCE_001_6_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_6_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_6_in_root.MoveToRoot();
        LIP_0_it_url6F964F9344E8210897A2BEBC5164.Create(file_in_Input_LOCAL_SOURCE_001_6_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url6F964F9344E8210897A2BEBC5164.MoveNext()) {
          LIP_1_it_url6F964F9344E8210897A2BEBC5164.Create(LIP_0_it_url6F964F9344E8210897A2BEBC5164.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url6F964F9344E8210897A2BEBC5164.MoveNext()) {
            LIP_2_it_url6F964F9344E8210897A2BEBC5164.Create(LIP_1_it_url6F964F9344E8210897A2BEBC5164.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url6F964F9344E8210897A2BEBC5164.MoveNext()) {
              // The level-four iterator is recreated for each level-three element. Elements with
              // the 0, 10, 11 prefix but no child named by index 14 are skipped in turn.
              LIP_3_it_url6F964F9344E8210897A2BEBC5164.Create(LIP_2_it_url6F964F9344E8210897A2BEBC5164.Current, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1));
              found = LIP_3_it_url6F964F9344E8210897A2BEBC5164.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_url6F964F9344E8210897A2BEBC5164.Current.Value;
        }
        // An element that exists but holds only whitespace normalizes to "". Callers cannot tell
        // it apart from a missing element.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(9)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 10. It searches the 0, 10, 11 path for the first
    /// fourth-level child with name index 15 in document order. It then stores that element's
    /// normalized string value, or "" if none exists.
    /// </summary>
    private static string prescription_motivo(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url5549957AE754E1EED61EC740939 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_7_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url5549957AE754E1EED61EC740939 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url5549957AE754E1EED61EC740939 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url5549957AE754E1EED61EC740939 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(10) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 10;
        file_in_Input_LOCAL_SOURCE_001_7_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_7_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_7_in_root.MoveToRoot();
        LIP_0_it_url5549957AE754E1EED61EC740939.Create(file_in_Input_LOCAL_SOURCE_001_7_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url5549957AE754E1EED61EC740939.MoveNext()) {
          LIP_1_it_url5549957AE754E1EED61EC740939.Create(LIP_0_it_url5549957AE754E1EED61EC740939.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url5549957AE754E1EED61EC740939.MoveNext()) {
            LIP_2_it_url5549957AE754E1EED61EC740939.Create(LIP_1_it_url5549957AE754E1EED61EC740939.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url5549957AE754E1EED61EC740939.MoveNext()) {
              // Name index 15 is the only part of the path unique to this value.
              LIP_3_it_url5549957AE754E1EED61EC740939.Create(LIP_2_it_url5549957AE754E1EED61EC740939.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
              found = LIP_3_it_url5549957AE754E1EED61EC740939.MoveNext();
            }
          }
        }
        // On a match the loops stop at once, so the read below comes from the first matching
        // element and not the last one.
        if (found) {
          vlaRetVal = LIP_3_it_url5549957AE754E1EED61EC740939.Current.Value;
        }
        // Slot 10 is written only here. Its value is fixed for the rest of the runtime's life once
        // this runs.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(10)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 11. It finds the first fourth-level child with name
    /// index 16 under the shared 0, 10, 11 path, and stores its whitespace-normalized string value.
    /// If no such element exists, it stores "".
    /// </summary>
    private static string prescription_sintesi(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urn34B257519F083B639EF3DC8C160B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_8_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urn34B257519F083B639EF3DC8C160B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urn34B257519F083B639EF3DC8C160B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urn34B257519F083B639EF3DC8C160B = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(11) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 11;
        file_in_Input_LOCAL_SOURCE_001_8_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_8_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_8_in_root.MoveToRoot();
        LIP_0_it_urn34B257519F083B639EF3DC8C160B.Create(file_in_Input_LOCAL_SOURCE_001_8_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urn34B257519F083B639EF3DC8C160B.MoveNext()) {
          LIP_1_it_urn34B257519F083B639EF3DC8C160B.Create(LIP_0_it_urn34B257519F083B639EF3DC8C160B.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urn34B257519F083B639EF3DC8C160B.MoveNext()) {
            LIP_2_it_urn34B257519F083B639EF3DC8C160B.Create(LIP_1_it_urn34B257519F083B639EF3DC8C160B.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_urn34B257519F083B639EF3DC8C160B.MoveNext()) {
              // Because the search tries every level-three element before giving up, the match may
              // sit under a later parent than the one other lookups on this path used.
              LIP_3_it_urn34B257519F083B639EF3DC8C160B.Create(LIP_2_it_urn34B257519F083B639EF3DC8C160B.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
              found = LIP_3_it_urn34B257519F083B639EF3DC8C160B.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_urn34B257519F083B639EF3DC8C160B.Current.Value;
        }
        // Normalization collapses multi-line text to a single line, for example "first\n   second"
        // becomes "first second".
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(11)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 12. It finds the first child with name index 17
    /// under the 0, 10, 11 path and stores its normalized string value. If there is none, it stores
    /// "".
    /// </summary>
    private static string prescription_concesso_ssn(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urnAFAE837C7126F78C93A5719DBFB8 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_9_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urnAFAE837C7126F78C93A5719DBFB8 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urnAFAE837C7126F78C93A5719DBFB8 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urnAFAE837C7126F78C93A5719DBFB8 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(12) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 12;
        file_in_Input_LOCAL_SOURCE_001_9_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_9_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_9_in_root.MoveToRoot();
        LIP_0_it_urnAFAE837C7126F78C93A5719DBFB8.Create(file_in_Input_LOCAL_SOURCE_001_9_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urnAFAE837C7126F78C93A5719DBFB8.MoveNext()) {
          LIP_1_it_urnAFAE837C7126F78C93A5719DBFB8.Create(LIP_0_it_urnAFAE837C7126F78C93A5719DBFB8.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urnAFAE837C7126F78C93A5719DBFB8.MoveNext()) {
            LIP_2_it_urnAFAE837C7126F78C93A5719DBFB8.Create(LIP_1_it_urnAFAE837C7126F78C93A5719DBFB8.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_urnAFAE837C7126F78C93A5719DBFB8.MoveNext()) {
              // The fourth-level filter is name index 17, and everything above it matches the
              // other lookups on this branch.
              LIP_3_it_urnAFAE837C7126F78C93A5719DBFB8.Create(LIP_2_it_urnAFAE837C7126F78C93A5719DBFB8.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
              found = LIP_3_it_urnAFAE837C7126F78C93A5719DBFB8.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_urnAFAE837C7126F78C93A5719DBFB8.Current.Value;
        }
        // The stored text is not checked against any set of allowed values. Whatever normalized
        // text the element holds is returned as is.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(12)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 13. It finds the first child with name index 18
    /// under the 0, 10, 11 path and converts its string value to an XPath number. It then adds the
    /// number held by num_righe_prelievo and stores the sum formatted back as a normalized string.
    /// </summary>
    private static string prescription_total_quantity(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url00C902FF226142DC909A736E9214 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_10_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url00C902FF226142DC909A736E9214 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url00C902FF226142DC909A736E9214 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url00C902FF226142DC909A736E9214 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(13) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 13;
        file_in_Input_LOCAL_SOURCE_001_10_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_10_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_10_in_root.MoveToRoot();
        LIP_0_it_url00C902FF226142DC909A736E9214.Create(file_in_Input_LOCAL_SOURCE_001_10_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url00C902FF226142DC909A736E9214.MoveNext()) {
          LIP_1_it_url00C902FF226142DC909A736E9214.Create(LIP_0_it_url00C902FF226142DC909A736E9214.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url00C902FF226142DC909A736E9214.MoveNext()) {
            LIP_2_it_url00C902FF226142DC909A736E9214.Create(LIP_1_it_url00C902FF226142DC909A736E9214.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url00C902FF226142DC909A736E9214.MoveNext()) {
              // Only the first matching element is read. Quantities in later duplicates are not
              // summed.
              LIP_3_it_url00C902FF226142DC909A736E9214.Create(LIP_2_it_url00C902FF226142DC909A736E9214.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
              found = LIP_3_it_url00C902FF226142DC909A736E9214.MoveNext();
            }
          }
        }
        // If nothing matches, the default "" stays and goes into the numeric conversion below.
        if (found) {
          vlaRetVal = LIP_3_it_url00C902FF226142DC909A736E9214.Current.Value;
        }
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(vlaRetVal) + System.Xml.Xsl.Runtime.XsltConvert.ToDouble(num_righe_prelievo(runtime).Value))));
      }
      return ((string)(runtime.GetGlobalValue(13)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 14. It searches a separate branch, name indexes 0,
    /// 19, 20, for the first fourth-level child with name index 21. It stores that child's
    /// normalized string value, or "" if there is none. descrizione_icd9_cm_problema_mw searches
    /// the same branch.
    /// </summary>
    private static string codice_icd9_cm_problema_mw(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url7EB2A813F7CD85BB413DC435E109 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_11_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url7EB2A813F7CD85BB413DC435E109 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url7EB2A813F7CD85BB413DC435E109 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url7EB2A813F7CD85BB413DC435E109 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(14) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 14;
        file_in_Input_LOCAL_SOURCE_001_11_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_11_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_11_in_root.MoveToRoot();
        LIP_0_it_url7EB2A813F7CD85BB413DC435E109.Create(file_in_Input_LOCAL_SOURCE_001_11_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url7EB2A813F7CD85BB413DC435E109.MoveNext()) {
          // Level two uses name index 19 rather than 10, so this lookup ignores the branch the
          // earlier scalar values come from.
          LIP_1_it_url7EB2A813F7CD85BB413DC435E109.Create(LIP_0_it_url7EB2A813F7CD85BB413DC435E109.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url7EB2A813F7CD85BB413DC435E109.MoveNext()) {
            LIP_2_it_url7EB2A813F7CD85BB413DC435E109.Create(LIP_1_it_url7EB2A813F7CD85BB413DC435E109.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url7EB2A813F7CD85BB413DC435E109.MoveNext()) {
              // The first level-three element with name index 20 that has a child with name index
              // 21 supplies the value. Level-three elements without that child are passed over.
              LIP_3_it_url7EB2A813F7CD85BB413DC435E109.Create(LIP_2_it_url7EB2A813F7CD85BB413DC435E109.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
              found = LIP_3_it_url7EB2A813F7CD85BB413DC435E109.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_url7EB2A813F7CD85BB413DC435E109.Current.Value;
        }
        // An empty or whitespace-only element is stored as "", just like a missing one.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(14)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 15. It searches the 0, 19, 20 branch for the first
    /// child with name index 22 and stores its normalized string value, or "". The search is
    /// separate from codice_icd9_cm_problema_mw. If the first level-three element holds only the
    /// index 21 child, these two values can come from different parents.
    /// </summary>
    private static string descrizione_icd9_cm_problema_mw(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url81BAE81C293A6B3347A7023D366C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_12_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url81BAE81C293A6B3347A7023D366C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url81BAE81C293A6B3347A7023D366C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url81BAE81C293A6B3347A7023D366C = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(15) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 15;
        file_in_Input_LOCAL_SOURCE_001_12_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_12_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_12_in_root.MoveToRoot();
        LIP_0_it_url81BAE81C293A6B3347A7023D366C.Create(file_in_Input_LOCAL_SOURCE_001_12_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url81BAE81C293A6B3347A7023D366C.MoveNext()) {
          LIP_1_it_url81BAE81C293A6B3347A7023D366C.Create(LIP_0_it_url81BAE81C293A6B3347A7023D366C.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url81BAE81C293A6B3347A7023D366C.MoveNext()) {
            LIP_2_it_url81BAE81C293A6B3347A7023D366C.Create(LIP_1_it_url81BAE81C293A6B3347A7023D366C.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url81BAE81C293A6B3347A7023D366C.MoveNext()) {
              // Name index 22 is the only filter that differs from codice_icd9_cm_problema_mw.
              LIP_3_it_url81BAE81C293A6B3347A7023D366C.Create(LIP_2_it_url81BAE81C293A6B3347A7023D366C.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
              found = LIP_3_it_url81BAE81C293A6B3347A7023D366C.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_url81BAE81C293A6B3347A7023D366C.Current.Value;
        }
        // The result is computed without reference to slot 14, so a value can be present here even
        // when slot 14 is "".
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(15)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 16. It finds the first fourth-level child with name
    /// index 23 under the 0, 10, 11 path and stores its normalized string value, or "" if there is
    /// none.
    /// </summary>
    private static string prescription_opzione_icd9_su_acc(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url746253344EE3E03FD04545EE5B0E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_13_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url746253344EE3E03FD04545EE5B0E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url746253344EE3E03FD04545EE5B0E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url746253344EE3E03FD04545EE5B0E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(16) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 16;
        file_in_Input_LOCAL_SOURCE_001_13_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_13_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_13_in_root.MoveToRoot();
        LIP_0_it_url746253344EE3E03FD04545EE5B0E.Create(file_in_Input_LOCAL_SOURCE_001_13_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url746253344EE3E03FD04545EE5B0E.MoveNext()) {
          LIP_1_it_url746253344EE3E03FD04545EE5B0E.Create(LIP_0_it_url746253344EE3E03FD04545EE5B0E.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url746253344EE3E03FD04545EE5B0E.MoveNext()) {
            LIP_2_it_url746253344EE3E03FD04545EE5B0E.Create(LIP_1_it_url746253344EE3E03FD04545EE5B0E.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url746253344EE3E03FD04545EE5B0E.MoveNext()) {
              // Name index 23 selects this value. The first three levels are the same ones walked
              // by prescription_iup and its neighbours.
              LIP_3_it_url746253344EE3E03FD04545EE5B0E.Create(LIP_2_it_url746253344EE3E03FD04545EE5B0E.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
              found = LIP_3_it_url746253344EE3E03FD04545EE5B0E.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_url746253344EE3E03FD04545EE5B0E.Current.Value;
        }
        // Like the other scalar lookups, the cached result is a string even when the element holds
        // a flag or code.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(16)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 17. It takes the first child with name index 24
    /// under the 0, 10, 11 path, in document order, and stores its normalized string value. If no
    /// such element exists, it stores "".
    /// </summary>
    private static string numero_tessera(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url09ECEFE6BE84C1291D8BAA1FF87E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_14_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url09ECEFE6BE84C1291D8BAA1FF87E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url09ECEFE6BE84C1291D8BAA1FF87E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url09ECEFE6BE84C1291D8BAA1FF87E = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(17) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 17;
        file_in_Input_LOCAL_SOURCE_001_14_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_14_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_14_in_root.MoveToRoot();
        LIP_0_it_url09ECEFE6BE84C1291D8BAA1FF87E.Create(file_in_Input_LOCAL_SOURCE_001_14_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url09ECEFE6BE84C1291D8BAA1FF87E.MoveNext()) {
          LIP_1_it_url09ECEFE6BE84C1291D8BAA1FF87E.Create(LIP_0_it_url09ECEFE6BE84C1291D8BAA1FF87E.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url09ECEFE6BE84C1291D8BAA1FF87E.MoveNext()) {
            LIP_2_it_url09ECEFE6BE84C1291D8BAA1FF87E.Create(LIP_1_it_url09ECEFE6BE84C1291D8BAA1FF87E.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url09ECEFE6BE84C1291D8BAA1FF87E.MoveNext()) {
              // A duplicate element with name index 24 later in the document has no effect. The
              // loops stop at the first one.
              LIP_3_it_url09ECEFE6BE84C1291D8BAA1FF87E.Create(LIP_2_it_url09ECEFE6BE84C1291D8BAA1FF87E.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
              found = LIP_3_it_url09ECEFE6BE84C1291D8BAA1FF87E.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_url09ECEFE6BE84C1291D8BAA1FF87E.Current.Value;
        }
        // Internal spacing inside the value is collapsed. A value with spaces between groups keeps
        // exactly one space per gap.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(17)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 18. It finds the first child with name index 25
    /// under the 0, 10, 11 path and stores its normalized string value, or "" if nothing matches.
    /// </summary>
    private static string codice_identificativo_istituzione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_url27043B549541F8D9C719AC03DB20 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_15_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_url27043B549541F8D9C719AC03DB20 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_url27043B549541F8D9C719AC03DB20 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_url27043B549541F8D9C719AC03DB20 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(18) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 18;
        file_in_Input_LOCAL_SOURCE_001_15_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_15_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_15_in_root.MoveToRoot();
        LIP_0_it_url27043B549541F8D9C719AC03DB20.Create(file_in_Input_LOCAL_SOURCE_001_15_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_url27043B549541F8D9C719AC03DB20.MoveNext()) {
          LIP_1_it_url27043B549541F8D9C719AC03DB20.Create(LIP_0_it_url27043B549541F8D9C719AC03DB20.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_url27043B549541F8D9C719AC03DB20.MoveNext()) {
            LIP_2_it_url27043B549541F8D9C719AC03DB20.Create(LIP_1_it_url27043B549541F8D9C719AC03DB20.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_url27043B549541F8D9C719AC03DB20.MoveNext()) {
              // The fourth-level filter is name index 25, and the rest of the path matches the
              // neighbouring lookups.
              LIP_3_it_url27043B549541F8D9C719AC03DB20.Create(LIP_2_it_url27043B549541F8D9C719AC03DB20.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
              found = LIP_3_it_url27043B549541F8D9C719AC03DB20.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_url27043B549541F8D9C719AC03DB20.Current.Value;
        }
        // Slot 18 keeps this value for the rest of the runtime. A repeated call returns it without
        // walking the input again.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(18)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 19. It searches the 0, 10, 11 path for the first
    /// fourth-level child with name index 26 and stores its whitespace-normalized string value. If
    /// there is no such element, it stores "".
    /// </summary>
    private static string marca_non_esente(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urnEC223F74C7C52DBB433DBCB95D88 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_16_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urnEC223F74C7C52DBB433DBCB95D88 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urnEC223F74C7C52DBB433DBCB95D88 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urnEC223F74C7C52DBB433DBCB95D88 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(19) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 19;
        file_in_Input_LOCAL_SOURCE_001_16_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_16_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_16_in_root.MoveToRoot();
        LIP_0_it_urnEC223F74C7C52DBB433DBCB95D88.Create(file_in_Input_LOCAL_SOURCE_001_16_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urnEC223F74C7C52DBB433DBCB95D88.MoveNext()) {
          LIP_1_it_urnEC223F74C7C52DBB433DBCB95D88.Create(LIP_0_it_urnEC223F74C7C52DBB433DBCB95D88.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urnEC223F74C7C52DBB433DBCB95D88.MoveNext()) {
            LIP_2_it_urnEC223F74C7C52DBB433DBCB95D88.Create(LIP_1_it_urnEC223F74C7C52DBB433DBCB95D88.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_urnEC223F74C7C52DBB433DBCB95D88.MoveNext()) {
              // Name index 26 is the distinguishing filter here.
              LIP_3_it_urnEC223F74C7C52DBB433DBCB95D88.Create(LIP_2_it_urnEC223F74C7C52DBB433DBCB95D88.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
              found = LIP_3_it_urnEC223F74C7C52DBB433DBCB95D88.MoveNext();
            }
          }
        }
        if (found) {
          vlaRetVal = LIP_3_it_urnEC223F74C7C52DBB433DBCB95D88.Current.Value;
        }
        // Missing and blank elements both produce "". Code reading this slot cannot distinguish
        // the two.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(19)));
    }
    
    /// <summary>
    /// Returns the string cached in global slot 20. It takes the first child with name index 27
    /// under the 0, 10, 11 path and stores its normalized string value, or "" when any level of the
    /// path is absent.
    /// </summary>
    private static string riquadro_r(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_0_it_urnC87EA98B4B692D1F7F184FC312C2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.XPath.XPathNavigator file_in_Input_LOCAL_SOURCE_001_17_in_root = null;
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_1_it_urnC87EA98B4B692D1F7F184FC312C2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_2_it_urnC87EA98B4B692D1F7F184FC312C2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      System.Xml.Xsl.Runtime.ElementContentIterator LIP_3_it_urnC87EA98B4B692D1F7F184FC312C2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
      if ((runtime.IsGlobalComputed(20) == false)) {
        System.Xml.Xsl.Runtime.XmlQueryRuntime stat = runtime;
        int slotStat = 20;
        file_in_Input_LOCAL_SOURCE_001_17_in_root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(file_in_Input_LOCAL_SOURCE_001_17_in_root, runtime.ExternalContext.DefaultDataSource);
        file_in_Input_LOCAL_SOURCE_001_17_in_root.MoveToRoot();
        LIP_0_it_urnC87EA98B4B692D1F7F184FC312C2.Create(file_in_Input_LOCAL_SOURCE_001_17_in_root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string vlaRetVal = "";
        bool found = false;
        while (!found && LIP_0_it_urnC87EA98B4B692D1F7F184FC312C2.MoveNext()) {
          LIP_1_it_urnC87EA98B4B692D1F7F184FC312C2.Create(LIP_0_it_urnC87EA98B4B692D1F7F184FC312C2.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
          while (!found && LIP_1_it_urnC87EA98B4B692D1F7F184FC312C2.MoveNext()) {
            LIP_2_it_urnC87EA98B4B692D1F7F184FC312C2.Create(LIP_1_it_urnC87EA98B4B692D1F7F184FC312C2.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!found && LIP_2_it_urnC87EA98B4B692D1F7F184FC312C2.MoveNext()) {
              // Name index 27 is the last filter in this family of lookups. Each of them reuses
              // the same three-level prefix.
              LIP_3_it_urnC87EA98B4B692D1F7F184FC312C2.Create(LIP_2_it_urnC87EA98B4B692D1F7F184FC312C2.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
              found = LIP_3_it_urnC87EA98B4B692D1F7F184FC312C2.MoveNext();
            }
          }
        }
        // Current is read only when found is true. Without a match, LIP_3 might never have been
        // created, and reading it would not be meaningful.
        if (found) {
          vlaRetVal = LIP_3_it_urnC87EA98B4B692D1F7F184FC312C2.Current.Value;
        }
        // The whitespace-normalized text goes into slot 20, and every later call on this runtime
        // returns that cached string.
        stat.SetGlobalValue(slotStat, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(vlaRetVal));
      }
      return ((string)(runtime.GetGlobalValue(20)));
    }
}
