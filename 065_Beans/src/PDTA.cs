/*
 * Plain data holders for PDTA records and the condition entries hung off them. PDTABase carries
 * the patient reference and lifestyle fields, and PDTA, PDTA3 and PDTA15 each extend it with their
 * own counselling fields and a different set of child lists. The child types form two inheritance
 * chains, DiabetePDTABase to DiabetePDTA to DiabetePDTA15 with DiabetePDTA3 as a sibling, and
 * BPCOpdta3 to BPCOpdta to BPCOpdta15. Each PDTA variant holds the member of a chain that matches
 * its own suffix. Apart from PDTABase.Id nothing computes or validates. Callers fill the
 * properties and read them back.
 */
using Beans.Interface;
using System;
using System.Collections.Generic;

namespace Beans
{
    /*
     * Classe concatenatrice tra dimensione PDTA e Diabete
     */
    public class PDTA : PDTABase
    {
        /// <summary>
        /// Starts as an empty list in both constructors. The public setter accepts any reference,
        /// null included, so code that reads the list after a caller has assigned it cannot assume
        /// it is non-null.
        /// </summary>
        private List<DiabetePDTA> listDiabete;
        /// <summary>
        /// Holds BPCOpdta entries, the middle of the BPCO chain, with vaccine and bronchodilator
        /// fields but without the BPCOpdta15 saturation and MRC fields.
        /// </summary>
        private List<BPCOpdta> listBPCO;

        /// <summary>
        /// Gives every PDTABase field except CodicePaziente an explicit starting value. The
        /// nullable dates and Bmi and RegMCV10Anni become null, the three Reg flags false, and both
        /// counselling strings the "NON ATTIV" marker. A fresh PDTA therefore reports Id as null
        /// until CodicePaziente is assigned.
        /// </summary>
        public PDTA() : base()
        {

            base.Bmi = null;
            base.DateBmi = null;
            base.RegAbitudineFumo = false;
            base.DateFumo = null;
            base.RegConsumoAlcool = false;
            base.DateAlcool = null;
            base.RegAttivitaFisica = false;
            base.DateAttivitaFisica = null;
            // Counselling is a string rather than a flag. PDTA3 and PDTA15 start every counselling
            // field on this same marker, so code comparing against it sees one default across all
            // three variants.
            base.RegCounsellingTabagismo = "NON ATTIV";
            base.RegCounsellingAlcool = "NON ATTIV";
            base.RegMCV10Anni = null;
            base.DateMCV10Anni = null;

            // Both lists start empty rather than null, so callers can Add entries straight after
            // construction.
            listDiabete = new List<DiabetePDTA>();
            listBPCO = new List<BPCOpdta>();
        }

        /// <summary>
        /// Copies every argument into its property with no checks, after an implicit base() call.
        /// Unlike the parameterless constructor, the counselling fields keep whatever is passed,
        /// null included, instead of falling back to "NON ATTIV". Only the child lists do not come
        /// from arguments: they are always new empty lists, to be filled afterwards.
        /// </summary>
        public PDTA(IIdMw _codicePaziente, string _bmi, DateTime? _dateBmi, bool _RegAbitudineFumo, DateTime? _dateFumo, bool _RegConsumoAlcool, DateTime? _dateAlcool, bool _RegAttivitaFisica, DateTime? _dateAttivitaFisica, string _RegCounsellingTabagismo, string _RegCounsellingAlcool,
               string _RegMCV10Anni, DateTime? _dateMCV10Anni)
        {

            this.CodicePaziente = _codicePaziente;
            this.Bmi = _bmi;
            this.DateBmi = _dateBmi;
            this.RegAbitudineFumo = _RegAbitudineFumo;
            this.DateFumo = _dateFumo;
            this.RegConsumoAlcool = _RegConsumoAlcool;
            this.DateAlcool = _dateAlcool;
            this.RegAttivitaFisica = _RegAttivitaFisica;
            this.DateAttivitaFisica = _dateAttivitaFisica;
            this.RegCounsellingTabagismo = _RegCounsellingTabagismo;
            this.RegCounsellingAlcool = _RegCounsellingAlcool;
            this.RegMCV10Anni = _RegMCV10Anni;
            this.DateMCV10Anni = _dateMCV10Anni;

            this.ListDiabete = new List<DiabetePDTA>();
            this.ListBPCO = new List<BPCOpdta>();
        }

        /// <summary>
        /// Returns the list instance held in the field, so entries added through the getter change
        /// this object. The setter replaces the reference outright and keeps nothing from the
        /// previous list.
        /// </summary>
        public List<DiabetePDTA> ListDiabete
        {
            get { return listDiabete; }
            set { listDiabete = value; }
        }

        public List<BPCOpdta> ListBPCO
        {
            get { return listBPCO; }
            set { listBPCO = value; }
        }

    }

    /// <summary>
    /// Shared fields of PDTA, PDTA3 and PDTA15. It declares no constructor, so any field a subclass
    /// leaves alone keeps its C# default: null for the reference and nullable fields, false for the
    /// booleans. Bmi, RegMCV10Anni and the three Reg flags are each paired with a nullable date.
    /// The two counselling strings have no date here.
    /// </summary>
    public class PDTABase
    {
        private IIdMw codicePaziente;
        private String bmi;
        private DateTime? dateBmi;
        private Boolean regAbitudineFumo;
        private DateTime? dateFumo;
        private Boolean regConsumoAlcool;
        private DateTime? dateAlcool;
        private Boolean regAttivitaFisica;
        private DateTime? dateAttivitaFisica;
        private string regCounsellingTabagismo;
        private string regCounsellingAlcool;
        private string regMCV10Anni;
        private DateTime? dateMCV10Anni;

        /**
         * Codice del paziente.
         * @return the codicePaziente
         */
        public IIdMw CodicePaziente
        {
            // Changing this also changes what Id returns, because Id is read from it on every
            // access.
            get { return codicePaziente; }
            set { codicePaziente = value; }
        }

        /// <summary>
        /// The patient's code as text (the flow screens match it with Assistito59Bis.Id)
        /// </summary>
        public string Id
        {
            // Computed on each read rather than stored, so it follows later changes to
            // CodicePaziente. With no patient reference set, it yields null instead of throwing.
            get { return codicePaziente == null ? null : codicePaziente.IdStr; }
        }

        /// <summary>
        /// Kept as text, not a number, so any arithmetic or range check needs parsing by the
        /// caller. Nothing here keeps it in step with DateBmi.
        /// </summary>
        public String Bmi
        {
            get { return bmi; }
            set { bmi = value; }
        }

        public DateTime? DateBmi
        {
            get { return dateBmi; }
            set { dateBmi = value; }
        }

        /// <summary>
        /// A plain boolean, so a new instance reads false. DateFumo staying null is the only sign
        /// that no date was recorded.
        /// </summary>
        public Boolean RegAbitudineFumo
        {
            get { return regAbitudineFumo; }
            set { regAbitudineFumo = value; }
        }

        public DateTime? DateFumo
        {
            get { return dateFumo; }
            set { dateFumo = value; }
        }

        public Boolean RegConsumoAlcool
        {
            get { return regConsumoAlcool; }
            set { regConsumoAlcool = value; }
        }

        public DateTime? DateAlcool
        {
            get { return dateAlcool; }
            set { dateAlcool = value; }
        }

        public Boolean RegAttivitaFisica
        {
            get { return regAttivitaFisica; }
            set { regAttivitaFisica = value; }
        }

        public DateTime? DateAttivitaFisica
        {
            get { return dateAttivitaFisica; }
            set { dateAttivitaFisica = value; }
        }

        /// <summary>
        /// Holds the "NON ATTIV" marker by default only when a parameterless subclass constructor
        /// set it. The PDTA full constructor can leave it null.
        /// </summary>
        public string RegCounsellingTabagismo
        {
            get { return regCounsellingTabagismo; }
            set { regCounsellingTabagismo = value; }
        }

        public string RegCounsellingAlcool
        {
            get { return regCounsellingAlcool; }
            set { regCounsellingAlcool = value; }
        }

        /// <summary>
        /// Text value paired with DateMCV10Anni. Both start null and are set independently.
        /// </summary>
        public string RegMCV10Anni
        {
            get { return regMCV10Anni; }
            set { regMCV10Anni = value; }
        }

        public DateTime? DateMCV10Anni
        {
            get { return dateMCV10Anni; }
            set { dateMCV10Anni = value; }
        }
    }


    /*
     * Classe concatenatrice tra dimensione PDTA3 e Diabete
     */
    public class PDTA3 : PDTABase
    {
        /// <summary>
        /// Field initializers run before the constructor body. Both of these therefore already hold
        /// "NON ATTIV", even though the PDTA3 constructor only sets the two inherited counselling
        /// fields, which puts all four counselling values of a new PDTA3 on the same marker.
        /// </summary>
        string regCounsellingAlimentare = "NON ATTIV";
        string regCounselingAttfisica = "NON ATTIV";

        /// <summary>
        /// Flag and date held on PDTA3 itself. In PDTA the matching pair lives on each BPCOpdta
        /// entry instead, as VaccInfluenza and DataVaccinoInfluenza.
        /// </summary>
        private Boolean vaccantInfluenzale;
        private DateTime? dataVaccinoInfluenza;

        /// <summary>
        /// A flag with no companion date, false on a new instance.
        /// </summary>
        private Boolean vitaminaD;

        /// <summary>
        /// PDTA3 pairs with the "3" types for the shared conditions, DiabetePDTA3 and BPCOpdta3.
        /// The latter lacks the vaccine and bronchodilator fields that BPCOpdta adds.
        /// </summary>
        List<SCOMPpdta3> scompensiList;
        List<BPCOpdta3> bpcoPdtaList;
        List<TaoNAOPdta> taoNaoList;
        List<DiabetePDTA3> diabetePdtaList;



        /// <summary>
        /// Unlike the PDTA parameterless constructor, it does not reset Bmi, the dates or the
        /// flags. They still start null and false as C# defaults, so the result differs only in the
        /// extra counselling fields and the four empty lists.
        /// </summary>
        public PDTA3() : base()
        {
            base.RegCounsellingTabagismo = "NON ATTIV";
            base.RegCounsellingAlcool = "NON ATTIV";

            scompensiList = new List<SCOMPpdta3>();
            bpcoPdtaList = new List<BPCOpdta3>();
            taoNaoList = new List<TaoNAOPdta>();
            diabetePdtaList = new List<DiabetePDTA3>();
        }

        /// <summary>
        /// The property name differs from its backing field regCounsellingAlimentare. Anything
        /// binding by name must use RegCounselingAlimentazione, the same name PDTA15 exposes.
        /// </summary>
        public string RegCounselingAlimentazione
        {
            get { return regCounsellingAlimentare; }
            set { regCounsellingAlimentare = value; }
        }

        public string RegCounselingAttfisica
        {
            get { return regCounselingAttfisica; }
            set { regCounselingAttfisica = value; }
        }

        public Boolean VaccAntInfluenzale
        {
            get { return vaccantInfluenzale; }
            set { vaccantInfluenzale = value; }
        }

        public DateTime? DataVaccinoInfluenza
        {
            get { return dataVaccinoInfluenza; }
            set { dataVaccinoInfluenza = value; }
        }

        public Boolean VitaminaD
        {
            get { return vitaminaD; }
            set { vitaminaD = value; }
        }

        /// <summary>
        /// Same rule as the other lists: created empty by the constructor, replaced wholesale by
        /// the setter.
        /// </summary>
        public List<SCOMPpdta3> ScompensiList
        {
            get { return scompensiList; }
            set { scompensiList = value; }
        }

        public List<BPCOpdta3> BpcoPdtaList
        {
            get { return bpcoPdtaList; }
            set { bpcoPdtaList = value; }
        }

        public List<TaoNAOPdta> TaoNaoList
        {
            get { return taoNaoList; }
            set { taoNaoList = value; }
        }

        public List<DiabetePDTA3> DiabetePdtaList
        {
            get { return diabetePdtaList; }
            set { diabetePdtaList = value; }
        }
    }




    /*
     * Classe concatenatrice tra dimensione PDTA15 e Diabete 
     */

    public class PDTA15 : PDTABase
    {
        /// <summary>
        /// Unlike PDTA3, each counselling string here has a nullable date. The dates and
        /// regTestGold have no initializer and stay null until set.
        /// </summary>
        string regCounselingAlimentazione;
        DateTime? dateCounselingAlimentazione;

        string regCounselingAttfisica;
        DateTime? dateCounselingAttfisica;

        string regTestGold;
        DateTime? dateTestGold;

        List<TaoPdta> taoList;
        List<DiabetePDTA15> diabeteList;
        List<BPCOpdta15> bpcoList;
        List<SCOMPpdta> scompensoList;


        /// <summary>
        /// Sets all four counselling strings to "NON ATTIV" in the body, not through initializers.
        /// RegTestGold and every date are left null.
        /// </summary>
        public PDTA15() : base()
        {
            base.RegCounsellingTabagismo = "NON ATTIV";
            base.RegCounsellingAlcool = "NON ATTIV";

            regCounselingAlimentazione = "NON ATTIV";
            regCounselingAttfisica = "NON ATTIV";

            // PDTA15 pairs with the most derived child types, DiabetePDTA15 and BPCOpdta15, which
            // carry every field of DiabetePDTA and BPCOpdta. It also holds TaoPdta and SCOMPpdta
            // lists.
            scompensoList = new List<SCOMPpdta>();
            bpcoList = new List<BPCOpdta15>();
            taoList = new List<TaoPdta>();
            diabeteList = new List<DiabetePDTA15>();
        }

        public string RegCounselingAlimentazione
        {
            get { return regCounselingAlimentazione; }
            set { regCounselingAlimentazione = value; }
        }

        public DateTime? DateCounselingAlimentazione
        {
            get { return dateCounselingAlimentazione; }
            set { dateCounselingAlimentazione = value; }
        }

        public string RegCounselingAttfisica
        {
            get { return regCounselingAttfisica; }
            set { regCounselingAttfisica = value; }
        }

        public DateTime? DateCounselingAttfisica
        {
            get { return dateCounselingAttfisica; }
            set { dateCounselingAttfisica = value; }
        }

        /// <summary>
        /// Text result with its own date pair. No other class here has a matching field.
        /// </summary>
        public string RegTestGold
        {
            get { return regTestGold; }
            set { regTestGold = value; }
        }

        public DateTime? DateTestGold
        {
            get { return dateTestGold; }
            set { dateTestGold = value; }
        }

        public List<TaoPdta> TaoList
        {
            get { return taoList; }
            set { taoList = value; }
        }

        public List<DiabetePDTA15> DiabeteList
        {
            get { return diabeteList; }
            set { diabeteList = value; }
        }

        public List<BPCOpdta15> BpcoList
        {
            get { return bpcoList; }
            set { bpcoList = value; }
        }

        public List<SCOMPpdta> ScompensoList
        {
            get { return scompensoList; }
            set { scompensoList = value; }
        }
    }


    /*
     * Classe base per Diabete
     */
    public class DiabetePDTABase
    {
        /// <summary>
        /// Results are kept as strings, each paired with a nullable date. DataRegPao has a date
        /// here but no value field. The boolean RegPao exists only from DiabetePDTA down, while
        /// DiabetePDTA3 adds only RegSenPressoria.
        /// </summary>
        private string regICDIXdiabete;
        private DateTime? dataDiagnosi;
        private string regGlicata;
        private DateTime? dataRegGlicata;
        private DateTime? dataRegPao;
        private string regCreatinina;
        private DateTime? dataRegCreatinina;
        private string regMicroAlbuminuria;
        private DateTime? dataRegMicroAlbuminuria;
        private string regColesteroloLDL;
        private DateTime? dataRegColesteroloLDL;
        private string regFundus;
        private DateTime? dataFundus;

        /**
         * Codice ICD IX Diabete.
         * @return the regICDIXdiabete
         */
        public String RegICDIXdiabete
        {
            get { return regICDIXdiabete; }
            set { regICDIXdiabete = value; }
        }

        /**
         * Data diagnosi Diabete.
         * @return the dataDiagnosi
         */
        public DateTime? DataDiagnosi
        {
            get { return dataDiagnosi; }
            set { dataDiagnosi = value; }
        }

        /**
         * Controllo se glicata 
         * @return the regGlicata
         */
        public String RegGlicata
        {
            get { return regGlicata; }
            set { regGlicata = value; }
        }

        /**
         * Data controllo glicata.
         * @return the dataRegGlicata
         */
        public DateTime? DataRegGlicata
        {
            get { return dataRegGlicata; }
            set { dataRegGlicata = value; }
        }

        /**
         * controllo PAO.
         * @return the dataRegPao
         */
        public DateTime? DataRegPao
        {
            // Shared by every diabetes type, so a DiabetePDTA3 can carry this date even though it
            // has no RegPao flag.
            get { return dataRegPao; }
            set { dataRegPao = value; }
        }

        /**
         * Controllo creatinina.
         * @return the regCreatinina
         */
        public String RegCreatinina
        {
            get { return regCreatinina; }
            set { regCreatinina = value; }
        }

        /**
         * Data controllo creatinina.
         * @return the dataRegCreatinina
         */
        public DateTime? DataRegCreatinina
        {
            get { return dataRegCreatinina; }
            set { dataRegCreatinina = value; }
        }

        /**
         * Controllo microAlbuminuria.
         * @return the RegMicroAlbuminuria
         */
        public String RegMicroAlbuminuria
        {
            get { return regMicroAlbuminuria; }
            set { regMicroAlbuminuria = value; }
        }

        /**
         * Data controllo microAlbuminuria.
         * @return the DataRegMicroAlbuminuria
         */
        public DateTime? DataRegMicroAlbuminuria
        {
            get { return dataRegMicroAlbuminuria; }
            set { dataRegMicroAlbuminuria = value; }
        }

        /**
         * Controllo colesterolo LDL.
         * @return the regColesteroloLDL
         */
        public String RegColesteroloLDL
        {
            get { return regColesteroloLDL; }
            set { regColesteroloLDL = value; }
        }

        /**
         * Data controllo LDL.
         * @return the dataRegColesteroloLDL
         */
        public DateTime? DataRegColesteroloLDL
        {
            get { return dataRegColesteroloLDL; }
            set { dataRegColesteroloLDL = value; }
        }

        /**
         * Controllo FUNDUS.
         * @return the regFundus
         */
        public String RegFundus
        {
            get { return regFundus; }
            set { regFundus = value; }
        }

        /**
         * Controllo FUNDUS.
         * @return the dataFundus
         */
        public DateTime? DataFundus
        {
            get { return dataFundus; }
            set { dataFundus = value; }
        }
    }

    /*
     * Classe per Diabete
     */
    public class DiabetePDTA : DiabetePDTABase
    {
        /// <summary>
        /// Stored only in this class and its subclass DiabetePDTA15. DiabetePDTA3 derives straight
        /// from DiabetePDTABase and never has it.
        /// </summary>
        private Boolean regPao;

        /// <summary>
        /// Each assignment restates the C# default, so a new instance is all null with RegPao
        /// false. DiabetePDTA15 has no constructor of its own and starts through this one.
        /// </summary>
        public DiabetePDTA() : base()
        {
            base.RegICDIXdiabete = null;
            base.DataDiagnosi = null;
            base.RegGlicata = null;
            base.DataRegGlicata = null;
            regPao = false;
            DataRegPao = null;
            base.RegCreatinina = null;
            base.DataRegCreatinina = null;
            base.RegMicroAlbuminuria = null;
            base.DataRegMicroAlbuminuria = null;
            base.RegColesteroloLDL = null;
            base.DataRegColesteroloLDL = null;
            base.RegFundus = null;
            base.DataFundus = null;
        }


        /// <summary>
        /// Takes fourteen arguments in the order of the base fields, with RegPao inserted fifth
        /// between DataRegGlicata and DataRegPao. No value is checked or converted.
        /// </summary>
        public DiabetePDTA(String _regICDIXdiabete, DateTime? _dataDiagnosi, String _regGlicata, DateTime? _dataRegGlicata,
            Boolean _regPao, DateTime? _dataRegPao, String _regCreatinina, DateTime? _dataRegCreatinina, String _regMicroAlbuminuria,
            DateTime? _dataRegMicroAlbuminuria, String _regColesteroloLDL, DateTime? _dataRegColesteroloLDL, String _regFundus, DateTime? _dataFundus)
        {

            this.RegICDIXdiabete = _regICDIXdiabete;
            this.DataDiagnosi = _dataDiagnosi;
            this.RegGlicata = _regGlicata;
            this.DataRegGlicata = _dataRegGlicata;
            // Writes the field directly, which has the same effect as the RegPao setter because
            // that setter has no extra logic.
            this.regPao = _regPao;
            this.DataRegPao = _dataRegPao;
            this.RegCreatinina = _regCreatinina;
            this.DataRegCreatinina = _dataRegCreatinina;
            this.RegMicroAlbuminuria = _regMicroAlbuminuria;
            this.DataRegMicroAlbuminuria = _dataRegMicroAlbuminuria;
            this.RegColesteroloLDL = _regColesteroloLDL;
            this.DataRegColesteroloLDL = _dataRegColesteroloLDL;
            this.RegFundus = _regFundus;
            this.DataFundus = _dataFundus;
        }

        /**
         * Controllo PA.
         * @return the regPao
         */
        public Boolean RegPao
        {
            get { return regPao; }
            set { regPao = value; }
        }
    }

    /*
     * Classe per Diabete
     */

    public class DiabetePDTA3 : DiabetePDTABase
    {
        /// <summary>
        /// The only addition over DiabetePDTABase. With no constructor, every field starts null.
        /// </summary>
        private string regSenPressoria;
        public string RegSenPressoria
        {
            get { return regSenPressoria; }
            set { regSenPressoria = value; }
        }
    }

    /// <summary>
    /// Derives from DiabetePDTA rather than the base, so it carries the boolean RegPao, the text
    /// pair RegPAOmin and RegPAOmax, and the shared DataRegPao. No code here keeps these consistent
    /// with one another.
    /// </summary>
    public class DiabetePDTA15 : DiabetePDTA
    {
        string regPAOmin;
        /// <summary>
        /// Minimum and maximum are stored as text like the other results, so comparing them needs
        /// parsing first.
        /// </summary>
        string regPAOmax;
        string regGlicemia;
        DateTime? dateRegGlicemia;
        /// <summary>
        /// RegUrine is a plain boolean, so a new instance reads false while DateRegUrine is null.
        /// </summary>
        Boolean regUrine;
        DateTime? dateRegUrine;
        string regColesteroloTOT;
        DateTime? dataregColesteroloTOT;
        string regColesteroloHDL;
        DateTime? dataregHDL;
        string regTRIGLICERIDI;
        DateTime? dataregTRIGLICERIDI;


        /**
         * Controllo PA max.
         * @return the regPAOmax
         */
        public string RegPAOmax
        {
            get { return regPAOmax; }
            set { regPAOmax = value; }
        }

        /**
         * Controllo PA min.
         * @return the regPAOmin
         */
        public string RegPAOmin
        {
            get { return regPAOmin; }
            set { regPAOmin = value; }
        }

        public string RegGlicemia
        {
            get { return regGlicemia; }
            set { regGlicemia = value; }
        }

        public DateTime? DateRegGlicemia
        {
            get { return dateRegGlicemia; }
            set { dateRegGlicemia = value; }
        }

        public Boolean RegUrine
        {
            get { return regUrine; }
            set { regUrine = value; }
        }

        public DateTime? DateRegUrine
        {
            get { return dateRegUrine; }
            set { dateRegUrine = value; }
        }

        public string RegColesteroloTOT
        {
            get { return regColesteroloTOT; }
            set { regColesteroloTOT = value; }
        }

        /// <summary>
        /// The property name capitalises differently from its field dataregColesteroloTOT. Binding
        /// must use DataRegColesteroloTot.
        /// </summary>
        public DateTime? DataRegColesteroloTot
        {
            get { return dataregColesteroloTOT; }
            set { dataregColesteroloTOT = value; }
        }

        public string RegColesteroloHDL
        {
            get { return regColesteroloHDL; }
            set { regColesteroloHDL = value; }
        }

        public DateTime? DataRegHDL
        {
            get { return dataregHDL; }
            set { dataregHDL = value; }
        }

        public string RegTrigliceridi
        {
            get { return regTRIGLICERIDI; }
            set { regTRIGLICERIDI = value; }
        }

        public DateTime? DataRegTrigliceridi
        {
            get { return dataregTRIGLICERIDI; }
            set { dataregTRIGLICERIDI = value; }
        }
    }


    /*
     * Classe per BPCO
     */
    public class BPCOpdta3
    {
        /// <summary>
        /// Base of the BPCO chain despite its suffix: BPCOpdta and BPCOpdta15 both derive from it.
        /// With no constructor, a BPCOpdta3 starts with all seven fields null.
        /// </summary>
        private string regICDIXbpco;
        private DateTime? dataDiagnosi;
        private string regStadioAgenas;
        private DateTime? dataRegStadio;
        /// <summary>
        /// A percentage kept as text, so callers parse it before any numeric use.
        /// </summary>
        private string per100FEV1;
        private DateTime? dataSpirometria;
        /// <summary>
        /// Only a date lives here. The matching BroncoDilatatoreATCR03 flag exists from BPCOpdta
        /// down, so a BPCOpdta3 holds the date without the flag.
        /// </summary>
        private DateTime? dataATCR03;

        /**
         * Set codice ICD IX bpco.
         * @return the regICDIXbpco
         */
        public string RegICDIXbpco
        {
            get { return regICDIXbpco; }
            set { regICDIXbpco = value; }
        }

        /**
         * Data diagnosi bpco.
         * @return the dataDiagnosi
         */
        public DateTime? DataDiagnosi
        {
            get { return dataDiagnosi; }
            set { dataDiagnosi = value; }
        }

        /**
         * Stadio Agenas bpco.
         * @return the RegStadioAgenas
         */
        public String RegStadioAgenas
        {
            get { return regStadioAgenas; }
            set { regStadioAgenas = value; }
        }

        /**
         * Data Stadio Agenas bpco.
         * @return the dataRegStadio
         */
        public DateTime? DataRegStadio
        {
            get { return dataRegStadio; }
            set { dataRegStadio = value; }
        }

        /**
         * Percentuale Fev1 bpco .
         * @return the Per100FEV1
         */
        public string Per100FEV1
        {
            get { return per100FEV1; }
            set { per100FEV1 = value; }
        }

        /**
         * Data Spirometria .
         * @return the dataSpirometria
         */
        public DateTime? DataSpirometria
        {
            get { return dataSpirometria; }
            set { dataSpirometria = value; }
        }

        /**
         * Data ATCR03 bpco .
         * @return the dataATCR03
         */
        public DateTime? DataATCR03
        {
            get { return dataATCR03; }
            set { dataATCR03 = value; }
        }

    }



    /*
     * Classe per BPCO
     */
    public class BPCOpdta : BPCOpdta3
    {

        /// <summary>
        /// The same vaccine pair that PDTA3 keeps at its own level sits per entry here.
        /// </summary>
        private Boolean vaccInfluenza;
        private DateTime? dataVaccinoInfluenza;

        private Boolean broncoDilatatoreATCR03;


        /// <summary>
        /// Restates the defaults explicitly: every inherited value null and both flags false.
        /// BPCOpdta15 starts through this constructor because it declares none.
        /// </summary>
        public BPCOpdta() : base()
        {
            base.RegICDIXbpco = null;
            base.DataDiagnosi = null;
            base.Per100FEV1 = null;
            base.DataSpirometria = null;
            base.RegStadioAgenas = null;
            base.DataRegStadio = null;
            vaccInfluenza = false;
            dataVaccinoInfluenza = null;
            broncoDilatatoreATCR03 = false;
            DataATCR03 = null;
        }

        /// <summary>
        /// The argument order differs from the BPCOpdta3 property order: Per100FEV1 and
        /// DataSpirometria come before the stadio pair. For example, a caller that passes the
        /// stadio text in the third slot stores it in Per100FEV1. Both parameters are strings, so
        /// the compiler cannot catch the swap.
        /// </summary>
        public BPCOpdta(string _regICDIXbpco, DateTime? _dataDiagnosi, String _per100FEV1, DateTime? _dataSpirometria, String _RegStadioAgenas, DateTime? _dataRegStadio,
            Boolean _VaccInfluenza, DateTime? _dataVaccinoInfluenza, Boolean _broncoDilatatoreATCR03, DateTime? _dataATCR03)
        {
            this.RegICDIXbpco = _regICDIXbpco;
            this.DataDiagnosi = _dataDiagnosi;
            this.Per100FEV1 = _per100FEV1;
            this.DataSpirometria = _dataSpirometria;
            this.RegStadioAgenas = _RegStadioAgenas;
            this.DataRegStadio = _dataRegStadio;
            this.vaccInfluenza = _VaccInfluenza;
            this.dataVaccinoInfluenza = _dataVaccinoInfluenza;
            this.broncoDilatatoreATCR03 = _broncoDilatatoreATCR03;
            this.DataATCR03 = _dataATCR03;
        }

        /**
         * Vaccino influenza bpco .
         * @return the vaccInfluenza
         */
        public Boolean VaccInfluenza
        {
            get { return vaccInfluenza; }
            set { vaccInfluenza = value; }
        }

        /**
         * Data vaccino influenza bpco .
         * @return the dataVaccinoInfluenza
         */
        public DateTime? DataVaccinoInfluenza
        {
            get { return dataVaccinoInfluenza; }
            set { dataVaccinoInfluenza = value; }
        }

        /**
         * BBroncodilatatore ATC R03 bpco .
         * @return the broncoDilatatoreATCR03
         */
        public Boolean BroncoDilatatoreATCR03
        {
            get { return broncoDilatatoreATCR03; }
            set { broncoDilatatoreATCR03 = value; }
        }
    }

    /// <summary>
    /// Adds RegSaturazione and RegMRC, each as text with a nullable date. It has no constructor, so
    /// everything starts null or false through BPCOpdta.
    /// </summary>
    public class BPCOpdta15 : BPCOpdta
    {
        /**
         * Saturazione.
         * @return the regSaturazione
         */
        string regSaturazione;
        /**
         * @param regSaturazione the regSaturazione to set
         */
        public string RegSaturazione
        {
            get { return regSaturazione; }
            set { regSaturazione = value; }
        }

        /**
         * Data Saturazione.
         * @return the dataregSaturazione
         */
        DateTime? dataregSaturazione;
        /**
         * @param dataregSaturazione the dataregSaturazione to set
         */
        public DateTime? DataRegSaturazione
        {
            get { return dataregSaturazione; }
            set { dataregSaturazione = value; }
        }



        /**
         * MRC.
         * @return the regMRC
         */
        string regMRC;

        /**
         * @param regMRC the regMRC to set
         */
        public string RegMRC
        {
            get { return regMRC; }
            set { regMRC = value; }
        }

        /**
         * Dara MRC.
         * @return the dataregMRC
         */
        DateTime? dataregMRC;
        /**
         * @param dataregMRC the dataregMRC to set
         */
        public DateTime? DataRegMRC
        {
            get { return dataregMRC; }
            set { dataregMRC = value; }
        }
    }


    /*
     * Classe per Tao
     */
    public class TaoPdta
    {
        /// <summary>
        /// A standalone class used by PDTA15.TaoList. PDTA3 lists TaoNAOPdta entries instead.
        /// </summary>
        string codiceTao;
        DateTime? dateDiagnosiTao;
        string regINR;
        DateTime? dateINR;
        /// <summary>
        /// The only non-nullable number among these results. A new instance reads 0, so a 0
        /// alongside a null DatePer100TTR is how an unset value looks.
        /// </summary>
        decimal per100TTR;
        DateTime? datePer100TTR;

        /**
         * Codice ICD IX TAO.
         * @return the CodiceTao
         */
        public String CodiceTao
        {
            get { return codiceTao; }
            set { codiceTao = value; }
        }

        /**
         * Data diagnosi TAO.
         * @return the DateDiagnosiTao
         */
        public DateTime? DateDiagnosiTao
        {
            get { return dateDiagnosiTao; }
            set { dateDiagnosiTao = value; }
        }

        /**
         * Controllo INR.
         * @return the regINR
         */
        public String RegINR
        {
            get { return regINR; }
            set { regINR = value; }
        }

        /**
         * Data controllo INR.
         * @return the DateINR
         */
        public DateTime? DateINR
        {
            get { return dateINR; }
            set { dateINR = value; }
        }

        /**
         * Controllo percentuale TTR.
         * @return the per100TTR
         */
        public decimal Per100TTR
        {
            get { return per100TTR; }
            set { per100TTR = value; }
        }

        /**
         * Data controllo TTR.
         * @return the datePer100TTR
         */
        public DateTime? DatePer100TTR
        {
            get { return datePer100TTR; }
            set { datePer100TTR = value; }
        }
    }
}
