/*
 * Declares an internal helper whose members do nothing, and a one-method interface returning
 * object.
 */
using System.Runtime.CompilerServices;
using Stubs;
using WatchDogPile;

namespace Stubs
{
	internal class StubHelper
	{
		static StubHelper()
		{
		}
		
		/// <summary>
		/// Calling this only forces the empty static constructor to run.
		/// </summary>
		internal static void Initialize()
		{
		}
	}
}
namespace WatchDogPile
{
	public interface ITrainingDog
	{
		object SuspectedSmell();
	}
}
