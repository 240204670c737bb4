/*
 * Holds a smartcard certificate serial number and its PIN.
 */
namespace DAO.Millewin
{
    public class CardData
    {
        public string SerialNumber { get; set; }
        public string Pin { get; set; }
    }

}
