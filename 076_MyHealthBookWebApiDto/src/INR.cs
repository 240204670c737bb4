namespace MyHealthBook.Web.Api.Dto
{
    /// <summary>
    /// Adds to the base measure the value and the drug it was taken with.
    /// </summary>
    public class INR : Measure
    {
        #region Public Properties

        // Inr value requested
        public float Valore { get; set; }

        // MINSAN code of the agent drug
        public string MINSAN { get; set; }

        // Name of the agent drug
        public string Farmaco { get; set; }

        // Dosage of the agent drug (e.g. for pills the number of tablets)
        public string Dosaggio { get; set; }

        #endregion Public Properties
    }
}
