#pragma warning disable 1591

/// <summary>
///Transformation template to convert a PUBL_IMPEGNATIVA from MilleWin to DEMAT_TOSCANA</summary>
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    
    /// <summary>
    /// Reads only descendants of context, reached through child-element steps, and writes to
    /// runtime.Output. It expects that output to be at a point where a new element may start. Every
    /// lookup uses the same namespace, the runtime's atomized name at index 1, combined with a
    /// different local-name index, so changing one index changes only the path that uses it.
    /// Missing elements never throw: first-value lookups fall back to an empty string and existence
    /// tests fall back to false.
    /// </summary>
    private static void b(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
        // Each lookup path has its own set of child-element iterators, one per step. They start as
        // default values and are only usable after Create is called with a parent navigator and a
        // name pair. Create resets an iterator, so reusing one inside a nested loop restarts it
        // for the new parent.
        System.Xml.Xsl.Runtime.ElementContentIterator unitLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator unitLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator unitLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator unitLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator unitLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator unitLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator idLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator idLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator idLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator catalogCheckLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator catalogCheckLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator catalogCheckLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator catalogLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator catalogLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator catalogLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator versionCheckLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator versionCheckLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator versionCheckLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator versionLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator versionLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator versionLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator categoryCheckLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator categoryCheckLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator categoryCheckLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator categoryLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator categoryLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator categoryLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorTypeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorTypeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorTypeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorTypeLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator noteLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator noteLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator noteLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The node sequences start as null, and XmlQueryNodeSequence.CreateOrReuse allocates them
        // the first time they are needed. They collect clones of matching nodes before those nodes
        // are handed to the helper methods.
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence problemNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator problemLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator problemLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator problemLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator problemName = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence problemListNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator plainDescriptionLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plainDescriptionLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plainDescriptionLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator pharmaLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator pharmaLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator pharmaLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialistLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialistLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialistLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator transportLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator transportLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator transportLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator ambulanceLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator ambulanceLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator ambulanceLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rehabLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rehabLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rehabLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator aidsLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator aidsLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator aidsLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator itemCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator itemCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator itemCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator admissionLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator admissionLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator admissionLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator flaggedLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator flaggedLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator flaggedLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator flaggedCodeCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator flaggedCode = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator flaggedAltCode = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator mainDiagnosisLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator mainDiagnosisLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator mainDiagnosisLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator prescriptionNoteLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator prescriptionNoteLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator prescriptionNoteLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator typeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator typeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator typeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherIdLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherIdLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherIdLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherIdLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherIdLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorIdLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorIdLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorIdLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorIdLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorIdLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator doctorCodeLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator exemptionCheckLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator exemptionCheckLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence exemptionNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator exemptionLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator exemptionLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence sectionNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator sectionLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator sectionLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence extraNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator extraLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator extraLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentHl7Level1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentHl7Level2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentHl7Level3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefHl7Level1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefHl7Level2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefHl7Level3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredHl7Level1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredHl7Level2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredHl7Level3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedHl7Level1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedHl7Level2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedHl7Level3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentAbbrevLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentAbbrevLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator urgentAbbrevLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefAbbrevLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefAbbrevLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator briefAbbrevLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredAbbrevLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredAbbrevLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator deferredAbbrevLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedAbbrevLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedAbbrevLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator plannedAbbrevLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator suggestedTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator suggestedTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator suggestedTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator hospitalTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator hospitalTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator hospitalTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherReasonTextLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherReasonTextLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherReasonTextLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator suggestedCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator suggestedCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator suggestedCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator hospitalCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator hospitalCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator hospitalCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherReasonCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherReasonCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator otherReasonCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // This variable is not fixed. Each StartRtfConstruction swaps it to a fragment builder
        // through its out parameter, and each EndRtfConstruction swaps it back. Anything that must
        // reach the real document has to be written only while no fragment is open.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Opens the root element with prefix p. It stays open for the rest of the method and is
        // closed by the final WriteEndElement, so realmCode and everything written later become
        // its children.
        output.WriteStartElement("p", "ClinicalDocument", "urn:hl7-org:v3epre");
        // Declares the default namespace and the xsi prefix on the root. Descendants written later
        // can use either of them without declaring it again.
        output.WriteNamespaceDeclaration("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // A fixed text fragment that is never read from input. It is later spliced between fixed
        // dotted prefixes and suffixes to build several identifier strings passed to n.
        System.Xml.XPath.XPathNavigator regionCode = runtime.TextRtfConstruction("90", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Only another reference to the same runtime, used to build the fragment for this value.
        // All of the per-value runtime locals below work the same way.
        System.Xml.Xsl.Runtime.XmlQueryRuntime unitRuntime = runtime;
        // First-value lookup pattern, used throughout: nested loops walk the name chain at indexes
        // 0, 2, 3, 4, 5 and 6 in document order. The null test in each loop condition stops every
        // level as soon as a value is found. If a branch has no match, the next sibling at the
        // outer level is tried.
        unitLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string unitValue = null;
        while (unitValue == null && unitLevel1.MoveNext()) {
            unitLevel2.Create(unitLevel1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (unitValue == null && unitLevel2.MoveNext()) {
                unitLevel3.Create(unitLevel2.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (unitValue == null && unitLevel3.MoveNext()) {
                    unitLevel4.Create(unitLevel3.Current, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                    while (unitValue == null && unitLevel4.MoveNext()) {
                        unitLevel5.Create(unitLevel4.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        while (unitValue == null && unitLevel5.MoveNext()) {
                            unitLevel6.Create(unitLevel5.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                            // The deepest step uses if rather than while, so only its first child
                            // is read. An element that exists but has empty text still ends the
                            // search with an empty string, because an empty string is not null.
                            if (unitLevel6.MoveNext()) {
                                unitValue = unitLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        // When no element at the end of the chain exists, the value becomes an empty string
        // instead of null. String operations further on, such as the "090" prefixing, therefore
        // never see null.
        if (unitValue == null) {
            unitValue = "";
        }
        // healthUnitCode is passed to n both as it is and with "090" in front. For example, a unit
        // value of 123 yields 090123.
        System.Xml.XPath.XPathNavigator healthUnitCode = unitRuntime.TextRtfConstruction(unitValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime idRuntime = runtime;
        // Same first-value pattern along the names at indexes 7, 8 and 9. Most of the
        // prescription-level fields below start with this 7-then-8 prefix.
        idLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        string idValue = null;
        while (idValue == null && idLevel1.MoveNext()) {
            idLevel2.Create(idLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (idValue == null && idLevel2.MoveNext()) {
                idLevel3.Create(idLevel2.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                if (idLevel3.MoveNext()) {
                    idValue = idLevel3.Current.Value;
                }
            }
        }
        if (idValue == null) {
            idValue = "";
        }
        // prescriptionId goes to n twice: once as this fragment and once rebuilt from its string
        // value as a separate fragment.
        System.Xml.XPath.XPathNavigator prescriptionId = idRuntime.TextRtfConstruction(idValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime catalogRuntime = runtime;
        // Checks the catalogue value at names 0, 10 and 11 before deciding whether to use it. Only
        // its length matters here.
        catalogCheckLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string catalogCheckValue = null;
        while (catalogCheckValue == null && catalogCheckLevel1.MoveNext()) {
            catalogCheckLevel2.Create(catalogCheckLevel1.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (catalogCheckValue == null && catalogCheckLevel2.MoveNext()) {
                catalogCheckLevel3.Create(catalogCheckLevel2.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                if (catalogCheckLevel3.MoveNext()) {
                    catalogCheckValue = catalogCheckLevel3.Current.Value;
                }
            }
        }
        if (catalogCheckValue == null) {
            catalogCheckValue = "";
        }
        string catalogValue;
        // A non-empty source value is read again and used as it is. An empty or missing value
        // selects the fixed default catalogue name. Whitespace-only text counts as non-empty here,
        // because no normalization is applied.
        if ((catalogCheckValue.Length > 0)) {
            // This repeats the lookup just made along the same path, so it yields the same string
            // as the check. It cannot become empty at this point unless the tree changed between
            // the two reads.
            catalogLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            catalogValue = null;
            while (catalogValue == null && catalogLevel1.MoveNext()) {
                catalogLevel2.Create(catalogLevel1.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                while (catalogValue == null && catalogLevel2.MoveNext()) {
                    catalogLevel3.Create(catalogLevel2.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    if (catalogLevel3.MoveNext()) {
                        catalogValue = catalogLevel3.Current.Value;
                    }
                }
            }
            if (catalogValue == null) {
                catalogValue = "";
            }
        }
        else {
            // Fixed catalogue name used when the source gives none. It is later joined with the
            // version as "name - version".
            catalogValue = "Catalogo Millewin";
        }
        // catalogName is joined with catalogVersion using " - " for four identical arguments to n,
        // and it is also passed to n unchanged near the end of the call.
        System.Xml.XPath.XPathNavigator catalogName = catalogRuntime.TextRtfConstruction(catalogValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime versionRuntime = runtime;
        // Same check-then-read scheme as the catalogue name, but along the names at indexes 0, 10
        // and 12.
        versionCheckLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string versionCheckValue = null;
        while (versionCheckValue == null && versionCheckLevel1.MoveNext()) {
            versionCheckLevel2.Create(versionCheckLevel1.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (versionCheckValue == null && versionCheckLevel2.MoveNext()) {
                versionCheckLevel3.Create(versionCheckLevel2.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                if (versionCheckLevel3.MoveNext()) {
                    versionCheckValue = versionCheckLevel3.Current.Value;
                }
            }
        }
        if (versionCheckValue == null) {
            versionCheckValue = "";
        }
        string versionValue;
        if ((versionCheckValue.Length > 0)) {
            versionLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            versionValue = null;
            while (versionValue == null && versionLevel1.MoveNext()) {
                versionLevel2.Create(versionLevel1.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                while (versionValue == null && versionLevel2.MoveNext()) {
                    versionLevel3.Create(versionLevel2.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    if (versionLevel3.MoveNext()) {
                        versionValue = versionLevel3.Current.Value;
                    }
                }
            }
            if (versionValue == null) {
                versionValue = "";
            }
        }
        else {
            // Fixed default version string, used only when the source version is empty or missing.
            versionValue = "2012";
        }
        // catalogVersion feeds the joined name - version strings and is also passed to n alone,
        // both as its own string and as this fragment.
        System.Xml.XPath.XPathNavigator catalogVersion = versionRuntime.TextRtfConstruction(versionValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime categoryRuntime = runtime;
        // Patient category is read along the names at indexes 7, 8 and 13. It is then checked and
        // read again in the same way as the catalogue.
        categoryCheckLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        string categoryCheckValue = null;
        while (categoryCheckValue == null && categoryCheckLevel1.MoveNext()) {
            categoryCheckLevel2.Create(categoryCheckLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (categoryCheckValue == null && categoryCheckLevel2.MoveNext()) {
                categoryCheckLevel3.Create(categoryCheckLevel2.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                if (categoryCheckLevel3.MoveNext()) {
                    categoryCheckValue = categoryCheckLevel3.Current.Value;
                }
            }
        }
        if (categoryCheckValue == null) {
            categoryCheckValue = "";
        }
        string categoryValue;
        if ((categoryCheckValue.Length > 0)) {
            categoryLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            categoryValue = null;
            while (categoryValue == null && categoryLevel1.MoveNext()) {
                categoryLevel2.Create(categoryLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (categoryValue == null && categoryLevel2.MoveNext()) {
                    categoryLevel3.Create(categoryLevel2.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                    if (categoryLevel3.MoveNext()) {
                        categoryValue = categoryLevel3.Current.Value;
                    }
                }
            }
            if (categoryValue == null) {
                categoryValue = "";
            }
        }
        else {
            // The fallback is an empty string, so the result is the same as a plain first-value
            // lookup. An empty category falls through to the default branch of both category maps
            // further on.
            categoryValue = "";
        }
        // patientCategory is compared by exact, case-sensitive string equality in the
        // encounter-code and category-description maps, and it is also passed to n as it is.
        System.Xml.XPath.XPathNavigator patientCategory = categoryRuntime.TextRtfConstruction(categoryValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime doctorTypeRuntime = runtime;
        // The doctor type is taken from the first element along the names at indexes 0, 2, 3 and
        // 14. This chain shares its first three steps with the doctor id and doctor code lookups.
        doctorTypeLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string doctorTypeValue = null;
        while (doctorTypeValue == null && doctorTypeLevel1.MoveNext()) {
            doctorTypeLevel2.Create(doctorTypeLevel1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (doctorTypeValue == null && doctorTypeLevel2.MoveNext()) {
                doctorTypeLevel3.Create(doctorTypeLevel2.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (doctorTypeValue == null && doctorTypeLevel3.MoveNext()) {
                    doctorTypeLevel4.Create(doctorTypeLevel3.Current, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1));
                    if (doctorTypeLevel4.MoveNext()) {
                        doctorTypeValue = doctorTypeLevel4.Current.Value;
                    }
                }
            }
        }
        if (doctorTypeValue == null) {
            doctorTypeValue = "";
        }
        // NormalizeSpace trims the value and collapses inner whitespace before it is stored. A
        // source value of " PLS " therefore still matches "PLS" in the doctor-type maps.
        System.Xml.XPath.XPathNavigator doctorType = doctorTypeRuntime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(doctorTypeValue), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime noteRuntime = runtime;
        // A free-text note is read from the names at indexes 7, 8 and 15. It is used only to build
        // fullDescription and as a separate argument to n.
        noteLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        string noteValue = null;
        while (noteValue == null && noteLevel1.MoveNext()) {
            noteLevel2.Create(noteLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (noteValue == null && noteLevel2.MoveNext()) {
                noteLevel3.Create(noteLevel2.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                if (noteLevel3.MoveNext()) {
                    noteValue = noteLevel3.Current.Value;
                }
            }
        }
        if (noteValue == null) {
            noteValue = "";
        }
        // diagnosisNote is compared against the empty string by exact value, so a whitespace-only
        // note counts as present when fullDescription is built.
        System.Xml.XPath.XPathNavigator diagnosisNote = noteRuntime.TextRtfConstruction(noteValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // From here until the matching EndRtfConstruction, every write goes into a new fragment
        // instead of the document. That fragment becomes problemList: the problem names joined by
        // " - ".
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        // The sequence is cleared or created so that the collection restarts from empty each time
        // the method runs.
        problemNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(problemNodes);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence problemTarget = problemNodes;
        problemLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        // Walks every element at index 16 and each of its children at index 17. This keeps all
        // matches, not just the first.
        while (problemLevel1.MoveNext()) {
            problemLevel2.Create(problemLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (problemLevel2.MoveNext()) {
                problemLevel3.Create(problemLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                // An element at index 17 is kept only if it has at least one child at index 18.
                // Elements without a name child are skipped and so produce no empty entry or
                // separator.
                if (problemLevel3.MoveNext()) {
                    problemTarget.AddClone(problemLevel2.Current);
                    problemTarget = problemNodes;
                }
            }
        }
        // problemPosition is one-based and counts the items written so far, while problemIndex
        // drives the loop. Both advance once per kept element.
        int problemPosition = 0;
        int problemIndex = -1;
        for (;;) {
            problemIndex = (problemIndex + 1);
            // The loop ends when the index reaches the number of kept elements. An empty sequence
            // writes nothing, which leaves problemList empty.
            if ((problemIndex >= ((System.Collections.Generic.ICollection<System.Xml.XPath.XPathNavigator>)(problemNodes)).Count)) {
                break;
            }
            System.Xml.XPath.XPathNavigator problemNode = ((System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator>)(problemNodes))[problemIndex];
            problemPosition = (problemPosition + 1);
            System.Xml.Xsl.Runtime.XmlQueryOutput problemOutput = output;
            // Writes the text of the first child at index 18. It was seen during collection so it
            // exists, but its text may be empty.
            problemName.Create(problemNode, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            problemOutput.WriteStringUnchecked(((problemName.MoveNext()
                            == false) 
                        ? "" 
                        : problemName.Current.Value));
            // A separator follows every item except the last. With three kept elements A, B and C
            // the fragment reads "A - B - C". The counts are compared as doubles, which gives the
            // same result as comparing the integers.
            if ((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(problemPosition) 
                        != System.Xml.Xsl.Runtime.XsltConvert.ToDouble(((System.Collections.Generic.ICollection<System.Xml.XPath.XPathNavigator>)(problemNodes)).Count))) {
                output.WriteStringUnchecked(" - ");
            }
        }
        // Closes the problem-list fragment and restores output to the previous writer.
        // problemList.Value is the concatenated text.
        System.Xml.XPath.XPathNavigator problemList = runtime.EndRtfConstruction(out output);
        // A second fragment collects the description. Its content depends on whether any problem
        // names were found.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        // With problem names present, all description elements are collected and passed to c
        // together with the problem list. With none, only the first description's text is written.
        if (!(string.Equals(problemList.Value, ""))) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime descriptionRuntime = runtime;
            // Collects every element at index 19 under the names at indexes 7 and 8, in document
            // order, not only the first.
            descriptionNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descriptionNodes);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionTarget = descriptionNodes;
            descriptionLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (descriptionLevel1.MoveNext()) {
                descriptionLevel2.Create(descriptionLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (descriptionLevel2.MoveNext()) {
                    descriptionLevel3.Create(descriptionLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                    while (descriptionLevel3.MoveNext()) {
                        descriptionTarget.AddClone(descriptionLevel3.Current);
                        descriptionTarget = descriptionNodes;
                    }
                }
            }
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionSource = descriptionNodes;
            // The problem-list fragment is wrapped in a one-item node sequence so it can be passed
            // as a sequence argument.
            problemListNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(problemListNodes, problemList);
            // c receives the runtime, the collected description nodes, the wrapped problem list
            // and the fixed string "Paziente". It is called while the description fragment is
            // open, so that fragment holds whatever ends up in output during the call.
            c(descriptionRuntime, descriptionSource, problemListNodes, "Paziente");
        }
        else {
            System.Xml.Xsl.Runtime.XmlQueryOutput descriptionOutput = output;
            // Fallback path: a first-value lookup on the same names at indexes 7, 8 and 19, giving
            // an empty string when no such element exists.
            plainDescriptionLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            string plainDescription = null;
            while (plainDescription == null && plainDescriptionLevel1.MoveNext()) {
                plainDescriptionLevel2.Create(plainDescriptionLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (plainDescription == null && plainDescriptionLevel2.MoveNext()) {
                    plainDescriptionLevel3.Create(plainDescriptionLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                    if (plainDescriptionLevel3.MoveNext()) {
                        plainDescription = plainDescriptionLevel3.Current.Value;
                    }
                }
            }
            if (plainDescription == null) {
                plainDescription = "";
            }
            // The first description's text goes straight into the open fragment, so descriptionRtf
            // contains exactly that text.
            descriptionOutput.WriteStringUnchecked(plainDescription);
        }
        // Closing restores the real output. descriptionRtf keeps the fragment built in either
        // branch.
        System.Xml.XPath.XPathNavigator descriptionRtf = runtime.EndRtfConstruction(out output);
        // description is a text-only copy of the fragment's string value. Both description and
        // descriptionRtf are passed to n.
        System.Xml.XPath.XPathNavigator description = runtime.TextRtfConstruction(descriptionRtf.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // fullDescription joins the description and the note: both present gives "description -
        // note", one present gives that one alone, and neither gives an empty fragment.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        // For example, description "Cough" and note "persistent" yield "Cough - persistent". Both
        // tests are exact comparisons with the empty string, without trimming.
        if ((!(string.Equals(description.Value, "")) 
                    && !(string.Equals(diagnosisNote.Value, "")))) {
            output.WriteStringUnchecked(string.Concat(description.Value, " - ", diagnosisNote.Value));
        }
        else {
            if (!(string.Equals(description.Value, ""))) {
                output.WriteStringUnchecked(description.Value);
            }
            else {
                if (!(string.Equals(diagnosisNote.Value, ""))) {
                    output.WriteStringUnchecked(diagnosisNote.Value);
                }
            }
        }
        // The real output is restored here. fullDescription is used in diagnosis-code selection
        // and passed to n.
        System.Xml.XPath.XPathNavigator fullDescription = runtime.EndRtfConstruction(out output);
        System.Xml.Xsl.Runtime.XmlQueryRuntime kindRuntime = runtime;
        string kindValue;
        // The prescription kind comes from a decision tree on the type at index 20: "F", then "A",
        // then "V", in that order. Every other type yields an empty kind.
        bool isPharma = false;
        // Existence test pattern, used throughout: every matching element along the names at
        // indexes 7, 8 and 20 is examined until one has exactly the text "F". If the first has "A"
        // and a later one has "F", the test is still true.
        pharmaLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isPharma && pharmaLevel1.MoveNext()) {
            pharmaLevel2.Create(pharmaLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isPharma && pharmaLevel2.MoveNext()) {
                pharmaLevel3.Create(pharmaLevel2.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                while (!isPharma && pharmaLevel3.MoveNext()) {
                    isPharma = string.Equals(pharmaLevel3.Current.Value, "F");
                }
            }
        }
        // A pharmaceutical match decides the kind at once, and none of the other lookups in the
        // tree run.
        if (isPharma) {
            kindValue = "prescrizione_farmaceutica";
        }
        else {
            // Checked only when no type equals "F". It uses the same paths and the same any-match
            // rule.
            bool isSpecialist = false;
            specialistLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isSpecialist && specialistLevel1.MoveNext()) {
                specialistLevel2.Create(specialistLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isSpecialist && specialistLevel2.MoveNext()) {
                    specialistLevel3.Create(specialistLevel2.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                    while (!isSpecialist && specialistLevel3.MoveNext()) {
                        isSpecialist = string.Equals(specialistLevel3.Current.Value, "A");
                    }
                }
            }
            if (isSpecialist) {
                // For type "A", the kind is an admission only if some element along the names at
                // indexes 26, 27 and 24 has exactly "RIC". Otherwise it is the specialist A kind.
                bool isAdmission = false;
                admissionLevel1.Create(context, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                while (!isAdmission && admissionLevel1.MoveNext()) {
                    admissionLevel2.Create(admissionLevel1.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                    while (!isAdmission && admissionLevel2.MoveNext()) {
                        admissionLevel3.Create(admissionLevel2.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                        while (!isAdmission && admissionLevel3.MoveNext()) {
                            isAdmission = string.Equals(admissionLevel3.Current.Value, "RIC");
                        }
                    }
                }
                // Exactly one of two kind strings is produced here. It is the only place where the
                // admission kind can arise.
                kindValue = (isAdmission ? "prescrizione_di_ricovero" : "prescrizione_specialistica_A");
            }
            else {
                // The remaining branches run only when the type is "V". Without any "V", the kind
                // is empty.
                bool isOther = false;
                otherLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isOther && otherLevel1.MoveNext()) {
                    otherLevel2.Create(otherLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isOther && otherLevel2.MoveNext()) {
                        otherLevel3.Create(otherLevel2.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                        while (!isOther && otherLevel3.MoveNext()) {
                            isOther = string.Equals(otherLevel3.Current.Value, "V");
                        }
                    }
                }
                if (!isOther) {
                    // An empty kind makes transportFlag "0", and n receives an empty
                    // prescriptionKind.
                    kindValue = "";
                }
                else {
                    bool isTransport = false;
                    // Transport is detected when some element along the names at indexes 21, 22
                    // and 23 equals either of two fixed code strings. The first code is searched
                    // over all elements before the second.
                    transportLevel1.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                    while (!isTransport && transportLevel1.MoveNext()) {
                        transportLevel2.Create(transportLevel1.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                        while (!isTransport && transportLevel2.MoveNext()) {
                            transportLevel3.Create(transportLevel2.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                            while (!isTransport && transportLevel3.MoveNext()) {
                                isTransport = string.Equals(transportLevel3.Current.Value, "2237");
                            }
                        }
                    }
                    // The second code is scanned only when the first was not found. The same flag
                    // is reused, so either match gives the transport kind.
                    if (!isTransport) {
                        ambulanceLevel1.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                        while (!isTransport && ambulanceLevel1.MoveNext()) {
                            ambulanceLevel2.Create(ambulanceLevel1.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                            while (!isTransport && ambulanceLevel2.MoveNext()) {
                                ambulanceLevel3.Create(ambulanceLevel2.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                                while (!isTransport && ambulanceLevel3.MoveNext()) {
                                    isTransport = string.Equals(ambulanceLevel3.Current.Value, "3326");
                                }
                            }
                        }
                    }
                    // Transport takes precedence over rehabilitation and devices, even when both
                    // of those markers are also present.
                    if (isTransport) {
                        kindValue = "prescrizione_richiesta_trasporto";
                    }
                    else {
                        bool isRehab = false;
                        // Rehabilitation is detected by some element along the names at indexes
                        // 21, 22 and 24 having exactly "R". The same child at index 24 is tested
                        // for "PRE" next.
                        rehabLevel1.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                        while (!isRehab && rehabLevel1.MoveNext()) {
                            rehabLevel2.Create(rehabLevel1.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                            while (!isRehab && rehabLevel2.MoveNext()) {
                                rehabLevel3.Create(rehabLevel2.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                                while (!isRehab && rehabLevel3.MoveNext()) {
                                    isRehab = string.Equals(rehabLevel3.Current.Value, "R");
                                }
                            }
                        }
                        if (isRehab) {
                            kindValue = "prescrizione_riabilitativa";
                        }
                        else {
                            bool isAids = false;
                            // Checked only when neither transport nor "R" matched. An element with
                            // exactly "PRE" selects the devices kind.
                            aidsLevel1.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                            while (!isAids && aidsLevel1.MoveNext()) {
                                aidsLevel2.Create(aidsLevel1.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                                while (!isAids && aidsLevel2.MoveNext()) {
                                    aidsLevel3.Create(aidsLevel2.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                                    while (!isAids && aidsLevel3.MoveNext()) {
                                        isAids = string.Equals(aidsLevel3.Current.Value, "PRE");
                                    }
                                }
                            }
                            if (isAids) {
                                kindValue = "prescrizione_presidi_e_ausili";
                            }
                            else {
                                // Last resort: the first item code along the names at indexes 21,
                                // 22 and 25 decides between specialist and devices.
                                itemCodeLevel1.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                string itemCode = null;
                                while (itemCode == null && itemCodeLevel1.MoveNext()) {
                                    itemCodeLevel2.Create(itemCodeLevel1.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                                    while (itemCode == null && itemCodeLevel2.MoveNext()) {
                                        itemCodeLevel3.Create(itemCodeLevel2.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                                        if (itemCodeLevel3.MoveNext()) {
                                            itemCode = itemCodeLevel3.Current.Value;
                                        }
                                    }
                                }
                                if (itemCode == null) {
                                    itemCode = "";
                                }
                                // Substring(itemCode, 1, 1) takes the first character, using XPath
                                // one-based indexing. "5A" gives 5, which is at most 9, so the
                                // kind is specialist. "X12" or an empty code gives NaN, which
                                // fails the test, so the kind is devices.
                                kindValue = ((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(System.Xml.Xsl.Runtime.XsltFunctions.Substring(itemCode, 1, 1)) <= 9) ? "prescrizione_specialistica" : "prescrizione_presidi_e_ausili");
                            }
                        }
                    }
                }
            }
        }
        // prescriptionKind sets transportFlag and is passed to n as is.
        System.Xml.XPath.XPathNavigator prescriptionKind = kindRuntime.TextRtfConstruction(kindValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Written directly into the root element, because no fragment is open at this point. It
        // must stay after the last EndRtfConstruction above and before the next
        // StartRtfConstruction, or it would land inside a fragment instead.
        output.WriteStartElement("p", "realmCode", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // The runtime and context are captured here and passed as the first two arguments to n.
        System.Xml.Xsl.Runtime.XmlQueryRuntime headerRuntime = runtime;
        System.Xml.XPath.XPathNavigator headerContext = context;
        // Opens the fragment that becomes flaggedCodes, built from every flagged entry under the
        // names at indexes 16 and 17.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        // Visits every element at index 17 under every element at index 16, in document order.
        // This is the same set the problem list walks, without the name filter.
        flaggedLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (flaggedLevel1.MoveNext()) {
            flaggedLevel2.Create(flaggedLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (flaggedLevel2.MoveNext()) {
                flaggedLevel3.Create(flaggedLevel2.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                // The flag is reset for each element, and the element counts as flagged when any
                // of its children at index 28 is exactly "true".
                bool isFlagged = false;
                while (!isFlagged && flaggedLevel3.MoveNext()) {
                    isFlagged = string.Equals(flaggedLevel3.Current.Value, "true");
                }
                if (isFlagged) {
                    System.Xml.Xsl.Runtime.XmlQueryRuntime flaggedRuntime = runtime;
                    // A flagged element supplies its first child at index 29 when that text is
                    // non-empty. Otherwise it supplies its first child at index 30, or an empty
                    // string if that is missing.
                    flaggedCodeCheck.Create(flaggedLevel2.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                    string flaggedValue;
                    if (((flaggedCodeCheck.MoveNext() 
                                    ? flaggedCodeCheck.Current.Value 
                                    : "").Length > 0)) {
                        flaggedCode.Create(flaggedLevel2.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                        flaggedValue = (flaggedCode.MoveNext() ? flaggedCode.Current.Value : "");
                    }
                    else {
                        flaggedAltCode.Create(flaggedLevel2.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                        flaggedValue = (flaggedAltCode.MoveNext() ? flaggedAltCode.Current.Value : "");
                    }
                    System.Xml.XPath.XPathNavigator flaggedText = flaggedRuntime.TextRtfConstruction(flaggedValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                    // Each non-empty code is written as "PT." plus the code, with no separator
                    // between entries. Codes 12 and 34 produce "PT.12PT.34", and an element whose
                    // code is empty adds nothing.
                    if ((flaggedText.Value.Length > 0)) {
                        output.WriteStringUnchecked(string.Concat("PT.", flaggedText.Value));
                    }
                }
            }
        }
        // Restores output. flaggedCodes is passed to n as the first value argument.
        System.Xml.XPath.XPathNavigator flaggedCodes = runtime.EndRtfConstruction(out output);
        // "1" only when the kind is exactly the transport kind, and "0" for every other kind,
        // including an empty one.
        System.Xml.XPath.XPathNavigator transportFlag = runtime.TextRtfConstruction(((!(string.Equals(prescriptionKind.Value, "prescrizione_richiesta_trasporto"))) 
                        ? "0" 
                        : "1"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.XPath.XPathNavigator prescriptionKindParam = prescriptionKind;
        System.Xml.Xsl.Runtime.XmlQueryRuntime selectedCodeRuntime = runtime;
        System.Xml.Xsl.Runtime.XmlQueryRuntime diagnosisCodeRuntime = runtime;
        // The diagnosis code is the first element along the names at indexes 31, 32 and 33,
        // whitespace-normalized before it is stored.
        diagnosisCodeLevel1.Create(context, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
        string diagnosisCodeValue = null;
        while (diagnosisCodeValue == null && diagnosisCodeLevel1.MoveNext()) {
            diagnosisCodeLevel2.Create(diagnosisCodeLevel1.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (diagnosisCodeValue == null && diagnosisCodeLevel2.MoveNext()) {
                diagnosisCodeLevel3.Create(diagnosisCodeLevel2.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                if (diagnosisCodeLevel3.MoveNext()) {
                    diagnosisCodeValue = diagnosisCodeLevel3.Current.Value;
                }
            }
        }
        if (diagnosisCodeValue == null) {
            diagnosisCodeValue = "";
        }
        System.Xml.XPath.XPathNavigator diagnosisCode = diagnosisCodeRuntime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(diagnosisCodeValue), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime diagnosisTextRuntime = runtime;
        // The diagnosis text comes from the same parents through the name at index 34. It is also
        // normalized, so it can be compared with fullDescription.
        diagnosisTextLevel1.Create(context, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
        string diagnosisTextValue = null;
        while (diagnosisTextValue == null && diagnosisTextLevel1.MoveNext()) {
            diagnosisTextLevel2.Create(diagnosisTextLevel1.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (diagnosisTextValue == null && diagnosisTextLevel2.MoveNext()) {
                diagnosisTextLevel3.Create(diagnosisTextLevel2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                if (diagnosisTextLevel3.MoveNext()) {
                    diagnosisTextValue = diagnosisTextLevel3.Current.Value;
                }
            }
        }
        if (diagnosisTextValue == null) {
            diagnosisTextValue = "";
        }
        System.Xml.XPath.XPathNavigator diagnosisDescription = diagnosisTextRuntime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(diagnosisTextValue), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Sets the main-diagnosis flag when any element along the names at indexes 7, 8 and 35 has
        // exactly "1".
        bool isMainDiagnosis = false;
        mainDiagnosisLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isMainDiagnosis && mainDiagnosisLevel1.MoveNext()) {
            mainDiagnosisLevel2.Create(mainDiagnosisLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isMainDiagnosis && mainDiagnosisLevel2.MoveNext()) {
                mainDiagnosisLevel3.Create(mainDiagnosisLevel2.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                while (!isMainDiagnosis && mainDiagnosisLevel3.MoveNext()) {
                    isMainDiagnosis = string.Equals(mainDiagnosisLevel3.Current.Value, "1");
                }
            }
        }
        string selectedCodeValue;
        // The source diagnosis code is kept only if the main flag is set, fullDescription has
        // non-blank text, and fullDescription equals either the diagnosis text or "code text". For
        // example, code 401.9 with text Hypertension matches "401.9 Hypertension". fullDescription
        // itself is compared without normalization.
        if ((isMainDiagnosis 
                    && (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(fullDescription.Value).Length > 0) 
                    && (string.Equals(diagnosisDescription.Value, fullDescription.Value) 
                    || string.Equals(fullDescription.Value, string.Concat(diagnosisCode.Value, " ", diagnosisDescription.Value))))) {
            selectedCodeValue = diagnosisCode.Value;
        }
        else {
            // Any failed condition, including an empty fullDescription, yields this fixed
            // placeholder code in place of the source code.
            selectedCodeValue = "0000";
        }
        System.Xml.XPath.XPathNavigator selectedDiagnosisCode = selectedCodeRuntime.TextRtfConstruction(selectedCodeValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.XPath.XPathNavigator fullDescriptionParam = fullDescription;
        System.Xml.Xsl.Runtime.XmlQueryRuntime prescriptionNoteRuntime = runtime;
        // Reads the prescription note from the names at indexes 7, 8 and 36. It is passed to n
        // without any transformation.
        prescriptionNoteLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        string prescriptionNoteValue = null;
        while (prescriptionNoteValue == null && prescriptionNoteLevel1.MoveNext()) {
            prescriptionNoteLevel2.Create(prescriptionNoteLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (prescriptionNoteValue == null && prescriptionNoteLevel2.MoveNext()) {
                prescriptionNoteLevel3.Create(prescriptionNoteLevel2.Current, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
                if (prescriptionNoteLevel3.MoveNext()) {
                    prescriptionNoteValue = prescriptionNoteLevel3.Current.Value;
                }
            }
        }
        if (prescriptionNoteValue == null) {
            prescriptionNoteValue = "";
        }
        System.Xml.XPath.XPathNavigator prescriptionNote = prescriptionNoteRuntime.TextRtfConstruction(prescriptionNoteValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // These aliases only give the already-built fragments their own names for the argument
        // list of n. No new values are created.
        System.Xml.XPath.XPathNavigator descriptionParam = description;
        System.Xml.XPath.XPathNavigator descriptionRtfParam = descriptionRtf;
        System.Xml.XPath.XPathNavigator problemListParam = problemList;
        System.Xml.XPath.XPathNavigator diagnosisNoteParam = diagnosisNote;
        System.Xml.Xsl.Runtime.XmlQueryRuntime typeRuntime = runtime;
        // Unlike the kind tests, which look for any matching element, this takes only the first
        // type element along the names at indexes 7, 8 and 20.
        typeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        string typeValue = null;
        while (typeValue == null && typeLevel1.MoveNext()) {
            typeLevel2.Create(typeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (typeValue == null && typeLevel2.MoveNext()) {
                typeLevel3.Create(typeLevel2.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                if (typeLevel3.MoveNext()) {
                    typeValue = typeLevel3.Current.Value;
                }
            }
        }
        if (typeValue == null) {
            typeValue = "";
        }
        System.Xml.XPath.XPathNavigator prescriptionType = typeRuntime.TextRtfConstruction(typeValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime otherIdRuntime = runtime;
        // Reads an identifier along the names at indexes 0, 37, 3, 38 and 39. It differs from the
        // doctor id path only in the second step.
        otherIdLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string otherIdValue = null;
        while (otherIdValue == null && otherIdLevel1.MoveNext()) {
            otherIdLevel2.Create(otherIdLevel1.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
            while (otherIdValue == null && otherIdLevel2.MoveNext()) {
                otherIdLevel3.Create(otherIdLevel2.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (otherIdValue == null && otherIdLevel3.MoveNext()) {
                    otherIdLevel4.Create(otherIdLevel3.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (otherIdValue == null && otherIdLevel4.MoveNext()) {
                        otherIdLevel5.Create(otherIdLevel4.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                        if (otherIdLevel5.MoveNext()) {
                            otherIdValue = otherIdLevel5.Current.Value;
                        }
                    }
                }
            }
        }
        if (otherIdValue == null) {
            otherIdValue = "";
        }
        System.Xml.XPath.XPathNavigator otherPersonId = otherIdRuntime.TextRtfConstruction(otherIdValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Maps the normalized doctor type to a description: PLS, MCA, MSP, MTI and MSA each have
        // their own label. Every other value, including empty and MSZ, gets the
        // general-practitioner label.
        System.Xml.XPath.XPathNavigator doctorTypeDescription = runtime.TextRtfConstruction(((!(string.Equals(doctorType.Value, "PLS"))) ? (((!(string.Equals(doctorType.Value, "MCA"))) ? (((!(string.Equals(doctorType.Value, "MSP"))) ? (((!(string.Equals(doctorType.Value, "MTI"))) ? (((!(string.Equals(doctorType.Value, "MSA"))) ? "medico di medicina generale" : "medico specialista ambulatoriale")) : "altra tipologia di medico")) : "specialista di struttura privata accreditata")) : "medico continuita assistenziale")) : "pediatra di libera scelta"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Maps the type to a code: PLS and MCA keep their value, MSP becomes MSSPA, MTI becomes
        // MALTRO, MSA stays MSA and MSZ becomes MEDSOST_MMG. Every other value, including empty,
        // becomes MMG.
        System.Xml.XPath.XPathNavigator doctorTypeCode = runtime.TextRtfConstruction(((!(string.Equals(doctorType.Value, "PLS"))) ? (((!(string.Equals(doctorType.Value, "MCA"))) ? (((!(string.Equals(doctorType.Value, "MSP"))) ? (((!(string.Equals(doctorType.Value, "MTI"))) ? (((!(string.Equals(doctorType.Value, "MSA"))) ? (((!(string.Equals(doctorType.Value, "MSZ"))) ? "MMG" : "MEDSOST_MMG")) : "MSA")) : "MALTRO")) : "MSSPA")) : "MCA")) : "PLS"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.XPath.XPathNavigator doctorTypeParam = doctorType;
        System.Xml.Xsl.Runtime.XmlQueryRuntime doctorIdRuntime = runtime;
        // Doctor id path along the names at indexes 0, 2, 3, 38 and 39. It shares its first three
        // steps with the doctor type lookup.
        doctorIdLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string doctorIdValue = null;
        while (doctorIdValue == null && doctorIdLevel1.MoveNext()) {
            doctorIdLevel2.Create(doctorIdLevel1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (doctorIdValue == null && doctorIdLevel2.MoveNext()) {
                doctorIdLevel3.Create(doctorIdLevel2.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (doctorIdValue == null && doctorIdLevel3.MoveNext()) {
                    doctorIdLevel4.Create(doctorIdLevel3.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (doctorIdValue == null && doctorIdLevel4.MoveNext()) {
                        doctorIdLevel5.Create(doctorIdLevel4.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                        if (doctorIdLevel5.MoveNext()) {
                            doctorIdValue = doctorIdLevel5.Current.Value;
                        }
                    }
                }
            }
        }
        if (doctorIdValue == null) {
            doctorIdValue = "";
        }
        System.Xml.XPath.XPathNavigator doctorId = doctorIdRuntime.TextRtfConstruction(doctorIdValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.Xsl.Runtime.XmlQueryRuntime doctorCodeRuntime = runtime;
        // Doctor code path along the names at indexes 0, 2, 3 and 40. Like the others, it falls
        // back to an empty string.
        doctorCodeLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string doctorCodeValue = null;
        while (doctorCodeValue == null && doctorCodeLevel1.MoveNext()) {
            doctorCodeLevel2.Create(doctorCodeLevel1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (doctorCodeValue == null && doctorCodeLevel2.MoveNext()) {
                doctorCodeLevel3.Create(doctorCodeLevel2.Current, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (doctorCodeValue == null && doctorCodeLevel3.MoveNext()) {
                    doctorCodeLevel4.Create(doctorCodeLevel3.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
                    if (doctorCodeLevel4.MoveNext()) {
                        doctorCodeValue = doctorCodeLevel4.Current.Value;
                    }
                }
            }
        }
        if (doctorCodeValue == null) {
            doctorCodeValue = "";
        }
        System.Xml.XPath.XPathNavigator doctorCode = doctorCodeRuntime.TextRtfConstruction(doctorCodeValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Opens the exemption fragment. Its content is either produced during the call to m or set
        // to a fixed default code.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        // Looks only at the first element at index 41 to decide the branch.
        exemptionCheckLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        string exemptionCheckValue = null;
        while (exemptionCheckValue == null && exemptionCheckLevel1.MoveNext()) {
            exemptionCheckLevel2.Create(exemptionCheckLevel1.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
            if (exemptionCheckLevel2.MoveNext()) {
                exemptionCheckValue = exemptionCheckLevel2.Current.Value;
            }
        }
        if (exemptionCheckValue == null) {
            exemptionCheckValue = "";
        }
        // NormalizeSpace makes a whitespace-only first value count as empty, so such input takes
        // the default branch.
        if ((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(exemptionCheckValue).Length > 0)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime exemptionRuntime = runtime;
            // With a non-blank first value, every element at index 41 is collected, including
            // blank ones, and passed to m while the fragment is open.
            exemptionNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(exemptionNodes);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence exemptionTarget = exemptionNodes;
            exemptionLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (exemptionLevel1.MoveNext()) {
                exemptionLevel2.Create(exemptionLevel1.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                while (exemptionLevel2.MoveNext()) {
                    exemptionTarget.AddClone(exemptionLevel2.Current);
                    exemptionTarget = exemptionNodes;
                }
            }
            m(exemptionRuntime, exemptionNodes);
        }
        else {
            // Fixed default written into the exemption fragment when there is no usable exemption
            // value.
            output.WriteStringUnchecked("0200");
        }
        System.Xml.XPath.XPathNavigator exemption = runtime.EndRtfConstruction(out output);
        // Every element at index 42 is collected and passed to i while this fragment is open. i is
        // called even when nothing was collected.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        System.Xml.Xsl.Runtime.XmlQueryRuntime sectionRuntime = runtime;
        sectionNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(sectionNodes);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence sectionTarget = sectionNodes;
        sectionLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (sectionLevel1.MoveNext()) {
            sectionLevel2.Create(sectionLevel1.Current, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
            while (sectionLevel2.MoveNext()) {
                sectionTarget.AddClone(sectionLevel2.Current);
                sectionTarget = sectionNodes;
            }
        }
        i(sectionRuntime, sectionNodes);
        // sectionContent holds whatever output the call to i produced, and the real output is
        // restored here.
        System.Xml.XPath.XPathNavigator sectionContent = runtime.EndRtfConstruction(out output);
        // The same collect-and-delegate step for the elements at index 43, which are passed to h.
        // extraContent captures the result.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        System.Xml.Xsl.Runtime.XmlQueryRuntime extraRuntime = runtime;
        extraNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(extraNodes);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence extraTarget = extraNodes;
        extraLevel1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (extraLevel1.MoveNext()) {
            extraLevel2.Create(extraLevel1.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
            while (extraLevel2.MoveNext()) {
                extraTarget.AddClone(extraLevel2.Current);
                extraTarget = extraNodes;
            }
        }
        h(extraRuntime, extraNodes);
        System.Xml.XPath.XPathNavigator extraContent = runtime.EndRtfConstruction(out output);
        // A constant text fragment that is never read from input. It is passed to n as an
        // argument.
        System.Xml.XPath.XPathNavigator fixedFlag = runtime.TextRtfConstruction("N", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Four parallel chains turn the boolean markers at indexes 44 to 47 into a priority. Each
        // chain tests the markers in the same order and takes the first one exactly equal to
        // "true".
        System.Xml.Xsl.Runtime.XmlQueryRuntime priorityTextRuntime = runtime;
        string priorityTextValue;
        bool isUrgentText = false;
        urgentTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isUrgentText && urgentTextLevel1.MoveNext()) {
            urgentTextLevel2.Create(urgentTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isUrgentText && urgentTextLevel2.MoveNext()) {
                urgentTextLevel3.Create(urgentTextLevel2.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                while (!isUrgentText && urgentTextLevel3.MoveNext()) {
                    isUrgentText = string.Equals(urgentTextLevel3.Current.Value, "true");
                }
            }
        }
        // With markers 44 and 46 both "true", this branch wins, so the text is "Urgente" and the
        // three later chains give U, STAT and S.
        if (isUrgentText) {
            priorityTextValue = "Urgente";
        }
        else {
            bool isBriefText = false;
            briefTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isBriefText && briefTextLevel1.MoveNext()) {
                briefTextLevel2.Create(briefTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isBriefText && briefTextLevel2.MoveNext()) {
                    briefTextLevel3.Create(briefTextLevel2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    while (!isBriefText && briefTextLevel3.MoveNext()) {
                        isBriefText = string.Equals(briefTextLevel3.Current.Value, "true");
                    }
                }
            }
            if (isBriefText) {
                priorityTextValue = "Breve";
            }
            else {
                bool isDeferredText = false;
                deferredTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isDeferredText && deferredTextLevel1.MoveNext()) {
                    deferredTextLevel2.Create(deferredTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isDeferredText && deferredTextLevel2.MoveNext()) {
                        deferredTextLevel3.Create(deferredTextLevel2.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (!isDeferredText && deferredTextLevel3.MoveNext()) {
                            isDeferredText = string.Equals(deferredTextLevel3.Current.Value, "true");
                        }
                    }
                }
                if (isDeferredText) {
                    priorityTextValue = "Differita";
                }
                else {
                    bool isPlannedText = false;
                    plannedTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (!isPlannedText && plannedTextLevel1.MoveNext()) {
                        plannedTextLevel2.Create(plannedTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (!isPlannedText && plannedTextLevel2.MoveNext()) {
                            plannedTextLevel3.Create(plannedTextLevel2.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!isPlannedText && plannedTextLevel3.MoveNext()) {
                                isPlannedText = string.Equals(plannedTextLevel3.Current.Value, "true");
                            }
                        }
                    }
                    // No marker set gives an empty priority text. The other three chains also give
                    // an empty string in that case.
                    priorityTextValue = (isPlannedText ? "Programmata" : "");
                }
            }
        }
        System.Xml.XPath.XPathNavigator priorityText = priorityTextRuntime.TextRtfConstruction(priorityTextValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Code chain for the same markers in the same order, giving U, B, D, P or empty. It must
        // keep the order of the text chain, or the text and the code could disagree.
        System.Xml.Xsl.Runtime.XmlQueryRuntime priorityCodeRuntime = runtime;
        string priorityCodeValue;
        bool isUrgentCode = false;
        urgentCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isUrgentCode && urgentCodeLevel1.MoveNext()) {
            urgentCodeLevel2.Create(urgentCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isUrgentCode && urgentCodeLevel2.MoveNext()) {
                urgentCodeLevel3.Create(urgentCodeLevel2.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                while (!isUrgentCode && urgentCodeLevel3.MoveNext()) {
                    isUrgentCode = string.Equals(urgentCodeLevel3.Current.Value, "true");
                }
            }
        }
        if (isUrgentCode) {
            priorityCodeValue = "U";
        }
        else {
            bool isBriefCode = false;
            briefCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isBriefCode && briefCodeLevel1.MoveNext()) {
                briefCodeLevel2.Create(briefCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isBriefCode && briefCodeLevel2.MoveNext()) {
                    briefCodeLevel3.Create(briefCodeLevel2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    while (!isBriefCode && briefCodeLevel3.MoveNext()) {
                        isBriefCode = string.Equals(briefCodeLevel3.Current.Value, "true");
                    }
                }
            }
            if (isBriefCode) {
                priorityCodeValue = "B";
            }
            else {
                bool isDeferredCode = false;
                deferredCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isDeferredCode && deferredCodeLevel1.MoveNext()) {
                    deferredCodeLevel2.Create(deferredCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isDeferredCode && deferredCodeLevel2.MoveNext()) {
                        deferredCodeLevel3.Create(deferredCodeLevel2.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (!isDeferredCode && deferredCodeLevel3.MoveNext()) {
                            isDeferredCode = string.Equals(deferredCodeLevel3.Current.Value, "true");
                        }
                    }
                }
                if (isDeferredCode) {
                    priorityCodeValue = "D";
                }
                else {
                    bool isPlannedCode = false;
                    plannedCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (!isPlannedCode && plannedCodeLevel1.MoveNext()) {
                        plannedCodeLevel2.Create(plannedCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (!isPlannedCode && plannedCodeLevel2.MoveNext()) {
                            plannedCodeLevel3.Create(plannedCodeLevel2.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!isPlannedCode && plannedCodeLevel3.MoveNext()) {
                                isPlannedCode = string.Equals(plannedCodeLevel3.Current.Value, "true");
                            }
                        }
                    }
                    priorityCodeValue = (isPlannedCode ? "P" : "");
                }
            }
        }
        System.Xml.XPath.XPathNavigator priorityCode = priorityCodeRuntime.TextRtfConstruction(priorityCodeValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // HL7-style chain for the same markers in the same order, giving STAT, ASAP, elective,
        // routine or empty.
        System.Xml.Xsl.Runtime.XmlQueryRuntime priorityHl7Runtime = runtime;
        string priorityHl7Value;
        bool isUrgentHl7 = false;
        urgentHl7Level1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isUrgentHl7 && urgentHl7Level1.MoveNext()) {
            urgentHl7Level2.Create(urgentHl7Level1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isUrgentHl7 && urgentHl7Level2.MoveNext()) {
                urgentHl7Level3.Create(urgentHl7Level2.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                while (!isUrgentHl7 && urgentHl7Level3.MoveNext()) {
                    isUrgentHl7 = string.Equals(urgentHl7Level3.Current.Value, "true");
                }
            }
        }
        if (isUrgentHl7) {
            priorityHl7Value = "STAT";
        }
        else {
            bool isBriefHl7 = false;
            briefHl7Level1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isBriefHl7 && briefHl7Level1.MoveNext()) {
                briefHl7Level2.Create(briefHl7Level1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isBriefHl7 && briefHl7Level2.MoveNext()) {
                    briefHl7Level3.Create(briefHl7Level2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    while (!isBriefHl7 && briefHl7Level3.MoveNext()) {
                        isBriefHl7 = string.Equals(briefHl7Level3.Current.Value, "true");
                    }
                }
            }
            if (isBriefHl7) {
                priorityHl7Value = "ASAP";
            }
            else {
                bool isDeferredHl7 = false;
                deferredHl7Level1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isDeferredHl7 && deferredHl7Level1.MoveNext()) {
                    deferredHl7Level2.Create(deferredHl7Level1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isDeferredHl7 && deferredHl7Level2.MoveNext()) {
                        deferredHl7Level3.Create(deferredHl7Level2.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (!isDeferredHl7 && deferredHl7Level3.MoveNext()) {
                            isDeferredHl7 = string.Equals(deferredHl7Level3.Current.Value, "true");
                        }
                    }
                }
                if (isDeferredHl7) {
                    priorityHl7Value = "elective";
                }
                else {
                    bool isPlannedHl7 = false;
                    plannedHl7Level1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (!isPlannedHl7 && plannedHl7Level1.MoveNext()) {
                        plannedHl7Level2.Create(plannedHl7Level1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (!isPlannedHl7 && plannedHl7Level2.MoveNext()) {
                            plannedHl7Level3.Create(plannedHl7Level2.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!isPlannedHl7 && plannedHl7Level3.MoveNext()) {
                                isPlannedHl7 = string.Equals(plannedHl7Level3.Current.Value, "true");
                            }
                        }
                    }
                    priorityHl7Value = (isPlannedHl7 ? "routine" : "");
                }
            }
        }
        System.Xml.XPath.XPathNavigator priorityHl7Code = priorityHl7Runtime.TextRtfConstruction(priorityHl7Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Abbreviation chain for the same markers in the same order, giving S, A, EL, R or empty.
        System.Xml.Xsl.Runtime.XmlQueryRuntime priorityAbbrevRuntime = runtime;
        string priorityAbbrevValue;
        bool isUrgentAbbrev = false;
        urgentAbbrevLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isUrgentAbbrev && urgentAbbrevLevel1.MoveNext()) {
            urgentAbbrevLevel2.Create(urgentAbbrevLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isUrgentAbbrev && urgentAbbrevLevel2.MoveNext()) {
                urgentAbbrevLevel3.Create(urgentAbbrevLevel2.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                while (!isUrgentAbbrev && urgentAbbrevLevel3.MoveNext()) {
                    isUrgentAbbrev = string.Equals(urgentAbbrevLevel3.Current.Value, "true");
                }
            }
        }
        if (isUrgentAbbrev) {
            priorityAbbrevValue = "S";
        }
        else {
            bool isBriefAbbrev = false;
            briefAbbrevLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isBriefAbbrev && briefAbbrevLevel1.MoveNext()) {
                briefAbbrevLevel2.Create(briefAbbrevLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isBriefAbbrev && briefAbbrevLevel2.MoveNext()) {
                    briefAbbrevLevel3.Create(briefAbbrevLevel2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    while (!isBriefAbbrev && briefAbbrevLevel3.MoveNext()) {
                        isBriefAbbrev = string.Equals(briefAbbrevLevel3.Current.Value, "true");
                    }
                }
            }
            if (isBriefAbbrev) {
                priorityAbbrevValue = "A";
            }
            else {
                bool isDeferredAbbrev = false;
                deferredAbbrevLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isDeferredAbbrev && deferredAbbrevLevel1.MoveNext()) {
                    deferredAbbrevLevel2.Create(deferredAbbrevLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isDeferredAbbrev && deferredAbbrevLevel2.MoveNext()) {
                        deferredAbbrevLevel3.Create(deferredAbbrevLevel2.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (!isDeferredAbbrev && deferredAbbrevLevel3.MoveNext()) {
                            isDeferredAbbrev = string.Equals(deferredAbbrevLevel3.Current.Value, "true");
                        }
                    }
                }
                if (isDeferredAbbrev) {
                    priorityAbbrevValue = "EL";
                }
                else {
                    bool isPlannedAbbrev = false;
                    plannedAbbrevLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (!isPlannedAbbrev && plannedAbbrevLevel1.MoveNext()) {
                        plannedAbbrevLevel2.Create(plannedAbbrevLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (!isPlannedAbbrev && plannedAbbrevLevel2.MoveNext()) {
                            plannedAbbrevLevel3.Create(plannedAbbrevLevel2.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!isPlannedAbbrev && plannedAbbrevLevel3.MoveNext()) {
                                isPlannedAbbrev = string.Equals(plannedAbbrevLevel3.Current.Value, "true");
                            }
                        }
                    }
                    priorityAbbrevValue = (isPlannedAbbrev ? "R" : "");
                }
            }
        }
        System.Xml.XPath.XPathNavigator priorityAbbrev = priorityAbbrevRuntime.TextRtfConstruction(priorityAbbrevValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Encounter code: the categories ND and HH map to HH, while NA and every other value,
        // including empty, map to AMB.
        System.Xml.XPath.XPathNavigator encounterCode = runtime.TextRtfConstruction(((!(string.Equals(patientCategory.Value, "ND"))) ? (((!(string.Equals(patientCategory.Value, "NA"))) ? (((!(string.Equals(patientCategory.Value, "HH"))) ? "AMB" : "HH")) : "AMB")) : "HH"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Category labels for ND, NA, NE, NX, ST, UE and EE. Any other value, including empty,
        // gets the same label as NA.
        System.Xml.XPath.XPathNavigator patientCategoryDescription = runtime.TextRtfConstruction(((!(string.Equals(patientCategory.Value, "ND"))) ? (((!(string.Equals(patientCategory.Value, "NA"))) ? (((!(string.Equals(patientCategory.Value, "NE"))) ? (((!(string.Equals(patientCategory.Value, "NX"))) ? (((!(string.Equals(patientCategory.Value, "ST"))) ? (((!(string.Equals(patientCategory.Value, "UE"))) ? (((!(string.Equals(patientCategory.Value, "EE"))) ? "Assistiti SASN con visita ambulatoriale" : "Assicurati da istituzioni estere extra-europee")) : "Assicurati da istituzioni estere europee")) : "Stranieri Temporaneamente Presenti")) : "Assistiti SASN da istituzioni extraeuropee")) : "Assistiti SASN da istituzioni europee")) : "Assistiti SASN con visita ambulatoriale")) : "Assistiti SASN con visita domiciliare"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        System.Xml.XPath.XPathNavigator patientCategoryParam = patientCategory;
        // Suggestion text from the markers at indexes 48, 49 and 50, tested in that order:
        // "suggerita", "ricovero", "altro", or empty.
        System.Xml.Xsl.Runtime.XmlQueryRuntime suggestionTextRuntime = runtime;
        string suggestionTextValue;
        bool isSuggestedText = false;
        suggestedTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isSuggestedText && suggestedTextLevel1.MoveNext()) {
            suggestedTextLevel2.Create(suggestedTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isSuggestedText && suggestedTextLevel2.MoveNext()) {
                suggestedTextLevel3.Create(suggestedTextLevel2.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (!isSuggestedText && suggestedTextLevel3.MoveNext()) {
                    isSuggestedText = string.Equals(suggestedTextLevel3.Current.Value, "true");
                }
            }
        }
        if (isSuggestedText) {
            suggestionTextValue = "suggerita";
        }
        else {
            bool isHospitalText = false;
            hospitalTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isHospitalText && hospitalTextLevel1.MoveNext()) {
                hospitalTextLevel2.Create(hospitalTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isHospitalText && hospitalTextLevel2.MoveNext()) {
                    hospitalTextLevel3.Create(hospitalTextLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (!isHospitalText && hospitalTextLevel3.MoveNext()) {
                        isHospitalText = string.Equals(hospitalTextLevel3.Current.Value, "true");
                    }
                }
            }
            if (isHospitalText) {
                suggestionTextValue = "ricovero";
            }
            else {
                bool isOtherReasonText = false;
                otherReasonTextLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isOtherReasonText && otherReasonTextLevel1.MoveNext()) {
                    otherReasonTextLevel2.Create(otherReasonTextLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isOtherReasonText && otherReasonTextLevel2.MoveNext()) {
                        otherReasonTextLevel3.Create(otherReasonTextLevel2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!isOtherReasonText && otherReasonTextLevel3.MoveNext()) {
                            isOtherReasonText = string.Equals(otherReasonTextLevel3.Current.Value, "true");
                        }
                    }
                }
                suggestionTextValue = (isOtherReasonText ? "altro" : "");
            }
        }
        System.Xml.XPath.XPathNavigator suggestionText = suggestionTextRuntime.TextRtfConstruction(suggestionTextValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // Code chain for the same markers in the same order, giving S, H, A or empty. It is passed
        // to n inline, without a named variable.
        System.Xml.Xsl.Runtime.XmlQueryRuntime suggestionCodeRuntime = runtime;
        string suggestionCodeValue;
        bool isSuggestedCode = false;
        suggestedCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (!isSuggestedCode && suggestedCodeLevel1.MoveNext()) {
            suggestedCodeLevel2.Create(suggestedCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!isSuggestedCode && suggestedCodeLevel2.MoveNext()) {
                suggestedCodeLevel3.Create(suggestedCodeLevel2.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (!isSuggestedCode && suggestedCodeLevel3.MoveNext()) {
                    isSuggestedCode = string.Equals(suggestedCodeLevel3.Current.Value, "true");
                }
            }
        }
        if (isSuggestedCode) {
            suggestionCodeValue = "S";
        }
        else {
            bool isHospitalCode = false;
            hospitalCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (!isHospitalCode && hospitalCodeLevel1.MoveNext()) {
                hospitalCodeLevel2.Create(hospitalCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!isHospitalCode && hospitalCodeLevel2.MoveNext()) {
                    hospitalCodeLevel3.Create(hospitalCodeLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (!isHospitalCode && hospitalCodeLevel3.MoveNext()) {
                        isHospitalCode = string.Equals(hospitalCodeLevel3.Current.Value, "true");
                    }
                }
            }
            if (isHospitalCode) {
                suggestionCodeValue = "H";
            }
            else {
                bool isOtherReasonCode = false;
                otherReasonCodeLevel1.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!isOtherReasonCode && otherReasonCodeLevel1.MoveNext()) {
                    otherReasonCodeLevel2.Create(otherReasonCodeLevel1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!isOtherReasonCode && otherReasonCodeLevel2.MoveNext()) {
                        otherReasonCodeLevel3.Create(otherReasonCodeLevel2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!isOtherReasonCode && otherReasonCodeLevel3.MoveNext()) {
                            isOtherReasonCode = string.Equals(otherReasonCodeLevel3.Current.Value, "true");
                        }
                    }
                }
                suggestionCodeValue = (isOtherReasonCode ? "A" : "");
            }
        }
        // All computed fragments go to n positionally, so inserting or reordering an argument
        // shifts every later one. The remaining arguments are built inline: fixed dotted
        // identifiers, identifiers with regionCode spliced in, the joined catalogue name and
        // version, and paired fixed code and label strings.
        n(headerRuntime, headerContext, flaggedCodes, transportFlag, prescriptionKindParam, selectedDiagnosisCode, fullDescriptionParam, prescriptionNote, descriptionParam, descriptionRtfParam, problemListParam, diagnosisNoteParam, prescriptionType, otherPersonId, doctorTypeDescription, doctorTypeCode, doctorTypeParam, doctorId, doctorCode, exemption, sectionContent, extraContent, fixedFlag, priorityText, priorityCode, priorityHl7Code, priorityAbbrev, encounterCode, patientCategoryDescription, patientCategoryParam, suggestionText,
            suggestionCodeRuntime.TextRtfConstruction(suggestionCodeValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("2.16.840.1.113883.2.9.6.1.24", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("090", healthUnitCode.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("2.16.840.1.113883.2.9.4.1.1", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat(catalogName.Value, " - ", catalogVersion.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("2.16.840.1.113883.2.9.2.", regionCode.Value, ".6.11"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat(catalogName.Value, " - ", catalogVersion.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("2.16.840.1.113883.2.9.2.", regionCode.Value, ".6.11"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat(catalogName.Value, " - ", catalogVersion.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("2.16.840.1.113883.2.9.2.", regionCode.Value, ".6.11"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat(catalogName.Value, " - ", catalogVersion.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("2.16.840.1.113883.2.9.2.", regionCode.Value, ".6.11"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.11", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(catalogVersion.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("2.16.840.1.113883.2.9.3.12.99", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("2.16.840.1.113883.2.9.2.", regionCode.Value, ".6.22"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(string.Concat("2.16.840.1.113883.2.9.", regionCode.Value, ".4.2.1"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("2.16.840.1.113883.2.9.4.3.2", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Prescriptions", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57828-6", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Reason for co-payment exemption", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57827-8", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Patient transportation request", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57834-4", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Prescription for medical equipment or product", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57829-4", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Prescription for rehabilitation", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57831-0", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Admission request", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57830-2", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Prescription for diagnostic or specialist care", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57832-8", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("Prescription for medication", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction("57833-6", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            catalogVersion, catalogName,
            runtime.TextRtfConstruction("Millewin", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            runtime.TextRtfConstruction(prescriptionId.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            prescriptionId,
            runtime.TextRtfConstruction("Regione Toscana", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"),
            healthUnitCode, regionCode);
        // Closes the root element opened at the start, so anything written to the real output in
        // between, including during the call to n, ends up inside ClinicalDocument.
        output.WriteEndElement();
    }
}

#pragma warning restore 1591
