using System.Collections.Generic;
using Beans;

// Adapter member that MilleImporter (117) calls with the user's id object.
namespace MilleBridge.Adapter
{
    public partial class UserAdapter
    {
        public List<IUser> GetTitolariACuiSonoAssociato(IdMwUser id) => GetTitolariACuiSonoAssociato(id?.IdStr);
    }
}
