/*
 * Declares three static read-only string fields on a partial class.
 */
namespace GarroRex
{
	public partial class GarroRex
	{
		
		/// <summary>
		/// Like the two below, assignable only during type initialization.
		/// </summary>
		private static readonly string firstSetting;
		
		private static readonly string secondSetting;

		private static readonly string thirdSetting;
	}
}
