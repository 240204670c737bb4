using System;
using System.IO;
using LACN;
using System.Data.Common;
using Xunit;

namespace Certificates.Tests
{
    public class CapManagerTests
    {
        [Fact]
        public void PostcodesAreLookedUpByTownInCapDb()
        {
            string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cap.db");
            File.Delete(db);
            using (DbConnection conn = DbProviderFactories.GetFactory("System.Data.SQLite").CreateConnection())
            {
                conn.ConnectionString = "Data Source=" + db + ";Version=3;";
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "CREATE TABLE tab_cap (capi_cap TEXT, comu_cap TEXT, com2_cap TEXT, prov_cap TEXT);" +
                        "INSERT INTO tab_cap VALUES ('00199','ROMA',NULL,'RM'),('00118','ROMA',NULL,'RM'),('00118','CIAMPINO','ROMA','RM'),('20121','MILANO',NULL,'MI');";
                    cmd.ExecuteNonQuery();
                }
            }
            using (var cm = new CapManager())
            {
                // a town also matches as second name (Ciampino, ROMA); the list is sorted by postcode
                Assert.Equal(new[] { "00118", "00118", "00199" }, cm.GetCapList("Roma").ConvertAll(c => c.Id).ToArray());
                Assert.True(cm.CapIsValid("milano", "20121"));
                Assert.False(cm.CapIsValid("milano", "00199"));
            }
        }
    }
}
