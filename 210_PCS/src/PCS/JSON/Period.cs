/*
 * Holds start and end as raw strings; nothing parses them or checks that start comes before end.
 */
namespace PCS.JSON
{
    public class Period
    {
        private string _start;
        private string _end;

        public string start
        {
            get => _start;
            set => _start = value;
        }

        public string end
        {
            get => _end;
            set => _end = value;
        }
    }
}
