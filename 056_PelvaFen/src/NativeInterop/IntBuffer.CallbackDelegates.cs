/*
 * Declares five delegate signatures inside the partial IntBuffer class; each takes int and double
 * arguments, and some also take strings.
 */
namespace NativeInterop;

using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class IntBuffer
{
	/// <summary>
	/// LPWStr makes the marshaler pass each string as a null-terminated UTF-16 pointer.
	/// </summary>
	internal delegate int WideStringCallback(int P1, [MarshalAs(UnmanagedType.LPWStr)] string P2, [MarshalAs(UnmanagedType.LPWStr)] string P3, int P4);

	internal delegate int IntQuadDoubleCallback(int P1, int P2, int P3, int P4, double P5, double P6, double P7, double P8);

	internal delegate int DoubleQuadIntCallback(int P1, double P2, double P3, double P4, double P5, int P6, int P7, int P8);

	/// <summary>
	/// The nint return is pointer-sized: 4 bytes in a 32-bit process and 8 bytes in a 64-bit one.
	/// </summary>
	internal delegate nint NativeIntCallback(int P1, int P2, int P3, int P4, double P5);

	internal delegate int WideStringIntCallback(int P1, [MarshalAs(UnmanagedType.LPWStr)] string P2, int P3, int P4);
}
