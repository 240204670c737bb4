namespace MilleBridge.DBModel
{
    public partial class users
    {
        /// <summary>The practitioner's VAT number (read and written by MilleECG, 197).</summary>
        public string ut_pi { get; set; }
    }
}
