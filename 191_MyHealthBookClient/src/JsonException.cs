/*
 * Holds one settable lowercase message string; the class does not derive from Exception.
 */
namespace MyHealthBook.Client
{
    public class JsonException
    {
        public string message { get; set; }
    }
}
