/*
 * Exception fixed to INVALID_REQUEST at ERROR level; the second argument is stored as
 * RemoteService, and the one-argument form stores an empty string.
 */
namespace RemoteServicesCommons.Exceptions
{
    public class InvalidRequestException : RemoteServiceException
    {
        public InvalidRequestException(string message, string prefix) :
            base(RemoteServiceCode.INVALID_REQUEST, message, prefix, RemoteServiceLevel.ERROR)
        {
        }
        public InvalidRequestException(string message) : this(message, string.Empty) { }
    }
}
