namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Project ids of the host's tiles. Written from its callers (167 Calsavio.FSE PDC): the X1 gateway tile keeps its
    /// credentials and exchange logs under the project id the host uses for the X1V1 gateway ("X1V1", as DaoTools
    /// names it).
    /// </summary>
    public static class MilleConfigParams
    {
        public const string TILE_X1_GATEWAY = "X1V1";
    }
}
