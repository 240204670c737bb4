/*
 * Code-and-description pair that AnagAusili refers to through anagForma.
 */
namespace WelvaVio
{
	class AnagForma
	{
		public int codAnagForma { get; set; }

		public string desAnagForma { get; set; }
	}
}
