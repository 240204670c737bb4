/*
 * Declares a COM-visible interface whose members turn string inputs into a string, a byte array or
 * no return value, plus a parameterless string query.
 */
using System.Runtime.InteropServices;

namespace FoRendering
{
	#region Interfaces
	/// <summary>
	/// Dual lets COM clients call through either IDispatch late binding or the vtable.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	interface IFoRenderer
	{
		 string Render(string input, string output);
		 byte [] RenderToStream(string input, byte [] data);
		 string RenderBase64(string input, string stylesheet);
		 /// <summary>
		 /// COM has no overloading, so exported type libraries give later Render overloads
		 /// decorated names.
		 /// </summary>
		 void Render(string input, string stylesheet, string output);
		 void Render(string input, string stylesheet, string output, bool option);
		 byte [] RenderToBytes(string input, string stylesheet);
		 byte [] RenderToBytes(string input);
		 string GetLastError();
	}
	#endregion Interfaces
} // namespace FoRendering
