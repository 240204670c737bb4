// The card manager's shared texts and service outcome codes that 122 PelleRa's frmVerificaSostituto
// reads as Utility.alert_header / R6_CC / TS_CC (its `using CardManagerServices.Cm;`). Written from
// that caller; the codes are the names the form compares the authorisation service's codEsito with.
namespace CardManagerServices.Cm
{
    public static class Utility
    {
        public const string alert_header = "CardManager";
        public const string R6_CC = "R6";
        public const string TS_CC = "TS";
    }
}
