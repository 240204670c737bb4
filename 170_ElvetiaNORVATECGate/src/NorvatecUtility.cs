using System;

namespace Elvetia.NORVATEC.Utility
{
    /// <summary>The desktop notification events the gate raises.</summary>
    public enum NotificationIcons
    {
        EventNISS,
        EventESAT
    }

    public enum NotificationBackColor
    {
        ProblemIcon
    }

    /// <summary>
    /// Raises a desktop notification through the host's NOTIFICA_EVENTO (072's helper): the icon is
    /// the event name, the back colour and text its data.
    /// </summary>
    public static class NorvatecNotificationHelper
    {
        public static string NotificaEvento(NotificationIcons icon, NotificationBackColor backColor, string text, int timeout)
        {
            return global::Utility.NorvatecNotificationHelper.NotificaEvento(icon.ToString(), backColor + "|" + text, string.Empty, timeout);
        }
    }

    public static class UsedResources
    {
        public static string LblAsyncCancelFromOptical => "L'annullamento non è stato accettato. Inserirlo comunque nella coda di invio asincrono?";
    }
}
