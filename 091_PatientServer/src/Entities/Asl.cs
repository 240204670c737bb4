/*
 * Holds an ASL record as five strings that only this class can set, filled either directly or from
 * a library bean. Equality compares four of the five strings, and Patient compares its two
 * optional Asl values through the static null-aware Equals.
 */
using System;

namespace PatientServer.Entities
{
    public class Asl
    {
        public string Code { get; private set; }
        public string RegionCode { get; private set; }
        public string County { get; private set; }
        public string District { get; private set; }
        public string AslDistrict { get; private set; }

        public Asl(string code, string regionCode, string county, string district, string aslDistrict)
        {
            Code = code;
            RegionCode = regionCode;
            County = county;
            District = district;
            AslDistrict = aslDistrict;
        }

        /// <summary>
        /// Maps Codice to Code, CodiceRegione to RegionCode, Provincia to District and Distretto to
        /// AslDistrict; County is always null on this path.
        /// </summary>
        public Asl(Eu.Teltaza.MilleCommons.Beans.Asl asl) : this(asl.Codice, asl.CodiceRegione, null, asl.Provincia, asl.Distretto)
        {}

        public override bool Equals(object obj)
        {
            // Only an object of exactly the same runtime type can match; then Code, RegionCode,
            // County and District are compared ordinally.
            if(obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            Asl objasl = obj as Asl;
            return String.Equals(Code, objasl.Code) && String.Equals(RegionCode, objasl.RegionCode) &&
                   String.Equals(County, objasl.County) && String.Equals(District, objasl.District);
        }

        /// <summary>
        /// Two nulls are equal and a null against a value is not, so optional ASLs can be compared
        /// without null checks.
        /// </summary>
        public static bool Equals(Asl asl1, Asl asl2)
        {
            if (asl1 == null && asl2 != null) return false;
            if (asl1 != null && asl2 == null) return false;
            if (asl1 == null && asl2 == null) return true;
            return asl1.Equals(asl2);
        }
    }
}
