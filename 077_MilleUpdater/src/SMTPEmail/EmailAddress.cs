namespace MilleUpdater
{
    /// <summary>
    /// One address typed in the settings; the check is Utility's EmailAddress.Parse.
    /// </summary>
    public class EmailAddress
    {
        public bool IsValid { get; }

        public EmailAddress(string address)
        {
            IsValid = new Utility.SMTPEmail.EmailAddress().Parse(address);
        }
    }
}
