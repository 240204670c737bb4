/*
 * Plain data holder with no logic: an integer code, an AnagForma reference, several free-text
 * fields and a price.
 */
namespace WelvaVio
{
    class AnagAusili
    {
        public int codAnagAusilio { get; set; }

        public AnagForma anagForma { get; set; }

        public string desAnagAusilio { get; set; }

        public string lotto { get; set; }

        public string misura { get; set; }

        public string diametroAgo { get; set; }

        public string notaInformativa { get; set; }

        /// <summary>
        /// Being decimal, the price holds exact base-10 amounts without binary rounding.
        /// </summary>
        public decimal prezzoUnitario { get; set; }
    }
}
