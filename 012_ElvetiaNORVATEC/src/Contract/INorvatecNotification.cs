/*
 * One string-returning call that takes evento, datiXml and custom as plain strings.
 */
namespace Elvetia.NORVATEC.Contract
{
    public interface INorvatecNotification
    {
        string Notification(string evento, string datiXml, string custom);
    }
}
