using Utility;

namespace MilleBridge.Adapter
{
    /// <summary>The drug adapter under the name the vaccinations import (024) and Freenet (050) use.</summary>
    public class FarmacoBaseAdapter : FarmacoAdapter
    {
        public FarmacoBaseAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }
    }
}
