using System.Collections.Generic;
using MilleBridge.DBModel;
using Utility;

namespace MilleBridge
{
    /// <summary>Values kept for chart elements (cart_virtual), as the vaccinations import (024) and MilleECG (197) read them.</summary>
    public class CartVirtualAdapter : Adapter.Abstract.AbstractAdapter
    {
        public CartVirtualAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>The rows of that element kind and item, of the patient, element and value when given (empty = any), latest first, read through the storage given.</summary>
        public List<cart_virtual> GetValoreFromId(MilleDbStorage storage, string virtualId, string itemId, string codice, string virtualSubId, string valore)
        {
            return (storage ?? Storage).Query<cart_virtual>("SELECT * FROM cart_virtual WHERE virtual_id = @v AND item_id = @i" + (string.IsNullOrEmpty(valore) ? "" : " AND valore = @val") +
                (string.IsNullOrEmpty(codice) ? "" : " AND codice = @c") + (string.IsNullOrEmpty(virtualSubId) ? "" : " AND virtual_sub_id = @s") + " ORDER BY data_open DESC, rowid",
                MilleDbStorage.P("v", virtualId), MilleDbStorage.P("i", itemId), MilleDbStorage.P("val", valore), MilleDbStorage.P("c", codice), MilleDbStorage.P("s", virtualSubId));
        }
    }
}
