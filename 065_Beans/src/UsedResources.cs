namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>Texts shown by the gates.</summary>
    public static class UsedResources
    {
        public static string LblNotificationNotManaged => "Esito della notifica non gestito.";
    }
}
