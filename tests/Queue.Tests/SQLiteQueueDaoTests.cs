using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Beans;
using Elvetia.Queue.Consumer.Dao;
using Xunit;

namespace Queue.Tests
{
    public class SQLiteQueueDaoTests
    {
        // The provider the DAO asks for ("System.Data.SQLite") is Mono's Mono.Data.Sqlite, registered
        // under that name in the programs' config; the tests name Mono's provider directly.
        private static SQLiteQueueDao NewQueue(out string file)
        {
            file = Path.Combine(Path.GetTempPath(), "queue_" + Guid.NewGuid().ToString("N") + ".db3");
            var dao = new SQLiteQueueDao("Mono.Data.Sqlite", "Data Source=" + file + ";Version=3;");
            dao.CheckDb();
            return dao;
        }

        private static QueueEntry Entry(string status, string type, DateTime? upd) => new QueueEntry
        {
            Status = status, RecordType = type, DateUpd = upd, UserIdMw = new IdMwUser("ABC1234"), ProjectName = "DOGE", Data = "d",
        };

        [Fact]
        public void EntriesAreStoredUpdatedAndKeepTheirResponseHistory()
        {
            using (IQueueDao dao = NewQueue(out _))
            {
                var e = dao.Create(Entry("N", "R", DateTime.Now));
                e.Status = "W";
                e.Response = "first";
                dao.Update(e);
                dao.UpdateHistory(e);
                e.Status = "S";
                e.Response = "second";
                dao.Update(e);
                dao.UpdateHistory(e);

                var read = dao.Get(e.Id);
                Assert.Equal("S", read.Status);
                Assert.Equal("ABC1234", read.UserIdMw.IdStr);
                Assert.Equal(new[] { "first", "second" }, dao.GetRHEntry(e.Id).Select(h => h.Response).OrderBy(r => r));
                Assert.Equal(1, dao.GetCount(new List<string> { "S" }, new List<IdMwUser> { new IdMwUser("ABC1234") }, new List<string> { "R" }));
                // Two open ends (MinValue) set no date bound.
                Assert.Contains(dao.Get(null, null, null, null, null, null, new List<DateTime> { DateTime.MinValue, DateTime.MinValue }, null), q => q.Id == e.Id);
            }
        }

        [Fact]
        public void CompactingRemovesOnlyOldSentAndWarnedEntriesOfTheType()
        {
            // What Queue.Compatta.Db does: Delete("X", sent, warning, not error, 7 days) then Vacuum.
            using (IQueueDao dao = NewQueue(out var file))
            {
                var oldSent = dao.Create(Entry("S", "X", DateTime.Now.AddDays(-10)));
                var oldWarned = dao.Create(Entry("W", "X", DateTime.Now.AddDays(-10)));
                var oldError = dao.Create(Entry("E", "X", DateTime.Now.AddDays(-10)));
                var recentSent = dao.Create(Entry("S", "X", DateTime.Now));
                var oldOtherType = dao.Create(Entry("S", "R", DateTime.Now.AddDays(-10)));

                dao.Delete("X", true, true, false, 7);
                dao.Vacuum();

                Assert.Null(dao.Get(oldSent.Id));
                Assert.Null(dao.Get(oldWarned.Id));
                Assert.NotNull(dao.Get(oldError.Id));
                Assert.NotNull(dao.Get(recentSent.Id));
                Assert.NotNull(dao.Get(oldOtherType.Id));
            }
        }
    }
}
