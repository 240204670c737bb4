/*
 * Two plain strings: a user id and a device type.
 */
namespace RemoteServicesCommons.Models.ContextManager
{
	public class Credential
    {
        public string UserId { get; set; }
        public string DeviceType { get; set; }
    }
}
