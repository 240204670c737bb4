/*
 * Declares the read-write patient properties that implementers share: an identifier, names, birth
 * date, gender and citizenship.
 */
using System;
namespace Eu.Teltaza.BrisaRex
{
    internal interface IX1V1PatientBase
    {
        /// <summary>
        /// Nullable, so it may hold no value.
        /// </summary>
        Nullable<Int64> MPIPatientId { get; set; }

        string FamilyName { get; set; }

        string GivenName { get; set; }

        Nullable<DateTime> BirthDate { get; set; }

        string Gender { get; set; }

        string Citizenship { get; set; }
    }
}
