namespace Plugin_Invio_DORDENEX
{
    /// <summary>The per-doctor SFTP password maker the plug-in calls PassMaker: it is the class kept under its obfuscated name.</summary>
    class PassMaker : gmr6QlVspxiDjoTMCl.hNiSONAROVRRNx7yj5
    {
    }
}
