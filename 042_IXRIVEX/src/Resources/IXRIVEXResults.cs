/*
 * Collects the outcome of one computation: mutable float values, a patient count and a reference
 * to the IXRIVEXStats counters behind them. Callers fill the values through the setters and read
 * them back either raw or through the Get* methods. Those methods render a value as a whole-number
 * string of at least two digits, using the invariant culture. Each instance builds its own
 * IXRIVEXParametri in the constructor, so the fixed parameters sit next to the results without
 * being passed in.
 */
#pragma warning disable CS1591, CS1573, CS0168, CS0219
using System;
using System.Globalization;

namespace IXRIVEX.Resources
{
    public class IXRIVEXResults
    {
        /// <summary>
        /// Float result values. Each is written and read through its matching property below and
        /// holds whatever the caller last set.
        /// </summary>
        private float ivaqc;
        private float igen;
        private float peso;
        private float fumo;
        private float h;
        private float press;
        private float alcol;
        private float rcv;
        private float iprob;
        private float regTerap;
        private float regAcc;
        private float regProb;
        private float iprev;
        private float compDiab;
        private float compBpco40;
        private float compIper;
        private float compSco;
        private float compOnco;
        private float prevDiab;
        private float prevBpco40;
        private float prevIper;
        private float prevSco;
        private float prevOnco;
        private float ipdta;
        private float pdtaDiab;
        private float pdtaBpco;
        private float pdtaIper;
        private float pdtaSco;
        private float glicata;
        private float microalb;
        private float spiro;
        private float fumoBpco;
        private float ipdtaPress;
        private float ecg40;
        private float pesoSco;
        private float prevPesoSco;
        private float prevGli;
        private float prevMicroalb;
        private float prevSpiro;
        private float prevFumoBpco;
        private float prevPress;
        private float prevEcg40;
        /// <summary>
        /// Not set by the constructor, so it keeps the int default of zero until a caller assigns
        /// it.
        /// </summary>
        private int numeroAssistiti;
        /// <summary>
        /// The constructor does not create this object, so Misure returns null until a caller
        /// assigns an instance.
        /// </summary>
        private IXRIVEXStats misure;
        /// <summary>
        /// Created once per instance and exposed only through the read-only Parametri property, so
        /// it cannot be replaced from outside.
        /// </summary>
        private IXRIVEXParametri parametri;

        public IXRIVEXResults()
        {
            // The explicit zeros match the float default. Peso is the only float field not listed
            // here, and it still starts at zero for that reason.
            this.ivaqc = 0.0f;
            this.igen = 0.0f;
            this.fumo = 0.0f;
            this.h = 0.0f;
            this.press = 0.0f;
            this.alcol = 0.0f;
            this.rcv = 0.0f;
            this.iprob = 0.0f;
            this.regTerap = 0.0f;
            this.regAcc = 0.0f;
            this.regProb = 0.0f;
            this.iprev = 0.0f;
            this.compDiab = 0.0f;
            this.compBpco40 = 0.0f;
            this.compIper = 0.0f;
            this.compSco = 0.0f;
            this.compOnco = 0.0f;
            this.prevDiab = 0.0f;
            this.prevBpco40 = 0.0f;
            this.prevIper = 0.0f;
            this.prevSco = 0.0f;
            this.prevOnco = 0.0f;
            this.ipdta = 0.0f;
            this.pdtaDiab = 0.0f;
            this.pdtaBpco = 0.0f;
            this.pdtaIper = 0.0f;
            this.pdtaSco = 0.0f;
            this.glicata = 0.0f;
            this.microalb = 0.0f;
            this.spiro = 0.0f;
            this.fumoBpco = 0.0f;
            this.ipdtaPress = 0.0f;
            this.ecg40 = 0.0f;
            this.pesoSco = 0.0f;
            this.prevPesoSco = 0.0f;
            this.prevGli = 0.0f;
            this.prevMicroalb = 0.0f;
            this.prevSpiro = 0.0f;
            this.prevFumoBpco = 0.0f;
            this.prevPress = 0.0f;
            this.prevEcg40 = 0.0f;
            // The only object this constructor allocates. Misure is left unassigned.
            this.parametri = new IXRIVEXParametri();
        }

        /// <summary>
        /// Every property from here down to Misure is a plain get/set pair with no validation, so
        /// any float, including negatives or NaN, is stored exactly as given.
        /// </summary>
        public float Ivaqc
        {
            get => this.ivaqc;
            set => this.ivaqc = value;
        }

        public float Igen
        {
            get => this.igen;
            set => this.igen = value;
        }

        public float Peso
        {
            get => this.peso;
            set => this.peso = value;
        }

        public float Fumo
        {
            get => this.fumo;
            set => this.fumo = value;
        }

        public float H
        {
            get => this.h;
            set => this.h = value;
        }

        public float Press
        {
            get => this.press;
            set => this.press = value;
        }

        public float Alcol
        {
            get => this.alcol;
            set => this.alcol = value;
        }

        public float Rcv
        {
            get => this.rcv;
            set => this.rcv = value;
        }

        public float Iprob
        {
            get => this.iprob;
            set => this.iprob = value;
        }

        public float RegTerap
        {
            get => this.regTerap;
            set => this.regTerap = value;
        }

        public float RegAcc
        {
            get => this.regAcc;
            set => this.regAcc = value;
        }

        public float RegProb
        {
            get => this.regProb;
            set => this.regProb = value;
        }

        public float Iprev
        {
            get => this.iprev;
            set => this.iprev = value;
        }

        public float CompDiab
        {
            get => this.compDiab;
            set => this.compDiab = value;
        }

        public float CompBpco40
        {
            get => this.compBpco40;
            set => this.compBpco40 = value;
        }

        public float CompIper
        {
            get => this.compIper;
            set => this.compIper = value;
        }

        public float CompSco
        {
            get => this.compSco;
            set => this.compSco = value;
        }

        public float CompOnco
        {
            get => this.compOnco;
            set => this.compOnco = value;
        }

        public float PrevDiab
        {
            get => this.prevDiab;
            set => this.prevDiab = value;
        }

        public float PrevBpco40
        {
            get => this.prevBpco40;
            set => this.prevBpco40 = value;
        }

        public float PrevIper
        {
            get => this.prevIper;
            set => this.prevIper = value;
        }

        public float PrevSco
        {
            get => this.prevSco;
            set => this.prevSco = value;
        }

        public float PrevOnco
        {
            get => this.prevOnco;
            set => this.prevOnco = value;
        }

        public float Ipdta
        {
            get => this.ipdta;
            set => this.ipdta = value;
        }

        public float PdtaDiab
        {
            get => this.pdtaDiab;
            set => this.pdtaDiab = value;
        }

        public float PdtaBpco
        {
            get => this.pdtaBpco;
            set => this.pdtaBpco = value;
        }

        public float PdtaIper
        {
            get => this.pdtaIper;
            set => this.pdtaIper = value;
        }

        public float PdtaSco
        {
            get => this.pdtaSco;
            set => this.pdtaSco = value;
        }

        public float Glicata
        {
            get => this.glicata;
            set => this.glicata = value;
        }

        public float Microalb
        {
            get => this.microalb;
            set => this.microalb = value;
        }

        public float Spiro
        {
            get => this.spiro;
            set => this.spiro = value;
        }

        public float FumoBpco
        {
            get => this.fumoBpco;
            set => this.fumoBpco = value;
        }

        /// <summary>
        /// The public name carries an underscore while the field is ipdtaPress, so callers must use
        /// Ipdta_Press.
        /// </summary>
        public float Ipdta_Press
        {
            get => this.ipdtaPress;
            set => this.ipdtaPress = value;
        }

        public float Ecg40
        {
            get => this.ecg40;
            set => this.ecg40 = value;
        }

        public float PesoSco
        {
            get => this.pesoSco;
            set => this.pesoSco = value;
        }

        public float PrevPesoSco
        {
            get => this.prevPesoSco;
            set => this.prevPesoSco = value;
        }

        public float PrevGli
        {
            get => this.prevGli;
            set => this.prevGli = value;
        }

        public float PrevMicroalb
        {
            get => this.prevMicroalb;
            set => this.prevMicroalb = value;
        }

        public float PrevSpiro
        {
            get => this.prevSpiro;
            set => this.prevSpiro = value;
        }

        public float PrevFumoBpco
        {
            get => this.prevFumoBpco;
            set => this.prevFumoBpco = value;
        }

        public float PrevPress
        {
            get => this.prevPress;
            set => this.prevPress = value;
        }

        public float PrevEcg40
        {
            get => this.prevEcg40;
            set => this.prevEcg40 = value;
        }

        public int NumeroAssistiti
        {
            get => this.numeroAssistiti;
            set => this.numeroAssistiti = value;
        }

        /// <summary>
        /// Stores the reference it is given, including null. Because IXRIVEXStats is a class, later
        /// changes made to that same object are visible through this property.
        /// </summary>
        public IXRIVEXStats Misure
        {
            get => this.misure;
            set => this.misure = value;
        }

        /// <summary>
        /// Read-only: callers can read the parameter object but cannot swap it for another.
        /// </summary>
        public IXRIVEXParametri Parametri => this.parametri;

        /// <summary>
        /// "00" is a custom numeric format that rounds the value to a whole number and pads it to
        /// at least two digits. For example, 7.4f gives "07", 0f gives "00", 123.6f gives "124"
        /// with nothing cut off, and -3f gives "-03". The invariant culture keeps the output
        /// independent of the machine's culture. This method formats ivaqc, the value exposed as
        /// Ivaqc.
        /// </summary>
        public string GetIxrivex() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.ivaqc);

        public string GetIgen() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.igen);

        public string GetPeso() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.peso);

        public string GetFumo() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.fumo);

        public string GetH() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.h);

        public string GetPress() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.press);

        public string GetAlcol() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.alcol);

        public string GetRcv() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.rcv);

        public string GetIprob() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.iprob);

        public string GetRegTerap() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.regTerap);

        public string GetRegAcc() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.regAcc);

        /// <summary>
        /// Reads through the RegProb property instead of the field. That getter returns regProb
        /// unchanged, so the output follows the same rule as the other formatters.
        /// </summary>
        public string GetRegProb() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.RegProb);

        public string GetIprev() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.iprev);

        public string GetCompDiab() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.compDiab);

        public string GetCompBpco40() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.compBpco40);

        public string GetCompIper() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.compIper);

        public string GetCompSco() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.compSco);

        public string GetCompOnco() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.compOnco);

        public string GetIpdta() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.ipdta);

        public string GetPdtaDiab() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.pdtaDiab);

        public string GetPdtaBpco() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.pdtaBpco);

        public string GetPdtaIper() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.pdtaIper);

        /// <summary>
        /// Same rounding and padding as the methods above: a pdtaSco of 45.2f gives "45" and 4f
        /// gives "04".
        /// </summary>
        public string GetPdtaSco() => string.Format(CultureInfo.InvariantCulture, "{0:00}", this.pdtaSco);
    }
}
#pragma warning restore CS1591, CS1573, CS0168, CS0219
