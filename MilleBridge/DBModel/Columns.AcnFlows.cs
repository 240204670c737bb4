namespace MilleBridge.DBModel
{
    // Columns of the host tables read by the ACN flows (045).

    public partial class users
    {
        /// <summary>The user's extra settings as JSON (Beans.ConfigManager.UserExtraInfo).</summary>
        public string ut_ini { get; set; }
    }
}
