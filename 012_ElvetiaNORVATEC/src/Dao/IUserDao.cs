/*
 * Disposable contract for reading User records by id, all at once or by TipoUtente, saving them
 * from MW, and mapping an IdMwUser to related IdMwUser lists.
 */
using System;
using System.Collections.Generic;
using Elvetia.NORVATEC.Model;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;

namespace Elvetia.NORVATEC.Dao
{
    public interface IUserDao : IDisposable
    {
        User FindById(IdMwUser idMw);
        IList<User> FindAll();
        IList<User> GetList(TipoUtente role);
        User SaveOrUpdateFromMW(User user, bool syncOnlyMWData);
        List<IdMwUser> GetUserIdMwListFromFigure(IdMwUser userId);
        List<IdMwUser> GetUserIdMwListFromFigure_Fi_Medi(IdMwUser userId); 
    }
}
