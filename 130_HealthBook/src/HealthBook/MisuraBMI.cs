/*
 * Holds one BMI reading as strings and builds it from a BMI bean by pairing it with the height and
 * weight recorded at the same DataEsecuzione. CloneFromMw returns null when either partner is
 * missing, so callers must check the result before using it.
 */
using System.Collections.Generic;
using Beans;
using HealthBook.Utility;

namespace HealthBook
{
    public class MisuraBMI
    {
        private string _id;
        private string _dataora;
        private string _inseritoIl;
        private string _peso;
        private string _altezza;
        private string _indiceBMI;
        private string _note;

        public string id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }
        
        public string dataora
        {
            get
            {
                return _dataora;
            }

            set
            {
                _dataora = value;
            }
        }      

        public string inseritoIl
        {
            get
            {
                return _inseritoIl;
            }

            set
            {
                _inseritoIl = value;
            }
        }

        public string peso
        {
            get
            {
                return _peso;
            }
            set
            {
                _peso = value;
            }

        }

        public string altezza
        {
            get
            {
                return _altezza;
            }
            set
            {
                _altezza = value;
            }

        }

        public string indiceBMI
        {
            get
            {
                return _indiceBMI;
            }
            set
            {
                _indiceBMI = value;
            }

        }

        public string note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
            }

        }


        /// <summary>
        /// Both lists must be non-null. Find returns the first match only, so any later entry with
        /// the same DataEsecuzione is ignored.
        /// </summary>
        public static MisuraBMI CloneFromMw(BMI bmiMw, List<Altezza> altezze, List<Peso> pesi)
        {

            // Matching uses == on DataEsecuzione, so a height whose DataEsecuzione is not equal
            // under == is never paired with this BMI.
            Altezza altezzaDelBmi = altezze.Find(item => item.DataEsecuzione == bmiMw.DataEsecuzione);
            Peso pesoDelBmi = pesi.Find(item => item.DataEsecuzione == bmiMw.DataEsecuzione);
            MisuraBMI  misuraBmi = null ;
            // Example: a height exists for the BMI's DataEsecuzione but no weight does, so
            // pesoDelBmi is null and the method returns null.
            if (altezzaDelBmi != null && pesoDelBmi != null)
            {
                misuraBmi = new MisuraBMI();
                misuraBmi.id = clsRC4.StrToHexStr(bmiMw.Id);
                misuraBmi.indiceBMI = bmiMw.Valore;
                misuraBmi.altezza = altezzaDelBmi.Valore;
                misuraBmi.peso = pesoDelBmi.Valore;
                // note is set to an empty string rather than left null.
                misuraBmi.note = "";
                misuraBmi.dataora = DateFunctions.FormattaDataOra(bmiMw.DataEsecuzione);
                // dataora and inseritoIl get the same value, both formatted from the BMI's
                // DataEsecuzione by DateFunctions.FormattaDataOra.
                misuraBmi.inseritoIl = DateFunctions.FormattaDataOra(bmiMw.DataEsecuzione);
            }
            return misuraBmi;
        }
    }
}
