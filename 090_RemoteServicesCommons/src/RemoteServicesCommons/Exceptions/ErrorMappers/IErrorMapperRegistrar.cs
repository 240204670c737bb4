/*
 * Invoked by ErrorMapperFactory.Initialize, after the getCode delegate is stored, to register
 * mappers.
 */
namespace RemoteServicesCommons.Exceptions.ErrorMappers
{
    public interface IErrorMapperRegistrar
    {
        void RegisterErrorMappers();
    }
}
