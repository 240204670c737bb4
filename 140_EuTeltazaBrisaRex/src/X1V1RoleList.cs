using System;
using System.Collections.Generic;

namespace Eu.Teltaza.BrisaRex
{
  /// <summary>
  /// Marked serializable so a whole role list can be serialized together with its DalbenoRole
  /// items.
  /// </summary>
  [Serializable]
  public class X1V1RoleList : List<DalbenoRole>
  {
  }
}
