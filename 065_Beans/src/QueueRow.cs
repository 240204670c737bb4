/*
 * Holds one queued prescription row with its parties, identifiers, status and print data. Most
 * values are plain properties. Nrbe and PinNrbe live inside the encoded DataExt string: reading
 * them decodes DataExt, and writing them rebuilds it. Every assignment to DataExt also refreshes
 * SecondaryProjects from its ProgettoPerInvioSecondarioSAR parameter. SetPropertyValue and
 * GetPropertyValue reach public properties by name through reflection.
 */
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Beans
{
    public class QueueRow
    {
        private string _dataExt;
        public String Id { get; set; }
        public String DataInt { get; set; }
        public String PrintBuffer { get; set; }
        public String SenderId { get; set; }
        public String ReceiverId { get; set; }
        public String PatientId { get; set; }
        public String PrescriptionId { get; set; }
        public PrescriptionStatus Status { get; set; }
        public String Iup { get; set; }
        public String Nre { get; set; }
        public String Note { get; set; }
        public String DataSetVersion { get; set; }
        public String ProjectName { get; set; }
        public DateTime DateUpd { get; set; }
        public DateTime TimeLast { get; set; }
        public DateTime DataPrescrizione { get; set; }
        public String ConcessoSSN { get; set; }
        public String TitolareCF { get; set; }
        public String TitolareNome { get; set; }
        public bool Printed { get; set; }
        public bool PrintedBySender { get; set; }
        public string Info { get; set; }
        /// <summary>
        /// Each set decodes the current DataExt, adds the value, re-encodes it and assigns through
        /// the DataExt setter, so SecondaryProjects is recomputed as a side effect.
        /// </summary>
        public string Nrbe
        {
            get
            {
                return DataExt.DecodeParameters().GetParameter("Nrbe");
            }
            set
            {
                DataExt = DataExt.DecodeParameters().AddParameter("Nrbe", value).EncodeParameters();
            }
        }

        public string PinNrbe
        {
            get
            {
                return DataExt.DecodeParameters().GetParameter("PinNrbe");
            }
            set
            {
                DataExt = DataExt.DecodeParameters().AddParameter("PinNrbe", value).EncodeParameters();
            }
        }
        /// <summary>
        /// Null until DataExt first gets a non-empty value; a later null or empty DataExt leaves
        /// the previous list in place.
        /// </summary>
        public List<String> SecondaryProjects { get; private set; }
        public string DataExt
        {
            get
            {
                return _dataExt;
            }
            set
            {
                _dataExt = value;
                if (!String.IsNullOrEmpty(_dataExt))
                {
                    var sp = _dataExt.DecodeParameters().GetParameter("ProgettoPerInvioSecondarioSAR");
                    if (String.IsNullOrEmpty(sp))
                    {
                        SecondaryProjects = new List<String>();
                    }
                    else
                    {
                        // Values are split on '|', so "A|B" gives the entries "A" and "B"; a null
                        // or empty parameter value gives an empty list.
                        SecondaryProjects = sp.Split('|').ToList();
                    }
                }

            }
        }

        public QueueRow()
        {
        }

        /// <summary>
        /// True when Status is DEMATERIALIZED or when DataSetVersion equals one of the listed
        /// strings exactly, so "2.5" or "2.60" gives false.
        /// </summary>
        public Boolean isTrueDematPrescription()
        {
            return Status.Equals(PrescriptionStatus.DEMATERIALIZED) ||
                    DataSetVersion.Equals("2.1") ||
                    DataSetVersion.Equals("2.2") ||
                    DataSetVersion.Equals("2.3") ||
                    DataSetVersion.Equals("2.4") ||
                    DataSetVersion.Equals("2.6") ||
                    DataSetVersion.Equals("2.7") ||
                    DataSetVersion.Equals("3.3") ||
                    DataSetVersion.Equals("3.4");

        }
        /// <summary>
        /// Names are matched case-sensitively among public properties. Any failure, such as an
        /// unknown name or a value of the wrong type, is swallowed, and the call then does nothing.
        /// </summary>
        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            try
            {
                this.GetType().GetProperty(propertyName).SetValue(this, propertyValue, null);
            }
            catch { }
        }
        /// <summary>
        /// Returns null both for an unknown name and for a property whose value is null, so a
        /// caller cannot tell the two apart.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            try
            {
                return this.GetType().GetProperty(propertyName).GetValue(this, null);
            }
            catch { return null; }
        }
    }
}
