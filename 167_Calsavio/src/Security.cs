// The Calsavio plug-in constants that CupWeb reads and the part does not hold: the CUP plug-in signs in to
// Cohesion with the same stored credentials as the FSE notification handler (FSE/PDC.cs).
namespace Calsavio
{
    internal static class Security
    {
        /// <summary>The credentials source, as PDC reads it.</summary>
        internal const string PROTOCOL_CODE = Eu.Teltaza.MilleCommons.Utility.MilleConfigParams.TILE_X1_GATEWAY;

        /// <summary>The suffix the user name is stored under, as PDC reads it.</summary>
        internal const string ADDON_NAME = "BrokerClient";
    }
}
