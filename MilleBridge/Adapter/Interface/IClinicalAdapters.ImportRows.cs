using System;
using System.Collections;
using System.Collections.Generic;

// Adapter members that MilleImporter (117) calls: rows gathered by table, then written.
namespace MilleBridge.Adapter.Interface
{
    public partial interface IAccertamentoPrescrAdapter<T>
    {
        void GetDbModel(T accertamento, Dictionary<Type, IList> dbModel);
        bool Insert(Dictionary<Type, IList> dbModel);
    }

    public partial interface IVaccinoAdapter<T>
    {
        bool Insert(List<T> vaccini);
    }
}
