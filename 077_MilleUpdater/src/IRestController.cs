using System.Net;

namespace MilleUpdater
{
    /// <summary>
    /// Answers the local HTTP endpoint (MilleUpdaterHttpModule): the three URI parts
    /// (e.g. transcode, content, get.do), the posted "__xml__" value and the caller's address.
    /// </summary>
    public interface IRestController
    {
        string Route(string[] uriParts, string xmlstr, IPAddress address);
    }
}
