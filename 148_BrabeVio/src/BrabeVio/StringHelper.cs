// Missing obfuscated-string helper the generated proxies call (eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(int)).
// Its texts are not in the code and are not decoded: every lookup returns string.Empty.
namespace eFqAM4XuwLQtTjd01Vr
{
    internal static class zTmqIJX8tP4fKWBrnZE
    {
        internal static string mnSXn4kyOm(int id) { return string.Empty; }
    }
}
