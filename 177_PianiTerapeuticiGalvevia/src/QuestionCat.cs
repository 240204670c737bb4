/*
 * Holds eight string properties named A through H and nothing else; Visualizza99Response nests one
 * as questionCat.
 */
namespace PianiTerapeutici_Galvevia
{
    public class QuestionCat
    {
        public string A { get; set; }
        public string B { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        public string E { get; set; }
        public string F { get; set; }
        public string G { get; set; }
        public string H { get; set; }
    }
}
