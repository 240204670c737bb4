/*
 * Declares an internal class with no members, state or behavior.
 */
namespace Startup
{
	internal class StartupHelper
	{
	}
}
