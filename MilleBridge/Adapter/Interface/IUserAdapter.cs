using System;
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.Beans;

namespace MilleBridge.Adapter.Interface
{
    /// <summary>Users (practitioners) of the host database as beans of type T.</summary>
    public partial interface IUserAdapter<T> : IDisposable
    {
        T GetUserFromId(string id);
        T GetUserFromCF(string codiceFiscale);
        List<T> GetList(TipoUtente tipo);
        List<T> GetTitolariACuiSonoAssociato(string id);
    }
}
