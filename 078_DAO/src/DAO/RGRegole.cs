/*
 * Declares functions exported by the native rgregole.dll so managed code can call them through
 * platform invoke. Every import uses the stdcall convention and marshals each string argument as
 * an ANSI, null-terminated char pointer. Four functions take code strings and return an sbyte
 * pointer, which callers must read as a C string in an unsafe context. Two take an IntPtr session
 * handle plus two strings and return a 32-bit integer.
 */
using System;
using System.Runtime.InteropServices;
using MedicinaGenerale.Utilities;
using System.Runtime.ExceptionServices;
using System.Security;

namespace DAO
{
    /// <summary>
    /// Holds only static extern declarations with no state, so it just groups the imports.
    /// </summary>
    class RGRegole
    {
        /// <summary>
        /// The result pointer is not marshalled to a string; the caller must convert it, for
        /// example with new string(sbyte*).
        /// </summary>
        [DllImport("rgregole.dll",
          CallingConvention = CallingConvention.StdCall,
          CharSet = CharSet.Ansi, EntryPoint = "codice_esenzione_libretto_to_mw")]
        unsafe internal static extern  sbyte* codice_esenzione_libretto_to_mw([MarshalAs(UnmanagedType.LPStr)] string cod_ese_libretto, [MarshalAs(UnmanagedType.LPStr)]  string codice_regione);

        /// <summary>
        /// Arguments are matched by position, so their order must follow the native signature.
        /// </summary>
        [DllImport("rgregole.dll",EntryPoint = "codice_esenzione_mw_to_libretto",
          CallingConvention = CallingConvention.StdCall,
          CharSet = CharSet.Ansi
         )
         ] 
        unsafe internal static extern sbyte* codice_esenzione_mw_to_libretto([MarshalAs(UnmanagedType.LPStr)] string cod_ese_mw, [MarshalAs(UnmanagedType.LPStr)] string icd9_mw, [MarshalAs(UnmanagedType.LPStr)]  string codice_regione);

        [DllImport("rgregole.dll",EntryPoint="codice_esenzione_mw_to_reg",
          CallingConvention = CallingConvention.StdCall,
          CharSet = CharSet.Ansi)
         ]
        unsafe internal static extern sbyte* codice_esenzione_mw_to_reg([MarshalAs(UnmanagedType.LPStr)] string cod_ese_mw, [MarshalAs(UnmanagedType.LPStr)] string codice_regione,[MarshalAs(UnmanagedType.LPStr)]  string asl_medico);


        /// <summary>
        /// The last string is marshalled as an input-only ANSI copy, so anything the native code
        /// writes into it never reaches the caller.
        /// </summary>
        [DllImport("rgregole.dll",EntryPoint="codice_esenzione_reg_to_mw",
          CallingConvention = CallingConvention.StdCall,
          CharSet = CharSet.Ansi)
         ]
        unsafe internal static extern sbyte* codice_esenzione_reg_to_mw([MarshalAs(UnmanagedType.LPStr)] string cod_ese_reg,[MarshalAs(UnmanagedType.LPStr)]  string codice_regione, [MarshalAs(UnmanagedType.LPStr)]  string asl_medico, [MarshalAs(UnmanagedType.LPStr)]  string error);


        /// <summary>
        /// The session IntPtr is passed through unchanged as an opaque handle; no import here
        /// creates or frees it.
        /// </summary>
        [DllImport("rgregole.dll",
          CallingConvention = CallingConvention.StdCall,
         EntryPoint = "get_in_giovani_s",
          CharSet = CharSet.Ansi)
         ]
        internal static extern Int32 get_in_giovani_s(IntPtr sessione, [MarshalAs(UnmanagedType.LPStr)] string sCode_, [MarshalAs(UnmanagedType.LPStr)] string codice_fiscale_);


        /// <summary>
        /// Same signature as get_in_giovani_s, differing only in the native entry point called.
        /// </summary>
        [DllImport("rgregole.dll",
          CallingConvention = CallingConvention.StdCall,
         EntryPoint = "get_in_bl_s",
          CharSet = CharSet.Ansi)
         ]
        internal static extern Int32 get_in_bl_s(IntPtr sessione, [MarshalAs(UnmanagedType.LPStr)] string sCode_, [MarshalAs(UnmanagedType.LPStr)] string codice_fiscale_);

    }
	
  
}
