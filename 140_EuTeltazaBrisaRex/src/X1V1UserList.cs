/*
 * Named list type of X1V1User, adding no members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Eu.Teltaza.BrisaRex
{
    public class X1V1UserList : List<X1V1User>
    {
    }
}
