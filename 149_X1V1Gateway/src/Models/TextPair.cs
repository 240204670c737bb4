/*
 * Holds two related strings as public fields, Primary and Secondary.
 */
namespace Models
{
	internal class TextPair
	{
		public string Primary;

		public string Secondary;

		public TextPair()
		{
		}
	}
}
