/*
 * Holds a serial number and a PIN as two strings, each exposed through a property that reads and
 * writes its backing field directly.
 */
namespace PelleRa
{
    public class CardData
    {
        private string serialNumber;

        private string pin;
        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }

            set
            {
                this.serialNumber = value;
            }
        }
        /// <summary>
        /// Nothing is checked on assignment, so a PIN may be null, empty or any length, and it
        /// stays null until set.
        /// </summary>
        public string Pin
        {
            get
            {
                return this.pin;
            }

            set
            {
                this.pin = value;
            }
        }
    }
}
