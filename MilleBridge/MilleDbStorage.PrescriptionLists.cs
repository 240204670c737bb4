using System.Collections.Generic;
using System.Linq;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using MilleBridge.DBModel;

namespace MilleBridge
{
    /// <summary>
    /// The NORVATEC server's prescription lists (162): the queue rows a doctor received (receiver_id)
    /// in a status, counted or read with the prescriptions, their lines, exams, rehabilitations,
    /// therapies and patients. Dataset 0 means every dataset version, any other the rows whose
    /// version starts with it ("2" for "2.0", "2.1"...).
    /// </summary>
    public partial class MilleDbStorage
    {
        private const string PrescrizioniWhere = " FROM app_queue WHERE receiver_id = @c AND status::text = @s AND (@d = 0 OR split_part(dataset_version, '.', 1) = @d::text)";

        public List<app_queue_light> app_queue_light { get; private set; } = new List<app_queue_light>();
        public List<cart_impegnative> cart_impegnative { get; private set; } = new List<cart_impegnative>();
        public List<cart_righe_impegnative> cart_righe_impegnative { get; private set; } = new List<cart_righe_impegnative>();
        public List<cart_accert> cart_accert { get; private set; } = new List<cart_accert>();
        public List<cart_riabil> cart_riabil { get; private set; } = new List<cart_riabil>();
        public List<cart_terap> cart_terap { get; private set; } = new List<cart_terap>();
        public List<pazienti> pazienti { get; private set; } = new List<pazienti>();
        public List<pazienti_nos02> nos021 { get; private set; } = new List<pazienti_nos02>();

        public int CountPrescrizioni(string codice, string status, int dataset)
        {
            return System.Convert.ToInt32(Scalar("SELECT count(*)" + PrescrizioniWhere, P("c", codice), P("s", status), P("d", dataset)));
        }

        /// <summary>The count of each status of a list ("0,1,8" or "0|1|8").</summary>
        public Dictionary<int, int> MultiCountPrescrizioni(string codice, string status, int dataset)
        {
            return status.Split(',', '|').Select(s => s.Trim()).Where(s => s.Length > 0).Distinct()
                .ToDictionary(int.Parse, s => CountPrescrizioni(codice, s, dataset));
        }

        /// <summary>
        /// Reads at most limit queue rows (oldest first) with their clinical rows into the lists
        /// above; with update, the rows read then take newStatus.
        /// </summary>
        public void FRecuperaPrescrizioni(string codice, string status, int limit, bool update, int dataset, string newStatus)
        {
            app_queue_light = Query<app_queue_light>("SELECT id, patient_id, prescription_id, dataset_version, status, info, data_ext" + PrescrizioniWhere + " ORDER BY time_last LIMIT @l",
                P("c", codice), P("s", status), P("d", dataset), P("l", limit));
            // The queue keeps the ids in hex or in plain text; the clinical tables in plain text.
            var imps = app_queue_light.Select(q => q.prescription_id.Length == 7 ? q.prescription_id : q.prescription_id.esa2string()).ToArray();
            var pazs = app_queue_light.Select(q => q.patient_id.Length == 22 ? q.patient_id : q.patient_id.esa2string()).Distinct().ToArray();
            cart_impegnative = Query<cart_impegnative>("SELECT * FROM cart_impegnative WHERE rowid = ANY(@r)", P("r", imps));
            cart_righe_impegnative = Query<cart_righe_impegnative>("SELECT * FROM cart_righe_impegnative WHERE rowid_imp = ANY(@r)", P("r", imps));
            var tars = cart_righe_impegnative.Select(r => r.rowid_tar).ToArray();
            cart_accert = Query<cart_accert>("SELECT * FROM cart_accert WHERE rowid = ANY(@r)", P("r", tars));
            cart_riabil = Query<cart_riabil>("SELECT * FROM cart_riabil WHERE rowid = ANY(@r)", P("r", tars));
            cart_terap = Query<cart_terap>("SELECT * FROM cart_terap WHERE rowid = ANY(@r)", P("r", tars));
            pazienti = Query<pazienti>("SELECT * FROM pazienti WHERE codice = ANY(@p)", P("p", pazs));
            nos021 = LoadPatientsInfoFromIdentifiers(pazs.ToList());
            if (update && app_queue_light.Count > 0)
                Execute("UPDATE app_queue SET status = @n::integer, time_last = now() WHERE id = ANY(@ids)", P("n", newStatus), P("ids", app_queue_light.Select(q => q.id).ToArray()));
        }
    }
}
