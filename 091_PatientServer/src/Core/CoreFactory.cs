using System;
using PatientServer.Utils.ErrorMappers;
using RemoteServicesCommons.Exceptions.ErrorMappers;
using System.Collections.Generic;

namespace PatientServer.Core
{
    /// <summary>
    /// Maps a county code to its handler and keeps one handler per code for the life of the
    /// process.
    /// </summary>
    public static class CoreFactory
    {
        /// <summary>
        /// A plain Dictionary; every lookup and insert is done while holding a lock on it.
        /// </summary>
        private static Dictionary<string, AbstractCore> cache = new Dictionary<string, AbstractCore>();

        /// <summary>
        /// Registers GetCode with the error mapper factory before any handler is handed out.
        /// </summary>
        static CoreFactory()
        {
            ErrorMapperFactory.Initialize(GetCode, ErrorMapperRegistrar.GetInstance());
        }

        public static AbstractCore GetCoreInstance(string countyId)
        {
            // A null countyId throws ArgumentNullException from the dictionary lookup.
            lock (cache)
            {
                if (cache.ContainsKey(countyId))
                {
                    return cache[countyId];
                }
                else
                {
                    var instance = CreateNewInstance(countyId);
                    cache.Add(countyId, instance);
                    return instance;
                }
            }
        }

        private static AbstractCore CreateNewInstance(string countyId)
        {
            // Codes 130, 140, 150, 180 and 190 all get a MELSARIXCore. Each code still gets its own
            // separate cached instance.
            if ("130".Equals(countyId) || "140".Equals(countyId) || "150".Equals(countyId) || "180".Equals(countyId) || "190".Equals(countyId))
            {
                return new MELSARIXCore();
            }
            else if ("020".Equals(countyId))
            {
                return new BRINORIACore();
            }
            else if ("030".Equals(countyId))
            {
                return new NornezaCore();
            }
            else if ("090".Equals(countyId))
            {
                return new ToscanaCore();
            }
            else
            {
                // An unknown code throws, so nothing is cached for it and the next call tries
                // again.
                throw new Exception("No handler for county with code " + countyId);
            }
        }

        /// <summary>
        /// Collapses the MELSARIX county codes into "MELSARIX" and returns every other code unchanged. A null
        /// countyId throws.
        /// </summary>
        public static string GetCode(string countyId)
        {
            if (countyId.Equals("130") || countyId.Equals("140") || countyId.Equals("150") || countyId.Equals("180") || countyId.Equals("190"))
            {
                return "MELSARIX";
            }
            else
            {
                return countyId;
            }
        }
    }
}
