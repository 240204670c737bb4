namespace SyncClient
{
    public partial class SyncCloud
    {
        /// <summary>Nation resource holding the default of the per-user patient sync flag.</summary>
        private const string SyncPatientResource = "SyncPatientDefault";

        // Dataset versions of the prescriptions the cloud hands over already printed; each comes from
        // the nation resource of the same name (none set: no version counts as printed).
        private static readonly string dataset_version_old = DatasetVersion("dataset_version_old");
        private static readonly string dataset_version_old2 = DatasetVersion("dataset_version_old2");
        private static readonly string dataset_version_old3 = DatasetVersion("dataset_version_old3");
        private static readonly string dataset_version_old4 = DatasetVersion("dataset_version_old4");
        private static readonly string dataset_version_old5 = DatasetVersion("dataset_version_old5");
        private static readonly string dataset_version_ErreviGes = DatasetVersion("dataset_version_ErreviGes");

        private static string DatasetVersion(string name)
        {
            string value = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", name);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
