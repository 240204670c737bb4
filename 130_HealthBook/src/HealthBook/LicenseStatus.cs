namespace HealthBook
{
    /// <summary>State of a licence or calendar contract by its expiry date (License / CalendarContract.GetStatus).</summary>
    public enum LicenseStatus
    {
        Valid,
        Expiring,
        Expired
    }
}
