/*
 * Declares a disposable contract of four asynchronous methods, each taking a list of PatientData
 * or PrivacyData and each returning an UpsertResult.
 */
using static MilleRRS;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace NewRRS
{
    // ---------- interface ----------
    public interface IMillePatientsIndex : IDisposable
    {
        /// <summary>
        /// Only the two patient methods take a userid; the two authorization methods take just
        /// their list.
        /// </summary>
        Task<UpsertResult> UpsertPatientsAsync(List<PatientData> patientsList, string userid);
        Task<UpsertResult> BulkUpsertPatientsAsync(List<PatientData> patientsList, string userid);
        Task<UpsertResult> BulkUpsertAuthorizationAsync(List<PrivacyData> privacyDataList);
        Task<UpsertResult> UpsertAuthorizationAsync(List<PrivacyData> privacyDataList);
    }

}
