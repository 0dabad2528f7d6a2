/*
 * Checks the SQLite side of the data access against a file supplied by DataAccessFixture. It
 * checks that a password keys the file and can be changed, that tokens are found only before they
 * expire and can be updated, queried by date and purged, and that a log row can be written and a
 * column added. The token test counts rows with Single, so it expects the shared Token table to
 * hold only the rows it inserts.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using IXDENIA.DAL.Cinemas;
using Microsoft.Data.Sqlite;
using Xunit;

namespace IXDENIA.DAL.Tests
{
    public class CinemaTests : IClassFixture<DataAccessFixture>
    {
        private readonly DataAccessFixture fixture;
        private readonly IDataAccess dataAccess;

        public CinemaTests(DataAccessFixture fixture)
        {
            this.fixture = fixture;
            dataAccess = fixture.DataAccess;
        }

        [Fact]
        public void KeysTheLocalFileWithItsPassword()
        {
            ISQLiteManager manager = dataAccess.SQLiteManager;
            // Uses a separate file beside the fixture's, so rekeying leaves the shared database
            // alone.
            string file = fixture.SQLiteFile + ".rekey";
            string oldString = "Data Source=" + file + ";Password=old", newString = "Data Source=" + file + ";Password=new";
            try
            {
                manager.Create(file, "old");
                manager.CheckOpen(oldString);
                // A wrong password fails on the first read inside CheckOpen.
                Assert.Throws<SqliteException>(() => manager.CheckOpen(newString));

                manager.ChangePassword(oldString, "new");
                manager.CheckOpen(newString);
                // After the rekey and pool clearing, the old password is refused.
                Assert.Throws<SqliteException>(() => manager.CheckOpen(oldString));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void KeepsTokensUntilTheyExpire()
        {
            ITokenDAL tokens = dataAccess.TokenDAL;
            string db = fixture.SQLiteString;
            DateTime yesterday = DateTime.Today.AddDays(-1), tomorrow = DateTime.Today.AddDays(1);
            // K1 expires late tomorrow, so it is live and falls inside tomorrow's date range.
            Assert.True(tokens.AddToken(db, "K1", "B1", "O1", "F1", "T1", "U1", tomorrow.AddHours(23)));
            // K2 expired at yesterday's midnight and has no UserId, so GetToken skips it, but the
            // date query and GetNullUserId still find it.
            Assert.True(tokens.AddToken(db, "K2", "B2", "O2", "F1", "T2", null, yesterday));

            Assert.Equal("T1", tokens.GetToken(db, "K1", "F1").Token);
            // Same key with another function code finds no match.
            Assert.Null(tokens.GetToken(db, "K1", "F2"));
            Assert.Null(tokens.GetToken(db, "K2", "F1"));

            Assert.True(tokens.UpdateToken(db, "K1", "B9", "O9"));
            Assert.Equal("B9", tokens.GetBookingId(db, "O9", "U1"));
            // UpdateToken replaced the order number, so the old one finds no row.
            Assert.Null(tokens.GetBookingId(db, "O1", "U1"));
            // Begin and end on the same day still match, because the end is widened to the next
            // midnight.
            Assert.Equal("K1", Assert.Single(tokens.GetBookingIdByDate(db, tomorrow.ToString("yyyy-MM-dd"), tomorrow.ToString("yyyy-MM-dd"))).Key);
            // Yesterday through tomorrow covers both tokens, expired or not.
            Assert.Equal(2, tokens.GetBookingIdByDate(db, yesterday.ToString("yyyy-MM-dd"), tomorrow.ToString("yyyy-MM-dd")).Count);

            // Only K2 has a NULL UserId.
            string id = Assert.Single(tokens.GetNullUserId(db));
            using (SqliteConnection conn = new SqliteConnection(db))
            {
                conn.Open();
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    // The update runs on the caller's transaction and is committed on the next
                    // line.
                    Assert.True(tokens.UpdateTokenById(trans, id, "U2"));
                    trans.Commit();
                }
            }
            Assert.Empty(tokens.GetNullUserId(db));

            // Removes K2, whose OverTime has passed, and leaves only K1.
            dataAccess.SQLiteManager.CleanStaleToken(db);
            Assert.Equal("K1", Assert.Single(tokens.GetBookingIdByDate(db, yesterday.ToString("yyyy-MM-dd"), tomorrow.ToString("yyyy-MM-dd"))).Key);
            Assert.True(tokens.DeleteToken(db, "K1"));
            // A second delete finds no row and reports false.
            Assert.False(tokens.DeleteToken(db, "K1"));
        }

        [Fact]
        public void WritesTheCallLogAndAddsAColumn()
        {
            Assert.True(dataAccess.LoggerDAL.AddLog(fixture.SQLiteString, "1", "C001", "O1", "T1", "Book", "{}", "ok"));
            using (SqliteConnection conn = new SqliteConnection(fixture.SQLiteString))
            {
                conn.Open();
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    // Adds LogTime inside a committed transaction; GetSchemaTable then reads the
                    // column list on the same open connection.
                    dataAccess.SQLiteManager.AddColumn(trans, "Logger", "LogTime", "TEXT", "NULL");
                    trans.Commit();
                }
                DataTable schema = dataAccess.SQLiteManager.GetSchemaTable(conn, "Logger");
                // ColumnName is the schema-table column that holds each column's name.
                Assert.Contains(schema.Rows.Cast<DataRow>(), row => (string)row["ColumnName"] == "LogTime");
            }
        }
    }
}
