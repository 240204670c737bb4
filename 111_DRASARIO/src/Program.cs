/*
 * Defines one enumeration of function identifiers, valued zero through nine by declaration order.
 */
using System.Runtime.CompilerServices;
using System.Resources;


namespace DRASARIO
{
	public enum RPC_SOLEFunction
	{
		/// <summary>
		/// Inserting or reordering members shifts the value of every later member.
		/// </summary>
		Init_DllSOLE,
		GetLastError,
		Ping,
		StartSole,
		StopSole,
		GetVersionePorta,
		GetDemaConfig,
		GetCodiceSOLE,
		SendMessageA,
		SendMessageS
	}
}
