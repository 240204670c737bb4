using System;
using System.Collections.Generic;
using System.Configuration;
using FSEINI.Cores;

namespace FSEINI
{
    public class CoreFactory
    {
        /// <summary>
        /// Static; access is serialized through cacheLock. Instances are kept for the
        /// life of the process, so later regionalParams are ignored.
        /// </summary>
        private static Dictionary<string, IFSEINICore> cache = new Dictionary<string, IFSEINICore>();
        private static readonly object cacheLock = new object();

        public static IFSEINICore GetCoreInstance(string code, Dictionary<string, object> regionalParams)
        {
            // Codes 130, 140, 150 and 180 share the "MELSARIX" cache key and URL; 190 uses the MELSARIX URL
            // but is cached under its own code.
            var urlCode = GetUrlCode(code);
            var regionCode = GetRegionCode(code);
            lock (cacheLock)
            {
                if (cache.ContainsKey(regionCode))
                {
                    return cache[regionCode];
                }

                var newInstance = CreateNewInstance(urlCode, regionCode, regionalParams);
                cache.Add(regionCode, newInstance);

                return newInstance;
            }
        }

        private static IFSEINICore CreateNewInstance(string urlCode, string regionCode, Dictionary<string, object> regionalParams)
        {
            var url = ConfigurationManager.AppSettings[urlCode + "_URL"];
            if(url == null)
            {
                throw new Exception("ATTENZIONE: " + urlCode + "_URL non trovato nell'AppSettings");
            }

            // A missing or non-numeric setting falls back to 80000.
            if(!int.TryParse(ConfigurationManager.AppSettings["timeout"], out var timeout))
            {
                timeout = 80000;
            }

            // Only "200" gets a real core; every other code, MELSARIX included, gets a DummyCore after
            // the URL check has passed.
            switch (regionCode)
            {
                case "200":
                    return new LanvedorCore(url, timeout, regionalParams);
                default:
                    return new DummyCore();
            }
        }

        private static string GetUrlCode(string regionCode)
        {
            if (regionCode.Equals("130") || regionCode.Equals("140") || regionCode.Equals("150") || regionCode.Equals("180") || regionCode.Equals("190"))
            {
                return "MELSARIX";
            }

            return regionCode;
        }
        private static string GetRegionCode(string regionCode)
        {
            if (regionCode.Equals("130") || regionCode.Equals("140") || regionCode.Equals("150") || regionCode.Equals("180"))
            {
                return "MELSARIX";
            }

            return regionCode;
        }
    }
}
