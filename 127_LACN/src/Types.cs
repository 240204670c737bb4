using Beans;

namespace LACN
{
    // Missing from the part: the small types the SAC send and the 59-bis extraction use.

    /// <summary>The two barcode halves of a prescription (first five characters, then the rest).</summary>
    public class Barcode
    {
        public string Bar1 { get; set; }
        public string Bar2 { get; set; }
    }

    /// <summary>A prescription picked for the SAC send, with its barcode and whether the barcode must be written back.</summary>
    public class ImpToSend
    {
        public Impegnativa Impegnativa { get; set; }
        public Barcode Barcode { get; set; }
        public bool MustSaveBarcode { get; set; }
        public bool Scartata { get; set; }
    }

    /// <summary>How patients appear in a 59-bis flow.</summary>
    public enum PrivacyType
    {
        None,
        Anonymous,
        Identification
    }

    public enum SendModeType
    {
        WebService,
        X1V1,
        File,
        Soap,
        SaveAsFile,
        SendToBackend,
        SendToQueue
    }

    public enum LoginType
    {
        None,
        UsernamePassword,
        PasswordOnly
    }

    /// <summary>How a region's 59-bis flow is sent and which login it asks for.</summary>
    public class SendMode
    {
        public SendMode(SendModeType type, LoginType login)
        {
            Type = type;
            Login = login;
        }

        public SendModeType Type { get; set; }
        public LoginType Login { get; set; }
    }
}
