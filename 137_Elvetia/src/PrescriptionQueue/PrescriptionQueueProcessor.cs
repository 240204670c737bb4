/*
 * Processes one prescription queue row according to an action parameter decoded from the row's
 * DataExt: it either dematerializes the row or marks it printed. Dematerialization sets the
 * project, status and data set version on the row. It may downgrade the version when a per-project
 * exclusion check rejects the row, and it keeps the prescription XML base64-encoded in the row
 * parameters. It then obtains an IUP through a per-project strategy and writes extended
 * prescription data through IMillewin. Helpers cache doctor option flags, a DRASARIO instance and
 * a SIST client in gateParameters.Parameter, so later rows sharing the same GateParameters reuse
 * them. Failures are logged through DEMAT_client and end in AbortDoDemat on the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.Utility;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.DematClient;
using Utility;

namespace PrescriptionQueue
{
    /// <summary>
    /// Stateless static class: all state lives in the QueueRow being processed and in the
    /// dictionary exposed by GateParameters.Parameter, which acts as a per-session cache between
    /// calls.
    /// </summary>
    internal class PrescriptionQueueProcessor
    {
        /// <summary>
        /// Entry point for one row. The action parameter is compared against two constants; an
        /// action matching neither leaves the row untouched. The same instance is mutated in place
        /// and returned, so callers may use either the argument or the return value.
        /// </summary>
        internal static QueueRow ProcessQueueRow(QueueRow row, GateParameters gateParameters)
        {
            // DecodeParameters is run on the current DataExt, so the action reflects whatever
            // parameters were last encoded into the row.
            string action = row.DataExt.DecodeParameters().GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(1007692207 ^ 1007691777));
            if (action == ObfuscatedStringLookup.C9P5cKMuk3(-1263391845 ^ -1263392151))
            {
                DematerializeRow(row, gateParameters);
            }
            else if (action == ObfuscatedStringLookup.C9P5cKMuk3(2003378229 ^ 2003378741))
            {
                MarkAsPrinted(row, gateParameters);
            }
            return row;
        }

        /// <summary>
        /// Runs the full dematerialization pipeline for one row. Order matters: version
        /// normalization, then the exclusion check (which may downgrade the version), then loading
        /// the XML, then branching on the final version prefix. Any exception escaping the outer
        /// try aborts the row via AbortDoDemat. The IUP-failure branch also aborts and returns
        /// early, skipping UpdateExtendedPrescription.
        /// </summary>
        private static void DematerializeRow(QueueRow row, GateParameters gateParameters)
        {
            // The acting user decides the operator and doctor branches further down.
            User user = QueueUserHelper.l1t05YQV4(gateParameters);
            // The dictionary is decoded once and reused. Every AddParameter below must be followed
            // by EncodeParameters into row.DataExt, or the change is lost when the row is saved.
            Dictionary<string, QueueParameter> dictionary = row.DataExt.DecodeParameters();
            // Upper-cased once; every later projectId.Equals works on this normalized value.
            string projectId = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(-2006513876 ^ -2006513994)).ToUpper();
            // True only when the trimmed, lower-cased parameter equals the constant exactly. Any
            // other value, including an empty one, gives false. The flag is used only by
            // DematRuleChecker.zpYKpdhP0J.
            bool automaticoSsn = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1671561544 - -6219665) ^ 1677781275)).Trim().ToLower() == ObfuscatedStringLookup.C9P5cKMuk3(1239944909 ^ 1239944977);
            try
            {
                // The row is reset to saved and unprinted before any branch runs, so a row
                // previously marked printed starts again from a known state.
                row.ProjectName = projectId;
                row.Status = PrescriptionStatus.Saved;
                row.Printed = false;
                // Version normalization runs only when the version differs from the reference
                // constant. For two specific projects a substring is replaced inside the existing
                // version; for every other project the version is overwritten with a fixed
                // constant.
                if (row.DataSetVersion != ObfuscatedStringLookup.C9P5cKMuk3(-1263391845 ^ -1263388381))
                {
                    if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(607178140 ^ 607179108)) || projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(1602538056 ^ 1602538094)))
                    {
                        row.DataSetVersion = row.DataSetVersion.Replace(ObfuscatedStringLookup.C9P5cKMuk3(607178140 ^ 607161748), ObfuscatedStringLookup.C9P5cKMuk3(-1263391845 ^ -1263375477));
                    }
                    else
                    {
                        row.DataSetVersion = ObfuscatedStringLookup.C9P5cKMuk3(138031484 ^ 138047844);
                    }
                }
                // Downgrade step: only a version starting with the given prefix is checked, and
                // only a positive IsNotDematerializable result rewrites part of it. That call has
                // side effects: it can set row.Iup and store option flags in
                // gateParameters.Parameter.
                if (row.DataSetVersion.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(2111567028)) ^ -2111561694)) && IsNotDematerializable(row, gateParameters))
                {
                    row.DataSetVersion = row.DataSetVersion.Replace(ObfuscatedStringLookup.C9P5cKMuk3(597590597 >> 6 ^ 9326951), ObfuscatedStringLookup.C9P5cKMuk3(917411976 ^ -355667255 ^ -597540553));
                }
                // The prescription XML is kept in the parameters as base64 of its UTF-8 bytes; an
                // empty or whitespace value means it has not been fetched yet.
                string prescriptionXml = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(428716231 ^ -1318483230 ^ -1461444019));
                try
                {
                    // On first processing the XML is fetched with dXURSIb4C and cached into
                    // DataExt, so a later pass decodes it instead of fetching it again.
                    if (string.IsNullOrWhiteSpace(prescriptionXml))
                    {
                        prescriptionXml = DEMAT_client.dXURSIb4C(row, gateParameters);
                        if (!string.IsNullOrEmpty(prescriptionXml))
                        {
                            byte[] bytes = Encoding.UTF8.GetBytes(prescriptionXml);
                            // Base64 keeps the XML free of characters that could clash with the
                            // parameter encoding used by EncodeParameters.
                            string parameterValue = Convert.ToBase64String(bytes, 0, bytes.Length);
                            dictionary.AddParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1045009191 - -1490546435) ^ -1759405502), parameterValue);
                            row.DataExt = dictionary.EncodeParameters();
                        }
                    }
                    else
                    {
                        // FromBase64String throws FormatException on a malformed value. The inner
                        // catch turns that into a log entry, and the pipeline continues with the
                        // undecoded text still in prescriptionXml.
                        prescriptionXml = Encoding.UTF8.GetString(Convert.FromBase64String(prescriptionXml));
                    }
                }
                catch (Exception ex)
                {
                    // Failures while loading the XML are only logged; the outer flow goes on, so a
                    // downgraded version can still be completed below.
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(1789519757 ^ 1789503407) + ex.Message, null, "");
                }
                // The final version prefix selects one of two completion paths. This branch needs
                // no IUP and calls Yk3TdjDQc with a property name chosen by user type and print
                // settings.
                if (row.DataSetVersion.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(~-1378811498 ^ 1378800927)))
                {
                    string propertyName = string.Empty;
                    // Operators get one of two property names; every other user type gets the
                    // fixed name in the else branch.
                    if (user.Tipo == TipoUtente.Operatore)
                    {
                        // The fixed name is used when direct printing is off, or when the given
                        // parameter equals the constant, even if direct printing is on.
                        if (!GlobalsNorvatec.StampaDiretta || dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(270904804 - 955275402) ^ -684370752)) == ObfuscatedStringLookup.C9P5cKMuk3(-283593109 ^ -283593013))
                        {
                            propertyName = ObfuscatedStringLookup.C9P5cKMuk3(-1322727435 ^ -1322743979);
                        }
                        else
                        {
                            // XDocument.Parse throws on a malformed PrintBuffer, which lands in
                            // the outer catch and aborts the row; the ?. operators only guard
                            // against missing elements. A missing element yields null, which
                            // differs from the constant and selects the non-empty suffix.
                            string printSuffix = XDocument.Parse(row.PrintBuffer)?.Element(ObfuscatedStringLookup.C9P5cKMuk3(-440231760 ^ -440215434))?.Element(ObfuscatedStringLookup.C9P5cKMuk3(-1845220682 ^ -1845204394))?.Value == ObfuscatedStringLookup.C9P5cKMuk3(1063380742 << 3 ^ -82872100) ? "" : ObfuscatedStringLookup.C9P5cKMuk3(-1321632701 ^ -1321648961);
                            // The suffix fills a placeholder in the format string: an empty suffix
                            // when the element matched, the second constant otherwise.
                            propertyName = string.Format(ObfuscatedStringLookup.C9P5cKMuk3(-908687240 ^ 630316249 ^ -330885715), printSuffix);
                        }
                    }
                    else
                    {
                        propertyName = ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-1709147514 - -2062790671) ^ 353659845);
                    }
                    string parameterValue2 = string.Empty;
                    // row.Info is appended after a separator only when it is non-empty. With Info
                    // "x", the text becomes propertyName + separator + "x"; with empty Info, just
                    // propertyName.
                    DEMAT_client.Yk3TdjDQc(row, MethodBase.GetCurrentMethod().Name, parameterValue2, propertyName + (!string.IsNullOrEmpty(row.Info) ? ObfuscatedStringLookup.C9P5cKMuk3(1770641132 ^ -143045612 ^ -1628382336) + row.Info : string.Empty));
                }
                else
                {
                    // Path for versions without the prefix. iup stays empty unless the rule check
                    // below asks for one. The empty value is still passed to
                    // GetDematXmlForAsyncRedPrescription.
                    string iup = string.Empty;
                    // For one project, a specific secondary project is removed from
                    // row.SecondaryProjects before any IUP work.
                    if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1045009191 - -1490546435) ^ -1759404338)) && row.SecondaryProjects.Contains(ObfuscatedStringLookup.C9P5cKMuk3(~-437815855 ^ 437819082)))
                    {
                        row.SecondaryProjects.Remove(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-568302599 - 1398473137) ^ -1966768468));
                    }
                    // DematRuleChecker.zpYKpdhP0J decides from the project and the automaticoSsn
                    // flag whether this row must carry an IUP; when it returns false, the row goes
                    // on with an empty IUP.
                    if (DematRuleChecker.zpYKpdhP0J(projectId, automaticoSsn))
                    {
                        string message = string.Empty;
                        string actions = string.Empty;
                        // GetIup picks a per-project strategy; message and actions come back
                        // through out parameters and are only used when no IUP was produced.
                        iup = GetIup(row, gateParameters, out message, out actions);
                        if (!string.IsNullOrEmpty(iup))
                        {
                            // A new IUP is written in three places: the encoded parameters,
                            // row.Iup and the print buffer.
                            dictionary.AddParameter(ObfuscatedStringLookup.C9P5cKMuk3(-1851319861 << 2 ^ 1184647380), iup);
                            row.DataExt = dictionary.EncodeParameters();
                            row.Iup = iup;
                            // SetIupPrintBuffer injects the IUP into the buffer. The result is
                            // then parsed, and PrintBuffer is replaced by the value of a nested
                            // element. If that element is missing, the ?. chain leaves PrintBuffer
                            // null.
                            row.PrintBuffer = MilleUtils.SetIupPrintBuffer(iup, row.PrintBuffer);
                            row.PrintBuffer = XDocument.Parse(row.PrintBuffer)?.Element(ObfuscatedStringLookup.C9P5cKMuk3(210292004 ^ 210275810))?.Element(ObfuscatedStringLookup.C9P5cKMuk3(-1814908071 << 4 ^ 1026257936))?.Value;
                        }
                        else
                        {
                            // When the strategy gave no action text, a default text is used, so
                            // the abort always carries a non-empty action.
                            actions = (!string.IsNullOrEmpty(actions) ? actions : ObfuscatedStringLookup.C9P5cKMuk3(1974321489 >> 5 ^ 61681540));
                            DEMAT_client.q0n6PIEuj(actions, null, "");
                            // Aborting here returns before UpdateExtendedPrescription, so no
                            // extended data is written for a row that lacks a required IUP.
                            DEMAT_client.AbortDoDemat(row, MethodBase.GetCurrentMethod().Name, message, actions);
                            return;
                        }
                    }
                    // For two projects an asynchronous request XML is built. prescriptionXml is
                    // fetched again here and overwrites whatever was decoded above.
                    if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(994454621 ^ 994444629)) || projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(2111567028)) ^ -2111567320)))
                    {
                        prescriptionXml = DEMAT_client.dXURSIb4C(row, gateParameters);
                        // Three users are resolved from gateParameters and the row parameters;
                        // each is converted with GetUserDemat and passed to the XML builder in
                        // this order.
                        User theIntestatarioRicetta = DEMAT_client.N87HAQ7rO(gateParameters, dictionary);
                        User theIntestatarioRicetta2 = DEMAT_client.iwYurdfNK(gateParameters, dictionary);
                        User theIntestatarioRicetta3 = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gateParameters, dictionary);
                        // userdataId comes from a per-nation resource read through the Millewin
                        // properties manager.
                        string userdataId = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(ObfuscatedStringLookup.C9P5cKMuk3(-1855278257 ^ -1855291153), ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-558650065 - 336888603) ^ -895542874));
                        string dematXmlForAsyncRedPrescription = DEMAT_BASE.GetDematXmlForAsyncRedPrescription(projectId, prescriptionXml, iup, row.DataExt.DecodeFromParamsXml(), user.GetUserDemat(), theIntestatarioRicetta.GetUserDemat(), theIntestatarioRicetta2.GetUserDemat(), theIntestatarioRicetta3.GetUserDemat(), userdataId, DEMAT_client.GetLogFunction, DEMAT_client.GetLogFileFunction(projectId));
                        // Only a non-empty result is stored: the XML goes into row.Note, and a
                        // flag parameter is set to the text of true.ToString() and re-encoded into
                        // DataExt.
                        if (dematXmlForAsyncRedPrescription != string.Empty)
                        {
                            row.Note = dematXmlForAsyncRedPrescription;
                            dictionary.AddParameter(ObfuscatedStringLookup.C9P5cKMuk3(-2006513876 ^ -2006497546), true.ToString());
                            row.DataExt = dictionary.EncodeParameters();
                        }
                    }
                    string propertyName2 = string.Empty;
                    // Completion call for this path, with a fixed text plus the optional Info
                    // suffix built as on the other path.
                    DEMAT_client.Yk3TdjDQc(row, MethodBase.GetCurrentMethod().Name, propertyName2, ObfuscatedStringLookup.C9P5cKMuk3(1240207830 ^ 1240223802) + (!string.IsNullOrEmpty(row.Info) ? ObfuscatedStringLookup.C9P5cKMuk3(1239944909 ^ 1239961525) + row.Info : string.Empty));
                }
                // Reached by both paths unless an abort returned early; it uses the latest DataExt
                // and the possibly downgraded DataSetVersion.
                UpdateExtendedPrescription(row.DataExt, projectId, row.DataSetVersion, gateParameters);
            }
            catch (Exception ex2)
            {
                // Every exception that escapes the pipeline, including XML parse errors and IUP
                // generation errors that are rethrown, is logged here and then turned into an
                // abort of the row.
                DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(395206472 ^ 395189584), ex2, "");
                DEMAT_client.AbortDoDemat(row, MethodBase.GetCurrentMethod().Name, ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-1043660864 - -676233256) ^ -367444496), ObfuscatedStringLookup.C9P5cKMuk3(452078548 ^ 452094386) + ex2.Message);
            }
        }

        /// <summary>
        /// Marks the row printed without touching DataExt or the IUP; the note is overwritten with
        /// a fixed text.
        /// </summary>
        protected static void MarkAsPrinted(QueueRow row, GateParameters gateParameters)
        {
            row.Status = PrescriptionStatus.Printed;
            row.Printed = true;
            row.Note = ObfuscatedStringLookup.C9P5cKMuk3(~1311379756 ^ -1311390225);
        }

        /// <summary>
        /// Chooses the exclusion rule for the row's project. Six project constants map to specific
        /// checks; any other project uses IsExcludedByDefault. Every specific check except
        /// IsExcludedWithoutSistIup's early IUP exit falls back to or includes the default rules.
        /// </summary>
        private static bool IsNotDematerializable(QueueRow row, GateParameters gateParameters)
        {
            bool result = false;
            // The project is read again from DataExt rather than taken from the caller, so it
            // reflects the parameters as currently encoded on the row.
            string projectId = row.DataExt.DecodeParameters().GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(-43469451 ^ -716642412 ^ 673207163)).ToUpper();
            if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(1969240295)) ^ -1969240257)))
            {
                result = IsExcludedWithDoctorOptions(row, gateParameters);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(-975897379 ^ -975897159)))
            {
                result = IsExcludedByPrescriptionItems(row, gateParameters);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(-1626548300 ^ -1626548338)))
            {
                result = IsExcludedByMissingItemValues(row, gateParameters);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(619210217 ^ 619203945)))
            {
                result = IsExcludedWithoutSistIup(row, gateParameters);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(1602538056 ^ 1602541228)))
            {
                result = IsExcludedByItemCounts(row, gateParameters);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(-510204343 ^ -510204183)))
            {
                result = IsExcludedByDataSetVersion(row, gateParameters);
            }
            else
            {
                result = IsExcludedByDefault(row, gateParameters);
            }
            return result;
        }

        /// <summary>
        /// Base exclusion rules shared by most projects. A row is excluded when it is an external
        /// prescription with the matching code, when its genesis is NoteNonEvadibile, or when
        /// ConcessoSSN matches the constant. Doctors and operators are also excluded when either
        /// doctor option flag is off and the parameter has one of three values.
        /// </summary>
        private static bool IsExcludedByDefault(QueueRow row, GateParameters gateParameters)
        {
            bool result = false;
            // The IMillewin instance is taken from gateParameters; the cast throws
            // InvalidCastException if the stored object does not implement it.
            IMillewin millewin = (IMillewin)gateParameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-1258509040 - -2116133548) ^ 857625986));
            User user = QueueUserHelper.l1t05YQV4(gateParameters);
            Dictionary<string, QueueParameter> dictionary = row.DataExt.DecodeParameters();
            // ToUpper throws NullReferenceException if GetParameter returns null; that propagates
            // up to DematerializeRow's catch.
            string exclusionCode = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(-11326601 ^ -11326739)).ToUpper();
            // GetGenesisType defaults to ProvisionalPrescription when the parameter is empty.
            GenesisType genesisType = GetGenesisType(dictionary);
            GetGenesisDescription(genesisType, dictionary);
            // The three base conditions are checked in order, and the first match sets result;
            // later checks then only run when none matched.
            if (genesisType == GenesisType.ExternalPrescription && MatchesExclusionCode(exclusionCode))
            {
                result = true;
            }
            else if (genesisType == GenesisType.NoteNonEvadibile)
            {
                result = true;
            }
            else if (row.ConcessoSSN.ToLower() == ObfuscatedStringLookup.C9P5cKMuk3(-1748092790 ^ -1748092910))
            {
                result = true;
            }
            // The option-based rule applies only to doctors and operators and only when no base
            // rule matched.
            if (!result && (user.Tipo == TipoUtente.Medico || user.Tipo == TipoUtente.Operatore))
            {
                bool isSostitutoCensito;
                bool isOptionEnabled;
                string parameter;
                // The flags are computed when the cache key is absent. Only doctors store them
                // (see below), so operators recompute them on every call, while a doctor's values
                // are reused for every later row in the same gateParameters.
                if (!gateParameters.Parameter.ContainsKey(ObfuscatedStringLookup.C9P5cKMuk3(-958939123 ^ -958954827)))
                {
                    // A doctor without a fiscal code has no options to read, so both flags are
                    // false, which makes the row excludable through the parameter check below.
                    if (user.Tipo == TipoUtente.Medico && string.IsNullOrEmpty(user.CodiceFiscale))
                    {
                        isSostitutoCensito = false;
                        isOptionEnabled = false;
                    }
                    else
                    {
                        // Operators act for a doctor found by the IdMw in the row parameters
                        // through Sbx3qauhp; doctors use their own record.
                        User doctor = ((user.Tipo != TipoUtente.Medico) ? QueueUserHelper.Sbx3qauhp(gateParameters, IdMwUser.GetIdMw(dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1732204126 - -1368008058) ^ -1194755908)))) : user);
                        // When this per-doctor option equals the constant, both flags are forced
                        // false without reading the second option.
                        if (millewin.GetOpzionePerAssociante(doctor.CodiceFiscale, ObfuscatedStringLookup.C9P5cKMuk3(704743135 ^ 1464526614 ^ 2102076191)) == ObfuscatedStringLookup.C9P5cKMuk3(-1700672948 >> 4 ^ -106290460))
                        {
                            isSostitutoCensito = false;
                            isOptionEnabled = false;
                        }
                        else
                        {
                            isSostitutoCensito = doctor.IsSostitutoCensitoAsl;
                            // isOptionEnabled is true for any value of the second option other
                            // than the constant, including an empty value.
                            isOptionEnabled = millewin.GetOpzionePerAssociante(doctor.CodiceFiscale, ObfuscatedStringLookup.C9P5cKMuk3(1413896623 ^ 1413905925)) != ObfuscatedStringLookup.C9P5cKMuk3(1977758373 ^ 1977758091);
                        }
                    }
                    if (user.Tipo == TipoUtente.Medico)
                    {
                        gateParameters.Parameter.Add(ObfuscatedStringLookup.C9P5cKMuk3(452078548 ^ 452094316), isSostitutoCensito);
                        gateParameters.Parameter.Add(ObfuscatedStringLookup.C9P5cKMuk3(-868896788 ^ -868881126), isOptionEnabled);
                    }
                }
                else
                {
                    // The cached values are unboxed directly; an object of another type under
                    // these keys makes the cast throw InvalidCastException.
                    isSostitutoCensito = (bool)gateParameters.Parameter[ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-2124180891 + -915285416) ^ 1255484933)];
                    isOptionEnabled = (bool)gateParameters.Parameter[ObfuscatedStringLookup.C9P5cKMuk3(1580415053 ^ 1580432059)];
                }
                parameter = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(1160040655 ^ 1791700773 ^ 804240590));
                // Example: a doctor who is censito but has the option disabled gives
                // isSostitutoCensito true and isOptionEnabled false. The condition holds, and the
                // row is excluded if the parameter matches any of the three constants.
                if (!isSostitutoCensito || !isOptionEnabled)
                {
                    if (parameter == ObfuscatedStringLookup.C9P5cKMuk3(2003378229 ^ 2003378665) || parameter == ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(77027786)) ^ -77011630) || parameter == ObfuscatedStringLookup.C9P5cKMuk3(-545330532 + 292478473 ^ -252867799))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Project-specific check: base rules first, then doctor option rules, then item inspection
        /// of the prescription XML. A doctor whose cached flag is false, or whose contract is
        /// Specialista_Ambulatoriale_Interno, is decided only by one option, with no XML
        /// inspection.
        /// </summary>
        private static bool IsExcludedWithDoctorOptions(QueueRow row, GateParameters gateParameters)
        {
            bool result = false;
            // The IMillewin lookup is needed only for the doctor option read below.
            IMillewin millewin = (IMillewin)gateParameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(77667244 ^ -1160565592 ^ -1099813574));
            User user = QueueUserHelper.l1t05YQV4(gateParameters);
            if (IsExcludedByDefault(row, gateParameters))
            {
                result = true;
            }
            else
            {
                if (user.Tipo == TipoUtente.Medico)
                {
                    // The indexer throws KeyNotFoundException if the flag is not cached; the
                    // IsExcludedByDefault call above is what stores it for doctors.
                    if (!(bool)gateParameters.Parameter[ObfuscatedStringLookup.C9P5cKMuk3(1179931617 ^ 1179914585)] || user.Contratto == TipoContratto.Specialista_Ambulatoriale_Interno)
                    {
                        // The option equal to the constant means not excluded; any other value is
                        // logged and excludes the row.
                        if (millewin.GetOpzionePerAssociante(user.CodiceFiscale, ObfuscatedStringLookup.C9P5cKMuk3(-908687240 ^ 630316249 ^ -330885359)) == ObfuscatedStringLookup.C9P5cKMuk3(210292004 ^ 210301796))
                        {
                            return false;
                        }
                        DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(824104376 ^ 824088168), null, "");
                        return true;
                    }
                }
                // The XML is fetched again rather than taken from the row parameters. An empty
                // result is logged and treated as not excluded.
                string text = DEMAT_client.dXURSIb4C(row, gateParameters);
                if (text == string.Empty)
                {
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(~-241344117 ^ 241359536), null, "");
                    result = false;
                }
                else
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // LoadXml throws XmlException on malformed text, which propagates to
                    // DematerializeRow and aborts the row.
                    xmlDocument.LoadXml(text);
                    // The root element name prefixes every path passed to MilleUtils below, so the
                    // same checks work whatever the root element is called.
                    string name = xmlDocument.DocumentElement.Name;
                    // When none of the three XPath queries matches a node, the prescription has no
                    // recognizable items and is excluded.
                    if (xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(1446626972 ^ 1446609766)).Count == 0 && xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(1513067013 ^ 242224977 ^ 1415568142)).Count == 0 && xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(~-1378811498 ^ 1378793645)).Count == 0)
                    {
                        result = true;
                    }
                    else if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-431242289 ^ -431229577)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(480175636)) ^ -480170256)))
                    {
                        string itemCode = string.Empty;
                        // Items are addressed 1-based: path = name + segment + i + segment, for i
                        // from 1 to the occurrence count. A count of zero skips the loop and
                        // leaves the row not excluded.
                        int occurrences = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(1969240295)) ^ -1969229667));
                        for (int i = 1; i <= occurrences; i++)
                        {
                            itemCode = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(994454621 ^ 994450339) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-1700672948 >> 4 ^ -106275964));
                            string value = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(1513067013 ^ 242224977 ^ 1415555754) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(2125360643 >> 1 ^ 1062695007));
                            string value2 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1454317918 ^ -1454315172) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-815037391 ^ -815021165));
                            // A specific item code excludes the row immediately; the loop breaks,
                            // so later items are not checked.
                            if (!string.IsNullOrEmpty(itemCode) && itemCode.Equals(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-568302599 - 1398473137) ^ -1966791292)))
                            {
                                DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1407762498)) ^ 1407747988), null, "");
                                result = true;
                                break;
                            }
                            // Example: with three items where item 2 has an empty value, item 1
                            // passes, item 2 is logged with its description (value2), result
                            // becomes true and item 3 is never read.
                            if (string.IsNullOrEmpty(value) || value.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(-510204343 ^ -510218611)))
                            {
                                DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(395206472 ^ 395188100) + value2 + ObfuscatedStringLookup.C9P5cKMuk3(1977758373 ^ 1977777031), null, "");
                                result = true;
                                break;
                            }
                        }
                    }
                    else if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(597590597 >> 6 ^ 9325745)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(1085779060 ^ 1085774678)))
                    {
                        // Second item type: only the value check applies here, with no item-code
                        // rule.
                        string value3 = string.Empty;
                        string value4 = string.Empty;
                        int occurrences2 = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1045009191 - -1490546435) ^ -1759392792));
                        for (int j = 1; j <= occurrences2; j++)
                        {
                            value3 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(405096446 - 1966631328) ^ -1561553794) + j.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-1321632701 ^ -1321649379));
                            value4 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-43469451 ^ -716642412 ^ 673192129) + j.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-1773859288 ^ -1773844086));
                            if (string.IsNullOrEmpty(value3) || value3.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(~536952495 ^ -536966764)))
                            {
                                DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-558650065 - 336888603) ^ -895524136) + value4 + ObfuscatedStringLookup.C9P5cKMuk3(-992796 ^ -1011514), null, "");
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like IsExcludedWithDoctorOptions without the doctor option rules and without the
        /// item-code check: base rules, then node presence, then value checks per item type.
        /// </summary>
        private static bool IsExcludedByPrescriptionItems(QueueRow row, GateParameters gateParameters)
        {
            bool result = false;
            if (IsExcludedByDefault(row, gateParameters))
            {
                result = true;
            }
            else
            {
                string text = DEMAT_client.dXURSIb4C(row, gateParameters);
                // An empty XML is logged and counts as not excluded, the same as in the other
                // XML-based checks.
                if (text == string.Empty)
                {
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(-1816429786 ^ -1816448602), null, "");
                    result = false;
                }
                else
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(text);
                    string name = xmlDocument.DocumentElement.Name;
                    // No node for any of the three XPath queries means no items, so the row is
                    // excluded.
                    if (xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(480175636)) ^ -480158698)).Count == 0 && xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(271996445 ^ -1390770994 ^ -1121151863)).Count == 0 && xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(~-1378811498 ^ 1378793645)).Count == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(~-345668721 ^ 345656008)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(-1067619825 ^ -1067623149)))
                        {
                            int occurrences = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1316050209 + -2043140988) ^ -727101919));
                            // Walks items 1..occurrences; the first item whose value is empty or
                            // starts with the prefix is logged with its description and stops the
                            // loop.
                            for (int i = 1; i <= occurrences; i++)
                            {
                                MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-703582497 ^ -703588063) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(~555111498 ^ -555094891));
                                string value = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1355931759 >> 4 ^ -84748793) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-958939123 ^ -958953645));
                                string value2 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(~555111498 ^ -555115445) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(428716231 ^ -1318483230 ^ -1461420665));
                                if (string.IsNullOrEmpty(value) || value.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(669636718 ^ 669618346)))
                                {
                                    DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(1602538056 ^ 1602519684) + value2 + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-568302599 - 1398473137) ^ -1966790208), null, "");
                                    result = true;
                                    break;
                                }
                            }
                        }
                        else if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1700672948 >> 4 ^ -106288612)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(11683854 ^ 11697964)))
                        {
                            string value3 = string.Empty;
                            string value4 = string.Empty;
                            int occurrences2 = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(452078548 ^ 452092438));
                            // Second item type, checked with the same empty-or-prefix rule.
                            for (int j = 1; j <= occurrences2; j++)
                            {
                                value3 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(1240207830 ^ 1240226806) + j.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-199113720 + -890547440) ^ -1089646522));
                                value4 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(1764010702)) ^ -1764024558) + j.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(452078548 ^ 452095094));
                                if (string.IsNullOrEmpty(value3) || value3.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(1160040655 ^ 1791700773 ^ 804239150)))
                                {
                                    DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(-282685178 ^ -282666550) + value4 + ObfuscatedStringLookup.C9P5cKMuk3(-1748092790 ^ -1748077822), null, "");
                                    result = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Narrower XML check: only one item type is inspected and only for an empty value. There
        /// is no node-presence precheck, so a document with no items is not excluded here.
        /// </summary>
        private static bool IsExcludedByMissingItemValues(QueueRow row, GateParameters gateParameters)
        {
            bool result = false;
            if (IsExcludedByDefault(row, gateParameters))
            {
                result = true;
            }
            else
            {
                string text = DEMAT_client.dXURSIb4C(row, gateParameters);
                // An empty XML is logged and counts as not excluded.
                if (text == string.Empty)
                {
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(-1855278257 ^ -1855258795), null, "");
                    result = false;
                }
                else
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(text);
                    string name = xmlDocument.DocumentElement.Name;
                    // A type other than the constant leaves result false without inspecting items.
                    if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-517109185 ^ -517096313)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(-1338827537 ^ -1338823693)))
                    {
                        string value = string.Empty;
                        string value2 = string.Empty;
                        int occurrences = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(669636718 ^ 669642730));
                        for (int i = 1; i <= occurrences; i++)
                        {
                            value = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(1770641132 ^ -143045612 ^ -1628394234) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1353372939)) ^ 1353357383));
                            value2 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1944207336)) ^ 1944193046) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(77027786)) ^ -77012588));
                            // Unlike the other checks there is no prefix test: only a missing or
                            // empty value excludes the row.
                            if (string.IsNullOrEmpty(value))
                            {
                                DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(-1413132482 ^ -1413150734) + value2 + ObfuscatedStringLookup.C9P5cKMuk3(~555111498 ^ -555096515), null, "");
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// An existing row.Iup settles the check as not excluded before any other rule runs.
        /// Otherwise a non-operator's provisional prescription, or a base-rule match, excludes it.
        /// The remaining rows try to generate a SIST IUP, which is stored on the row as a side
        /// effect.
        /// </summary>
        private static bool IsExcludedWithoutSistIup(QueueRow row, GateParameters gateParameters)
        {
            // Genesis is read from the row parameters, defaulting to ProvisionalPrescription when
            // unset.
            GenesisType genesisType = GetGenesisType(row.DataExt.DecodeParameters());
            User user = QueueUserHelper.l1t05YQV4(gateParameters);
            if (!string.IsNullOrEmpty(row.Iup))
            {
                return false;
            }
            if ((user.Tipo != TipoUtente.Operatore && genesisType == GenesisType.ProvisionalPrescription) || IsExcludedByDefault(row, gateParameters))
            {
                return true;
            }
            // GenerateSistIup can throw when the SIST client cannot be loaded; that propagates to
            // DematerializeRow's catch.
            string iup = GenerateSistIup(row, gateParameters);
            if (!string.IsNullOrEmpty(iup))
            {
                row.Iup = iup;
            }
            // Excluded only when the generated value is exactly the empty string; null does not
            // compare equal to string.Empty, so a null result leaves the row not excluded.
            return iup == string.Empty;
        }

        /// <summary>
        /// Exclusion by item lists: counts nodes for three XPath queries. All counts zero excludes
        /// the row. A first count of one or more checks that list by absolute paths; otherwise the
        /// document type picks one of two name-prefixed lists.
        /// </summary>
        private static bool IsExcludedByItemCounts(QueueRow row, GateParameters gateParameters)
        {
            bool result = false;
            if (IsExcludedByDefault(row, gateParameters))
            {
                result = true;
            }
            else
            {
                string text = DEMAT_client.dXURSIb4C(row, gateParameters);
                // An empty XML is logged and counts as not excluded.
                if (text == string.Empty)
                {
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1045009191 - -1490546435) ^ -1759392766), null, "");
                    result = false;
                }
                else
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(text);
                    string name = xmlDocument.DocumentElement.Name;
                    int count = xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(-510204343 ^ -510221389)).Count;
                    int count2 = xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-2124180891 + -915285416) ^ 1255484135)).Count;
                    int count3 = xmlDocument.SelectNodes(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(1544038533)) ^ -1544056385)).Count;
                    // Example: counts 0, 0, 0 exclude the row; counts 2, 0, 0 take the next
                    // branch; counts 0, 3, 0 fall through to the type-based branches.
                    if (count == 0 && count2 == 0 && count3 == 0)
                    {
                        result = true;
                    }
                    else if (count >= 1)
                    {
                        // These paths are absolute and not prefixed with the root name. Any empty
                        // value excludes the row, with no log entry.
                        int occurrences = MilleUtils.GetOccurrences(xmlDocument, ObfuscatedStringLookup.C9P5cKMuk3(138031484 ^ 138051104));
                        for (int i = 1; i <= occurrences; i++)
                        {
                            if (string.IsNullOrEmpty(MilleUtils.GetValue(xmlDocument, ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-558650065 - 336888603) ^ -895523342) + i.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(138031484 ^ 138043662))))
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    else if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1855278257 ^ -1855289865)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(-908687240 ^ 630316249 ^ -330865731)))
                    {
                        string value = string.Empty;
                        string value2 = string.Empty;
                        int occurrences2 = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1814908071 << 4 ^ 1026228756));
                        for (int j = 1; j <= occurrences2; j++)
                        {
                            value = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(1095015832 ^ 1095019110) + j.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-1067619825 ^ -1067635375));
                            value2 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1700672948 >> 4 ^ -106288294) + j.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1407762498)) ^ 1407748064));
                            if (string.IsNullOrEmpty(value) || value.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(1977758373 ^ 1977776737)))
                            {
                                DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(-1700672948 >> 4 ^ -106277784) + value2 + ObfuscatedStringLookup.C9P5cKMuk3(83708882 ^ 83696454), null, "");
                                result = true;
                                break;
                            }
                        }
                    }
                    else if (MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(1602538056 ^ 1602551024)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(1969240295)) ^ -1969229765)))
                    {
                        string value3 = string.Empty;
                        string value4 = string.Empty;
                        int occurrences3 = MilleUtils.GetOccurrences(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(~536952495 ^ -536967022));
                        for (int k = 1; k <= occurrences3; k++)
                        {
                            value3 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(-1321632701 ^ -1321650589) + k.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-81717600 ^ 395221461 ^ -324024277));
                            value4 = MilleUtils.GetValue(xmlDocument, name + ObfuscatedStringLookup.C9P5cKMuk3(~-345668721 ^ 345650768) + k.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-1217422924 << 2 ^ -574742158));
                            if (string.IsNullOrEmpty(value3) || value3.StartsWith(ObfuscatedStringLookup.C9P5cKMuk3(-1263391845 ^ -1263377569)))
                            {
                                DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(470721824 << 4 ^ -1058399540) + value4 + ObfuscatedStringLookup.C9P5cKMuk3(-1626548300 ^ -1626568928), null, "");
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// One specific version value always excludes; any other version falls back to the base
        /// rules.
        /// </summary>
        private static bool IsExcludedByDataSetVersion(QueueRow row, GateParameters gateParameters)
        {
            if (row.DataSetVersion == ObfuscatedStringLookup.C9P5cKMuk3(930664420 ^ 930667868))
            {
                return true;
            }
            return IsExcludedByDefault(row, gateParameters);
        }

        /// <summary>
        /// Dispatches IUP retrieval by project; every strategy assigns both out parameters.
        /// Projects matching none of the six constants use GetDefaultIup.
        /// </summary>
        private static string GetIup(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            string iup = string.Empty;
            // The project is read again from DataExt and upper-cased, matching the normalization
            // used in DematerializeRow.
            string projectId = row.DataExt.DecodeParameters().GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-558650065 - 336888603) ^ -895538290)).ToUpper();
            if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(2125360643 >> 1 ^ 1062677497)))
            {
                iup = GetIupWithReplacedCharacter(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(-1752965507 << 5 ^ -260312964)))
            {
                iup = GetIupFromParameter(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(1240207830 ^ 1240207734)))
            {
                iup = GetExistingIup(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(11683854 ^ 11683892)))
            {
                iup = GetSoleIup(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(~-613854466 ^ 613855717)))
            {
                iup = GetLanvedorIup(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            else if (projectId.Equals(ObfuscatedStringLookup.C9P5cKMuk3(~-437815855 ^ 437822126)))
            {
                iup = GetSistIup(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            else
            {
                iup = GetDefaultIup(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            return iup;
        }

        /// <summary>
        /// Default strategy: the IUP comes from QueueUserHelper.kvuQ1QXIA, and both out parameters
        /// stay empty whatever it returns.
        /// </summary>
        private static string GetDefaultIup(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            return QueueUserHelper.kvuQ1QXIA(gateParameters, row);
        }

        /// <summary>
        /// Takes the default IUP and replaces its character at index 5 with a constant string.
        /// </summary>
        private static string GetIupWithReplacedCharacter(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            string iup = QueueUserHelper.kvuQ1QXIA(gateParameters, row);
            if (!string.IsNullOrEmpty(iup))
            {
                // Example: for a 10-character IUP, characters 0–4 are kept, character 5 is dropped
                // and the constant inserted, and characters 6–9 follow. An IUP shorter than 6
                // characters makes Substring throw ArgumentOutOfRangeException, which ends in
                // DematerializeRow's abort.
                iup = iup.Substring(0, 5) + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1244477078)) ^ 1244489632) + iup.Substring(6);
            }
            return iup;
        }

        /// <summary>
        /// Uses an IUP already stored in the row parameters unless it is empty or equals the
        /// placeholder constant; in that case it falls back to the default strategy, which also
        /// assigns the out parameters.
        /// </summary>
        private static string GetIupFromParameter(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            string result = string.Empty;
            string parameter = row.DataExt.DecodeParameters().GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(77667244 ^ -1160565592 ^ -1099817388));
            string placeholder = ObfuscatedStringLookup.C9P5cKMuk3(1969870864 ^ 1956087199 ^ 33426611);
            if (!string.IsNullOrEmpty(parameter) && !parameter.Equals(placeholder))
            {
                EsitoIupCheck = string.Empty;
                AzioniIupCheck = string.Empty;
                result = parameter;
            }
            else
            {
                result = GetDefaultIup(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck);
            }
            return result;
        }

        /// <summary>
        /// Returns row.Iup when set, otherwise an empty string, which makes DematerializeRow abort
        /// the row as lacking an IUP.
        /// </summary>
        private static string GetExistingIup(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            string result = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(row.Iup))
                {
                    return row.Iup;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Delegates to GetSoleIupCode with DEMAT_client's log function.
        /// </summary>
        private static string GetSoleIup(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            row.DataExt.DecodeParameters().GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(~12557197 ^ -12556824)).ToUpper();
            return GetSoleIupCode(row, gateParameters, out EsitoIupCheck, out AzioniIupCheck, DEMAT_client.GetLogFunction);
        }

        /// <summary>
        /// Loads the Lanvedor client (which may log in), reads a per-associate option for the
        /// patient's fiscal code, and asks DematUtils for the IUP. That call fills the result and
        /// action texts through the ref parameters.
        /// </summary>
        private static string GetLanvedorIup(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            IMillewin millewin = (IMillewin)gateParameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(-958939123 ^ -958932429));
            // GetLanvedorClient rethrows most failures; those propagate out of GetIup to
            // DematerializeRow's catch.
            iNorvatecLanvedor lanvedorClient = GetLanvedorClient(gateParameters);
            Dictionary<string, QueueParameter> parameters = row.DataExt.DecodeParameters();
            User patient = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gateParameters, parameters);
            string opzionePerAssociante = millewin.GetOpzionePerAssociante(patient.CodiceFiscale, ObfuscatedStringLookup.C9P5cKMuk3(-975897379 ^ -975909127));
            return DematUtils.LANVEDOR_GetIupForRedPrescription(lanvedorClient, opzionePerAssociante, ref EsitoIupCheck, ref AzioniIupCheck, DEMAT_client.GetLogFunction);
        }

        /// <summary>
        /// An existing row.Iup is returned as is. Otherwise an IUP is generated only for
        /// provisional and private original prescriptions; other genesis types get an empty result.
        /// Exceptions are logged and give an empty result instead of propagating.
        /// </summary>
        private static string GetSistIup(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            string result = string.Empty;
            GenesisType genesisType = GetGenesisType(row.DataExt.DecodeParameters());
            try
            {
                if (!string.IsNullOrEmpty(row.Iup))
                {
                    return row.Iup;
                }
                if (genesisType == GenesisType.ProvisionalPrescription)
                {
                    result = GenerateSistIup(row, gateParameters);
                }
                else if (genesisType.Equals(GenesisType.PrivateOriginalPrescription))
                {
                    return GenerateSistIup(row, gateParameters);
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.s9yS89Nso(ex.Message, ex, "");
            }
            return result;
        }

        /// <summary>
        /// Missing or empty genesis means ProvisionalPrescription. Enum.Parse is case-sensitive and
        /// throws ArgumentException for unknown names; a numeric string is accepted even when it
        /// matches no named member.
        /// </summary>
        private static GenesisType GetGenesisType(Dictionary<string, QueueParameter> parameters)
        {
            GenesisType result = GenesisType.ProvisionalPrescription;
            string parameter = parameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1984180075 - -174125196) ^ -2136666891));
            if (!string.IsNullOrEmpty(parameter))
            {
                result = (GenesisType)Enum.Parse(typeof(GenesisType), parameter);
            }
            return result;
        }

        /// <summary>
        /// Builds a display text for the genesis. Provisional prescriptions get a fixed text.
        /// Private original and external prescriptions wrap the stored description in a prefix and
        /// suffix, with an inner wrapper only when the description is non-empty; other types return
        /// the raw parameter.
        /// </summary>
        private static string GetGenesisDescription(GenesisType genesisType, Dictionary<string, QueueParameter> parameters)
        {
            string text = string.Empty;
            if (genesisType.Equals(GenesisType.ProvisionalPrescription))
            {
                text = ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-1709147514 - -2062790671) ^ 353663947);
            }
            else
            {
                text = parameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(395206472 ^ 395201656));
                if (genesisType == GenesisType.PrivateOriginalPrescription)
                {
                    // Example: a description "X" becomes outerStart + innerStart + "X" + innerEnd
                    // + outerEnd; an empty description becomes outerStart + outerEnd.
                    text = ((!string.IsNullOrEmpty(text)) ? (ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(2111567028)) ^ -2111558144) + text + ObfuscatedStringLookup.C9P5cKMuk3(-11326601 ^ -11306295)) : string.Empty);
                    text = ObfuscatedStringLookup.C9P5cKMuk3(437318287 ^ 437297993) + text + ObfuscatedStringLookup.C9P5cKMuk3(607178140 ^ 607165536);
                }
                else if (genesisType == GenesisType.ExternalPrescription)
                {
                    text = ((!string.IsNullOrEmpty(text)) ? (ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1984180075 - -174125196) ^ -2136655173) + text + ObfuscatedStringLookup.C9P5cKMuk3(-1748092790 ^ -1748080332)) : string.Empty);
                    text = ObfuscatedStringLookup.C9P5cKMuk3(704743135 ^ 1464526614 ^ 2102080431) + text + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(270904804 - 955275402) ^ -684390418);
                }
            }
            return text;
        }

        /// <summary>
        /// Upper-cases the input before comparing, so the match ignores case on the input side. A
        /// null code throws NullReferenceException.
        /// </summary>
        private static bool MatchesExclusionCode(string code)
        {
            if (code.ToUpper().Equals(ObfuscatedStringLookup.C9P5cKMuk3(1413896623 ^ 1413902639)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the extended prescription record through IMillewin.SetExtendedImpegnativa for the
        /// patient and prescription ids in the parameters. The list is, in order: the data set
        /// version with a substring removed, an optional extra value followed by a fiscal-code
        /// suffix, and the short project id. A missing short id is logged, but the write still
        /// happens with an empty value.
        /// </summary>
        public static void UpdateExtendedPrescription(string dataExt, string projectId, string dataSetVersion, GateParameters g)
        {
            Dictionary<string, QueueParameter> dictionary = dataExt.DecodeParameters();
            string patientId = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(~536952495 ^ -536951212));
            string prescriptionId = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1407762498)) ^ 1407764320));
            string extraValue = dictionary.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(1800846356 ^ 1800836076));
            // The prescription holder is resolved only to supply the fiscal code appended to the
            // extra value.
            User theIntestatarioRicetta = DEMAT_client.GetIntestatarioRicettaFromGlbParams(g, dictionary);
            string localProjectId = MilleUtils.GetShortProjectIdByProjectId(projectId);
            if (string.IsNullOrEmpty(localProjectId))
            {
                DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1045009191 - -1490546435) ^ -1759391536) + projectId + ObfuscatedStringLookup.C9P5cKMuk3(2003378229 ^ 2003399517), null, "");
            }
            // The suffix is built only when an extra value exists. Example: extra "E" and fiscal
            // code "F" give "E" + separator + "F" in the second list entry.
            string text = (!string.IsNullOrEmpty(extraValue)) ? (ObfuscatedStringLookup.C9P5cKMuk3(1240207830 ^ 1240218856) + theIntestatarioRicetta.CodiceFiscale) : string.Empty;
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            list.Add(new KeyValuePair<string, string>(ObfuscatedStringLookup.C9P5cKMuk3(-1322727435 ^ -1322718481), dataSetVersion.Replace(ObfuscatedStringLookup.C9P5cKMuk3(1179931617 ^ 1179933751), string.Empty)));
            if (!string.IsNullOrEmpty(extraValue))
            {
                list.Add(new KeyValuePair<string, string>(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1353372939)) ^ 1353374165), extraValue + text));
            }
            list.Add(new KeyValuePair<string, string>(ObfuscatedStringLookup.C9P5cKMuk3(~12557197 ^ -12564220), localProjectId));
            ((IMillewin)g.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(2050442183 << 6 ^ -1915687938))).SetExtendedImpegnativa(new IdMwPatient(patientId), prescriptionId, list);
        }

        /// <summary>
        /// Gets the SOLE IUP. An offline IUP is always generated first as a fallback, then the
        /// DRASARIO service is asked. An empty online result falls back to the offline value, and
        /// when both are empty AzioniIupCheck is set and an error logged. EsitoIupCheck is never
        /// set beyond empty. Exceptions are logged and give an empty result.
        /// </summary>
        private static string GetSoleIupCode(QueueRow row, GateParameters gateParameters, out string EsitoIupCheck, out string AzioniIupCheck, LogExFunction logFunction)
        {
            EsitoIupCheck = string.Empty;
            AzioniIupCheck = string.Empty;
            string result = string.Empty;
            User user = QueueUserHelper.l1t05YQV4(gateParameters);
            try
            {
                Dictionary<string, QueueParameter> parameters = row.DataExt.DecodeParameters();
                string projectId = parameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(-1845220682 ^ -1845220564));
                string zoneId = parameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(~-437815855 ^ 437816618));
                User theIntestatarioRicetta = DEMAT_client.N87HAQ7rO(gateParameters, parameters);
                User theIntestatarioRicetta2 = DEMAT_client.iwYurdfNK(gateParameters, parameters);
                // Generating the offline code first advances the persisted counter even when the
                // online code is used in the end.
                string iupSole = GenerateOfflineSoleIup(projectId, zoneId, theIntestatarioRicetta, theIntestatarioRicetta2, gateParameters);
                DRASARIO.DRASARIO drasaRio = null;
                // One DRASARIO instance is cached per gateParameters: it is created, initialized
                // and started on first use, and stored only if PD_Start succeeds. A failed start
                // throws, which the catch below logs, and the result stays empty.
                if (!gateParameters.Parameter.ContainsKey(ObfuscatedStringLookup.C9P5cKMuk3(-868896788 ^ -868907198)))
                {
                    drasaRio = new DRASARIO.DRASARIO();
                    drasaRio.PD_Init(projectId);
                    if (drasaRio.PD_Start())
                    {
                        gateParameters.Parameter.Add(ObfuscatedStringLookup.C9P5cKMuk3(~-437815855 ^ 437822080), drasaRio);
                    }
                    else
                    {
                        throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(405096446 - 1966631328) ^ -1561528674));
                    }
                }
                else
                {
                    drasaRio = (DRASARIO.DRASARIO)gateParameters.Parameter[ObfuscatedStringLookup.C9P5cKMuk3(1626533268 ^ 1626522938)];
                    // A cached instance is retargeted to the current project before use.
                    drasaRio.ProjectId = projectId;
                }
                // The online code is requested with the acting user's ASL code.
                result = drasaRio.PD_GetCodiceSOLE(user.CodiceAsl);
                if (string.IsNullOrEmpty(result))
                {
                    result = iupSole;
                    if (string.IsNullOrEmpty(result))
                    {
                        // The existing (empty) action text is wrapped between two constants, so
                        // the caller's abort gets a non-empty action.
                        AzioniIupCheck = ObfuscatedStringLookup.C9P5cKMuk3(~1311379756 ^ -1311392417) + AzioniIupCheck + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1244477078)) ^ 1244476346);
                        logFunction(ObfuscatedStringLookup.C9P5cKMuk3(-1355931759 >> 4 ^ -84757979), LogLevel.ERROR, string.Empty, null);
                    }
                }
            }
            catch (Exception ex)
            {
                logFunction(ObfuscatedStringLookup.C9P5cKMuk3(61741933 ^ 61755221) + ex.Message, LogLevel.ERROR, string.Empty, ex);
            }
            return result;
        }

        /// <summary>
        /// Builds an offline IUP: ASL code + prefix + first counter digit + 5-character regional
        /// code + last digit of the year + remaining 5 counter digits. The counter is minutes since
        /// 1 January of the current year, forced to be strictly greater than the last value stored
        /// in a global option per project and year. Failures return an empty string.
        /// </summary>
        private static string GenerateOfflineSoleIup(string projectId, string zoneId, User intestatario, User prescrittore, GateParameters gateParameters)
        {
            IMillewin millewin = (IMillewin)gateParameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(1179931617 ^ 1179929055));
            string iup = string.Empty;
            int maxCodeLength = 5;
            try
            {
                string year = DateTime.Today.Year.ToString();
                // The counter at most reaches 366 × 1440 = 527040 minutes, so it always fits the 6
                // digits used below.
                int counter = (int)(DateTime.Now - new DateTime(DateTime.Today.Year, 1, 1)).TotalMinutes;
                int lastCounter = 0;
                // TryParse leaves lastCounter at 0 when the option is missing or not numeric, so
                // the time-based counter is used as is.
                int.TryParse(millewin.GetOpzione(TipoOpzione.globale, projectId + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(77027786)) ^ -77008284) + year), out lastCounter);
                // Example: at 00:30 on 2 January the counter is 1470; if the stored value is 1500,
                // the counter becomes 1501. Two calls in the same minute therefore still give
                // different codes.
                if (counter <= lastCounter)
                {
                    counter = lastCounter + 1;
                }
                // The counter is persisted before the regional-code check, so a value is used up
                // even when this method then returns empty.
                millewin.SetOpzione(TipoOpzione.globale, projectId + ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1773689528 - -98512770) ^ 1872223848) + year, counter.ToString());
                // Example: 1501 pads to "001501"; its first digit "0" goes into the middle part
                // and "01501" goes at the end.
                string counterText = counter.ToString().PadLeft(6, '0');
                string aslCode = intestatario.CodiceAsl;
                string prefix;
                string regionalCode;
                // A non-doctor prescriber contributes their own regional code; for a doctor, the
                // holder's regional code is used instead.
                if (prescrittore.Tipo != TipoUtente.Medico)
                {
                    prefix = ObfuscatedStringLookup.C9P5cKMuk3(1422646874 ^ 1422625314);
                    regionalCode = prescrittore.CodiceRegionale.Trim();
                }
                else
                {
                    prefix = ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1671561544 - -6219665) ^ 1677769895);
                    regionalCode = intestatario.CodiceRegionale.Trim();
                }
                // A regional code longer than 5 characters cannot fit; it is logged and an empty
                // IUP returned.
                if (regionalCode.Length > maxCodeLength)
                {
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(1413896623 ^ 1413877035) + maxCodeLength.ToString() + ObfuscatedStringLookup.C9P5cKMuk3(-517109185 ^ -517087423) + ObfuscatedStringLookup.C9P5cKMuk3(-1067619825 ^ -1067630689), null, "");
                    return iup;
                }
                // Example: regional code "123" becomes "00123".
                regionalCode = regionalCode.PadLeft(maxCodeLength, '0');
                string middlePart = prefix + counterText.Substring(0, 1) + regionalCode;
                // Takes the fourth character of the year string, which is the last digit of a
                // four-digit year.
                string yearDigit = year.Substring(3, 1);
                counterText = counterText.Substring(1, 5);
                iup = aslCode + middlePart + yearDigit + counterText;
                // When the zone is not enabled for this project, a constant is prepended to mark
                // the code.
                if (!string.IsNullOrEmpty(iup) && !IsZoneEnabled(projectId, zoneId, millewin))
                {
                    iup = ObfuscatedStringLookup.C9P5cKMuk3(1116922071 >> 2 ^ 279221515) + iup;
                }
                return iup;
            }
            catch (Exception ex)
            {
                DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1773689528 - -98512770) ^ 1872223746) + ex.Message, null, "");
                return string.Empty;
            }
        }

        /// <summary>
        /// Decides whether a zone is enabled for a project. The default comes from a Millewin
        /// attribute and is returned when the zone's business option does not equal the constant.
        /// Otherwise a table filtered by zone and project must hold exactly one row, whose status
        /// is one of three values and whose enabled field equals the constant.
        /// </summary>
        private static bool IsZoneEnabled(string projectId, string zoneId, IMillewin millewin)
        {
            bool result = millewin.LeggiAttributo(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1045009191 - -1490546435) ^ -1759390694)) == ObfuscatedStringLookup.C9P5cKMuk3(138031484 ^ 138045212);
            // SelectSingle selects the zone before the per-company option is read, so GetOpzione
            // reads that zone's value.
            millewin.SelectSingle(zoneId);
            if (millewin.GetOpzione(TipoOpzione.tipoaziendale, ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(77027786)) ^ -77008816)) != ObfuscatedStringLookup.C9P5cKMuk3(-992796 ^ -991176))
            {
                return result;
            }
            // The filter is built by concatenating zoneId and projectId into the query string, and
            // only the two named columns are requested.
            DataTable dataTable = millewin.LeggiDataTable(ObfuscatedStringLookup.C9P5cKMuk3(-1413132482 ^ -1413146212), ObfuscatedStringLookup.C9P5cKMuk3(~-484234886 ^ 484212823) + zoneId + ObfuscatedStringLookup.C9P5cKMuk3(597590597 >> 6 ^ 9317613) + projectId + ObfuscatedStringLookup.C9P5cKMuk3(2050442183 << 6 ^ -1915705548), new string[] { ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1773689528 - -98512770) ^ 1872223550), ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1773689528 - -98512770) ^ 1872223522) });
            if (dataTable.Rows.Count == 0)
            {
                return false;
            }
            // More than one matching row is logged and treated as not enabled instead of picking
            // one.
            if (dataTable.Rows.Count > 1)
            {
                DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(-1580888426 ^ -1580869212) + projectId + ObfuscatedStringLookup.C9P5cKMuk3(625057524 ^ 625068442), null, "");
                return false;
            }
            string status = dataTable.Rows[0][ObfuscatedStringLookup.C9P5cKMuk3(77667244 ^ -1160565592 ^ -1099800576)].ToString();
            string enabled = dataTable.Rows[0][ObfuscatedStringLookup.C9P5cKMuk3(1085779060 ^ 1085799276)].ToString();
            if (status == ObfuscatedStringLookup.C9P5cKMuk3(704743135 ^ 1464526614 ^ 2102079743) || status == ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1984180075 - -174125196) ^ -2136650865) || status == ObfuscatedStringLookup.C9P5cKMuk3(-1620348085 ^ -1620368155))
            {
                if (enabled == ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1353372939)) ^ 1353378635))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the Lanvedor client and logs in for substitutes, or for doctors whose option
        /// equals the constant. Two specific exception messages are swallowed unless a region
        /// resource equals the constant and a gate flag is true, in which case they are rethrown.
        /// All other exceptions are logged and rethrown.
        /// </summary>
        private static iNorvatecLanvedor GetLanvedorClient(GateParameters g)
        {
            iNorvatecLanvedor lanvedorClient = null;
            IMillewin millewin = (IMillewin)g.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1671561544 - -6219665) ^ 1677783783));
            User userDemat = QueueUserHelper.l1t05YQV4(g);
            try
            {
                lanvedorClient = LoadLanvedorClient();
                string opzionePerAssociante = millewin.GetOpzionePerAssociante(userDemat.CodiceFiscale, ObfuscatedStringLookup.C9P5cKMuk3(-1454317918 ^ -1454311160));
                if (userDemat.Tipo == TipoUtente.Sostituto || (userDemat.Tipo == TipoUtente.Medico && opzionePerAssociante == ObfuscatedStringLookup.C9P5cKMuk3(unchecked(1316050209 + -2043140988) ^ -727099861)))
                {
                    string loginXml = (string)g.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(1602538056 ^ 1602544162));
                    // Login credentials come from the login XML stored in gateParameters; fiscal
                    // and ASL codes come from the acting user.
                    LoginLanvedor(lanvedorClient, userDemat.CodiceFiscale, userDemat.CodiceAsl, loginXml);
                }
            }
            catch (Exception ex)
            {
                // When one of these two messages is swallowed, the method returns what was
                // assigned before the failure, which is null if the client load itself threw.
                if (ex.Message == ObfuscatedStringLookup.C9P5cKMuk3(1339929524 ^ 1339941888) || ex.Message == ObfuscatedStringLookup.C9P5cKMuk3(83708882 ^ 83696652))
                {
                    // The gate flag is compared with Equals(true), so a missing parameter or any
                    // non-bool value counts as false and the exception is swallowed.
                    if (((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(ObfuscatedStringLookup.C9P5cKMuk3(-975897379 ^ -975897445), ObfuscatedStringLookup.C9P5cKMuk3(-1816429786 ^ -1816452302), userDemat.CodiceRegione)).Equals(ObfuscatedStringLookup.C9P5cKMuk3(395206472 ^ 395206920)) && (g.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-1709147514 - -2062790671) ^ 353632943))?.Equals(true) ?? false))
                    {
                        throw ex;
                    }
                }
                else
                {
                    DEMAT_client.s9yS89Nso(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-1149565278 - -1178964241) ^ 29410187) + ex.Message, null, "");
                    throw ex;
                }
            }
            return lanvedorClient;
        }

        /// <summary>
        /// Loads the client from an assembly file next to the application, instantiates a named
        /// type and casts it to iNorvatecLanvedor. Any failure, such as a missing file, a type not
        /// found or an invalid cast, is logged and rethrown wrapped in a new Exception that keeps
        /// the original as InnerException.
        /// </summary>
        private static iNorvatecLanvedor LoadLanvedorClient()
        {
            iNorvatecLanvedor lanvedorClient = null;
            try
            {
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObfuscatedStringLookup.C9P5cKMuk3(-11326601 ^ -11308209))))
                {
                    throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(-815037391 ^ -815014825));
                }
                // GetType returns null for an unknown type name, which makes
                // Activator.CreateInstance throw ArgumentNullException; the catch wraps that like
                // any other error.
                lanvedorClient = (iNorvatecLanvedor)Activator.CreateInstance(Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObfuscatedStringLookup.C9P5cKMuk3(930664420 ^ 930650076))).GetType(ObfuscatedStringLookup.C9P5cKMuk3(11683854 ^ 11669718)));
                if (lanvedorClient == null)
                {
                    throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(-1413132482 ^ -1413147118));
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.s9yS89Nso(ex.Message, ex, ObfuscatedStringLookup.C9P5cKMuk3(-1851319861 << 2 ^ 1184644686));
                throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(405096446 - 1966631328) ^ -1561557044), ex);
            }
            return lanvedorClient;
        }

        /// <summary>
        /// Reads two optional credentials from the login XML and calls Login. A missing node or an
        /// empty loginXml leaves the matching credential null, and null is passed on to Login.
        /// </summary>
        private static void LoginLanvedor(iNorvatecLanvedor lanvedorClient, string fiscalCode, string aslCode, string loginXml)
        {
            string credentialA = null;
            string credentialB = null;
            if (lanvedorClient == null)
            {
                LoadLanvedorClient();
            }
            if (!string.IsNullOrEmpty(loginXml))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(loginXml);
                // Each node is tested with SelectSingleNode before InnerText is read, so an absent
                // node never dereferences null.
                if (xmlDocument.SelectSingleNode(ObfuscatedStringLookup.C9P5cKMuk3(~1311379756 ^ -1311394617)) != null)
                {
                    credentialB = xmlDocument.SelectSingleNode(ObfuscatedStringLookup.C9P5cKMuk3(-431242289 ^ -431253029)).InnerText;
                }
                if (xmlDocument.SelectSingleNode(ObfuscatedStringLookup.C9P5cKMuk3(~795407386 ^ -795389529)) != null)
                {
                    credentialA = xmlDocument.SelectSingleNode(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-558650065 - 336888603) ^ -895520682)).InnerText;
                }
            }
            lanvedorClient.Login(fiscalCode, aslCode, credentialA, credentialB);
        }

        /// <summary>
        /// Generates a SIST IUP offline for the region tied to the user, unless the row already has
        /// one. For operators, the region comes from the user returned by iwYurdfNK. If a base64
        /// prescription parameter exists, CheckAndSetPrescription runs and its action output
        /// replaces the offline IUP.
        /// </summary>
        private static string GenerateSistIup(QueueRow row, GateParameters gateParameters)
        {
            string iup = string.Empty;
            _ = (IMillewin)gateParameters.GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(-703582497 ^ -703580959));
            User user = QueueUserHelper.l1t05YQV4(gateParameters);
            if (!string.IsNullOrEmpty(row.Iup))
            {
                return row.Iup;
            }
            // GetSistClient caches the client in gateParameters or throws a wrapped exception; a
            // throw here propagates to the caller.
            INorvatecSist norvatecSist = GetSistClient(gateParameters);
            DEMAT_client.lovhkoT6M(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1244477078)) ^ 1244490952), null, ObfuscatedStringLookup.C9P5cKMuk3(-1700672948 >> 4 ^ -106281428));
            string nazione = string.Empty;
            if (user.Tipo == TipoUtente.Operatore)
            {
                nazione = DEMAT_client.iwYurdfNK(gateParameters, row.DataExt.DecodeParameters()).CodiceRegionale;
                iup = norvatecSist.GeneraIupOffline(nazione);
                string parameter = row.DataExt.DecodeParameters().GetParameter(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-199113720 + -890547440) ^ -1089647190));
                if (!string.IsNullOrEmpty(parameter))
                {
                    // FromBase64String throws FormatException on a malformed parameter, which
                    // propagates out of this method.
                    parameter = Encoding.UTF8.GetString(Convert.FromBase64String(parameter));
                    bool success = false;
                    string esito = string.Empty;
                    string azioni = string.Empty;
                    // The same esito variable is passed by ref in several positions, so only the
                    // last value written to it survives; the IUP is read from azioni.
                    norvatecSist.CheckAndSetPrescription(ref success, ref esito, ref azioni, ref esito, ref esito, ref esito, ref esito, ref esito, parameter, "", "", nazione, "", false, true, "");
                    iup = azioni;
                }
            }
            else
            {
                nazione = user.CodiceRegionale;
                iup = norvatecSist.GeneraIupOffline(nazione);
            }
            return iup;
        }

        /// <summary>
        /// Returns the SIST client cached in g.Parameter when present. Otherwise it loads the
        /// assembly from the application directory, instantiates the named type and caches it.
        /// Failures are logged and rethrown wrapped with the original as InnerException.
        /// </summary>
        private static INorvatecSist GetSistClient(GateParameters g)
        {
            INorvatecSist result = null;
            try
            {
                if (g.Parameter.ContainsKey(ObfuscatedStringLookup.C9P5cKMuk3(-1263391845 ^ -1263402229)))
                {
                    // as yields null when the cached object does not implement INorvatecSist; that
                    // null is returned without an error.
                    result = (g.Parameter[ObfuscatedStringLookup.C9P5cKMuk3(930664420 ^ 930670452)] as INorvatecSist);
                    return result;
                }
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-568302599 - 1398473137) ^ -1966786232))))
                {
                    throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(-908687240 ^ 630316249 ^ -330887295));
                }
                // as is used instead of a cast, so a type that does not implement INorvatecSist
                // gives null instead of InvalidCastException.
                result = (Activator.CreateInstance(Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ObfuscatedStringLookup.C9P5cKMuk3(~795407386 ^ -795389723))).GetType(ObfuscatedStringLookup.C9P5cKMuk3(210292004 ^ 210278048))) as INorvatecSist);
                g.Parameter.Add(ObfuscatedStringLookup.C9P5cKMuk3(1085779060 ^ 1085768932), result);
                if (result == null)
                {
                    throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(1969240295)) ^ -1969251147));
                }
            }
            catch (Exception ex)
            {
                DEMAT_client.s9yS89Nso(ex.Message, ex, ObfuscatedStringLookup.C9P5cKMuk3(917411976 ^ -355667255 ^ -597544549));
                throw new Exception(ObfuscatedStringLookup.C9P5cKMuk3(unchecked(-(-1944207336)) ^ 1944216554), ex);
            }
            return result;
        }
    }
}
