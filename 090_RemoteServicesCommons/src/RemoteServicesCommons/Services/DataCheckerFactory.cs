using RemoteServicesCommons.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RemoteServicesCommons.Services
{
    /// <summary>
    /// Creates a DataChecker of type T for the data type S
    /// </summary>
    internal static class DataCheckerFactoryMethod<T, S> where T : DataChecker<S>, new()
    {
        public static DataChecker Create()
        {
            // Supplies a parameterless creation function that can be stored in the lookup map.
            return (DataChecker)new T();
        }
    }

    /// <summary>
    /// A DataCheckerFactory provides DataChecker objects for a
    /// given data type and county
    /// </summary>
    public static class DataCheckerFactory
    {

        static DataCheckerFactory()
        {
            // Only Practitioner with a null county is registered, so every Practitioner lookup
            // ends up with PractitionerChecker.
            MAPPINGS.Add(Pair(typeof(Practitioner), null),  DataCheckerFactoryMethod<PractitionerChecker, Practitioner>.Create );
        }

        private static KeyValuePair<Type, string> Pair(Type t, string c)
        {
            return new KeyValuePair<Type, string>(t, c);
        }

        /// <summary>
        /// Interface used for lookup map
        /// </summary>
        private delegate DataChecker DataCheckerCreateFunction();

        /// <summary>
        /// A map to describe the mappings between data types and county 
        /// specific DataChecker objects
        /// </summary>
        private static Dictionary<KeyValuePair<Type, string>, DataCheckerCreateFunction> MAPPINGS =
            new Dictionary<KeyValuePair<Type, string>, DataCheckerCreateFunction>();

        /// <summary>
        /// Retrieves a default county DataChecker
        /// </summary>
        ///
        /// <param name="data">the data type the DataChecker will target</param>
        /// <returns>a DataChecker targeting the specified data type</returns>
        public static DataChecker  GetInstance(object data)     => GetInstance(data, null);



        /// <summary>
        /// Retrieves a county-specific DataChecker
        /// </summary>
        /// 
        /// <param name="data">the data type the DataChecker will target</param>
        /// <param name="county">the county the DataChecker will reference</param>
        /// <returns>a DataChecker specific to the county provided </returns>
         public static DataChecker GetInstance(object data, string county)
        {
            DataChecker result = null;
            try
            {
                // An unregistered type and county pair throws KeyNotFoundException, which triggers
                // the fallback below.
                result = MAPPINGS[Pair(data.GetType(), county)]();
            }
            catch (Exception e)
            {
                // Falls back to the first mapping for the same type, ignoring the county. If the
                // type has no mapping at all, First throws InvalidOperationException.
                return ( MAPPINGS
                .Select((kv) => new KeyValuePair<Type, DataCheckerCreateFunction>(kv.Key.Key, kv.Value))
                .Where(  (kv) => kv.Key.Equals(data.GetType()))
                .Select( (kv) => kv.Value )
                .First() )();
               
            }
            return result;
        }

    }
}
