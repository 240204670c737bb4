/*
 * Builds one PDTA15 record per patient of a doctor by querying exams, ICD-9 problems, vaccinations
 * and pressure readings through database adapters and folding the results into that record.
 * EstraiDati collects the patients' IDs and runs each adapter query, over either the extraction
 * window or the fixed lower bound dataMinima. It then hands the per-patient dictionaries to the
 * list overload of ConvertiInPdta, which supplies empty lists for patients with no rows and calls
 * the single-patient overload. That overload must route problems into the scompenso, BPCO,
 * diabetes and TAO lists first, because later exam, vaccine and measurement values are written
 * only onto the first entry of a list that already exists. GetCodiceMalattia reformats fundus exam
 * values before they are stored.
 */
using Beans;
using Beans.Interface;
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace IXRIVEX
{
    /// <summary>
    /// Classe per l'estrazione dei dati e dei parametri per il PDTA 15
    /// </summary>
    public class PDTA15data
    {
        /// <summary>
        /// Logger for this class, created once in the constructor.
        /// </summary>
        private ILog log;
        /// <summary>
        /// Supplies the doctor's patient list; the patient IDs it returns are the keys every later
        /// query is run with.
        /// </summary>
        private IPatientAdapter<IPazienteBase> pazienteAdapterBase;


        /// <summary>
        /// Each adapter below is built in the constructor from the same connection parameters and
        /// is used only inside EstraiDati, once per query.
        /// </summary>
        private IAccertamentoPrescrAdapter<Accertamento> accertamentoAdapter;
        private IProblemaPrescrAdapter<Problema> problemaPrescrAdapter;
        private ITerapiaAdapter<Terapia> terapiaAdapter;
        private IVaccinoAdapter<Vaccino> vaccinoAdapter;
        private IPressioneAdapter<MisurePressione> pressioneAdapter;

        /// <summary>
        /// Builds every adapter from the one DBConnectionParams, so all queries in an extraction go
        /// to the same back end; nothing is read from the database until EstraiDati is called.
        /// </summary>
        public PDTA15data(DBConnectionParams BackEnd)
        {
            log = LogManager.GetLogger(typeof(PDTA15data));
            pazienteAdapterBase = new PazienteBaseAdapter(BackEnd);


            accertamentoAdapter = new AccertamentoPrescrAdapter(BackEnd);
            problemaPrescrAdapter = new ProblemaPrescrAdapter(BackEnd);
            terapiaAdapter = new TerapiaAdapter(BackEnd);
            vaccinoAdapter = new VaccinoAdapter(BackEnd);
            pressioneAdapter = new PressioneAdapter(BackEnd);
        }

        /// <summary>
        /// Metodo che traduce il codice malattia per poter rientrare nel nuovo tracciato
        /// </summary>
        /// <param name="m">cdm</param>
        /// <param name="o">source (NBCD)</param>
        /// <returns></returns>
        private string GetCodiceMalattia(string m, string o)
        {
            // Null or empty input yields an empty string rather than running the pair translation
            // on nothing.
            if (string.IsNullOrEmpty(m))
            {
                return string.Empty;
            }

            // A value containing 002.730 anywhere is returned whole, without any translation.
            if (m.ToLower().Contains("002.730"))
            {
                return m;
            }
            else if (m.ToUpper().Contains("TU003.6"))
            {
                // Only the matched code is returned, so surrounding text is dropped: a value such
                // as "xxTU003.6yy" becomes "TU003.6".
                return "TU003.6";
            }
            else if (m.ToUpper().Contains("TU005.4"))
            {
                // Same rule as the previous branch: a value containing TU005.4 becomes exactly
                // "TU005.4".
                return "TU005.4";
            }

            // With this source the value passes through untouched; the callers in this class pass
            // an exam code as the source, so their values go on to the pair translation.
            if (o == "NCDC")
            {
                return m;
            }

            // The remaining value is read as two-character pairs; each pair becomes a three-digit
            // group from its first character plus an optional ".1" or ".2" from its second, and
            // the translated pairs are joined with dots.
            string retVal = "";
            // Stopping at Length - 2 keeps Substring(i, 2) inside the string. A one-character
            // value never enters the loop and returns "". With odd lengths the last character is
            // never translated, though a dot is still appended before it, so "NLD" gives "001.1.".
            int cur = m.Length - 2;
            int i = 0;
            while (i <= cur)
            {
                string toAdd = "";
                string cur2 = m.Substring(i, 2);
                if (cur2.Length < 2)
                {
                    break;
                }

                // The first character of the pair picks the group. E, G, H, I, J, K and L match
                // explicitly but add nothing, and any character without a case also leaves toAdd
                // empty, so "EL" translates to ".1" alone.
                switch (cur2[0])
                {
                    case 'N':
                        toAdd = "001";
                        break;
                    case 'D':
                        toAdd = "002";
                        break;
                    case '1':
                        toAdd = "005";
                        break;
                    case '2':
                        toAdd = "006";
                        break;
                    case '3':
                        toAdd = "008";
                        break;
                    case '4':
                        toAdd = "007";
                        break;
                    case 'M':
                        toAdd = "010";
                        break;
                    case 'A':
                        toAdd = "020";
                        break;
                    case 'B':
                        toAdd = "021";
                        break;
                    case 'C':
                        toAdd = "022";
                        break;
                    case 'F':
                        toAdd = "013";
                        break;
                    case 'O':
                        toAdd = "014";
                        break;
                    case 'E':
                        break;
                    case 'G':
                        break;
                    case 'H':
                        break;
                    case 'I':
                        break;
                    case 'J':
                        break;
                    case 'K':
                        break;
                    case 'L':
                        break;
                }

                // The second character adds a suffix only for L (".1") or R (".2"); any other
                // character leaves the group bare, so "NX" yields "001".
                switch (cur2[1])
                {
                    case 'L':
                        toAdd = toAdd + ".1";
                        break;
                    case 'R':
                        toAdd = toAdd + ".2";
                        break;
                }

                // Appends the translated pair, then advances by two and adds a separator dot only
                // while characters remain after the pair.
                retVal = retVal + toAdd;
                i = i + 2;
                if (i < m.Length)
                {
                    retVal = retVal + ".";
                }
            }

            return retVal;
        }

        /// <summary>
        /// Metodo che effettua l'estrazione per individuare le patologie  di  competenza del PDTA 15
        /// </summary>
        /// <param name="idMedico"></param>
        /// <param name="dataInizioEstrazione"></param>
        /// <param name="dataEstrazione"></param>
        /// <returns></returns>
        public List<PDTA15> EstraiDati(string idMedico, DateTime dataInizioEstrazione, DateTime dataEstrazione)
        {
            //LISTA PAZIENTI PER MEDICO
            List<IPazienteBase> pazientiMedico = pazienteAdapterBase.GetPatientFromIdUser(idMedico, dataEstrazione);
            //Data minima per l'estrazione indicata dal PDTA
            DateTime dataMinima = new DateTime(2015, 1, 1);

            // Only patients with a birth date are sent to the adapter queries. The conversion step
            // still walks the full doctor list, so a patient without a birth date but with an ID
            // comes out as a record with no data.
            List<IIdMw> pazientiOst = new List<IIdMw>();
            foreach (IPazienteBase pb in pazientiMedico)
            {
                if (pb.DataNascita != null)
                {
                    pazientiOst.Add(pb.IdMw);
                }
            }

            //ESTRAZIONE ACCERTAMENTI
            List<string> codiciAccertamento = new List<string>();
            //DIABETE
            codiciAccertamento.Add("NPANCDN000ITA090");
            // These codes are queried only inside the dataInizioEstrazione to dataEstrazione
            // window. A code has an effect only if the per-patient conversion has a branch testing
            // CodiceAccertamento for that exact string, so adding a code here also needs a
            // matching branch there.
            codiciAccertamento.Add("NPAN090N00700151");
            codiciAccertamento.Add("NPHDGCN003NON000");
            codiciAccertamento.Add("NPANCDN000ML00047");
            codiciAccertamento.Add("NPANCDN000ML00053");
            codiciAccertamento.Add("NPANCDN000IST00511");
            codiciAccertamento.Add("NPANCDN000IST00375");
            codiciAccertamento.Add("NPANCDN000IST00225");
            codiciAccertamento.Add("NPANCDN000ML00041");
            codiciAccertamento.Add("NPANCDN000ML00018");
            codiciAccertamento.Add("NPANCDN000ML00162");
            codiciAccertamento.Add("NPANCDN000ML00032");
            codiciAccertamento.Add("NPANCDN000ML00007");
            codiciAccertamento.Add("NPANCDN000ML00039");
            codiciAccertamento.Add("NPANCDN000ML00042");
            //BPCO
            codiciAccertamento.Add("NPANCDN006ML00162");
            codiciAccertamento.Add("NPANCDN006ML00160");
            //TAO
            codiciAccertamento.Add("NPANCDN000IST00363");
            codiciAccertamento.Add("NPANCDN000IST00363");
            codiciAccertamento.Add("NPANCDN000IST00363");
            //CARDIOPATIA
            codiciAccertamento.Add("NPAN90010M01502002");
            codiciAccertamento.Add("NPANECDNIST00225");
            codiciAccertamento.Add("NPANEC30IST00381");
            codiciAccertamento.Add("RA5400413103300");
            codiciAccertamento.Add("NPANECDNIST00072");
            codiciAccertamento.Add("A3701130454090");
            codiciAccertamento.Add("A3700116205300");
            codiciAccertamento.Add("NPANX1088299NON000");
            codiciAccertamento.Add("AE6100440013377");
            codiciAccertamento.Add("DDN3890100336080");
            codiciAccertamento.Add("NPAN56959NONCOD");
            codiciAccertamento.Add("NPAN69259030160");

            //Estrazione dei codici di accertamento nel periodo di estrazione
            Dictionary<IIdMw, List<Accertamento>> lastAccertamentiOst = accertamentoAdapter.GetLastAccertamentoPerPaziente(pazientiOst, codiciAccertamento, dataInizioEstrazione, dataEstrazione, true);

            //Estrazione dei codici di accertamento successivi al 2015, uniti ai precedenti
            List<string> codiciAccertamentoDataMinima = new List<string>();
            // These codes are queried from dataMinima rather than from dataInizioEstrazione,
            // giving them a longer look-back. Their results are merged into the same dictionary as
            // the window codes, so the conversion cannot tell which query an exam came from.
            codiciAccertamentoDataMinima.Add("NPANCDN000NON010");
            codiciAccertamentoDataMinima.Add("NPANGMN003MI016080");
            codiciAccertamentoDataMinima.Add("NPANGMN003MI014150");
            codiciAccertamentoDataMinima.Add("NINN20410ML71142");
            codiciAccertamentoDataMinima.Add("NPANCDN000ML00163");
            codiciAccertamentoDataMinima.Add("NPANCDN000ML00163");
            codiciAccertamentoDataMinima.Add("NPANCDN000ML00160");
            codiciAccertamentoDataMinima.Add("NPANCDN000ML00028");
            codiciAccertamentoDataMinima.Add("NPANCDN000ML00029");
            codiciAccertamentoDataMinima.Add("NPHDG0N000ITA011");
            codiciAccertamentoDataMinima.Add("NPHDG0N000ITA010");
            // Merges the second query into lastAccertamentiOst. This relies on the adapter
            // returning patient keys that compare equal to those of the first query under the
            // dictionary's key equality.
            foreach (KeyValuePair<IIdMw, List<Accertamento>> perPaziente in accertamentoAdapter.GetLastAccertamentoPerPaziente(pazientiOst, codiciAccertamentoDataMinima, dataMinima, dataEstrazione, true))
            {
                if (lastAccertamentiOst.ContainsKey(perPaziente.Key))
                {
                    // The second query's exams are appended to the list already stored for the
                    // patient, without removing duplicates. A patient with 3 window exams and 2
                    // long-range exams ends with one list of 5.
                    lastAccertamentiOst[perPaziente.Key].AddRange(perPaziente.Value);
                }
                else
                {
                    // A patient found only by the second query is stored with the adapter's own
                    // list object.
                    lastAccertamentiOst.Add(perPaziente.Key, perPaziente.Value);
                }
            }

            //Estrazione dei codici di accertamento successivi al 2015
            List<string> codiciAccertamento2 = new List<string>();
            //Alcol
            codiciAccertamento2.Add("NPAN0E8022");
            //Abitudine al Fumo
            codiciAccertamento2.Add("NPAN0E6N0");
            // Kept in its own dictionary, and queried with false as the last argument where the
            // other exam queries pass true, because the conversion reads these exams in a separate
            // loop that sets lifestyle flags.
            Dictionary<IIdMw, List<Accertamento>> perPazienteAccertamenti2 = accertamentoAdapter.GetLastAccertamentoPerPaziente(pazientiOst, codiciAccertamento2, dataMinima, dataEstrazione, false);

            //ESTRAZIONE PROBLEMI
            List<string> icd9 = new List<string>();
            //BPCO
            icd9.Add("491.21");
            // Problems are fetched by these ICD-9 codes. The conversion then routes each one by
            // exact comparison or by prefix, and a returned problem matching no branch adds
            // nothing to the record.
            icd9.Add("490.");
            icd9.Add("491.1");
            icd9.Add("491.20");
            icd9.Add("494.");
            //TAO
            icd9.Add("V58.61");
            icd9.Add("V58.60");
            //CARDIOPATIA
            icd9.Add("V45.81");
            icd9.Add("428.0");
            icd9.Add("428.20");
            icd9.Add("428.21");
            icd9.Add("428.22");
            icd9.Add("427.3");
            icd9.Add("428.23");
            icd9.Add("429.79");
            //BPCO
            icd9.Add("496.");
            //DIABETE
            icd9.Add("250.00");
            // Every diabetes code starts with "250.", and the conversion routes them by that
            // prefix, so the individual entries here only limit what the query returns.
            icd9.Add("250.01");
            icd9.Add("250.02");
            icd9.Add("250.03");
            icd9.Add("250.10");
            icd9.Add("250.11");
            icd9.Add("250.12");
            icd9.Add("250.13");
            icd9.Add("250.20");
            icd9.Add("250.21");
            icd9.Add("250.22");
            icd9.Add("250.23");
            icd9.Add("250.30");
            icd9.Add("250.31");
            icd9.Add("250.32");
            icd9.Add("250.33");
            icd9.Add("250.40");
            icd9.Add("250.41");
            icd9.Add("250.42");
            icd9.Add("250.43");
            icd9.Add("250.50");
            icd9.Add("250.51");
            icd9.Add("250.52");
            icd9.Add("250.53");
            icd9.Add("250.60");
            icd9.Add("250.61");
            icd9.Add("250.62");
            icd9.Add("250.63");
            icd9.Add("250.70");
            icd9.Add("250.71");
            icd9.Add("250.72");
            icd9.Add("250.73");
            icd9.Add("250.80");
            icd9.Add("250.81");
            icd9.Add("250.82");
            icd9.Add("250.83");
            icd9.Add("250.90");
            icd9.Add("250.91");
            icd9.Add("250.92");
            icd9.Add("250.93");

            // Problems have no start date in this query; only dataEstrazione bounds them, so a
            // diagnosis of any age is included.
            Dictionary<IIdMw, List<Problema>> perPazienteProblema = problemaPrescrAdapter.GetProblemiPazienteDaICD9(pazientiOst, icd9, dataEstrazione, false);

            //ESTRAZIONE VACCINI ANTIPNEUMO
            List<string> codiceVaccini = new List<string>();
            // The conversion does not look at the vaccine code: any vaccination returned for these
            // codes counts the same way on the BPCO entry.
            codiceVaccini.Add("TUAQ0N005.6");
            codiceVaccini.Add("V03.82");
            codiceVaccini.Add("TUAQ0N005.4");
            codiceVaccini.Add("TUAQ0N007.2");
            codiceVaccini.Add("TUAQ0N004.1");
            codiceVaccini.Add("V06.6");
            // Vaccinations are searched from dataMinima, not from dataInizioEstrazione.
            Dictionary<IIdMw, List<Vaccino>> vacciniEffettuati = vaccinoAdapter.GetVacciniEffettuatiDaCodice(pazientiOst, codiceVaccini, dataMinima, dataEstrazione);

            //ESTRAZIONE MISURE PRESSIONE
            Dictionary<IIdMw, List<MisurePressione>> presPaoMis = pressioneAdapter.GetPressInPeriodo(pazientiOst, dataInizioEstrazione, dataEstrazione, true, true, false, true);
            // Both pressure queries use the extraction window and differ only in their boolean
            // flags. The first result feeds the diabetes PAO fields and the second feeds the
            // scompenso heart rate; swapping them would send the readings to the wrong fields.
            Dictionary<IIdMw, List<MisurePressione>> presPres = pressioneAdapter.GetPressInPeriodo(pazientiOst, dataInizioEstrazione, dataEstrazione, false, false, true, true);

            // Passes the full doctor list, not just pazientiOst, so output follows the patients
            // returned by GetPatientFromIdUser.
            return ConvertiInPdta(pazientiMedico, lastAccertamentiOst, perPazienteAccertamenti2, perPazienteProblema, vacciniEffettuati, presPaoMis, presPres);
        }

        /// <summary>
        /// Metodo che traduce le informazioni estratte per la generazione dell'output In formato standard
        /// </summary>
        /// <param name="listPaz"></param>
        /// <param name="listAccertamenti"></param>
        /// <param name="listAccertamenti2"></param>
        /// <param name="listProblemi"></param>
        /// <param name="listVaccini"></param>
        /// <param name="listPaoMis"></param>
        /// <param name="listPres"></param>
        /// <returns></returns>
        private List<PDTA15> ConvertiInPdta(List<IPazienteBase> listPaz, Dictionary<IIdMw, List<Accertamento>> listAccertamenti, Dictionary<IIdMw, List<Accertamento>> listAccertamenti2,
            Dictionary<IIdMw, List<Problema>> listProblemi, Dictionary<IIdMw, List<Vaccino>> listVaccini, Dictionary<IIdMw, List<MisurePressione>> listPaoMis, Dictionary<IIdMw, List<MisurePressione>> listPres
            )
        {
            // One PDTA15 is produced for each patient with a non-null IdMw, in the order of
            // listPaz.
            List<PDTA15> retVal = new List<PDTA15>();

            foreach (IPazienteBase pb in listPaz)
            {
                // A patient without an ID is skipped, since it can neither be looked up in the
                // dictionaries nor given a CodicePaziente.
                if (pb.IdMw != null)
                {
                    // Each source falls back to an empty list when the patient has no key, so the
                    // single-patient conversion never receives null lists from this caller.
                    List<Accertamento> accertamentiThis = new List<Accertamento>();
                    if (listAccertamenti.ContainsKey(pb.IdMw))
                    {
                        // The list is taken from the dictionary by reference, not copied; the
                        // single-patient conversion only reads it.
                        accertamentiThis = listAccertamenti[pb.IdMw];
                    }
                    List<Accertamento> accertamentiThis2 = new List<Accertamento>();
                    if (listAccertamenti2.ContainsKey(pb.IdMw))
                    {
                        accertamentiThis2 = listAccertamenti2[pb.IdMw];
                    }

                    List<Problema> problemiThis = new List<Problema>();
                    if (listProblemi.ContainsKey(pb.IdMw))
                    {
                        problemiThis = listProblemi[pb.IdMw];
                    }

                    List<Vaccino> vacciniThis = new List<Vaccino>();
                    if (listVaccini.ContainsKey(pb.IdMw))
                    {
                        vacciniThis = listVaccini[pb.IdMw];
                    }

                    List<MisurePressione> misPressMis = new List<MisurePressione>();
                    if (listPaoMis.ContainsKey(pb.IdMw))
                    {
                        misPressMis = listPaoMis[pb.IdMw];
                    }

                    List<MisurePressione> misPressPres = new List<MisurePressione>();
                    if (listPres.ContainsKey(pb.IdMw))
                    {
                        misPressPres = listPres[pb.IdMw];
                    }

                    // Each of the six per-patient lists goes through the same lookup-or-empty
                    // pattern before this call; the two pressure lists are kept apart because the
                    // conversion uses them for different fields.
                    PDTA15 retThis = ConvertiInPdta(pb.IdMw, accertamentiThis, accertamentiThis2, problemiThis, vacciniThis, misPressMis, misPressPres);
                    retVal.Add(retThis);
                }
            }

            // The returned list can be empty, for example when the doctor has no patients or none
            // has an ID.
            return retVal;
        }

        /// <summary>
        /// Metodo che traduce le informazioni estratte per la generazione dell'output In formato standard del sigole paziente
        /// </summary>
        /// <param name="idTessera"></param>
        /// <param name="accertamenti"></param>
        /// <param name="accertamenti2"></param>
        /// <param name="problemi"></param>
        /// <param name="vaccini"></param>
        /// <param name="misPressioniMis"></param>
        /// <param name="misPressioniPres"></param>
        /// <returns></returns>
        private PDTA15 ConvertiInPdta(IIdMw idTessera, List<Accertamento> accertamenti, List<Accertamento> accertamenti2, List<Problema> problemi, List<Vaccino> vaccini, List<MisurePressione> misPressioniMis, List<MisurePressione> misPressioniPres)
        {
            // The order of the passes below matters. Problems create the disease lists first, then
            // lifestyle exams and clinical exams fill fields, then vaccines and measurements are
            // applied; most clinical values land only on element [0] of a list and are dropped
            // when that list is still empty.
            PDTA15 retVal = new PDTA15();
            retVal.CodicePaziente = idTessera;

            //Problemi utili per PDTA15

            foreach (Problema p in problemi)
            {
                // Each problem adds a new entry, so a patient with both 428.0 and 428.21 gets two
                // scompenso entries, and later exam values go only to the first one added.
                // Equality checks tolerate a null Icd9, but a null Icd9 that reaches the
                // StartsWith tests throws.
                if (p.Icd9 == "428.0")
                {
                    SCOMPpdta scom = new SCOMPpdta();
                    scom.RegICDIX_SCOMP = p.Icd9;
                    scom.DatadiagnosiICDIX_SCOMP = p.DataInizio;
                    retVal.ScompensoList.Add(scom);
                }
                else if (p.Icd9 == "428.20")
                {
                    SCOMPpdta scom = new SCOMPpdta();
                    scom.RegICDIX_SCOMP = p.Icd9;
                    scom.DatadiagnosiICDIX_SCOMP = p.DataInizio;
                    retVal.ScompensoList.Add(scom);
                }
                else if (p.Icd9 == "428.21")
                {
                    SCOMPpdta scom = new SCOMPpdta();
                    scom.RegICDIX_SCOMP = p.Icd9;
                    scom.DatadiagnosiICDIX_SCOMP = p.DataInizio;
                    retVal.ScompensoList.Add(scom);
                }
                else if (p.Icd9 == "428.22")
                {
                    SCOMPpdta scom = new SCOMPpdta();
                    scom.RegICDIX_SCOMP = p.Icd9;
                    scom.DatadiagnosiICDIX_SCOMP = p.DataInizio;
                    retVal.ScompensoList.Add(scom);
                }
                else if (p.Icd9 == "491.21")
                {
                    // The BPCO codes are matched exactly, including the trailing dot of "490." and
                    // "494.", so "490" without the dot would not match.
                    BPCOpdta15 bpco = new BPCOpdta15();
                    bpco.RegICDIXbpco = p.Icd9;
                    bpco.DataDiagnosi = p.DataInizio;
                    retVal.BpcoList.Add(bpco);
                }
                else if (p.Icd9 == "490.")
                {
                    BPCOpdta15 bpco = new BPCOpdta15();
                    bpco.RegICDIXbpco = p.Icd9;
                    bpco.DataDiagnosi = p.DataInizio;
                    retVal.BpcoList.Add(bpco);
                }
                else if (p.Icd9 == "491.1")
                {
                    BPCOpdta15 bpco = new BPCOpdta15();
                    bpco.RegICDIXbpco = p.Icd9;
                    bpco.DataDiagnosi = p.DataInizio;
                    retVal.BpcoList.Add(bpco);
                }
                else if (p.Icd9 == "491.20")
                {
                    BPCOpdta15 bpco = new BPCOpdta15();
                    bpco.RegICDIXbpco = p.Icd9;
                    bpco.DataDiagnosi = p.DataInizio;
                    retVal.BpcoList.Add(bpco);
                }
                else if (p.Icd9 == "494.")
                {
                    BPCOpdta15 bpco = new BPCOpdta15();
                    bpco.RegICDIXbpco = p.Icd9;
                    bpco.DataDiagnosi = p.DataInizio;
                    retVal.BpcoList.Add(bpco);
                }
                else if (p.Icd9.StartsWith("250."))
                {
                    // Any code beginning "250." opens a diabetes entry, one per matching problem;
                    // glycated haemoglobin, creatinine, lipids and PAO later fill only
                    // DiabeteList[0].
                    DiabetePDTA15 diabete = new DiabetePDTA15();
                    diabete.RegICDIXdiabete = p.Icd9;
                    diabete.DataDiagnosi = p.DataInizio;
                    retVal.DiabeteList.Add(diabete);
                }
                else if (p.Icd9 == "V58.61")
                {
                    // V58.61 is matched exactly, while the next two branches use StartsWith, so
                    // longer codes such as "V58.601" also land in the TAO list.
                    TaoPdta tao = new TaoPdta();
                    tao.CodiceTao = p.Icd9;
                    tao.DateDiagnosiTao = p.DataInizio;
                    retVal.TaoList.Add(tao);
                }
                else if (p.Icd9.StartsWith("V58.60"))
                {
                    TaoPdta tao = new TaoPdta();
                    tao.CodiceTao = p.Icd9;
                    tao.DateDiagnosiTao = p.DataInizio;
                    retVal.TaoList.Add(tao);
                }
                else if (p.Icd9.StartsWith("V45.81"))
                {
                    // Problems starting with V45.81 also go to TaoList, so they receive the INR
                    // values later in the same way as the other TAO codes.
                    TaoPdta tao = new TaoPdta();
                    tao.CodiceTao = p.Icd9;
                    tao.DateDiagnosiTao = p.DataInizio;
                    retVal.TaoList.Add(tao);
                }
            }

            //Accertamenti per PDTA15 fuori range
            foreach (Accertamento a in accertamenti2)
            {
                // This loop reads only the dataMinima lifestyle exams. Any matching exam sets the
                // alcohol flag and keeps the newest registration date; the counselling field is
                // set to the fixed string "NO".
                if (a.CodiceAccertamento == "NPAN0E8022")
                {
                    retVal.RegConsumoAlcool = true;
                    // Keep-newest pattern used throughout: the first exam seen sets the date, and
                    // later ones replace it only when strictly newer. Exams of 10 March then 10
                    // March keep the first; 1 March then 10 March ends at 10 March.
                    if (retVal.DateAlcool != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAlcool)
                        {
                            retVal.DateAlcool = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAlcool = a.DataRegistrazione;
                    }
                    retVal.RegCounsellingAlcool = "NO";
                }
                else if (a.CodiceAccertamento == "NPAN0E8022")
                {
                    retVal.RegConsumoAlcool = true;
                    if (retVal.DateAlcool != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAlcool)
                        {
                            retVal.DateAlcool = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAlcool = a.DataRegistrazione;
                    }
                    retVal.RegCounsellingAlcool = "NO";
                }
                else if (a.CodiceAccertamento == "NPAN0E8022")
                {
                    retVal.RegConsumoAlcool = true;
                    if (retVal.DateAlcool != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAlcool)
                        {
                            retVal.DateAlcool = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAlcool = a.DataRegistrazione;
                    }
                    retVal.RegCounsellingAlcool = "NO";
                }
                else if (a.CodiceAccertamento == "NPAN0E8022")
                {
                    retVal.RegConsumoAlcool = true;
                    if (retVal.DateAlcool != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAlcool)
                        {
                            retVal.DateAlcool = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAlcool = a.DataRegistrazione;
                    }
                    retVal.RegCounsellingAlcool = "NO";

                    retVal.RegCounselingAlimentazione = "NO";
                }
                else if (a.CodiceAccertamento == "NPAN0E6N0")
                {
                    // The smoking exam follows the same rule as alcohol: the flag is set, the
                    // newest date is kept and tobacco counselling is written as "NO".
                    retVal.RegAbitudineFumo = true;
                    if (retVal.DateFumo != null)
                    {
                        if (a.DataRegistrazione > retVal.DateFumo)
                        {
                            retVal.DateFumo = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateFumo = a.DataRegistrazione;
                    }
                    retVal.RegCounsellingTabagismo = "NO";
                }
                else if (a.CodiceAccertamento == "NPAN0E6N0")
                {
                    retVal.RegAbitudineFumo = true;
                    if (retVal.DateFumo != null)
                    {
                        if (a.DataRegistrazione > retVal.DateFumo)
                        {
                            retVal.DateFumo = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateFumo = a.DataRegistrazione;
                    }
                    retVal.RegCounsellingTabagismo = "NO";
                }
            }

            //Accertamenti per PDTA15
            foreach (Accertamento a in accertamenti)
            {
                // This loop walks the merged window and dataMinima exams. Exams in this loop never
                // create list entries; a code tied to a disease writes only into the first entry
                // of that disease's list and is ignored when the list is empty.
                if (a.CodiceAccertamento == "NPANCDN000NON010")
                {
                    // BMI is overwritten by every matching exam, so the last one in list order
                    // wins, whatever its date.
                    retVal.Bmi = a.ValoreBreve;
                    retVal.DateBmi = a.DataRegistrazione;
                }
                else if (a.CodiceAccertamento == "NPANGMN003MI016080")
                {
                    // Three different codes feed the same physical-activity fields; across all of
                    // them the newest registration date wins, and counselling is set to "NO".
                    retVal.RegAttivitaFisica = true;
                    if (retVal.DateAttivitaFisica != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAttivitaFisica)
                        {
                            retVal.DateAttivitaFisica = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAttivitaFisica = a.DataRegistrazione;
                    }
                    retVal.RegCounselingAttfisica = "NO";
                }
                else if (a.CodiceAccertamento == "NPANGMN003MI014150")
                {
                    retVal.RegAttivitaFisica = true;
                    if (retVal.DateAttivitaFisica != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAttivitaFisica)
                        {
                            retVal.DateAttivitaFisica = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAttivitaFisica = a.DataRegistrazione;
                    }
                    retVal.RegCounselingAttfisica = "NO";
                }
                else if (a.CodiceAccertamento == "NINN20410ML71142")
                {
                    retVal.RegAttivitaFisica = true;
                    if (retVal.DateAttivitaFisica != null)
                    {
                        if (a.DataRegistrazione > retVal.DateAttivitaFisica)
                        {
                            retVal.DateAttivitaFisica = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.DateAttivitaFisica = a.DataRegistrazione;
                    }
                    retVal.RegCounselingAttfisica = "NO";
                }
                else if (a.CodiceAccertamento == "NPHDG0N000ITA011")
                {
                    // Both cardiovascular-risk codes share RegMCV10Anni. The value is replaced
                    // together with its date only when the exam is newer, so value and date always
                    // come from the same exam.
                    if (retVal.DateMCV10Anni != null)
                    {
                        if (a.DataRegistrazione > retVal.DateMCV10Anni)
                        {
                            retVal.RegMCV10Anni = a.ValoreBreve;
                            retVal.DateMCV10Anni = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.RegMCV10Anni = a.ValoreBreve;
                        retVal.DateMCV10Anni = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPHDG0N000ITA010")
                {
                    if (retVal.DateMCV10Anni != null)
                    {
                        if (a.DataRegistrazione > retVal.DateMCV10Anni)
                        {
                            retVal.RegMCV10Anni = a.ValoreBreve;
                            retVal.DateMCV10Anni = a.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.RegMCV10Anni = a.ValoreBreve;
                        retVal.DateMCV10Anni = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ITA090")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        // This code overwrites the glycated value unconditionally. If it comes
                        // after a newer exam of the next code in list order, it replaces that
                        // newer value.
                        retVal.DiabeteList[0].RegGlicata = a.ValoreBreve;
                        retVal.DiabeteList[0].DataRegGlicata = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPAN090N00700151")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataRegGlicata != null)
                        {
                            // The second glycated code applies the keep-newest rule against
                            // whatever date is already stored, including one written by the
                            // previous branch.
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegGlicata)
                            {
                                retVal.DiabeteList[0].RegGlicata = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegGlicata = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegGlicata = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegGlicata = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPHDGCN003NON000")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        // Glycaemia and its date are taken from the last matching exam in list
                        // order, without a date comparison.
                        retVal.DiabeteList[0].RegGlicemia = a.ValoreBreve;
                        retVal.DiabeteList[0].DateRegGlicemia = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00047")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        // Only presence is recorded for urine: the flag is set and the value of
                        // the exam is not stored.
                        retVal.DiabeteList[0].RegUrine = true;
                        retVal.DiabeteList[0].DateRegUrine = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00053")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        // Creatinine can come from four codes; this and the next two branches keep
                        // the newest exam among those codes.
                        if (retVal.DiabeteList[0].DataRegCreatinina != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegCreatinina)
                            {
                                retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000IST00511")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataRegCreatinina != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegCreatinina)
                            {
                                retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000IST00375")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataRegCreatinina != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegCreatinina)
                            {
                                retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000IST00225")
                {
                    // This code feeds two diseases: diabetes creatinine by the keep-newest rule,
                    // and then scompenso creatinine by plain overwrite.
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataRegCreatinina != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegCreatinina)
                            {
                                retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegCreatinina = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegCreatinina = a.DataRegistrazione;
                        }
                    }

                    if (retVal.ScompensoList.Count > 0)
                    {
                        // The scompenso copy takes the last exam in list order, so its date can
                        // differ from the diabetes copy when exams are not sorted.
                        retVal.ScompensoList[0].RegCreatinina = a.ValoreBreve;
                        retVal.ScompensoList[0].DataRegCreatinina = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00041")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        // Three codes share the microalbuminuria fields; the newest across them
                        // wins.
                        if (retVal.DiabeteList[0].DataRegMicroAlbuminuria != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegMicroAlbuminuria)
                            {
                                retVal.DiabeteList[0].RegMicroAlbuminuria = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegMicroAlbuminuria = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegMicroAlbuminuria = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegMicroAlbuminuria = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00018")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataRegMicroAlbuminuria != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegMicroAlbuminuria)
                            {
                                retVal.DiabeteList[0].RegMicroAlbuminuria = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegMicroAlbuminuria = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegMicroAlbuminuria = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegMicroAlbuminuria = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00162")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataRegMicroAlbuminuria != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataRegMicroAlbuminuria)
                            {
                                retVal.DiabeteList[0].RegMicroAlbuminuria = a.ValoreBreve;
                                retVal.DiabeteList[0].DataRegMicroAlbuminuria = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegMicroAlbuminuria = a.ValoreBreve;
                            retVal.DiabeteList[0].DataRegMicroAlbuminuria = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00032")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        // Total cholesterol, LDL, HDL and triglycerides below are each overwritten
                        // by the last matching exam in list order, with no date comparison.
                        retVal.DiabeteList[0].RegColesteroloTOT = a.ValoreBreve;
                        retVal.DiabeteList[0].DataRegColesteroloTot = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00007")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        retVal.DiabeteList[0].RegColesteroloLDL = a.ValoreBreve;
                        retVal.DiabeteList[0].DataRegColesteroloLDL = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00039")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        retVal.DiabeteList[0].RegColesteroloHDL = a.ValoreBreve;
                        retVal.DiabeteList[0].DataRegHDL = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00042")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        retVal.DiabeteList[0].RegTrigliceridi = a.ValoreBreve;
                        retVal.DiabeteList[0].DataRegTrigliceridi = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00163")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataFundus != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataFundus)
                            {
                                // The fundus value is passed through GetCodiceMalattia before
                                // storing, with the exam code as source, so it goes through the
                                // pair translation unless it contains one of the special codes.
                                retVal.DiabeteList[0].RegFundus = GetCodiceMalattia(a.ValoreBreve, "NPANCDN000ML00163");
                                retVal.DiabeteList[0].DataFundus = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegFundus = GetCodiceMalattia(a.ValoreBreve, "NPANCDN000ML00163");
                            retVal.DiabeteList[0].DataFundus = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00163")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataFundus != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataFundus)
                            {
                                retVal.DiabeteList[0].RegFundus = a.ValoreBreve;
                                retVal.DiabeteList[0].DataFundus = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegFundus = a.ValoreBreve;
                            retVal.DiabeteList[0].DataFundus = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00160")
                {
                    if (retVal.DiabeteList.Count > 0)
                    {
                        if (retVal.DiabeteList[0].DataFundus != null)
                        {
                            if (a.DataRegistrazione > retVal.DiabeteList[0].DataFundus)
                            {
                                // The second fundus code uses the same translation and shares
                                // DataFundus with the first, so the newest fundus exam of either
                                // code wins.
                                retVal.DiabeteList[0].RegFundus = GetCodiceMalattia(a.ValoreBreve, "NPANCDN000ML00160");
                                retVal.DiabeteList[0].DataFundus = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.DiabeteList[0].RegFundus = GetCodiceMalattia(a.ValoreBreve, "NPANCDN000ML00160");
                            retVal.DiabeteList[0].DataFundus = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00029")
                {
                    if (retVal.BpcoList.Count > 0)
                    {
                        // Spirometry FEV1 percentage and its date come from the last matching exam
                        // in list order and go only to the first BPCO entry.
                        retVal.BpcoList[0].Per100FEV1 = a.ValoreBreve;
                        retVal.BpcoList[0].DataSpirometria = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000ML00028")
                {
                    if (retVal.BpcoList.Count > 0)
                    {
                        // The stage value is stored as returned, by plain overwrite.
                        retVal.BpcoList[0].RegStadioAgenas = a.ValoreBreve;
                        retVal.BpcoList[0].DataRegStadio = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN006ML00162")
                {
                    if (retVal.BpcoList.Count > 0)
                    {
                        // Saturation and MRC below use the two BPCO-specific codes that are
                        // queried only in the extraction window.
                        retVal.BpcoList[0].RegSaturazione = a.ValoreBreve;
                        retVal.BpcoList[0].DataRegSaturazione = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN006ML00160")
                {
                    if (retVal.BpcoList.Count > 0)
                    {
                        retVal.BpcoList[0].RegMRC = a.ValoreBreve;
                        retVal.BpcoList[0].DataRegMRC = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000IST00363")
                {
                    if (retVal.TaoList.Count > 0)
                    {
                        if (retVal.TaoList[0].DateINR != null)
                        {
                            // INR uses >= where the other branches use >, so among exams with the
                            // same date the one later in list order wins: two INR exams both on 5
                            // May with values 2.1 then 2.4 store 2.4.
                            if (a.DataRegistrazione >= retVal.TaoList[0].DateINR)
                            {
                                retVal.TaoList[0].RegINR = a.ValoreBreve;
                                retVal.TaoList[0].DateINR = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.TaoList[0].RegINR = a.ValoreBreve;
                            retVal.TaoList[0].DateINR = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000IST00363")
                {
                    if (retVal.TaoList.Count > 0)
                    {
                        if (retVal.TaoList[0].DateINR != null)
                        {
                            if (a.DataRegistrazione > retVal.TaoList[0].DateINR)
                            {
                                retVal.TaoList[0].RegINR = a.ValoreBreve;
                                retVal.TaoList[0].DateINR = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.TaoList[0].RegINR = a.ValoreBreve;
                            retVal.TaoList[0].DateINR = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANCDN000IST00363")
                {
                    if (retVal.TaoList.Count > 0 && !string.IsNullOrWhiteSpace(a.ValoreBreve))
                    {
                        decimal converted;
                        if (decimal.TryParse(a.ValoreBreve, out converted))
                        {
                            if (retVal.TaoList[0].DateINR != null)
                            {
                                if (a.DataRegistrazione > retVal.TaoList[0].DateINR)
                                {
                                    retVal.TaoList[0].RegINR = a.ValoreBreve;
                                    retVal.TaoList[0].DateINR = a.DataRegistrazione;
                                }
                            }
                            else
                            {
                                retVal.TaoList[0].RegINR = a.ValoreBreve;
                                retVal.TaoList[0].DateINR = a.DataRegistrazione;
                            }
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPAN90010M01502002")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // Weight is overwritten by each matching exam and kept on the first
                        // scompenso entry only.
                        retVal.ScompensoList[0].RegPeso = a.ValoreBreve;
                        retVal.ScompensoList[0].DataRegPeso = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANECDNIST00225")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // Blood count is recorded as presence with its date, without the exam
                        // value.
                        retVal.ScompensoList[0].RegEmocromo = true;
                        retVal.ScompensoList[0].DataRegEmocromo = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPANEC30IST00381")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // This exam sets both the FE value and the echocardiogram date by
                        // overwrite, so it can move the date backwards over a newer date set by
                        // another echo code earlier in the list.
                        retVal.ScompensoList[0].FE = a.ValoreBreve;
                        retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "RA5400413103300")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // This code only fills a missing echocardiogram date and never replaces
                        // one already set.
                        if (retVal.ScompensoList[0].DataEcoCardiogramma == null)
                        {
                            retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANECDNIST00072")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // These three codes apply the keep-newest rule to the echocardiogram date
                        // alone, leaving FE untouched.
                        if (retVal.ScompensoList[0].DataEcoCardiogramma != null)
                        {
                            if (a.DataRegistrazione > retVal.ScompensoList[0].DataEcoCardiogramma)
                            {
                                retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "A3701130454090")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        if (retVal.ScompensoList[0].DataEcoCardiogramma != null)
                        {
                            if (a.DataRegistrazione > retVal.ScompensoList[0].DataEcoCardiogramma)
                            {
                                retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "A3700116205300")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        if (retVal.ScompensoList[0].DataEcoCardiogramma != null)
                        {
                            if (a.DataRegistrazione > retVal.ScompensoList[0].DataEcoCardiogramma)
                            {
                                retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                            }
                        }
                        else
                        {
                            retVal.ScompensoList[0].DataEcoCardiogramma = a.DataRegistrazione;
                        }
                    }
                }
                else if (a.CodiceAccertamento == "NPANX1088299NON000")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // The NYHA class and date are overwritten in list order.
                        retVal.ScompensoList[0].RegstNYHA = a.ValoreBreve;
                        retVal.ScompensoList[0].DataValutazioneNYHA = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "AE6100440013377")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // BNP value and date are overwritten in list order.
                        retVal.ScompensoList[0].RegBNP = a.ValoreBreve;
                        retVal.ScompensoList[0].DataRegBNP = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "DDN3890100336080")
                {
                    // An ECG exam counts only when it carries a non-empty value; an empty value
                    // leaves the flag and date unchanged.
                    if (retVal.ScompensoList.Count > 0 && !string.IsNullOrEmpty(a.ValoreBreve))
                    {
                        retVal.ScompensoList[0].RegECG = true;
                        retVal.ScompensoList[0].DataRegECG = a.DataRegistrazione;
                    }
                }
                else if (a.CodiceAccertamento == "NPAN56959NONCOD")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        // Either of the two counselling codes sets the scompenso counselling field
                        // to "NO"; no date is recorded.
                        retVal.ScompensoList[0].RegCounsellingScompenso = "NO";
                    }
                }
                else if (a.CodiceAccertamento == "NPAN69259030160")
                {
                    if (retVal.ScompensoList.Count > 0)
                    {
                        retVal.ScompensoList[0].RegCounsellingScompenso = "NO";
                    }
                }
            }

            //Vaccini
            if (retVal.BpcoList.Count > 0)
            {
                // Vaccinations are applied only when a BPCO entry exists, and every vaccine
                // returned marks the influenza fields. The newest registration date is kept, using
                // the strict keep-newest rule.
                foreach (Vaccino vax in vaccini)
                {
                    if (retVal.BpcoList[0].DataVaccinoInfluenza != null)
                    {
                        if (vax.DataRegistrazione > retVal.BpcoList[0].DataVaccinoInfluenza)
                        {
                            retVal.BpcoList[0].VaccInfluenza = true;
                            retVal.BpcoList[0].DataVaccinoInfluenza = vax.DataRegistrazione;
                        }
                    }
                    else
                    {
                        retVal.BpcoList[0].VaccInfluenza = true;
                        retVal.BpcoList[0].DataVaccinoInfluenza = vax.DataRegistrazione;
                    }
                }
            }

            //Post-istruzioni - ICD-IX-CM cardiopatia FANV
            if (retVal.ScompensoList.Count > 0)
            {
                // FANV problems are handled after the other passes and only when a scompenso entry
                // already exists; on its own, 427.3 does not create a scompenso record.
                foreach (Problema p in problemi)
                {
                    if (p.Icd9.StartsWith("427.3"))
                    {
                        bool gestitoInLoop = false;
                        // Every scompenso entry still lacking a FANV date receives this problem.
                        // The first 427.3 problem therefore fills all existing entries, and a
                        // later one finds none empty and falls through to create a new entry.
                        for (int i = 0; i < retVal.ScompensoList.Count; i++)
                        {
                            if (retVal.ScompensoList[i].DataDiagnosiICDIX_FANV == null)
                            {
                                gestitoInLoop = true;
                                retVal.ScompensoList[i].RegICDIX_FANV = p.Icd9;
                                retVal.ScompensoList[i].DataDiagnosiICDIX_FANV = p.DataInizio;
                            }
                        }

                        // Worked case: with two scompenso entries and two 427.3 problems, the
                        // first fills both entries, and the second adds a third entry carrying
                        // only the FANV code and date.
                        if (!gestitoInLoop)
                        {
                            SCOMPpdta scom = new SCOMPpdta();
                            scom.RegICDIX_FANV = p.Icd9;
                            scom.DataDiagnosiICDIX_FANV = p.DataInizio;
                            retVal.ScompensoList.Add(scom);
                        }
                    }
                }

                //Misurazioni frequenza cardiaca
                foreach (MisurePressione misPres in misPressioniPres)
                {
                    // The heart rate comes from the second pressure query and goes to the first
                    // scompenso entry; the reading with the latest DataEsecuzione wins, and ties
                    // keep the first one seen.
                    if (retVal.ScompensoList[0].DataFrequenza_Cardiaca != null)
                    {
                        DateTime dataPresInLoop = retVal.ScompensoList[0].DataFrequenza_Cardiaca.Value;
                        if (dataPresInLoop < misPres.DataEsecuzione)
                        {
                            retVal.ScompensoList[0].FrequenzaCardiaca = misPres.FrequenzaCardiaca;
                            retVal.ScompensoList[0].DataFrequenza_Cardiaca = misPres.DataEsecuzione;
                        }
                    }
                    else
                    {
                        retVal.ScompensoList[0].FrequenzaCardiaca = misPres.FrequenzaCardiaca;
                        retVal.ScompensoList[0].DataFrequenza_Cardiaca = misPres.DataEsecuzione;
                    }
                }

            }

            //Post-istruzioni - dibate PAO
            if (retVal.DiabeteList.Count > 0)
            {
                // Systolic and diastolic values come from the first pressure query and are taken
                // together from the single latest reading, so the maximum and minimum always come
                // from the same measurement.
                foreach (MisurePressione misPao in misPressioniMis)
                {
                    if (retVal.DiabeteList[0].DataRegPao != null)
                    {
                        DateTime dataInLoop = retVal.DiabeteList[0].DataRegPao.Value;
                        if (dataInLoop < misPao.DataEsecuzione)
                        {
                            retVal.DiabeteList[0].RegPAOmax = misPao.Massima;
                            retVal.DiabeteList[0].RegPAOmin = misPao.Minima;
                            retVal.DiabeteList[0].DataRegPao = misPao.DataEsecuzione;
                        }
                    }
                    else
                    {
                        retVal.DiabeteList[0].RegPAOmax = misPao.Massima;
                        retVal.DiabeteList[0].RegPAOmin = misPao.Minima;
                        retVal.DiabeteList[0].DataRegPao = misPao.DataEsecuzione;
                    }
                }
            }

            // The record always carries CodicePaziente. All other fields stay at the values PDTA15
            // starts with unless a matching problem, exam or measurement set them.
            return retVal;
        }
    }
}
