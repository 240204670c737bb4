/*
 * Pairs the shared BaseRequest fields with one FollowUpNota97; both start null.
 */
namespace PianiTerapeutici_Galvevia
{
    public class FollowUpNota97Request
    {
        public BaseRequest baseRequest { get; set; }
        public FollowUpNota97 followUpNota97 { get; set; }
    }
}
