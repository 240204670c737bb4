/// <summary>
/// Informazioni sull'assembly.
/// </summary>
class GwAssemblyVersion
{
 /// <summary>
 /// Version string exposed as a constant; it is compiled into callers that reference it, so
 /// changing it needs those callers rebuilt.
 /// </summary>
 public const string Number = "4.4.25.00";
 public const string Signed = "Versione non firmata";
}
