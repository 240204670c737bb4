/*
 * Creates the shared Asl model from the commons Asl bean or from explicit values, and compares two
 * Asl instances for AnagPatientUtils.
 */
using RemoteServicesCommons.Models;

namespace PatientServer.Utils
{
    public class AslUtils
    {
        /// <summary>
        /// County is always left null. Provincia becomes District, and Distretto becomes
        /// AslDistrict.
        /// </summary>
        public static Asl MapFromCommos(Eu.Teltaza.MilleCommons.Beans.Asl asl)
        {
            return new Asl
            {
                Code = asl.Codice,
                RegionCode = asl.CodiceRegione,
                County = null,
                District = asl.Provincia,
                AslDistrict = asl.Distretto
            };
        }

        public static Asl BuildAsl(string code, string regionCode, string county, string district, string aslDistrict)
        {
            return new Asl
            {
                Code = code, 
                RegionCode = regionCode, 
                County = county, 
                District = district, 
                AslDistrict = aslDistrict
            };
        }


        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal. AslDistrict is not compared, so an
        /// ASL built with DomicilioTerritorio and the same ASL built with a null district count as
        /// equal.
        /// </summary>
        public static bool AreEqual(Asl asl1, Asl asl2)
        {
            if (asl1 == null && asl2 != null)
            {
                return false;
            }

            if (asl1 != null && asl2 == null)
            {
                return false;
            }

            // Check if both ASLs are null
            if (asl1 == null && asl2 == null)
            {
                return true;
            }

            // Check properties for equality
            return
                string.Equals(asl1.Code, asl2.Code) &&
                string.Equals(asl1.RegionCode, asl2.RegionCode) &&
                string.Equals(asl1.County, asl2.County) &&
                string.Equals(asl1.District, asl2.District);
        }
    }
}
