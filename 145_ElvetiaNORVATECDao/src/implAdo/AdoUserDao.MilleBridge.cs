using System;
using System.Collections.Generic;
using Beans;
using Utility;

namespace MilleBridge.Queue
{
    /// <summary>
    /// The users store under the name 122 PelleRa's frmVerificaSostituto uses, on the connection it
    /// hands in: the calls go to the store of Elvetia.NORVATEC.Dao.
    /// </summary>
    public class AdoUserDao : IDisposable
    {
        private readonly Elvetia.NORVATEC.Dao.implAdo.AdoUserDao _dao;

        public AdoUserDao(DBConnectionParams p)
        {
            _dao = new Elvetia.NORVATEC.Dao.implAdo.AdoUserDao(p.HostName, p.DataBaseName, p.UserName, p.UserPassword, p.PortNumber.ToString());
        }

        public List<IdMwUser> GetUserIdMwListFromFigure_Fi_Medi(IdMwUser userId) => _dao.GetUserIdMwListFromFigure_Fi_Medi(userId);

        public User FindById(IdMwUser idMw) => _dao.FindById(idMw);

        public void Dispose() => _dao.Dispose();
    }
}
