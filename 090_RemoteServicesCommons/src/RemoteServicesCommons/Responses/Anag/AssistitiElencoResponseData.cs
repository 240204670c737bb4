using System.Collections.Generic;
using System.Xml.Serialization;

namespace RemoteServicesCommons.Responses.Anag
{
    /// <summary> AssistitiElencoResponseData shown below is the format version 1.4
    /// <AssistitiElencoResponse>
    ///  <AssistitoCentraleId>
    ///    <Id></Id>
    ///    <Tipo>Nazionale</Tipo>
    ///    <Sistema></Sistema>
    ///  </AssistitoCentraleId>
    ///  <AssistitoCentraleId>
    ///    <Id></Id>
    ///    <Tipo>Nazionale</Tipo>
    ///    <Sistema></Sistema>
    ///  </AssistitoCentraleId>
    /// </AssistitiElencoResponse>
    /// </summary>
    [XmlRoot(ElementName = "AssistitiElencoResponse")]
    public class AssistitiElencoResponseData : BaseResponseData
    {
        /// <summary>
        /// Each AssistitoCentraleId element becomes one list entry; the list stays null if there
        /// are none.
        /// </summary>
        [XmlElement(ElementName = "AssistitoCentraleId")]
        public List<Models.Anag.AssistitoCentraleId> AssistitoCentraleId { get; set; }
    }
}
