/*
 * Holds a file name and a guid string together in one value-type record.
 */
using Logger;

namespace GestoreInvioXDE;

public struct SendInfo
{
	public string filename;

	public string guid;
}
