/*
 * Keeps one process-wide registry of error mappers keyed by a code derived from a region code.
 * Initialize must run first: it stores the delegate that turns a region code into that key, stores
 * the registrar and calls its RegisterErrorMappers. GetErrorMapperInstance then returns the shared
 * instance registered for the region's key.
 */
using System;
using System.Collections.Generic;

namespace RemoteServicesCommons.Exceptions.ErrorMappers
{
    public static class ErrorMapperFactory
    {
        private static readonly Dictionary<string, AbstractErrorMapper> cache = new Dictionary<string, AbstractErrorMapper>();
        private static GetCodeDelegate getCode;
        private static IErrorMapperRegistrar registerErrorMapper;



        public static void Initialize(GetCodeDelegate getCodeDelegate, IErrorMapperRegistrar errorMapperRegistrar) {

            // The delegate is stored before RegisterErrorMappers runs, so lookups are already
            // possible while the registrar is registering.
            getCode = getCodeDelegate ?? throw new ArgumentNullException(nameof(getCodeDelegate), $"{nameof(ErrorMapperFactory)} is not initialized with a getCode delegate.");
            registerErrorMapper = errorMapperRegistrar ?? throw new ArgumentNullException(nameof(errorMapperRegistrar), $"{nameof(ErrorMapperFactory)} is not initialized with an errorMapperRegistrar.");

            registerErrorMapper.RegisterErrorMappers();
        }

        public static AbstractErrorMapper GetErrorMapperInstance(string regionCode)
        {
            // Calling this before Initialize throws InvalidOperationException rather than failing
            // inside the delegate call.
            if (getCode == null)
            {
                throw new InvalidOperationException($"{nameof(ErrorMapperFactory)} is not initialized with a GetCode delegate.");
            }
            // The delegate decides the key, so several region codes can map to one shared mapper.
            string code = getCode(regionCode);

            if (cache.ContainsKey(code))
            {
                return cache[code];
            }
            else throw new InvalidParameterException("Error mapper for the region '" + regionCode + "' is not registered.");

        }

        /// <summary>
        /// The first registration for a key wins and later ones are ignored, so calling Initialize
        /// again keeps the mappers already registered.
        /// </summary>
        public static void RegisterErrorMapperInstance(string code, AbstractErrorMapper instance)
        {
            if (!cache.ContainsKey(code))
            {
                cache.Add(code, instance);
            }
        }

    }
}
