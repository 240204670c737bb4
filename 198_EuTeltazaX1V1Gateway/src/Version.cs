/// <summary>
/// Holds constant strings for the build number and signing label.
/// </summary>
class Version {
  public const string  Number = "4.1.1.0";
  public const string Signed = "Versione non firmata";
}
