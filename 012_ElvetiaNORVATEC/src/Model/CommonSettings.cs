namespace Elvetia.NORVATEC.Model
{
    /// <summary>
    /// Represents all settings list for NORVATEC client
    /// </summary>
    public static class CommonSettings
    {
        /// <summary>
        /// Prescription are stores until "days_of_stay_in_the_tail_of_prescription"
        /// </summary>
        public const int days_of_stay_in_the_tail_of_prescription = 3;
    }
}
