// Missing from the part: the names of the X1V1 queue parameters that X1V1Common reads and adds, and the
// delivery points ("Punto") it chooses between. Written from X1V1Common's callers; each value is its name.
namespace X1V1
{
    public static class X1V1Consts
    {
        // Queue parameters
        public const string CodiceFiscaleAssistito = "CodiceFiscaleAssistito";
        public const string IdMwAppUserIntestatarioMw = "IdMwAppUserIntestatarioMw";
        public const string Service = "Service";
        public const string Punto = "Punto";
        public const string IHE = "IHE";

        // Projects, requesting users and delivery points
        public const string Aurior = "Aurior";
        public const string DedalusSr = "DedalusSr";
        public const string DematAvic = "DematAvic";
        public const string DematSaasn = "DematSaasn";
        public const string DematSar = "DematSar";
        public const string Dpcm = "Dpcm";
        public const string Rtlt = "Rtlt";
        public const string RtltQry = "RtltQry";

        // Where the user checks the credentials when a login message is shown
        public const string ProfiloSistema = "ProfiloSistema";
    }
}
