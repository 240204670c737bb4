using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Commons;
using MilleBridge.Queue;
using MilleBridge.QueueAdapter;
using Utility;
using Xunit;

namespace MilleBridge.Tests
{
    public class QueueTests
    {
        private static readonly DBConnectionParams Db = MilleBridgeTests.Db;
        private readonly IdMwUser _user = new IdMwUser("U" + MilleBridgeUtility.getUid(6));

        private QueueEntry Entry(string status, string type, DateTime? upd = null) => new QueueEntry
        {
            Status = status, RecordType = type, UserIdMw = _user, ProjectName = "P1", DateUpd = upd, Data = "d",
        };

        [Fact]
        public void QueueConsumerDao_StoresEntriesAndFiltersThem()
        {
            using (var dao = new QueueConsumerDao(Db))
            {
                var e = dao.Create(Entry("N", "A"));
                e.Response = "ok";
                e.Status = "S";
                dao.Update(e);
                dao.Create(Entry("E", "B"));
                dao.Create(Entry("N", "C"));
                Assert.Equal("ok", dao.Get(e.Id).Response);

                var users = new List<IdMwUser> { _user };
                Assert.Equal(new[] { "B", "C" }, dao.Get(null, new List<string> { "!S" }, null, users, null, new List<string> { "q_type desc" }).Select(x => x.RecordType).Reverse());
                Assert.Equal(2, dao.GetCount(new List<string> { "S", "E" }, users, null));
                Assert.Equal(1, dao.GetCount(null, users, new List<string> { "!A", "!B" }));
            }
        }

        [Fact]
        public void QueueConsumerDao_DeletesOnlyOldFlaggedEntriesAndTheirHistory()
        {
            using (var dao = new QueueConsumerDao(Db))
            {
                var oldSent = dao.Create(Entry("S", "X", DateTime.Today.AddDays(-10)));
                dao.UpdateHistory(oldSent);
                var oldNew = dao.Create(Entry("N", "X", DateTime.Today.AddDays(-10)));
                var recentSent = dao.Create(Entry("S", "X", DateTime.Today));

                dao.Delete(_user.IdEsa, "X", "P1", true, false, false, 7);

                Assert.Null(dao.Get(oldSent.Id));
                Assert.NotNull(dao.Get(oldNew.Id));
                Assert.NotNull(dao.Get(recentSent.Id));
                var storage = new MilleDbStorage(Db);
                Assert.Null(storage.ScalarExecute("select id from response_history where parent = '" + oldSent.Id + "'"));
            }
        }

        [Fact]
        public void SyncQueueDao_PopTakesOldestWaitingRowUntilReset()
        {
            using (var dao = new SyncQueueDao(Db))
            {
                var first = dao.Put(new SyncQueue { UserId = _user.IdEsa, Type = "P", PatientId = "p1" });
                dao.Put(new SyncQueue { UserId = _user.IdEsa, Type = "P", PatientId = "p2" });

                Assert.Equal(first.Id, dao.Pop(_user).Id);
                Assert.Equal("p2", dao.Pop(_user).PatientId);
                Assert.Null(dao.Pop(_user));

                dao.Reset(_user.IdEsa);
                Assert.Equal(first.Id, dao.Pop(_user).Id);
                Assert.True(dao.Delete(first.Id));
                Assert.Single(dao.GetList(_user));
            }
        }
    }
}
