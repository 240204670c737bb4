/*
 * Keeps one registrar and one shared ErrorCodeProvider, both created in the static constructor,
 * and registers one mapper per region key with ErrorMapperFactory. Callers get the instance
 * through GetInstance and must call RegisterErrorMappers before the factory can resolve the
 * MELSARIX, "030" or "020" mappers. Each mapper receives its county error code from
 * countyIdErrorCodeMap.
 */
using RemoteServicesCommons.Exceptions.ErrorMappers;

namespace PatientServer.Utils.ErrorMappers
{
    public sealed class ErrorMapperRegistrar : IErrorMapperRegistrar
    {
        private static readonly ErrorCodeProvider errorCodeProvider;
        private static readonly ErrorMapperRegistrar registrar;

        static ErrorMapperRegistrar()
        {
            try
            {
                registrar = new ErrorMapperRegistrar();
                errorCodeProvider = new ErrorCodeProvider();
            }
            catch (System.Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Private, so the static instance returned by GetInstance is the only one that can exist.
        /// </summary>
        private ErrorMapperRegistrar() { }

        public static ErrorMapperRegistrar GetInstance()
        {
            return registrar;
        }

        /// <summary>
        /// Throws KeyNotFoundException if countyIdErrorCodeMap lacks "MELSARIX", "030" or "020". Each
        /// key here must match the region code under which callers look up the mapper.
        /// </summary>
        public void RegisterErrorMappers()
        {
            // All three mappers share the single ErrorCodeProvider created in the static
            // constructor.
            ErrorMapperFactory.RegisterErrorMapperInstance("MELSARIX", new MELSARIXErrorMapper(GenericErrorCodes.Regions.countyIdErrorCodeMap["MELSARIX"], errorCodeProvider));
            ErrorMapperFactory.RegisterErrorMapperInstance("030", new NornezaErrorMapper(GenericErrorCodes.Regions.countyIdErrorCodeMap["030"], errorCodeProvider));
            ErrorMapperFactory.RegisterErrorMapperInstance("020", new BRINORIAErrorMapper(GenericErrorCodes.Regions.countyIdErrorCodeMap["020"], errorCodeProvider));
        }


    }
}
