using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Hl7.Fhir.Model;
using Microsoft.Win32;
using Npgsql;
using PCS;
using Xunit;

namespace Queue.Tests
{
    /// <summary>
    /// 210 job 5: the PAI and PCS ids the gates (137, 170) and the PAI plug-in (209) read through CorePCS, from the
    /// host database that QueueJobsTests' registry DSN names.
    /// </summary>
    public class PcsTests
    {
        readonly string patient = "PCS" + Guid.NewGuid().ToString("N").Substring(0, 19);
        const string Doctor = "MEDICOPCS0000000000001";

        static PcsTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(QueueJobsTests).TypeHandle);
        }

        static void Sql(string sql, params (string, object)[] values)
        {
            using (var c = new NpgsqlConnection(QueueJobsTests.Db.ConnectionString()))
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                foreach (var (name, value) in values)
                    cmd.Parameters.AddWithValue(name, value);
                cmd.ExecuteNonQuery();
            }
        }

        // The GPG gateway (GpcProxy's "PCS_PageWrapper.resources" address), answering each request with the next reply.
        static HttpListener Gateway(params string[] replies)
        {
            const string Url = "http://127.0.0.1:18961/";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus"))
                key.SetValue("PCS_PageWrapper.resources", Url);
            var listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                foreach (string reply in replies)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.ContentType = "application/xml";
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static GpcProxy Gpc()
        {
            var medico = new Beans.User { RrsnetUsername = "pcs", RrsnetPassword = Convert.ToBase64String(Encoding.UTF8.GetBytes("segreta")) };
            return new GpcProxy(medico, log4net.LogManager.GetLogger(typeof(PcsTests)));
        }

        [Fact]
        public void GetPaiIdReturnsThePatientsStoredPaiOption()
        {
            Sql("INSERT INTO paz_opzioni (codice, opzione, valore) VALUES (@c, 'PAI', 'PAI-7')", ("c", patient));

            Assert.Equal("PAI-7", new CorePCS().GetPaiId(patient, Doctor));
        }

        // With no option yet, the context id of the patient's "pcs" attachment is returned and kept as the option.
        [Fact]
        public void GetPcsIdCopiesTheAttachmentsContextIdIntoTheOption()
        {
            Sql("INSERT INTO cart_immagini (codice, rowid, numero, tabella, tipo, dati) VALUES (@c, 'pcs', 0, 'pcs', 'testo', @d)",
                ("c", patient), ("d", "{\"ContextID\":\"CTX-9\"}"));

            Assert.Equal("CTX-9", new CorePCS().GetPcsId(patient, Doctor));
            Sql("DELETE FROM cart_immagini WHERE codice = @c", ("c", patient));
            Assert.Equal("CTX-9", new CorePCS().GetPcsId(patient, Doctor));
        }

        // GPG pull (GpcProxy, as CorePCS reads the care plans): a message with an empty or unreadable payload is
        // pulled with the others, each message giving its care plan.
        [Fact]
        public void PullFromServerKeepsEveryMessageBesideOneWithABadPayload()
        {
            string[] replies =
            {
                "<pdtaMessaggi><pdtaMessaggio><pdtaCodFiscale>RSSMRA80A01H501U</pdtaCodFiscale><pdtaBlob></pdtaBlob></pdtaMessaggio>" +
                "<pdtaMessaggio><pdtaCodFiscale>BNCLRA75B42F205X</pdtaCodFiscale><pdtaBlob>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("non xml")) + "</pdtaBlob></pdtaMessaggio>" +
                "<pdtaMessaggio><pdtaCodFiscale>VRDLGU70A01H501X</pdtaCodFiscale><pdtaBlob>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("<ALTRO/>")) + "</pdtaBlob></pdtaMessaggio></pdtaMessaggi>",
                "<pdtaMessaggi/>",
            };
            using (Gateway(replies))
            {
                Bundle bundle = Gpc().PullFromServer("MDCPCS80A01H501U");

                Assert.Equal(new[] { "RSSMRA80A01H501U", "BNCLRA75B42F205X", "VRDLGU70A01H501X" },
                    bundle.Entry.Select(e => e.Resource).OfType<CarePlan>().Select(c => c.Subject.Reference));
            }
        }

        // A prescription's priority code (PAI plug-in) reaches a medication request of the care plan with the meaning
        // it has for a procedure: U (urgent) is Stat, B (short-term) Asap.
        [Fact]
        public void UpdatePaiGivesAMedicationThePriorityOfItsCode()
        {
            Sql("INSERT INTO pazienti (codice, cognome, nome, codice_fiscale) VALUES (@c, 'ROSSI', 'LUCIA', 'RSSLCU80A41H501Y'); INSERT INTO nos_002 (codice) VALUES (@c)", ("c", patient));
            Sql("INSERT INTO cart_immagini (codice, rowid, numero, tabella, tipo, dati) VALUES (@c, 'pcs', 0, 'pcs', 'testo', @d)", ("c", patient),
                ("d", "{\"ExternalData\":\"<PRESCRIZIONI_REQUEST><anagraficaAssistito><prestazione><RIF_CM_PRESTAZIONE>X</RIF_CM_PRESTAZIONE></prestazione></anagraficaAssistito></PRESCRIZIONI_REQUEST>\"}"));
            // GpcProxy finds a resource in the bundle by its location less the type name and a separator, a hidden string (empty here).
            var urgent = new MedicationRequest { Id = "/M1" };
            var shortTerm = new MedicationRequest { Id = "/M2" };
            var bundle = new Bundle();
            foreach (Resource resource in new Resource[] { new Patient { Id = patient }, new CarePlan { Id = "/P1" }, urgent, shortTerm })
                bundle.Entry.Add(new Bundle.EntryComponent { Resource = resource });
            var pcs = new CorePCS();

            using (Gateway("OK"))
            {
                typeof(CorePCS).GetField("proxy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(pcs, Gpc());
                Assert.True(pcs.UpdatePAI("P1", new System.Collections.Generic.Dictionary<string, PCS.Interfaces.ReturningValues>
                {
                    { "MedicationRequest/M1", new PCS.Interfaces.ReturningValues { NreCode = "NRE1", CodPriorità = "U" } },
                    { "MedicationRequest/M2", new PCS.Interfaces.ReturningValues { NreCode = "NRE2", CodPriorità = "B" } },
                }, bundle));
            }

            Assert.Equal(RequestPriority.Stat, urgent.Priority);
            Assert.Equal(RequestPriority.Asap, shortTerm.Priority);
        }
    }
}
