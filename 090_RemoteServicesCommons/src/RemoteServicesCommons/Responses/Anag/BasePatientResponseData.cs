/*
 * Patient response that can hold a plain patient list, a tuple of a patient list and a string
 * list, or a single flag. Each constructor fills only one of these.
 */
using System;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.Anag
{
    public class BasePatientResponseData : BaseResponseData
    {
        public List<Models.Anag.AnagPatient> Patients { get; set; }
        public Tuple<List<Models.Anag.AnagPatient>, List<string>> NewAndRevokedPatients { get; set; }
        public bool HasNewOrRevoked { get; set; }

        /// <summary>
        /// Only this constructor creates an empty Patients list; the others leave Patients as
        /// passed in, or null.
        /// </summary>
        public BasePatientResponseData():base()
        {
            Patients = new List<Models.Anag.AnagPatient>();
        }

        public BasePatientResponseData(List<Models.Anag.AnagPatient> patients) : base()
        {
            Patients = patients;
        }

        public BasePatientResponseData(Tuple<List<Models.Anag.AnagPatient>, List<string>> patients) : base()
        {
           NewAndRevokedPatients = patients;
        }

        public BasePatientResponseData(bool hasNewOrRevoked):base()
        {
            HasNewOrRevoked = hasNewOrRevoked;
        }
    }
}
