using System;

namespace Eu.Teltaza.X1V1Gateway
{

  [Serializable()]
  public class AssigningAuthority
  {
    /// <summary>
    /// Identificativo nel namespace SPID
    /// </summary>
    public string NamespaceID { get; set; }

    /// <summary>
    /// OID originale
    /// </summary>
    public string UniversalID { get; set; }

    /// <summary>
    /// Tipo OID => sempre ISO
    /// </summary>
    public string UniversalIDType { get; set; }
    /// <summary>
    /// Leaves all three identifiers null.
    /// </summary>
    public AssigningAuthority() { }
    /// <summary>
    /// Stores the arguments as given, with no checks; UniversalIDType is not forced to ISO.
    /// </summary>
    public AssigningAuthority(string namespaceId, string universalId, string universalIdType)
    {
      NamespaceID = namespaceId;
      UniversalID = universalId;
      UniversalIDType = universalIdType;
    }
  }
}
