/*
 * Supplies region code lists for the form, orders its record lists by patient code, and attaches
 * PDTA data to the assisted persons. GetCodRegMV reads codes from a JSON file for the user's
 * CodiceAsl and falls back to a built-in list, while GetCodRegAltri returns a fixed list.
 * AssegnaPDTA loads PDTA records for the date in Da and the current user. It finds or creates the
 * matching Assistito59Bis for each record, normalises some result strings, stores copies on the
 * assisted person and then calls AggiornaDati.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beans;
using CodaMinsanCommon;
using Eu.Teltaza.MilleCommons.Utility;
using Flussi59BisCom.Properties;
using log4net;
using Elvetia.Millewin.Contract;
using MilleBridge;
using MilleBridge.FileManager;
using Newtonsoft.Json;
using LACN;
using Utility;
using System.IO;
using DAO;
using Elvetia.Millewin.Common.DAO;

namespace Flussi59BisCom
{
    public partial class FormEstr59Bis : Form
    {
        /// <summary>
        /// Returns the region codes for the current user's CodiceAsl. The built-in list is used
        /// when the file is absent, cannot be read or parsed, or has no entry for that CodiceAsl.
        /// </summary>
        private List<string> GetCodRegMV()
        {
            List<string> res = new List<string>();
            try
            {
                // The file is looked up next to the application's base directory, not the working
                // directory.
                string fname = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.MV_CODREG);
                if (File.Exists(fname))
                {
                    using (StreamReader r = new StreamReader(fname))
                    {
                        string json = r.ReadToEnd();
                        // The JSON must be a three-level object map. Only the keys of the middle
                        // level under the user's CodiceAsl are used, so the innermost values are
                        // ignored.
                        Dictionary<string, Dictionary<string, Dictionary<string, string>>> dict = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(json);
                        // Empty or whitespace-only text deserializes to null, which falls through
                        // to the built-in list. A present key whose object is empty returns an
                        // empty list, with no fallback.
                        if (dict != null && dict.ContainsKey(_mwApi.User.CodiceAsl))
                        {
                            res = new List<string>(dict[_mwApi.User.CodiceAsl].Keys);
                            return res;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so the caller still gets the built-in list
                // below.
                log.Error(ex);
            }
            // Reached only when the file path produced no result. Entries are returned in this
            // order, including values that occur more than once.
            res.Add("014");
            res.Add("2601");
            res.Add("055");
            res.Add("136");
            res.Add("1ASP");
            res.Add("2201");
            res.Add("222");
            res.Add("237");
            res.Add("2401");
            res.Add("2501");
            res.Add("261");
            res.Add("2701");
            res.Add("2801");
            res.Add("029");
            res.Add("101");
            res.Add("2101");
            res.Add("195");
            res.Add("200");
            res.Add("207");
            res.Add("214");
            res.Add("216");
            res.Add("2201");
            res.Add("239");
            res.Add("261");
            res.Add("2701");
            res.Add("209");
            res.Add("265");
            res.Add("248");
            res.Add("261");
            res.Add("276");
            res.Add("2701");
            res.Add("019");
            res.Add("043");
            res.Add("044");
            res.Add("060");
            res.Add("007");
            res.Add("248");
            res.Add("2501");
            res.Add("262");
            res.Add("1AZBO");
            res.Add("201");
            res.Add("213");
            res.Add("243");
            res.Add("1BESZ");
            res.Add("1BFPD");
            res.Add("1BFPO");
            res.Add("144");
            res.Add("2201");
            res.Add("115");
            res.Add("1CBMN");
            res.Add("171");
            res.Add("092");
            res.Add("1DAOU");
            res.Add("2601");
            res.Add("167");
            res.Add("409");
            res.Add("049");
            res.Add("158");
            res.Add("269");
            res.Add("403");
            res.Add("154");
            res.Add("293");
            res.Add("294");
            res.Add("448");
            res.Add("410");
            res.Add("022");
            res.Add("116");
            res.Add("024");
            res.Add("295");
            res.Add("297");
            res.Add("1EZAR");
            res.Add("402");
            res.Add("1EZUR");
            res.Add("106");
            res.Add("224");
            res.Add("229");
            res.Add("23501");
            res.Add("110");
            res.Add("299");
            res.Add("404");
            res.Add("427");
            return res;
        }

        /// <summary>
        /// Returns a fresh list of 26 fixed codes on every call, so a caller may change it without
        /// affecting later calls.
        /// </summary>
        private List<string> GetCodRegAltri()
        {
            return new List<string>()
            {
                "CODICE_01", "CODICE_02", "CODICE_03", "CODICE_04", "CODICE_05", "CODICE_06", "CODICE_07",
                "CODICE_08", "CODICE_09", "CODICE_10", "CODICE_11", "CODICE_12", "CODICE_13", "CODICE_14",
                "CODICE_15", "CODICE_16", "CODICE_17", "CODICE_18", "CODICE_19", "CODICE_20", "CODICE_21",
                "CODICE_22", "CODICE_23", "CODICE_24", "CODICE_25", "CODICE_26"
            };
        }

        /// <summary>
        /// Sorts each record list in place by patient code using string.Compare, which is
        /// culture-sensitive. Code that matches or merges these lists by patient relies on this
        /// shared ordering.
        /// </summary>
        private void ForzaSort()
        {
            listRicoveri.Sort(delegate(Ricovero c1, Ricovero c2) { return string.Compare(c1.CodicePaziente, c2.CodicePaziente); });
            listVisiteGen.Sort(delegate(Visita c1, Visita c2) { return string.Compare(c1.CodicePaziente, c2.CodicePaziente); });
            listVisiteSpec.Sort(delegate(Visita c1, Visita c2) { return string.Compare(c1.CodicePaziente, c2.CodicePaziente); });
            // pPIP may be null and is skipped in that case. The other four lists are expected to
            // exist.
            pPIP?.Sort(delegate(PPIP c1, PPIP c2) { return string.Compare(c1.CodicePaziente, c2.CodicePaziente); });
            // PDTA patient codes are compared through IdStr because CodicePaziente is an
            // identifier object here, not a string.
            PDTAs.Sort(delegate(PDTA c1, PDTA c2) { return string.Compare(c1.CodicePaziente.IdStr, c2.CodicePaziente.IdStr); });
        }

        /// <summary>
        /// Adds to assistitiConPDTA any assisted person who has PDTA data but is missing from it,
        /// so the list passed in is changed.
        /// </summary>
        private void AssegnaPDTA(List<Assistito59Bis> assistitiConPDTA, User user)
        {
            IXRIVEX.IVAQlib pdta = new IXRIVEX.IVAQlib(_mwApi);
            List<PDTA> listPDTA = pdta.GetPdta2(Da.Value, user.IdMw.IdStr);
            using (Estrazione59BisManager emgr = new Estrazione59BisManager(_mwApi, tipoExport))
            {
                foreach (PDTA p in listPDTA)
                {
                    // Matching compares the PDTA patient IdStr with CodiceAssistito by exact
                    // string equality.
                    Assistito59Bis assistito = assistitiConPDTA.Find((a) => { return p.CodicePaziente.IdStr == a.CodiceAssistito; });

                    if (assistito == null)
                    {
                        // If the manager cannot build an assisted person for this code, the PDTA
                        // record is dropped.
                        assistito = emgr.CreaAssistito(p.CodicePaziente);
                        if (assistito == null)
                            continue;
                        assistitiConPDTA.Add(assistito);
                    }
                    if (!string.IsNullOrEmpty(p.RegMCV10Anni))
                    {
                        // The "Carta rischio: " prefix is removed first so that a value such as
                        // "Carta rischio: 12.5" parses as 12.5. Any text that still fails to parse
                        // under the current culture becomes FlussiUtils.MOTIVO_ESCLUSIONE.
                        p.RegMCV10Anni = p.RegMCV10Anni.Replace("Carta rischio: ", string.Empty);
                        p.RegMCV10Anni = double.TryParse(p.RegMCV10Anni, out _) ? p.RegMCV10Anni : FlussiUtils.MOTIVO_ESCLUSIONE;
                    }

                    // This replaces any PDTA already on the assisted person, so when several
                    // records share a patient, the last one processed wins. The BPCO and diabetes
                    // lists start from this new object.
                    assistito.PDTA = new PDTA(p.CodicePaziente, p.Bmi, p.DateBmi, p.RegAbitudineFumo, p.DateFumo, p.RegConsumoAlcool, p.DateAlcool, p.RegAttivitaFisica, p.DateAttivitaFisica, p.RegCounsellingTabagismo, p.RegCounsellingAlcool, p.RegMCV10Anni, p.DateMCV10Anni);

                    foreach (BPCOpdta bpco in p.ListBPCO)
                    {

                        if (!string.IsNullOrEmpty(bpco.Per100FEV1))
                        {
                            // The percent sign is stripped before encoding, so "65%" is passed on
                            // as "65".
                            bpco.Per100FEV1 = bpco.Per100FEV1.Replace("%", string.Empty);
                            bpco.Per100FEV1 = FlussiUtils.CodificaEsitoAccertamento(bpco.Per100FEV1);
                        }

                        // The source objects were normalised in place above, and copies of them
                        // are what get attached.
                        BPCOpdta bp = new BPCOpdta(bpco.RegICDIXbpco, bpco.DataDiagnosi, bpco.Per100FEV1, bpco.DataSpirometria, bpco.RegStadioAgenas, bpco.DataRegStadio, bpco.VaccInfluenza, bpco.DataVaccinoInfluenza, bpco.BroncoDilatatoreATCR03, bpco.DataATCR03);
                        assistito.PDTA.ListBPCO.Add(bp);
                    }

                    foreach (DiabetePDTA d in p.ListDiabete)
                    {
                        double lipidico;
                        if (!string.IsNullOrEmpty(d.RegColesteroloLDL))
                        {
                            // A non-numeric LDL value is replaced with "non misurato", while
                            // numeric text is kept unchanged. Glycated, creatinine and
                            // microalbuminuria values go through CodificaEsitoAccertamento
                            // instead.
                            d.RegColesteroloLDL = double.TryParse(d.RegColesteroloLDL, out lipidico) ? d.RegColesteroloLDL : "non misurato";
                        }

                        if (!string.IsNullOrEmpty(d.RegGlicata))
                        {
                            d.RegGlicata = FlussiUtils.CodificaEsitoAccertamento(d.RegGlicata);
                        }

                        if (!string.IsNullOrEmpty(d.RegCreatinina))
                        {
                            d.RegCreatinina = FlussiUtils.CodificaEsitoAccertamento(d.RegCreatinina);
                        }

                        if (!string.IsNullOrEmpty(d.RegMicroAlbuminuria))
                        {
                            d.RegMicroAlbuminuria = FlussiUtils.CodificaEsitoAccertamento(d.RegMicroAlbuminuria);
                        }

                        DiabetePDTA dp = new DiabetePDTA(d.RegICDIXdiabete, d.DataDiagnosi, d.RegGlicata, d.DataRegGlicata, d.RegPao, d.DataRegPao, d.RegCreatinina, d.DataRegCreatinina, d.RegMicroAlbuminuria, d.DataRegMicroAlbuminuria, d.RegColesteroloLDL, d.DataRegColesteroloLDL, d.RegFundus, d.DataFundus);
                        assistito.PDTA.ListDiabete.Add(dp);
                    }
                }
            }
            // Called once after all records are assigned and the manager is disposed, so the
            // refresh sees the complete set.
            AggiornaDati();
        }
    }
}
