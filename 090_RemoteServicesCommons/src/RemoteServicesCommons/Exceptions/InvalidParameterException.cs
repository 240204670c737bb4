/*
 * Exception fixed to INVALID_PARAMETER at ERROR level; the second argument is stored as
 * RemoteService, and the one-argument form stores an empty string.
 */
namespace RemoteServicesCommons.Exceptions
{
    public class InvalidParameterException : RemoteServiceException
    {
        public InvalidParameterException(string message, string prefix) :
            base(RemoteServiceCode.INVALID_PARAMETER, message, prefix, RemoteServiceLevel.ERROR)
        {
        }
        public InvalidParameterException(string message) : this(message, string.Empty) { }
    }
}
