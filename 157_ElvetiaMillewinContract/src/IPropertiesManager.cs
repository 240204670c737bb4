/*
 * Declares a contract for reading and writing keyed values under a subKey at three scopes: nation,
 * region (given a region) and ASL (given a region and an ASL). Most operations come in pairs, one
 * overload taking an extra prefix string. Getters return object and setters report success as
 * bool.
 */
using System.Collections.Generic;

namespace Elvetia.Millewin.Contract {
    public interface IPropertiesManager {

        /// <summary>
        /// Returns a whole dictionary of entries for one region and ASL, where the single-key
        /// getters below return one value.
        /// </summary>
        Dictionary<string, object> getResource(string subKey, string region, string asl, string prefix);

        Dictionary<string, object> getResource(string subKey, string region, string asl);

        object getResourceForASL(string subKey, string key, string region, string asl, string prefix);

        object getResourceForASL(string subKey, string key, string region, string asl);

        object getResourceForRegion(string subKey, string key, string region);

        object getResourceForRegion(string subKey, string key, string region, string prefix);

        object getResourceForNation(string subKey, string key, string prefix);

        object getResourceForNation(string subKey, string key);

        // set
        bool setResourceForNation(string subKey, string key, object value, string prefix);

        bool setResourceForNation(string subKey, string key, object value);

        bool setResourceForRegion(string subKey, string key, string region, object value, string prefix);

        bool setResourceForRegion(string subKey, string key, string region, object value);

        bool setResourceForASL(string subKey, string key, string region, string asl, object value, string prefix);

        bool setResourceForASL(string subKey, string key, string region, string asl, object value);

        /// <summary>
        /// Removal is declared only at region scope and, unlike the setters, takes a value along
        /// with the key.
        /// </summary>
        bool delResourceForRegion(string subKey, string key, string region, object value);
    }
}
