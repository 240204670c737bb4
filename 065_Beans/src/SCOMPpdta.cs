using System;


namespace Beans
{
    /// <summary>
    /// usato in Funzione Specialistica Cardiologia - Scompenso Cardiaco e permette la gestione di array di regole esposti dalla REST API
    /// </summary>
    public class SCOMPpdta: SCOMPpdta3
    {
        #region  ScompensoCardiaco e Scheda Scompenso
        /// <summary>
        /// Weight is kept as text, so units and decimal separator are not checked or normalised
        /// here.
        /// </summary>
        private string regpeso;
        /// <summary>
        /// <regpeso>REG PESO</regpeso>
        /// </summary>
        public string RegPeso
        {
            get { return regpeso; }
            set { regpeso = value; }
        }

        /// <summary>
        /// Each reading pairs with a nullable date; a value with no date, or a date with no value,
        /// is not prevented.
        /// </summary>
        private DateTime? dataregpeso;
        /// <summary>
        /// <dataregpeso>Data REG PESO</dataregpeso>
        /// </summary>
        /// 
        public DateTime? DataRegPeso
        {
            get { return dataregpeso; }
            set { dataregpeso = value; }
        }

        /// <summary>
        /// A plain bool, so "not done" and "unknown" both read as false; only the paired date can
        /// tell them apart.
        /// </summary>
        private bool regEmocromo;
        /// <summary>
        /// <regEmocromo>REG EMOCROMO</regEmocromo>
        /// </summary>
        public bool RegEmocromo
        {
            get { return regEmocromo; }
            set { regEmocromo = value; }
        }

        /// <summary>
        /// May be set even when RegEmocromo is false, since nothing links the two.
        /// </summary>
        private DateTime? dataregEmocromo;
        /// <summary>
        /// <dataregEmocromo>Data REG EMOCROMO</dataregEmocromo>
        /// </summary>
        /// 
        public DateTime? DataRegEmocromo
        {
            get { return dataregEmocromo; }
            set { dataregEmocromo = value; }
        }

        /// <summary>
        /// Text value with no unit held alongside it; callers must agree on the unit.
        /// </summary>
        private string regCREATININA;
        /// <summary>
        /// <regCREATININA>Creatinina</regCREATININA>
        /// </summary>
        public string RegCreatinina
        {
            get { return regCREATININA; }
            set { regCREATININA = value; }
        }

        private DateTime? dataregCREATININA;
        /// <summary>
        /// <dataregCREATININA>DATA Regstrazione CREATININA</dataregCREATININA>
        /// </summary>
        /// 
        public DateTime? DataRegCreatinina
        {
            get { return dataregCREATININA; }
            set { dataregCREATININA = value; }
        }

        /// <summary>
        /// Kept as text, so a non-numeric heart rate is accepted.
        /// </summary>
        private string frequenza_Cardiaca;
        /// <summary>
        /// <frequenza_Cardiaca>Frequenza FREQUENZA CARDIACA</frequenza_Cardiaca>
        /// </summary>
        public string FrequenzaCardiaca
        {
            get { return frequenza_Cardiaca; }
            set { frequenza_Cardiaca = value; }
        }

        private DateTime? dataFrequenza_Cardiaca;
        /// <summary>
        /// <dataFrequenza_Cardiaca>DATA FREQUENZA CARDIACA</dataFrequenza_Cardiaca>
        /// </summary>
        /// 
        public DateTime? DataFrequenza_Cardiaca
        {
            get { return dataFrequenza_Cardiaca; }
            set { dataFrequenza_Cardiaca = value; }
        }

        /// <summary>
        /// Class is stored as free text; no check limits it to a set of values.
        /// </summary>
        private string regstNYHA;
        /// <summary>
        /// <regstNYHA>Valutazione NYHA</regstNYHA>
        /// </summary>
        public string RegstNYHA
        {
            get { return regstNYHA; }
            set { regstNYHA = value; }
        }

        private DateTime? datavalutazioneNYHA;
        /// <summary>
        /// <datavalutazioneNYHA>DATA Valutazione NYHA</datavalutazioneNYHA>
        /// </summary>
        /// 
        public DateTime? DataValutazioneNYHA
        {
            get { return datavalutazioneNYHA; }
            set { datavalutazioneNYHA = value; }
        }

        /// <summary>
        /// One field holds either BNP or NT-proBNP, and nothing here records which one it is, so
        /// values cannot be compared without outside knowledge.
        /// </summary>
        private string regBNP;
        /// <summary>
        /// <regBNP>BNP o NTproBNP(pg/ml)</regBNP>
        /// </summary>
        public string RegBNP
        {
            get { return regBNP; }
            set { regBNP = value; }
        }

        private DateTime? dataregBNP;
        /// <summary>
        /// <dataregBNP>DATA BNP o NTproBNP</dataregBNP>
        /// </summary>
        /// 
        public DateTime? DataRegBNP
        {
            get { return dataregBNP; }
            set { dataregBNP = value; }
        }

        /// <summary>
        /// Defaults to false; it is independent of DataRegECG in the base class.
        /// </summary>
        private bool regECG;
        /// <summary>
        /// <regECG>Se c'e' ECG</regECG>
        /// </summary>
        public bool RegECG
        {
            get { return regECG; }
            set { regECG = value; }
        }

        /// <summary>
        /// Nonvalvular atrial fibrillation code, paired with its own diagnosis date below.
        /// </summary>
        private string regICDIX_FANV;
        /// <summary>
        /// <regICDIX_FANV>Codice ICD9 Fibrillazione atriale non valvolare</regICDIX_FANV>
        /// </summary>
        public string RegICDIX_FANV
        {
            get { return regICDIX_FANV; }
            set { regICDIX_FANV = value; }
        }

        private DateTime? datadiagnosiICDIX_FANV;
        /// <summary>
        /// <datadiagnosiICDIX_FANV>DATA DIAGNOSI ICD9 Fibrillazione atriale non valvolare</datadiagnosiICDIX_FANV>
        /// </summary>
        /// 
        public DateTime? DataDiagnosiICDIX_FANV
        {
            get { return datadiagnosiICDIX_FANV; }
            set { datadiagnosiICDIX_FANV = value; }
        }

        /// <summary>
        /// A string although the tag reads as yes/no, so any text, null included, is accepted.
        /// </summary>
        private string regcounsellingscompenso;
        /// <summary>
        /// <regcounsellingscompenso>Se c'e' Pianificazione del counselling sullo scompenso cardiaco</regcounsellingscompenso>
        /// </summary>
        public string RegCounsellingScompenso
        {
            get { return regcounsellingscompenso; }
            set { regcounsellingscompenso = value; }
        }

        #endregion



    }
}
