using System.Collections.Generic;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe contenitore di X1V1Users
    /// </summary>
    public class X1V1UserList : List<X1V1User>
    {}
}
