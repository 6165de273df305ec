/*
 * Checks SysDatabase.Init and SQLiteHelper against the real cfg.db under BinDir/DB. Init must
 * build every table, reload settings into AppConfig, and upgrade an older schema without adding
 * columns twice. The helper must also save by key, query with parameters and create tables. Each
 * test begins with Fixture.FreshDatabase, which deletes the file and runs Init again.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using ObroVel;
using Xunit;

namespace Obrovel.Tests
{
    [Collection("app")]
    public class DatabaseTests
    {
        [Fact]
        public void InitCreatesEveryTableAndLoadsSettings()
        {
            Fixture.FreshDatabase();
            Assert.True(File.Exists(Path.Combine(Fixture.BinDir, "DB", "cfg.db")));
            foreach (var t in new[] { "Patient", "Treatment", "TreatmentFiles", "Printmodel", "SysParam", "Device", "TreatmentTemplate" })
                Assert.True(SQLiteHelper.ExistsTable(t), t);
            Assert.True(SQLiteHelper.ExistField("Treatment", "KndName"));
            Assert.True(SQLiteHelper.ExistField("Treatment", "RB8"));
            Assert.NotNull(SysDatabase.SysParam);
            Assert.NotNull(SysDatabase.Device);
            // A fresh database has no SysParam row, and PushType reads 0.
            Assert.Equal(0, AppConfig.PushType);

            SQLiteHelper.ExecuteNonQuery("insert into SysParam(Id, PushType) values(1, 1)");
            // Running Init again reloads settings from the row just inserted.
            SysDatabase.Init();
            Assert.Equal(1, AppConfig.PushType);
        }

        [Fact]
        public void InitUpgradesAnOlderDatabaseOnce()
        {
            Fixture.FreshDatabase();
            // Makes the database look older: a Treatment table with four columns, and no template
            // or device table.
            SQLiteHelper.ExecuteNonQuery("drop table Treatment; create table Treatment(Id bigint, PId bigint, Name nvarchar(40), CheckTime datetime, primary key(Id)); drop table TreatmentTemplate; drop table Device;");
            SysDatabase.Init();
            Assert.True(SQLiteHelper.ExistField("Treatment", "LT1"));
            Assert.True(SQLiteHelper.ExistField("Treatment", "RB8"));
            Assert.True(SQLiteHelper.ExistField("Treatment", "Knd"));
            Assert.True(SQLiteHelper.ExistsTable("TreatmentTemplate"));
            Assert.True(SQLiteHelper.ExistField("Device", "IsDefaultDevice"));
            var columns = SQLiteHelper.LoadDataTableFillSchema("Treatment").Columns.Count;
            // A second Init must add nothing, so the column count stays the same.
            SysDatabase.Init();
            Assert.Equal(columns, SQLiteHelper.LoadDataTableFillSchema("Treatment").Columns.Count);
        }

        [Fact]
        public void SaveOneDataTableInsertsAndUpdatesByKey()
        {
            Fixture.FreshDatabase();
            var dt = SQLiteHelper.LoadDataTableFillSchema("Patient");
            var dr = dt.NewRow();
            dr["Id"] = 7; dr["Name"] = "Ann"; dr["Mobil"] = "123";
            dt.Rows.Add(dr);
            Assert.True(SQLiteHelper.SaveOneDataTable(dt));
            dt.Rows[0]["Name"] = "Bea";
            // The second save finds key 7 and updates that row, so the query below finds one row
            // named Bea, not two rows.
            SQLiteHelper.SaveOneDataTable(dt);

            var found = SQLiteHelper.QueryTable("select * from Patient where Mobil=@m", new[] { new SQLiteParameter("@m", "123") }, "Patient");
            Assert.Single(found.Rows);
            Assert.Equal("Bea", found.Rows[0]["Name"]);
            // The third argument names the returned table.
            Assert.Equal("Patient", found.TableName);
            Assert.False(SQLiteHelper.ExistsTable("Nothing"));
            Assert.False(SQLiteHelper.ExistField("Nothing", "Id"));

            var pair = new DataTable("Pair");
            // A key made of two columns, which CreateTable must also accept.
            pair.PrimaryKey = new[] { pair.Columns.Add("A", typeof(long)), pair.Columns.Add("B", typeof(long)) };
            Assert.True(SQLiteHelper.CreateTable(pair));
        }
    }
}
