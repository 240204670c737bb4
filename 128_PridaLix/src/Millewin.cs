// The host program's exemption-code conversion (booklet code -> host code) that PridaLixCom calls as
// Millewin.codice_esenzione_libretto_to_mw: the host's rules engine rgregole.dll, called as
// 071's RGRBridge.CodiceEsenzioneLibrettoToMw calls it. Missing from the repo as a class of this name.
using System.Runtime.InteropServices;

namespace PridaLix
{
    internal static class Millewin
    {
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_libretto_to_mw")]
        private static extern System.IntPtr codice_esenzione_libretto_to_mw_native([MarshalAs(UnmanagedType.LPStr)] string cod_ese_libretto, [MarshalAs(UnmanagedType.LPStr)] string codice_regione);

        public static string codice_esenzione_libretto_to_mw(string codEseLibretto, string codiceRegione)
        {
            return Marshal.PtrToStringAnsi(codice_esenzione_libretto_to_mw_native(codEseLibretto, codiceRegione));
        }
    }
}
