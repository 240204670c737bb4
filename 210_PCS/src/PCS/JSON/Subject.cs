/*
 * Same shape as Reference: one reference string, null until assigned.
 */
namespace PCS.JSON
{
    public class Subject
    {
        private string _reference;

        public string reference
        {
            get => _reference;
            set => _reference = value;
        }
    }
}
