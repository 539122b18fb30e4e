/*
 * Runs every read and write call of DbClass against a freshly reset database. It checks row
 * counts, single values, filled tables and data sets, each of these calls run only once, and the
 * results for rejected statements.
 */
using System.Data;
using Xunit;

namespace VELLAVO.Class.Tests
{
    public class DbTests
    {
        // DbClass 经数据库层的替代品读写 PostgreSQL：成功为 1，数据库拒绝的语句为 -1
        [Fact]
        public void ReadsAndWritesRows() => OutputDir.Run(GetType(), nameof(Rows));

        internal void Rows()
        {
            TestDb.Reset();
            var db = new DbClass();
            // One insert of two rows still returns 1, so the result is a success flag, not a row
            // count.
            Assert.Equal(1, db.PostRows("insert into MachineManger (machineid, host) values ('1', '127.0.0.1'), ('2', 'COM1')"));
            Assert.Equal(1, db.PostRow("update MachineManger set port = 5002 where machineid = '1'"));
            Assert.Equal(2, db.ReadRows("select * from MachineManger"));
            Assert.Equal("5002", db.GetStr("select port from MachineManger where machineid = '1'"));
            // GetStr returns an empty string when no row matches.
            Assert.Equal("", db.GetStr("select port from MachineManger where machineid = '3'"));
            Assert.Equal("COM1", db.ReadRows(new DataTable(), "select host from MachineManger order by machineid").Rows[1][0]);

            // 语句只执行一次：删除并返回的行不会被第二次执行吞掉
            DataSet ds = db.ReadRows(new DataSet(), "delete from MachineManger where machineid = '2' returning host");
            Assert.Equal("COM1", ds.Tables[0].Rows[0][0]);
            Assert.Equal(1, db.ReadRows("select * from MachineManger"));

            // Inserting machineid '1' a second time is rejected.
            Assert.Equal(-1, db.PostRows("insert into MachineManger (machineid) values ('1')"));
            // Setting State to null is rejected.
            Assert.Equal(-1, db.PostRow("update MachineManger set State = null"));
            Assert.Equal(-1, db.DeleteRows("delete from NoSuchTable"));
            // DeleteRows also gives 1 for an accepted delete, and the table is then empty.
            Assert.Equal(1, db.DeleteRows("delete from MachineManger"));
            Assert.Equal(0, db.ReadRows("select * from MachineManger"));
        }
    }
}
