namespace QuavoLio
{
    /// <summary>
    /// The providers SmsFactory builds. A forced provider is stored in the settings as the
    /// integer of one of these values.
    /// </summary>
    public enum EnumProvider
    {
        Fake,
        Picasso,
        Mille,
        Lazio,
        WebMille,
        WebLazio
    }
}
