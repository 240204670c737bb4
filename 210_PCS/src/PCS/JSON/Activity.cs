/*
 * Wraps one Reference, whose string is read as reference.reference.
 */
namespace PCS.JSON
{
    public class Activity
    {
        private Reference _reference;

        public Reference reference
        {
            get => _reference;
            set => _reference = value;
        }
    }
}
