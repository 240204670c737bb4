/*
 * Carries one reference string, null until set, with no format check.
 */
namespace PCS.JSON
{
    public class Reference
    {
        private string _reference;

        public string reference
        {
            get => _reference;
            set => _reference = value;
        }
    }
}
