namespace Elvetia.LottiNre
{
    /// <summary>
    /// What DriveUtils.GetVolumeInformation reads of a volume, as text.
    /// </summary>
    public class VolumeInfo
    {
        public string volumeName;
        public string serialNumber;
        public string maxComponentLength;
        public string fileSystemName;
        public string fileSystemFlags;
    }
}
