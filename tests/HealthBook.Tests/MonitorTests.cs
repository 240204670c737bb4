using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Beans;
using MilleBridge.Adapter;
using Npgsql;
using Utility;
using Xunit;

namespace HealthBook.Tests
{
    /// <summary>The pending requests monitor (130): a patient's request sent from the app shows under the doctor in the tree and opens in panelPendenze.</summary>
    public class MonitorTests
    {
        [Fact]
        public void PatientRequest_ShowsInTheTree_AndOpensInPanelPendenze()
        {
            var db = new DBConnectionParams { HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin" };
            string uid = "M" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper(), cfMedico = "CF" + uid, cfPaziente = "P" + Guid.NewGuid().ToString("N").Substring(0, 15).ToUpper();
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new NpgsqlCommand("INSERT INTO users (userid, cognomeuser, nomeuser, nomepass, ut_cf, tipo_utente) VALUES (@u, 'Rossi', 'Mario', @u, @c, 'X')", cnn))
            {
                cnn.Open();
                cmd.Parameters.AddWithValue("u", uid);
                cmd.Parameters.AddWithValue("c", cfMedico);
                cmd.ExecuteNonQuery();
            }
            using (var api = new MyHealthBookApi.HealthBookApiStub("http://127.0.0.1:18134/"))
            using (new SalutePersonale(db))   // the COM object the host creates first sets up the health-book log
            {
                new MyHealthBook.Client.HealthBookClient(api.BaseUrl, 10000).SetDoctor(new MyHealthBook.Web.Api.Dto.DoctorDto2 { CodiceFiscale = cfMedico, Username = uid, Password = "pw", Permessi = new System.Collections.Generic.List<MyHealthBook.Web.Api.Dto.Permesso> { new MyHealthBook.Web.Api.Dto.Permesso { Nome = MyHealthBook.Web.Api.Dto.Permesso.ricette } } }, "key", "secret");
                var medico = (User)new UserAdapter(db).GetUserFromId(uid);
                var auth = new MMGAuthentication(api.BaseUrl, medico, 10000, null);
                auth.JwtToken = auth.GetJwtToken(uid, "pw");
                new MMGCrud().setPatientToChangePermessi(auth, new MyHealthBook.Web.Api.Dto.PatientDto4 { CodiceFiscale = cfPaziente, Cognome = "Verdi", Nome = "Ada" });
                using (var app = new WebClient { Headers = { [HttpRequestHeader.ContentType] = "application/json" } })
                    app.UploadString(api.BaseUrl + "api/app/request", "{\"Paziente\":\"" + cfPaziente + "\",\"TipoRisposta\":3,\"Testo\":\"Ricetta\",\"MINSAN\":\"999\",\"FARMACO\":\"TACHIPIRINA\",\"Confezioni\":2}");
                SalutePersonale._mmgAuthList[cfMedico] = auth;   // the doctor's sign-in, as the single sign-on leaves it
                var millewin = new DAO.Millewin.Millewin();
                millewin.Connetti("TEST", "PridaDex", medico, db);

                using (var monitor = new frmMonitorSalutePersonale(millewin))
                {
                    monitor.Show();
                    var tree = (TreeView)monitor.Controls.Find("tvPazienti", true)[0];
                    Assert.Equal(new[] { "Rossi Mario (1)", "Verdi Ada (1)", "Richieste prescrizioni (1)" },
                        new[] { tree.Nodes[0].Text, tree.Nodes[0].Nodes[0].Text, tree.Nodes[0].Nodes[0].Nodes[0].Text });
                    Assert.Equal(1, monitor.PendenzeTotali);

                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                    var grid = (DataGridView)monitor.Controls.Find("dataGridView_pendenze", true)[0];
                    Assert.Equal("TACHIPIRINA", ((MyHealthBook.Web.Api.Dto.PrescriptionRequest)grid.Rows[0].DataBoundItem).FARMACO);
                }
            }
        }

        // The host's session, signed in as a doctor.
        private class DoctorSession : RealProxy
        {
            public DoctorSession() : base(typeof(Elvetia.Millewin.Contract.IMillewin)) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_User" ? new User { Tipo = Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico } : null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void PermissionsDialog_EnablesConfirmOnlyOnceTheDoctorChangesASetting()
        {
            var permessi = new List<MyHealthBook.Web.Api.Dto.Permesso> { new MyHealthBook.Web.Api.Dto.Permesso("RICETTE"), new MyHealthBook.Web.Api.Dto.Permesso("AVVIO"), new MyHealthBook.Web.Api.Dto.Permesso("CICLO900") };
            using (var frm = new HealthBook.Forms.frmPermessiUtente((Elvetia.Millewin.Contract.IMillewin)new DoctorSession().GetTransparentProxy(), false, false) { PermessiMedico = permessi })
            {
                frm.Show();
                var conferma = (Button)frm.Controls.Find("btnConferma", true)[0];
                Assert.False(conferma.Enabled);

                ((CheckBox)frm.Controls.Find("chk_singolo_paziente", true)[0]).Checked = true;
                Assert.True(conferma.Enabled);
            }
        }
    }
}
