/*
 * Disposable lookup contract for Figura records: by user and doctor id, all at once, or per
 * doctor.
 */
using System;
using System.Collections.Generic;
using Elvetia.NORVATEC.Model;
using Beans;

namespace Elvetia.NORVATEC.Dao
{
    public interface IFiguraDao : IDisposable
    {
        Figura FindById(IdMwUser codiceUtente, IdMwUser codiceMedico);

        IList<Figura> FindAll();

        IList<Figura> getFigureFromMedico(IdMwUser codiceMedico);
    }
}
