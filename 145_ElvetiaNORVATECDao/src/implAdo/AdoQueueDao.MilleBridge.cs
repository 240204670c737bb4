using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Utility;
using Model = Elvetia.NORVATEC.Model;

namespace MilleBridge.Queue
{
    /// <summary>
    /// The queue store (app_queue) under the name the framework, gates and plug-ins use, on the
    /// connection they hand in and on the rows they hold (Beans.QueueRow): each call goes to the
    /// store of Elvetia.NORVATEC.Dao with the row copied field by field. Statuses keep their
    /// number, the first ten being the same letters in both enums.
    /// </summary>
    public class AdoQueueDao : IDisposable
    {
        private readonly Elvetia.NORVATEC.Dao.implAdo.AdoQueueDao _dao;

        public AdoQueueDao(DBConnectionParams p)
        {
            _dao = new Elvetia.NORVATEC.Dao.implAdo.AdoQueueDao(p.HostName, p.DataBaseName, p.UserName, p.UserPassword, p.PortNumber.ToString());
        }

        public QueueRow FindById(string id) => ToBeans(_dao.FindById(id));

        public QueueRow SelectSingleByField(string fieldName, string fieldValue, System.Data.DbType fieldType) => ToBeans(_dao.SelectSingleByField(fieldName, fieldValue, fieldType));

        public QueueRow Push(QueueRow row) => ToBeans(_dao.Push(ToModel(row)));

        public void Update(QueueRow row) => _dao.Update(ToModel(row));

        public void Update(QueueRow row, string propertyName) => _dao.Update(ToModel(row), propertyName);

        public List<QueueRow> FindAllQueueRow(List<string> prescriptionList, string patientId) =>
            _dao.FindAllQueueRow(prescriptionList, patientId).Select(ToBeans).ToList();

        public bool Delete(string prescriptionId, string patientId, string note) => _dao.Delete(prescriptionId, patientId, note);

        public Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus GetPrescriptionStatus(string id) =>
            (Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus)(int)_dao.GetPrescriptionStatus(id);

        public List<Paziente> GetPazienti(string cognome, string nome, string codiceFiscale, string sesso) =>
            _dao.GetPazienti(cognome, nome, codiceFiscale, sesso);

        public void Dispose() => _dao.Dispose();

        private static Model.QueueRow ToModel(QueueRow r) => r == null ? null : new Model.QueueRow
        {
            Id = r.Id, DataExt = r.DataExt, DataInt = r.DataInt, PrintBuffer = r.PrintBuffer, SenderId = r.SenderId,
            ReceiverId = r.ReceiverId, PatientId = r.PatientId, PrescriptionId = r.PrescriptionId,
            Status = (Model.PrescriptionStatus)(int)r.Status, Iup = r.Iup, Nre = r.Nre, Note = r.Note,
            DataSetVersion = r.DataSetVersion, ProjectName = r.ProjectName, DateUpd = r.DateUpd, TimeLast = r.TimeLast,
            ConcessoSSN = r.ConcessoSSN, TitolareCF = r.TitolareCF, TitolareNome = r.TitolareNome,
            Printed = r.Printed, PrintedBySender = r.PrintedBySender, Info = r.Info
        };

        private static QueueRow ToBeans(Model.QueueRow r) => r == null ? null : new QueueRow
        {
            Id = r.Id, DataExt = r.DataExt, DataInt = r.DataInt, PrintBuffer = r.PrintBuffer, SenderId = r.SenderId,
            ReceiverId = r.ReceiverId, PatientId = r.PatientId, PrescriptionId = r.PrescriptionId,
            Status = (Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus)(int)r.Status, Iup = r.Iup, Nre = r.Nre, Note = r.Note,
            DataSetVersion = r.DataSetVersion, ProjectName = r.ProjectName, DateUpd = r.DateUpd, TimeLast = r.TimeLast,
            ConcessoSSN = r.ConcessoSSN, TitolareCF = r.TitolareCF, TitolareNome = r.TitolareNome,
            Printed = r.Printed, PrintedBySender = r.PrintedBySender, Info = r.Info
        };
    }
}
