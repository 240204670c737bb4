using System;
using Utility;

namespace MilleBridge.Queue
{
    /// <summary>
    /// The store of the practice's people (figure) under the name the gates use, on the
    /// connection they hand in: the calls go to the store of Elvetia.NORVATEC.Dao.
    /// </summary>
    public class AdoFiguraDao : IDisposable
    {
        private readonly Elvetia.NORVATEC.Dao.implAdo.AdoFiguraDao _dao;

        public AdoFiguraDao(DBConnectionParams p)
        {
            _dao = new Elvetia.NORVATEC.Dao.implAdo.AdoFiguraDao(p.HostName, p.DataBaseName, p.UserName, p.UserPassword, p.PortNumber.ToString());
        }

        public void Dispose() => _dao.Dispose();
    }
}
