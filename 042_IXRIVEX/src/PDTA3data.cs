/*
 * Builds one PDTA3 record per patient of a doctor by running one batch query per data source over
 * a date window and folding the results per patient. EstraiDati fixes the exam, problem, ATC and
 * vaccine code lists, collects the patient ids, and passes the per-id dictionaries to
 * EstraiDatiGenerico. EstraiDatiGenerico picks each patient's lists and calls EstraiPDTA.
 * EstraiPDTA first turns problem codes into entries of the condition lists, then fills the first
 * entry of each list from exams, prescriptions and pressure readings, so the order of its loops
 * matters. NormalizzaFE rewrites some coded exam values into numeric text.
 */
using Beans;
using Beans.Interface;
using MilleBridge.Adapter.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXRIVEX
{
    /// <summary>
    /// Keeps one adapter per data source, all built from the same connection parameters. The class
    /// holds no per-extraction state in its own fields, so each call to EstraiDati starts from
    /// fresh local lists.
    /// </summary>
    public class PDTA3data
    {

        /// <summary>
        /// Supplies the doctor's patient list. The IdMw of each patient is the key used by every
        /// dictionary the other adapters return.
        /// </summary>
        IPatientAdapter<IPazienteBase> _pazienteAdapter;
        IAccertamentoPrescrAdapter<Accertamento> _accertamentoAdapter;
        IProblemaPrescrAdapter<Problema> _problemaAdapter;
        ITerapiaAdapter<Terapia> _terapiaAdapter;
        IVaccinoAdapter<Vaccino> _vaccinoAdapter;
        IPressioneAdapter<MisurePressione> _pressioneAdapter;
        private log4net.ILog _log;


        /// <summary>
        /// Every adapter gets the same BackEnd parameters. Nothing is queried here; all queries run
        /// inside EstraiDati.
        /// </summary>
        public PDTA3data(Utility.DBConnectionParams BackEnd)
        {
            _log = log4net.LogManager.GetLogger(typeof(PDTA3data));
            _pazienteAdapter = new MilleBridge.Adapter.PazienteBaseAdapter(BackEnd);
            _accertamentoAdapter = new MilleBridge.Adapter.AccertamentoPrescrAdapter(BackEnd);
            _problemaAdapter = new MilleBridge.Adapter.ProblemaPrescrAdapter(BackEnd);
            _terapiaAdapter = new MilleBridge.Adapter.TerapiaAdapter(BackEnd);
            _vaccinoAdapter = new MilleBridge.Adapter.VaccinoAdapter(BackEnd);
            _pressioneAdapter = new MilleBridge.Adapter.PressioneAdapter(BackEnd);
        }



        /// <summary>
        /// Forwards its arguments unchanged to EstraiDati, so both methods return the same result.
        /// </summary>
        [Obsolete]
        public List<PDTA3> EstraiDati2(string idMedico, DateTime dataInizioEstr, DateTime dataEstrazione)
        {
            return EstraiDati(idMedico, dataInizioEstr, dataEstrazione);
        }

        /// <summary>
        /// Turns a coded value into readable text. Empty or null input gives an empty string. Text
        /// containing "maggiore" is kept as it is. Text containing "superior" or "&gt;" becomes
        /// "5". Values for code A07B12.03.006 are kept as they are. Any other value is read two
        /// characters at a time. Example: "1L3R" gives "15% - 35%".
        /// </summary>
        private string NormalizzaFE(string l, string stringCodiceVoce)
        {
            string output;
            if (string.IsNullOrEmpty(l))
            {
                return string.Empty;
            }
            // The word checks run on the lower-cased text, so "Maggiore" and "SUPERIORE" also
            // match. The first check that matches wins, so a value containing both "maggiore" and
            // ">" is returned unchanged rather than as "5".
            if (l.ToLower().Contains("maggiore"))
            {
                return l;

            }
            if (l.ToLower().Contains("superior"))
            {
                return "5";

            }
            if (l.ToLower().Contains(">"))
            {
                return "5";

            }
            if (stringCodiceVoce == "A07B12.03.006")
            {
                return l;
            }

            output = "";
            // In each two-character pair, the first character picks a number and the second adds
            // "%" when it is L or R. The index moves by 2 at the end of each pass.
            for (int i = 0; i <= l.Length - 2;)
            {
                string z = "";
                string p = l.Substring(i, 2);
                if (p.Length < 2)
                {
                    break;
                }
                // Matching is case-sensitive, so a lower-case "n" matches no case. Letters E to L,
                // and any character not listed, leave z empty, so that pair adds at most a "%".
                switch (p[0])
                {
                    case 'N':
                        z = "35";
                        break;
                    case 'D':
                        z = "35";
                        break;
                    case '1':
                        z = "15";
                        break;
                    case '2':
                        z = "25";
                        break;
                    case '3':
                        z = "35";
                        break;
                    case '4':
                        z = "45";
                        break;
                    case 'M':
                        z = "55";
                        break;
                    case 'A':
                        z = "15";
                        break;
                    case 'B':
                        z = "35";
                        break;
                    case 'C':
                        z = "45";
                        break;
                    case 'F':
                        z = "35";
                        break;
                    case 'O':
                        z = "55";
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
                    default:
                        break;
                }
                // The "%" is appended even when z is empty, so the pair "EL" gives just "%", and
                // "NX" gives "35" with no percent sign.
                switch (p[1])
                {
                    case 'L':
                        z = z + "%";
                        break;
                    case 'R':
                        z = z + "%";
                        break;
                }
                output = output + z;
                i = i + 2;
                // The separator is added only while characters remain after the current pair. For
                // "1L3R", one " - " goes between the two parts and none goes after the last.
                if (i < l.Length)
                {
                    output = output + " - ";
                }
            }
            return output;
        }

        /// <summary>
        /// Runs the batch queries for one doctor and returns one PDTA3 per patient with a non-null
        /// IdMw. dataInizioEstrazione and dataEstrazione bound the exam, therapy, vaccine and
        /// pressure queries. Each adapter is called exactly once, whatever the number of patients.
        /// </summary>
        public List<PDTA3> EstraiDati(string idMedico, DateTime dataInizioEstrazione, DateTime dataEstrazione)
        {
            List<IPazienteBase> pazienteList = _pazienteAdapter.GetPatientFromIdUser(idMedico, dataEstrazione);
            List<IIdMw> idMwList = new List<IIdMw>();
            foreach (var item in pazienteList)
            {
                // Patients with a null DataNascita are left out of every batch query below.
                // EstraiDatiGenerico still walks the full pazienteList, so these patients still
                // get a record. Their fields come only from whatever entries the dictionaries hold
                // for their id, and stay empty when there are none.
                if (item.DataNascita != null)
                {
                    idMwList.Add(item.IdMw);
                }

            }
            // The trailing labels are notes only. What each code fills is decided by the branches
            // in EstraiPDTA, where one code can feed two sections. For example, "092.24.005" and
            // "090.29.001" update both the first heart-failure entry and the first diabetes entry.
            List<string> codiciAccertamenti = new List<string>();
            codiciAccertamenti.Add("V64.01.006");//BMI
            codiciAccertamenti.Add("096.61.23");//ATTIVITAFISICA
            codiciAccertamenti.Add("V64.17.004");//attfisica lieve
            codiciAccertamenti.Add("V64.17.006");//attfisica
            codiciAccertamenti.Add("272.01.002");//mcv10anni
            codiciAccertamenti.Add("272.02");//mcv10anni
            codiciAccertamenti.Add("1178");//vitamina d
            codiciAccertamenti.Add("A02.41");//fe
            codiciAccertamenti.Add("A02.42");//fe
            codiciAccertamenti.Add("94.02");//ecg
            codiciAccertamenti.Add("092.24.005");//scompenso
            codiciAccertamenti.Add("090.29.001");//scompenso
            codiciAccertamenti.Add("Z24.005");//ecg
            codiciAccertamenti.Add("092.24.005");//glicata
            codiciAccertamenti.Add("090.29.001");//creatinina
            codiciAccertamenti.Add("A07B12.03.006");//creatinina
            codiciAccertamenti.Add("Z13.30.003");//creatinina
            codiciAccertamenti.Add("Z24.005");//albuminuria
            codiciAccertamenti.Add("Z24.005");//albuminuria
            codiciAccertamenti.Add("A03.29");//ldl
            codiciAccertamenti.Add("F02.03.001_fundus");//fundus
            codiciAccertamenti.Add("Z573.1");//fundus
            codiciAccertamenti.Add("Z26.02.002.001_fundus");//fundus
            codiciAccertamenti.Add("F02.03.001");//agenas
            codiciAccertamenti.Add("095.05.001");//spirometria

            // Returns the main exam records keyed by patient id. EstraiPDTA's second loop reads
            // these records.
            Dictionary<IIdMw, List<Accertamento>> accertamentoDictionary = _accertamentoAdapter.GetLastAccertamentoPerPaziente(idMwList, codiciAccertamenti, dataInizioEstrazione, dataEstrazione, true);

            // Holds the alcohol and smoking codes that EstraiPDTA's first loop handles. They are
            // fetched with the last flag set to false into a separate dictionary, so the two exam
            // sets never mix.
            List<string> codiceFundus = new List<string>();
            codiceFundus.Add("Z71.3");//fumo
            codiceFundus.Add("Z71.328.1");//fumo
            codiceFundus.Add("PRS18");//alcol
            codiceFundus.Add("A17.00.002");//alcol
            codiceFundus.Add("B38.07.001");//alcol
            codiceFundus.Add("C86.14.002");//alcol

            Dictionary<IIdMw, List<Accertamento>> accertamentoBreveDictionary = _accertamentoAdapter.GetLastAccertamentoPerPaziente(idMwList, codiceFundus, dataInizioEstrazione, dataEstrazione, false);

            // Only the exact strings matched in EstraiPDTA, plus any code starting with "250.",
            // produce condition entries. "I67.8" creates both a BPCO entry and a TAO entry there.
            List<string> CodiciICD9 = new List<string>();
            CodiciICD9.Add("410.9");//SCOMP
            CodiciICD9.Add("428.9");//SCOMP
            CodiciICD9.Add("I21-I22-I23-I24-I25");//SCOMP
            CodiciICD9.Add("I50.1");//SCOMP
            CodiciICD9.Add("I50.9");//BPCO
            CodiciICD9.Add("I64.9");//BPCO
            CodiciICD9.Add("I63.9");//BPCO
            CodiciICD9.Add("I60-I64");//BPCO
            CodiciICD9.Add("I67.8");//BPCO
            CodiciICD9.Add("250.00");//DIABETE
            CodiciICD9.Add("250.01");//DIABETE
            CodiciICD9.Add("250.02");//DIABETE
            CodiciICD9.Add("250.03");//DIABETE
            CodiciICD9.Add("250.11");//DIABETE
            CodiciICD9.Add("250.12");//DIABETE
            CodiciICD9.Add("250.21");//DIABETE
            CodiciICD9.Add("250.22");//DIABETE
            CodiciICD9.Add("250.31");//DIABETE 
            CodiciICD9.Add("250.32");//DIABETE
            CodiciICD9.Add("250.33");//DIABETE
            CodiciICD9.Add("250.4");//DIABETE
            CodiciICD9.Add("250.5");//DIABETE
            CodiciICD9.Add("250.6");//DIABETE
            CodiciICD9.Add("250.7");//DIABETE 
            CodiciICD9.Add("250.8");//DIABETE
            CodiciICD9.Add("250.9");//DIABETE
            CodiciICD9.Add("I67.8");//TAO

            // This query gets only dataEstrazione, not the start date that the other queries use.
            Dictionary<IIdMw, List<Problema>> problemaDictionary = _problemaAdapter.GetProblemiPazienteDaICD9(idMwList, CodiciICD9, dataEstrazione, false);


            // CodiciAttribuiti stays empty, so the therapy query is driven by CodiciATC alone.
            List<string> CodiciAttribuiti = new List<string>();
            List<string> CodiciATC = new List<string>();
            // EstraiPDTA compares these exact strings when it fills the four coverage
            // dictionaries. "R03BA01-08260" also matches the "R03BA" prefix check, so it can
            // update the BPCO prescription date as well.
            CodiciATC.Add("N02BE01");//TAO-NAO
            CodiciATC.Add("N02BE01-65");//TAO-NAO
            CodiciATC.Add("R03BA01-08260");//TAO-NAO
            CodiciATC.Add("P03BC01-65");//TAO-NAO

            Dictionary<IIdMw, List<Terapia>> terapie = _terapiaAdapter.GetTerapiePazienteDaATC(idMwList, CodiciATC, CodiciAttribuiti, dataInizioEstrazione, dataEstrazione);

            // EstraiPDTA does not tell these codes apart. Every vaccine record returned counts
            // toward the influenza flag and date.
            List<string> codiciVaccino = new List<string>();
            codiciVaccino.Add("J07BB02");//Influenza
            codiciVaccino.Add("J07BB02-1");//Influenza
            codiciVaccino.Add("J07BB20");//Influenza
            codiciVaccino.Add("J07BB03");//Influenza
            codiciVaccino.Add("J07BB01");//Influenza
            codiciVaccino.Add("J07BC01");//Herpes 

            Dictionary<IIdMw, List<Vaccino>> vaccini = _vaccinoAdapter.GetVacciniEffettuatiDaCodice(idMwList, codiciVaccino, dataInizioEstrazione, dataEstrazione);

            Dictionary<IIdMw, List<MisurePressione>> pressioneDictionary = _pressioneAdapter.GetPressInPeriodo(idMwList, dataInizioEstrazione, dataEstrazione, true, false, false, true);

            // All six dictionaries are keyed by the IdMw objects taken from pazienteList, which is
            // why the same list is passed on here.
            return EstraiDatiGenerico(pazienteList, accertamentoDictionary, accertamentoBreveDictionary, problemaDictionary, terapie, vaccini, pressioneDictionary);
        }

        /// <summary>
        /// Pairs each patient with their lists and builds the records. Output order follows
        /// pazienteList, and patients with a null IdMw are skipped. Lookups use the dictionaries'
        /// default comparer, so they rely on how IIdMw defines equality and hashing.
        /// </summary>
        private List<PDTA3> EstraiDatiGenerico(List<IPazienteBase> pazienteList,
            Dictionary<IIdMw, List<Accertamento>> accertamentoDictionary,
            Dictionary<IIdMw, List<Accertamento>> accertamentoBreveDictionary,
            Dictionary<IIdMw, List<Problema>> problemaDictionary,
            Dictionary<IIdMw, List<Terapia>> terapie,
            Dictionary<IIdMw, List<Vaccino>> vaccini,
            Dictionary<IIdMw, List<MisurePressione>> pressioniDictionary)
        {
            List<PDTA3> pdtaList = new List<PDTA3>();
            foreach (IPazienteBase item in pazienteList)
            {
                if (item.IdMw != null)
                {
                    // A patient missing from a dictionary gets a fresh empty list, so EstraiPDTA
                    // never receives a null list and its loops simply do nothing for that source.
                    List<Accertamento> acc = new List<Accertamento>();
                    if (accertamentoDictionary.ContainsKey(item.IdMw))
                    {
                        acc = accertamentoDictionary[item.IdMw];
                    }
                    List<Accertamento> accBreve = new List<Accertamento>();
                    if (accertamentoBreveDictionary.ContainsKey(item.IdMw))
                    {
                        accBreve = accertamentoBreveDictionary[item.IdMw];
                    }
                    List<Problema> prob = new List<Problema>();
                    if (problemaDictionary.ContainsKey(item.IdMw))
                    {
                        prob = problemaDictionary[item.IdMw];
                    }
                    List<Terapia> ter = new List<Terapia>();
                    if (terapie.ContainsKey(item.IdMw))
                    {
                        ter = terapie[item.IdMw];
                    }
                    List<Vaccino> vacc = new List<Vaccino>();
                    if (vaccini.ContainsKey(item.IdMw))
                    {
                        vacc = vaccini[item.IdMw];
                    }
                    List<MisurePressione> pressioni = new List<MisurePressione>();
                    if (pressioniDictionary.ContainsKey(item.IdMw))
                    {
                        pressioni = pressioniDictionary[item.IdMw];
                    }
                    // When a patient has data, the lists passed here are the dictionaries' own
                    // objects. Any change EstraiPDTA makes to an item, such as raising
                    // Terapia.Quantita, affects the objects stored in those dictionaries.
                    var pdta = EstraiPDTA(item.IdMw, acc, accBreve, prob, ter, vacc, pressioni);
                    pdtaList.Add(pdta);
                }
            }
            return pdtaList;
        }

        /// <summary>
        /// Builds one patient's record in a fixed order: problems create the condition entries,
        /// then lifestyle exams, clinical exams, therapies, vaccines and pressure readings fill
        /// them. Every step after the problem loop writes only to index 0 of a condition list, and
        /// only when that list is non-empty. Moving the problem loop later would leave those steps
        /// with nothing to fill.
        /// </summary>
        private PDTA3 EstraiPDTA(IIdMw paziente, List<Accertamento> accertamenti, List<Accertamento> accertamentiBrevi, List<Problema> problemi, List<Terapia> terapie, List<Vaccino> vaccini, List<MisurePressione> pressioni)
        {
            PDTA3 current = new PDTA3();
            current.CodicePaziente = paziente;
            // Every matching problem adds its own entry, so two heart-failure problems give two
            // SCOMP entries. The later steps fill only the entry added first, which depends on the
            // order of the problems list.
            foreach (var problema in problemi)
            {
                // The first four exact codes go to ScompensiList and the next five go to
                // BpcoPdtaList. Each entry copies the code and the problem's DataInizio as its
                // diagnosis date.
                if (problema.Icd9 == "410.9")
                {
                    var sco = new SCOMPpdta3();
                    sco.RegICDIX_SCOMP = problema.Icd9;
                    sco.DatadiagnosiICDIX_SCOMP = problema.DataInizio;
                    current.ScompensiList.Add(sco);
                }
                else if (problema.Icd9 == "428.9")
                {
                    var sco = new SCOMPpdta3();
                    sco.RegICDIX_SCOMP = problema.Icd9;
                    sco.DatadiagnosiICDIX_SCOMP = problema.DataInizio;
                    current.ScompensiList.Add(sco);
                }
                else if (problema.Icd9 == "I21-I22-I23-I24-I25")
                {
                    var sco = new SCOMPpdta3();
                    sco.RegICDIX_SCOMP = problema.Icd9;
                    sco.DatadiagnosiICDIX_SCOMP = problema.DataInizio;
                    current.ScompensiList.Add(sco);
                }
                else if (problema.Icd9 == "I50.1")
                {
                    var sco = new SCOMPpdta3();
                    sco.RegICDIX_SCOMP = problema.Icd9;
                    sco.DatadiagnosiICDIX_SCOMP = problema.DataInizio;
                    current.ScompensiList.Add(sco);
                }
                else if (problema.Icd9 == "I50.9")
                {
                    var bpco = new BPCOpdta3();
                    bpco.RegICDIXbpco = problema.Icd9;
                    bpco.DataDiagnosi = problema.DataInizio;
                    current.BpcoPdtaList.Add(bpco);
                }
                else if (problema.Icd9 == "I64.9")
                {
                    var bpco = new BPCOpdta3();
                    bpco.RegICDIXbpco = problema.Icd9;
                    bpco.DataDiagnosi = problema.DataInizio;
                    current.BpcoPdtaList.Add(bpco);
                }
                else if (problema.Icd9 == "I63.9")
                {
                    var bpco = new BPCOpdta3();
                    bpco.RegICDIXbpco = problema.Icd9;
                    bpco.DataDiagnosi = problema.DataInizio;
                    current.BpcoPdtaList.Add(bpco);
                }
                else if (problema.Icd9 == "I60-I64")
                {
                    var bpco = new BPCOpdta3();
                    bpco.RegICDIXbpco = problema.Icd9;
                    bpco.DataDiagnosi = problema.DataInizio;
                    current.BpcoPdtaList.Add(bpco);
                }
                else if (problema.Icd9 == "I67.8")
                {
                    var bpco = new BPCOpdta3();
                    bpco.RegICDIXbpco = problema.Icd9;
                    bpco.DataDiagnosi = problema.DataInizio;
                    current.BpcoPdtaList.Add(bpco);
                }
                else if (problema.Icd9.StartsWith("250."))
                {
                    var diabete = new DiabetePDTA3();
                    diabete.RegICDIXdiabete = problema.Icd9;
                    diabete.DataDiagnosi = problema.DataInizio;
                    current.DiabetePdtaList.Add(diabete);
                }
                // This is a separate if, not part of the chain above, so "I67.8" adds both a BPCO
                // entry and a TAO entry.
                if (problema.Icd9 == "I67.8")
                {
                    var tao = new TaoNAOPdta();
                    tao.CodiceTao = problema.Icd9;
                    tao.DateDiagnosiTao = problema.DataInizio;
                    current.TaoNaoList.Add(tao);
                }
            }

            // Sets the alcohol and smoking flags from the short exam list, keeps the latest
            // registration date for each habit, and marks the matching counselling field "S".
            foreach (var prestazione in accertamentiBrevi)
            {
                if (prestazione.CodiceAccertamento == "PRS18")
                {
                    current.RegConsumoAlcool = true;
                    // The first date seen is stored, and a later record replaces it only when its
                    // date is strictly later. Example: records on day 10, day 5 and day 12, in
                    // that order, leave 10, then 10, then 12.
                    if (current.DateAlcool != null)
                    {
                        if (prestazione.DataRegistrazione > current.DateAlcool)
                        {
                            current.DateAlcool = prestazione.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAlcool = prestazione.DataRegistrazione;
                    }
                    current.RegCounsellingAlcool = "S";
                }
                else if (prestazione.CodiceAccertamento == "A17.00.002")
                {
                    current.RegConsumoAlcool = true;
                    if (current.DateAlcool != null)
                    {
                        if (prestazione.DataRegistrazione > current.DateAlcool)
                        {
                            current.DateAlcool = prestazione.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAlcool = prestazione.DataRegistrazione;
                    }
                    current.RegCounsellingAlcool = "S";
                }
                else if (prestazione.CodiceAccertamento == "B38.07.001")
                {
                    current.RegConsumoAlcool = true;
                    if (current.DateAlcool != null)
                    {
                        if (prestazione.DataRegistrazione > current.DateAlcool)
                        {
                            current.DateAlcool = prestazione.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAlcool = prestazione.DataRegistrazione;
                    }
                    current.RegCounsellingAlcool = "S";
                }
                else if (prestazione.CodiceAccertamento == "C86.14.002")
                {
                    // Unlike the other alcohol codes, this one also sets the dietary counselling
                    // field to "S".
                    current.RegConsumoAlcool = true;
                    if (current.DateAlcool != null)
                    {
                        if (prestazione.DataRegistrazione > current.DateAlcool)
                        {
                            current.DateAlcool = prestazione.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAlcool = prestazione.DataRegistrazione;
                    }
                    current.RegCounsellingAlcool = "S";
                    current.RegCounselingAlimentazione = "S";
                }
                else if (prestazione.CodiceAccertamento == "Z71.3")
                {
                    current.RegAbitudineFumo = true;
                    if (current.DateFumo != null)
                    {
                        if (prestazione.DataRegistrazione > current.DateFumo)
                        {
                            current.DateFumo = prestazione.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateFumo = prestazione.DataRegistrazione;
                    }
                    current.RegCounsellingTabagismo = "S";
                }
                else if (prestazione.CodiceAccertamento == "Z71.328.1")
                {
                    current.RegAbitudineFumo = true;
                    if (current.DateFumo != null)
                    {
                        if (prestazione.DataRegistrazione > current.DateFumo)
                        {
                            current.DateFumo = prestazione.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateFumo = prestazione.DataRegistrazione;
                    }
                    current.RegCounsellingTabagismo = "S";
                }
            }

            // Walks the main exam list despite the loop variable's name. It has two independent
            // chains: the first covers lifestyle and heart failure, the second (starting at the
            // glycated check) covers diabetes and BPCO. One record can match a branch in each.
            foreach (var accBreve in accertamenti)
            {
                // BMI uses no date comparison, so the last BMI record in list order wins whatever
                // its date.
                if (accBreve.CodiceAccertamento == "V64.01.006")
                {
                    current.Bmi = accBreve.ValoreBreve;
                    current.DateBmi = accBreve.DataRegistrazione;
                }
                else if (accBreve.CodiceAccertamento == "096.61.23")
                {
                    current.RegAttivitaFisica = true;
                    if (current.DateAttivitaFisica != null)
                    {
                        if (accBreve.DataRegistrazione > current.DateAttivitaFisica)
                        {
                            current.DateAttivitaFisica = accBreve.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAttivitaFisica = accBreve.DataRegistrazione;
                    }
                    current.RegCounselingAttfisica = "S";
                }
                else if (accBreve.CodiceAccertamento == "V64.17.004")
                {
                    current.RegAttivitaFisica = true;
                    if (current.DateAttivitaFisica != null)
                    {
                        if (accBreve.DataRegistrazione > current.DateAttivitaFisica)
                        {
                            current.DateAttivitaFisica = accBreve.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAttivitaFisica = accBreve.DataRegistrazione;
                    }
                    current.RegCounselingAttfisica = "S";
                }
                else if (accBreve.CodiceAccertamento == "V64.17.006")
                {
                    current.RegAttivitaFisica = true;
                    if (current.DateAttivitaFisica != null)
                    {
                        if (accBreve.DataRegistrazione > current.DateAttivitaFisica)
                        {
                            current.DateAttivitaFisica = accBreve.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.DateAttivitaFisica = accBreve.DataRegistrazione;
                    }
                    current.RegCounselingAttfisica = "S";
                }
                else if (accBreve.CodiceAccertamento == "272.01.002")
                {
                    // Value and date move together, and only when the record is strictly later.
                    // With equal dates, the record seen first is kept.
                    if (current.DateMCV10Anni != null)
                    {
                        if (accBreve.DataRegistrazione > current.DateMCV10Anni)
                        {
                            current.RegMCV10Anni = accBreve.ValoreBreve;
                            current.DateMCV10Anni = accBreve.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.RegMCV10Anni = accBreve.ValoreBreve;
                        current.DateMCV10Anni = accBreve.DataRegistrazione;
                    }
                }
                else if (accBreve.CodiceAccertamento == "272.02")
                {
                    if (current.DateMCV10Anni != null)
                    {
                        if (accBreve.DataRegistrazione > current.DateMCV10Anni)
                        {
                            current.RegMCV10Anni = accBreve.ValoreBreve;
                            current.DateMCV10Anni = accBreve.DataRegistrazione;
                        }
                    }
                    else
                    {
                        current.RegMCV10Anni = accBreve.ValoreBreve;
                        current.DateMCV10Anni = accBreve.DataRegistrazione;
                    }
                }
                else if (accBreve.CodiceAccertamento == "1178")
                {
                    // Only the presence of the exam counts. Its value and date are not stored.
                    current.VitaminaD = true;
                }
                else if (accBreve.CodiceAccertamento == "A02.41")
                {
                    // This branch writes FE and the echo date without comparing dates. Depending
                    // on list order, it can replace a later date set by the branches below, or be
                    // replaced by them.
                    if (current.ScompensiList.Count > 0)
                    {
                        current.ScompensiList[0].FE = accBreve.ValoreBreve;
                        current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                    }
                }
                else if (accBreve.CodiceAccertamento == "A02.42")
                {
                    if (current.ScompensiList.Count > 0)
                    {
                        // Fills the echo date only when no other record has set it yet.
                        if (current.ScompensiList[0].DataEcoCardiogramma == null)
                        {
                            current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "94.02")
                {
                    // This branch and the next two share the same rule: keep the latest date in
                    // DataEcoCardiogramma.
                    if (current.ScompensiList.Count > 0)
                    {
                        if (current.ScompensiList[0].DataEcoCardiogramma != null)
                        {
                            if (accBreve.DataRegistrazione > current.ScompensiList[0].DataEcoCardiogramma)
                            {
                                current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "092.24.005")
                {
                    if (current.ScompensiList.Count > 0)
                    {
                        if (current.ScompensiList[0].DataEcoCardiogramma != null)
                        {
                            if (accBreve.DataRegistrazione > current.ScompensiList[0].DataEcoCardiogramma)
                            {
                                current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "090.29.001")
                {
                    if (current.ScompensiList.Count > 0)
                    {
                        if (current.ScompensiList[0].DataEcoCardiogramma != null)
                        {
                            if (accBreve.DataRegistrazione > current.ScompensiList[0].DataEcoCardiogramma)
                            {
                                current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.ScompensiList[0].DataEcoCardiogramma = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "Z24.005")
                {
                    // The ECG date is set only for a non-empty value, and the last such record in
                    // list order wins.
                    if (current.ScompensiList.Count > 0 && !String.IsNullOrEmpty(accBreve.ValoreBreve))
                    {
                        current.ScompensiList[0].DataRegECG = accBreve.DataRegistrazione;
                    }
                }
                // Starts a new if rather than an else if, so a record already handled above is
                // checked again here for the diabetes and BPCO fields.
                if (accBreve.CodiceAccertamento == "092.24.005")
                {
                    // The glycated value uses no date comparison: the last record in list order
                    // wins.
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        current.DiabetePdtaList[0].RegGlicata = accBreve.ValoreBreve;
                        current.DiabetePdtaList[0].DataRegGlicata = accBreve.DataRegistrazione;
                    }
                }
                else if (accBreve.CodiceAccertamento == "090.29.001")
                {
                    // Three codes share RegCreatinina and DataRegCreatinina. The latest record
                    // across all three wins, and a tie keeps the one seen first.
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataRegCreatinina != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataRegCreatinina)
                            {
                                current.DiabetePdtaList[0].RegCreatinina = accBreve.ValoreBreve;
                                current.DiabetePdtaList[0].DataRegCreatinina = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegCreatinina = accBreve.ValoreBreve;
                            current.DiabetePdtaList[0].DataRegCreatinina = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "A07B12.03.006")
                {
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataRegCreatinina != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataRegCreatinina)
                            {
                                current.DiabetePdtaList[0].RegCreatinina = accBreve.ValoreBreve;
                                current.DiabetePdtaList[0].DataRegCreatinina = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegCreatinina = accBreve.ValoreBreve;
                            current.DiabetePdtaList[0].DataRegCreatinina = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "Z13.30.003")
                {
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataRegCreatinina != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataRegCreatinina)
                            {
                                current.DiabetePdtaList[0].RegCreatinina = accBreve.ValoreBreve;
                                current.DiabetePdtaList[0].DataRegCreatinina = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegCreatinina = accBreve.ValoreBreve;
                            current.DiabetePdtaList[0].DataRegCreatinina = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "Z24.005")
                {
                    // Microalbuminuria keeps the latest-dated Z24.005 value on the first diabetes
                    // entry.
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataRegMicroAlbuminuria != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataRegMicroAlbuminuria)
                            {
                                current.DiabetePdtaList[0].RegMicroAlbuminuria = accBreve.ValoreBreve;
                                current.DiabetePdtaList[0].DataRegMicroAlbuminuria = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegMicroAlbuminuria = accBreve.ValoreBreve;
                            current.DiabetePdtaList[0].DataRegMicroAlbuminuria = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "Z24.005")
                {
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataRegMicroAlbuminuria != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataRegMicroAlbuminuria)
                            {
                                current.DiabetePdtaList[0].RegMicroAlbuminuria = accBreve.ValoreBreve;
                                current.DiabetePdtaList[0].DataRegMicroAlbuminuria = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegMicroAlbuminuria = accBreve.ValoreBreve;
                            current.DiabetePdtaList[0].DataRegMicroAlbuminuria = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "A03.29")
                {
                    // LDL uses no date comparison: the last record in list order wins.
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        current.DiabetePdtaList[0].RegColesteroloLDL = accBreve.ValoreBreve;
                        current.DiabetePdtaList[0].DataRegColesteroloLDL = accBreve.DataRegistrazione;
                    }
                }
                else if (accBreve.CodiceAccertamento == "F02.03.001_fundus")
                {
                    // Three codes share DataFundus. The two "_fundus" codes pass through
                    // NormalizzaFE, while "Z573.1" is stored raw. Whichever record is strictly
                    // latest decides both the text and the date.
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataFundus != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataFundus)
                            {
                                current.DiabetePdtaList[0].RegFundus = NormalizzaFE(accBreve.ValoreBreve, accBreve.CodiceAccertamento);
                                current.DiabetePdtaList[0].DataFundus = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegFundus = NormalizzaFE(accBreve.ValoreBreve, accBreve.CodiceAccertamento);
                            current.DiabetePdtaList[0].DataFundus = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "Z573.1")
                {
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataFundus != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataFundus)
                            {
                                current.DiabetePdtaList[0].RegFundus = accBreve.ValoreBreve;
                                current.DiabetePdtaList[0].DataFundus = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegFundus = accBreve.ValoreBreve;
                            current.DiabetePdtaList[0].DataFundus = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "Z26.02.002.001_fundus")
                {
                    if (current.DiabetePdtaList.Count > 0)
                    {
                        if (current.DiabetePdtaList[0].DataFundus != null)
                        {
                            if (accBreve.DataRegistrazione > current.DiabetePdtaList[0].DataFundus)
                            {
                                current.DiabetePdtaList[0].RegFundus = NormalizzaFE(accBreve.ValoreBreve, accBreve.CodiceAccertamento);
                                current.DiabetePdtaList[0].DataFundus = accBreve.DataRegistrazione;
                            }
                        }
                        else
                        {
                            current.DiabetePdtaList[0].RegFundus = NormalizzaFE(accBreve.ValoreBreve, accBreve.CodiceAccertamento);
                            current.DiabetePdtaList[0].DataFundus = accBreve.DataRegistrazione;
                        }
                    }
                }
                else if (accBreve.CodiceAccertamento == "F02.03.001")
                {
                    // Stage and spirometry use no date comparison, so the last matching record
                    // wins. "F02.03.001" is a different string from "F02.03.001_fundus", so the
                    // two never match each other.
                    if (current.BpcoPdtaList.Count > 0)
                    {
                        current.BpcoPdtaList[0].RegStadioAgenas = accBreve.ValoreBreve;
                        current.BpcoPdtaList[0].DataRegStadio = accBreve.DataRegistrazione;
                    }
                }
                else if (accBreve.CodiceAccertamento == "095.05.001")
                {
                    if (current.BpcoPdtaList.Count > 0)
                    {
                        current.BpcoPdtaList[0].Per100FEV1 = accBreve.ValoreBreve;
                        current.BpcoPdtaList[0].DataSpirometria = accBreve.DataRegistrazione;
                    }
                }
            }


            // Four per-code totals, each keyed by CodiceMinsan and summing Quantita, one for each
            // exact ATC code below. They are local and are attached to the record only when a TAO
            // entry exists.
            Dictionary<string, int> coverageDictionary1 = new Dictionary<string, int>();
            Dictionary<string, int> coverageDictionary2 = new Dictionary<string, int>();
            Dictionary<string, int> coverageDictionary3 = new Dictionary<string, int>();
            Dictionary<string, int> coverageDictionary4 = new Dictionary<string, int>();
            // Therapies with a null ATC are skipped by all three checks. One therapy can update
            // the heart-failure date, the BPCO date and a coverage total in the same pass.
            foreach (Terapia terapia in terapie)
            {
                if (current.ScompensiList.Count > 0 && terapia.ATC != null)
                {
                    // Keeps the latest prescription date among ATC codes starting with "C09" on
                    // the first heart-failure entry.
                    if (terapia.ATC.CodiceAtc.StartsWith("C09"))
                    {
                        if (current.ScompensiList[0].DataRegACE != null)
                        {
                            if (terapia.DataPrecrizione > current.ScompensiList[0].DataRegACE)
                            {
                                current.ScompensiList[0].DataRegACE = terapia.DataPrecrizione;
                            }
                        }
                        else
                        {
                            current.ScompensiList[0].DataRegACE = terapia.DataPrecrizione;
                        }
                    }
                }
                if (current.BpcoPdtaList.Count > 0 && terapia.ATC != null)
                {
                    // Keeps the latest prescription date among ATC codes starting with "R03BA" on
                    // the first BPCO entry.
                    if (terapia.ATC.CodiceAtc.StartsWith("R03BA"))
                    {
                        if (current.BpcoPdtaList[0].DataATCR03 != null)
                        {
                            if (terapia.DataPrecrizione > current.BpcoPdtaList[0].DataATCR03)
                            {
                                current.BpcoPdtaList[0].DataATCR03 = terapia.DataPrecrizione;
                            }
                        }
                        else
                        {
                            current.BpcoPdtaList[0].DataATCR03 = terapia.DataPrecrizione;
                        }
                    }
                }
                if (current.TaoNaoList.Count > 0 && terapia.ATC != null)
                {
                    if (terapia.ATC.CodiceAtc == "N02BE01")
                    {
                        // The first occurrence of a CodiceMinsan stores Quantita as it is. Later
                        // occurrences first raise a Quantita below 1 to 1, and this changes the
                        // Terapia object itself. Example: quantities 0, 0, 2 for one code give
                        // totals 0, 1 and 3.
                        if (coverageDictionary1.ContainsKey(terapia.CodiceMinsan))
                        {
                            if (terapia.Quantita < 1)
                            {
                                terapia.Quantita = 1;

                            }
                            coverageDictionary1[terapia.CodiceMinsan] += terapia.Quantita;
                        }
                        else
                        {
                            coverageDictionary1.Add(terapia.CodiceMinsan, terapia.Quantita);
                        }
                    }
                    else if (terapia.ATC.CodiceAtc == "N02BE01-65")
                    {
                        if (coverageDictionary2.ContainsKey(terapia.CodiceMinsan))
                        {
                            if (terapia.Quantita < 1)
                            {
                                terapia.Quantita = 1;

                            }
                            coverageDictionary2[terapia.CodiceMinsan] += terapia.Quantita;
                        }
                        else
                        {
                            coverageDictionary2.Add(terapia.CodiceMinsan, terapia.Quantita);
                        }
                    }
                    else if (terapia.ATC.CodiceAtc == "R03BA01-08260")
                    {
                        if (coverageDictionary3.ContainsKey(terapia.CodiceMinsan))
                        {
                            if (terapia.Quantita < 1)
                            {
                                terapia.Quantita = 1;

                            }
                            coverageDictionary3[terapia.CodiceMinsan] += terapia.Quantita;
                        }
                        else
                        {
                            coverageDictionary3.Add(terapia.CodiceMinsan, terapia.Quantita);
                        }
                    }
                    else if (terapia.ATC.CodiceAtc == "P03BC01-65")
                    {
                        if (coverageDictionary4.ContainsKey(terapia.CodiceMinsan))
                        {
                            if (terapia.Quantita < 1)
                            {
                                terapia.Quantita = 1;

                            }
                            coverageDictionary4[terapia.CodiceMinsan] += terapia.Quantita;
                        }
                        else
                        {
                            coverageDictionary4.Add(terapia.CodiceMinsan, terapia.Quantita);
                        }
                    }
                }
            }
            // When the patient has no TAO entry, the four totals are dropped and only the dates
            // above remain.
            if (current.TaoNaoList.Count > 0)
            {
                current.TaoNaoList[0].CoperturaTerapeuticaB01AA03 = coverageDictionary1;
                current.TaoNaoList[0].CoperturaTerapeuticaB01AE07 = coverageDictionary2;
                current.TaoNaoList[0].CoperturaTerapeuticaB01AF01 = coverageDictionary3;
                current.TaoNaoList[0].CoperturaTerapeuticaB01AF02 = coverageDictionary4;
            }
            // Every vaccine record counts regardless of its code. The flag is set whenever a date
            // is taken, and a later record replaces the date only when strictly later.
            foreach (var vaccino in vaccini)
            {
                if (current.DataVaccinoInfluenza != null)
                {
                    if (vaccino.DataRegistrazione > current.DataVaccinoInfluenza)
                    {
                        current.VaccAntInfluenzale = true;
                        current.DataVaccinoInfluenza = vaccino.DataRegistrazione;
                    }
                }
                else
                {
                    current.VaccAntInfluenzale = true;
                    current.DataVaccinoInfluenza = vaccino.DataRegistrazione;
                }

            }
            // Pressure readings are used only when a diabetes entry exists. The entry keeps the
            // Massima of the latest reading by DataEsecuzione, and a tie keeps the reading seen
            // first.
            if (current.DiabetePdtaList.Count > 0)
            {
                foreach (var pressione in pressioni)
                {
                    if (current.DiabetePdtaList[0].DataRegPao != null)
                    {
                        // The cast runs only after the null check above, so it reads a value that
                        // is present.
                        DateTime dataAttuale = (DateTime)current.DiabetePdtaList[0].DataRegPao;
                        if (dataAttuale < pressione.DataEsecuzione)
                        {
                            current.DiabetePdtaList[0].RegSenPressoria = pressione.Massima;
                            current.DiabetePdtaList[0].DataRegPao = pressione.DataEsecuzione;
                        }
                    }
                    else
                    {
                        current.DiabetePdtaList[0].RegSenPressoria = pressione.Massima;
                        current.DiabetePdtaList[0].DataRegPao = pressione.DataEsecuzione;
                    }
                }
            }
            // The record is returned even when every list is empty, carrying just the patient id.
            return current;
        }
    }
}
