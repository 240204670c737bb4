/*
 * Holds integer counters that callers set or increment through properties; nothing here computes
 * them. Many counters have two property names over one field (PeTot and TotPeso, PazB18 and
 * PazBpco, PazB and PazBpco40, and others), so a write through either name shows through both. The
 * constructor sets each counter to zero through its first property. An IXRIVEXResults instance can
 * point to one of these objects through its Misure property.
 */
#pragma warning disable CS1591, CS1573, CS0168, CS0219
namespace IXRIVEX.Resources
{
    public class IXRIVEXStats
    {
        /// <summary>
        /// The setters accept any int, including negatives. In an unchecked context, incrementing
        /// past int.MaxValue wraps to a negative number.
        /// </summary>
        private int paz14;
        private int paz18;
        private int paz40;
        private int pazRcv;
        private int peTot;
        private int fuTot;
        private int hTot;
        private int pressTot;
        private int alTot;
        private int rcvTot;
        private int terapTot;
        private int terapProb;
        private int accTot;
        private int accProb;
        private int probTot;
        private int esenzTot;
        /// <summary>
        /// pazB18 and pazB are separate fields. They are later aliased as PazBpco and PazBpco40
        /// respectively, so the "40" suffix lines up with pazB, not pazB18.
        /// </summary>
        private int pazD;
        private int pazB18;
        private int pazB;
        private int pazI;
        private int pazS;
        private int pazS40;
        private int pazO;
        private int regGli;
        private int regMicroalb;
        private int regSpiro;
        private int regPress;
        private int regPesoS;
        private int regFumoB;
        private int regEcg;

        /// <summary>
        /// Paz14, Paz18, Paz40, PazRcv, RegGli, RegMicroalb, RegSpiro and RegPress have only the
        /// name given here. Every other counter also has an alias further down.
        /// </summary>
        public int Paz14
        {
            get => this.paz14;
            set => this.paz14 = value;
        }

        public int Paz18
        {
            get => this.paz18;
            set => this.paz18 = value;
        }

        public int Paz40
        {
            get => this.paz40;
            set => this.paz40 = value;
        }

        public int PazRcv
        {
            get => this.pazRcv;
            set => this.pazRcv = value;
        }

        public int PeTot
        {
            get => this.peTot;
            set => this.peTot = value;
        }

        public int FuTot
        {
            get => this.fuTot;
            set => this.fuTot = value;
        }

        /// <summary>
        /// This property is spelled Htot with a lower-case t, while its alias below is TotH. Both
        /// read and write hTot.
        /// </summary>
        public int Htot
        {
            get => this.hTot;
            set => this.hTot = value;
        }

        public int PressTot
        {
            get => this.pressTot;
            set => this.pressTot = value;
        }

        public int AlTot
        {
            get => this.alTot;
            set => this.alTot = value;
        }

        public int RcvTot
        {
            get => this.rcvTot;
            set => this.rcvTot = value;
        }

        public int TerapTot
        {
            get => this.terapTot;
            set => this.terapTot = value;
        }

        public int TerapProb
        {
            get => this.terapProb;
            set => this.terapProb = value;
        }

        public int AccTot
        {
            get => this.accTot;
            set => this.accTot = value;
        }

        public int AccProb
        {
            get => this.accProb;
            set => this.accProb = value;
        }

        public int ProbTot
        {
            get => this.probTot;
            set => this.probTot = value;
        }

        public int EsenzTot
        {
            get => this.esenzTot;
            set => this.esenzTot = value;
        }

        public int PazD
        {
            get => this.pazD;
            set => this.pazD = value;
        }

        public int PazB18
        {
            get => this.pazB18;
            set => this.pazB18 = value;
        }

        public int PazB
        {
            get => this.pazB;
            set => this.pazB = value;
        }

        public int PazI
        {
            get => this.pazI;
            set => this.pazI = value;
        }

        public int PazS
        {
            get => this.pazS;
            set => this.pazS = value;
        }

        public int PazS40
        {
            get => this.pazS40;
            set => this.pazS40 = value;
        }

        public int PazO
        {
            get => this.pazO;
            set => this.pazO = value;
        }

        public int RegGli
        {
            get => this.regGli;
            set => this.regGli = value;
        }

        public int RegMicroalb
        {
            get => this.regMicroalb;
            set => this.regMicroalb = value;
        }

        public int RegSpiro
        {
            get => this.regSpiro;
            set => this.regSpiro = value;
        }

        public int RegPress
        {
            get => this.regPress;
            set => this.regPress = value;
        }

        public int RegPesoS
        {
            get => this.regPesoS;
            set => this.regPesoS = value;
        }

        public int RegFumoB
        {
            get => this.regFumoB;
            set => this.regFumoB = value;
        }

        public int RegEcg
        {
            get => this.regEcg;
            set => this.regEcg = value;
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, giving the same zeros an int
        /// field already starts with. Each alias reads zero too, since it shares the field.
        /// </summary>
        public IXRIVEXStats()
        {
            this.Paz14 = 0;
            this.Paz18 = 0;
            this.Paz40 = 0;
            this.PazRcv = 0;
            this.PeTot = 0;
            this.FuTot = 0;
            this.Htot = 0;
            this.PressTot = 0;
            this.AlTot = 0;
            this.RcvTot = 0;
            this.TerapTot = 0;
            this.TerapProb = 0;
            this.AccTot = 0;
            this.AccProb = 0;
            this.ProbTot = 0;
            this.EsenzTot = 0;
            this.PazD = 0;
            this.PazB18 = 0;
            this.PazB = 0;
            this.PazI = 0;
            this.PazS = 0;
            this.PazS40 = 0;
            this.PazO = 0;
            this.RegGli = 0;
            this.RegMicroalb = 0;
            this.RegSpiro = 0;
            this.RegPress = 0;
            this.RegPesoS = 0;
            this.RegFumoB = 0;
            this.RegEcg = 0;
        }

        /// <summary>
        /// Aliases begin here. Each one is a full get/set pair over a field already exposed above.
        /// For example, TotPeso = 5 makes PeTot return 5, and incrementing both names for a single
        /// event counts that event twice.
        /// </summary>
        public int TotPeso
        {
            get => this.peTot;
            set => this.peTot = value;
        }

        public int TotFumo
        {
            get => this.fuTot;
            set => this.fuTot = value;
        }

        public int TotH
        {
            get => this.hTot;
            set => this.hTot = value;
        }

        public int TotPress
        {
            get => this.pressTot;
            set => this.pressTot = value;
        }

        public int TotAlcol
        {
            get => this.alTot;
            set => this.alTot = value;
        }

        public int TotRcv
        {
            get => this.rcvTot;
            set => this.rcvTot = value;
        }

        public int TotTerap
        {
            get => this.terapTot;
            set => this.terapTot = value;
        }

        /// <summary>
        /// The word order is swapped in this pair: ProbTerap maps to terapProb (TerapProb), while
        /// TotTerap above maps to terapTot.
        /// </summary>
        public int ProbTerap
        {
            get => this.terapProb;
            set => this.terapProb = value;
        }

        public int TotAcc
        {
            get => this.accTot;
            set => this.accTot = value;
        }

        public int ProbAcc
        {
            get => this.accProb;
            set => this.accProb = value;
        }

        public int TotProb
        {
            get => this.probTot;
            set => this.probTot = value;
        }

        public int TotEsenz
        {
            get => this.esenzTot;
            set => this.esenzTot = value;
        }

        public int PazDiab
        {
            get => this.pazD;
            set => this.pazD = value;
        }

        /// <summary>
        /// PazBpco reads and writes pazB18 (PazB18), while PazBpco40 below uses pazB (PazB). PazSco
        /// and PazSco40 follow the plain pattern and map to pazS and pazS40.
        /// </summary>
        public int PazBpco
        {
            get => this.pazB18;
            set => this.pazB18 = value;
        }

        public int PazBpco40
        {
            get => this.pazB;
            set => this.pazB = value;
        }

        public int PazIper
        {
            get => this.pazI;
            set => this.pazI = value;
        }

        public int PazSco
        {
            get => this.pazS;
            set => this.pazS = value;
        }

        public int PazSco40
        {
            get => this.pazS40;
            set => this.pazS40 = value;
        }

        /// <summary>
        /// PazOnco shares pazO with PazO, so it starts at zero through the constructor's PazO
        /// assignment.
        /// </summary>
        public int PazOnco
        {
            get => this.pazO;
            set => this.pazO = value;
        }

        public int RegPesoSco
        {
            get => this.regPesoS;
            set => this.regPesoS = value;
        }

        public int RegFumoBpco
        {
            get => this.regFumoB;
            set => this.regFumoB = value;
        }

        /// <summary>
        /// Writing RegEcg40 also changes RegEcg. For example, after RegEcg = 3 and then RegEcg40 +=
        /// 1, both properties return 4.
        /// </summary>
        public int RegEcg40
        {
            get => this.regEcg;
            set => this.regEcg = value;
        }
    }
}
#pragma warning restore CS1591, CS1573, CS0168, CS0219
