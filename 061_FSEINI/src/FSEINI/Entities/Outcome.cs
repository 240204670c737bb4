/*
 * Common result shape: a code, three text fields and a lock flag, which every returned type
 * extends.
 */
namespace FSEINI.Entities
{
    public class Outcome
    {
        public string Code { get; set; }    // CodiceEsito
        public string Message { get; set; } // DescrizioneEsito
        public string Warning { get; set; } // DetaglioWarning
        public string Error { get; set; } // DetaglioErrore
        public bool LockAccount { get; set; }   // NuovoTentativoMw

        /// <summary>
        /// Every string starts empty rather than null, so comparisons such as Code == OK_CODE are
        /// safe on a fresh instance.
        /// </summary>
        public Outcome() 
        {
            Code = "";
            Message = "";
            Warning = "";
            Error = "";
            LockAccount = false;
        }
    }
}
