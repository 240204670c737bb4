/*
 * Declares two wrappers of identical shape, each pairing a BaseRequest with one body,
 * ValutazionePaxlovid or FollowUpPaxlovid.
 */
namespace PianiTerapeutici_Galvevia
{
    public class ValutazionePaxlovidRequest
    {
        public BaseRequest baseRequest { get; set; }
        public ValutazionePaxlovid valutazionePaxlovid { get; set; }
    }
  
    public class FollowUpPaxlovidRequest
    {
        public BaseRequest baseRequest { get; set; }
        public FollowUpPaxlovid followUpPaxlovid { get; set; } 
    }
}
