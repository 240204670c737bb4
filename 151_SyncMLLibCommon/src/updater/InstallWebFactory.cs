using System.Net;

namespace SyncMLLibCommon.updater
{
    /// <summary>
    /// kind of implementation as factory. for resolve on enummeration type
    /// return instance of required class object
    /// </summary>
    public static class InstallWebFactory
    {
        /// <summary>
        /// web manager creator
        /// </summary>
        /// <param name="type"></param>
        /// <param name="baseUrl"></param>
        /// <param name="proxy"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static AbstractWebManager CreateWebInstaller(Beans.Enums.DataType type, string baseUrl, WebProxy proxy, int timeout = 60000)
        {
            switch (type)
            {
                case Beans.Enums.DataType.Catalogue:
                    return new InstallWebCatalogue(baseUrl, proxy, timeout);
                case Beans.Enums.DataType.System:
                    return new InstallWebSystems(baseUrl, proxy, timeout);
                case Beans.Enums.DataType.Pharma:
                    return new InstallWebPharmaBook(baseUrl, proxy, timeout);
                // Unknown types yield null, which the multiton would cache.
                default:
                    return null;
            }//...end of switch..//
        }//..end of CreateWebInstaller..//
    }//..end of InstallWebFactory class..//
}//...end of namespace SyncMLLibCommon..//
