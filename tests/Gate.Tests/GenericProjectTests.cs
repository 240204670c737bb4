using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Beans;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Gate;
using Eu.Teltaza.MilleCommons.Beans;
using MilleBridge.Queue;
using Npgsql;
using Utility;
using Xunit;

namespace Gate.Tests
{
    public class GenericProjectTests
    {
        // The host program as the gate sees it: only its logged user.
        private class Host : RealProxy
        {
            private readonly User user;

            public Host(User user) : base(typeof(IMillewin)) { this.user = user; }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_User" ? user : null, null, 0, call.LogicalCallContext, call);
            }
        }

        // A queued row with no parameters has no secondary projects; the generic gate still sends it.
        [Fact]
        public void SendPrescription_RowWithoutParametersIsSent()
        {
            const string clean = "DELETE FROM app_queue WHERE prescription_id = 'GTG0001'";
            var backEnd = new BackEndConnectionsParams { HostName = "127.0.0.1", PortNumber = "5432", DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin" };
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new NpgsqlCommand(clean, cnn))
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
                try
                {
                    QueueRow row;
                    using (var dao = new AdoQueueDao(backEnd.CloneToDbConnectionParams()))
                        row = dao.FindById(dao.Push(new QueueRow
                        {
                            Id = System.Guid.NewGuid().ToString(), ProjectName = "VENETO", SenderId = "P0A1B2C", ReceiverId = "P0A1B2C", PatientId = "GTG0000000000000000001",
                            PrescriptionId = "GTG0001", DataSetVersion = "2.0", Iup = "", PrintedBySender = true, Status = PrescriptionStatus.Accodata,
                        }).Id);
                    var glb = new GateParameters();
                    glb.AddParameter("datamanager", new Host(new User { IdMw = new IdMwUser("P0A1B2C"), Tipo = TipoUtente.Medico }).GetTransparentProxy());
                    glb.AddParameter("backEnd", backEnd);

                    ProjectsFactory.GetProject("VENETO").SendPrescription(row, ref glb, false);

                    Assert.Equal(PrescriptionStatus.SENT, row.Status);
                }
                finally
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
