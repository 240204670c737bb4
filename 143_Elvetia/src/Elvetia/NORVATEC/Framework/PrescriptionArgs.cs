/*
 * Event data for one prescription: its patient and prescription ids are set in the constructor and
 * can only be read afterwards.
 */
using System;
using Elvetia.NORVATEC.Gate;

namespace Elvetia.NORVATEC.Framework
{
    public class prescriptionArgs : EventArgs
    {
        private string _patientId;
        private string _prescriptionId;

        public prescriptionArgs(string patientId, string prescriptionId)
        {
            _patientId = patientId;
            _prescriptionId = prescriptionId;
        }

        public string PatientId
        {
            get { return _patientId; }
        }

        public string PrescriptionId
        {
            get { return _prescriptionId; }
        }
    }
}
