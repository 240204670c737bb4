using System;
using System.Collections.Generic;

namespace Beans
{

    /// <summary>
    /// Holds per-drug therapy coverage for the anticoagulant pathway, keyed by ATC code suffix in
    /// each property name. The four maps are separate, so a caller must pick the one matching the
    /// drug it handles.
    /// </summary>
    public class TaoNAOPdta
    {

        private string codiceTao;
        private DateTime? dateDiagnosiTao;

        /// <summary>
        /// Keys and values carry no meaning enforced here; callers decide what the string key and
        /// int count represent.
        /// </summary>
        private Dictionary<string, int> coperturaTerapeuticaB01AA03; //Aggiunta per la coerenza delle copertura terapeutica di WARFARIN            
        private Dictionary<string, int> coperturaTerapeuticaB01AE07; //Aggiunta per la coerenza delle copertura terapeutica di DABIGATRAN 
        private Dictionary<string, int> coperturaTerapeuticaB01AF01; //Aggiunta per la coerenza delle copertura terapeutica di RIVAROXABAN
        private Dictionary<string, int> coperturaTerapeuticaB01AF02; //Aggiunta per la coerenza delle copertura terapeutica di APIXABAN
        /// <summary>
        /// Every map starts empty rather than null, so a freshly built instance can be read or
        /// added to without a null check.
        /// </summary>
        public TaoNAOPdta()
        {
            coperturaTerapeuticaB01AA03 = new Dictionary<string, int>(); //Aggiunta per la coerenza delle copertura terapeutica di WARFARIN            
            coperturaTerapeuticaB01AE07 = new Dictionary<string, int>(); //Aggiunta per la coerenza delle copertura terapeutica di DABIGATRAN 
            coperturaTerapeuticaB01AF01 = new Dictionary<string, int>(); //Aggiunta per la coerenza delle copertura terapeutica di RIVAROXABAN
            coperturaTerapeuticaB01AF02 = new Dictionary<string, int>(); //Aggiunta per la coerenza delle copertura terapeutica di APIXABAN
        }

        /// <summary>
        /// aggiunto per gestire tao e nao in contemporanea
        /// </summary>
        public string CodiceTao
        {
            // Stored as given; null and empty are both allowed and not told apart.
            get { return this.codiceTao; }
            set { this.codiceTao = value; }
        }

        public DateTime? DateDiagnosiTao
        {
            get {
                return dateDiagnosiTao;
            }
            set {
                dateDiagnosiTao = value;
            }
        }
         
        //Aggiunta per la coerenza delle coperture terapeutiche di principi attivi
        public Dictionary<string, int> CoperturaTerapeuticaB01AA03
        {
            // Returns the live dictionary, so changes by a caller are seen by every other holder
            // of this instance.
            get { 
                return coperturaTerapeuticaB01AA03; 
            }
            // The setter accepts null, which undoes the non-null guarantee set up by the
            // constructor.
            set {
                coperturaTerapeuticaB01AA03 = value; 
            }
        }

        //Aggiunta per la coerenza delle coperture terapeutiche di principi attivi
        public Dictionary<string, int> CoperturaTerapeuticaB01AE07
        {
            // Same sharing rule as the other coverage maps: the reference is handed out, not
            // copied.
            get {
                return coperturaTerapeuticaB01AE07;
            }
            set {
                coperturaTerapeuticaB01AE07 = value;
            }
        }

        //Aggiunta per la coerenza delle coperture terapeutiche di principi attivi RIVAROXBAN
        public Dictionary<string, int> CoperturaTerapeuticaB01AF01
        {
            // A null assigned here makes later reads return null.
            get {
                return coperturaTerapeuticaB01AF01;
            }
            set
            {
                coperturaTerapeuticaB01AF01 = value;
            }
        }

        //Aggiunta per la coerenza delle coperture terapeutiche di principi attivi APIXABAN
        public Dictionary<string, int> CoperturaTerapeuticaB01AF02
        {
            get
            {
                // Returns the live map, so adding entries through it changes this object.
                return coperturaTerapeuticaB01AF02;
            }
            set
            {
                coperturaTerapeuticaB01AF02 = value;
            }
        }
    }
}
