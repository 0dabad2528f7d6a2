/*
 * Sets up and maintains the local SQLite files that hold tokens and call logs: creating a
 * password-keyed file, rekeying it, creating the Token and Logger tables, checking that a key
 * opens a file, purging expired tokens and adding columns. Each method that takes a connection
 * string builds a fresh connection from it and lets DbHelper open and close it; AddColumn and
 * GetSchemaTable instead use the caller's transaction or open connection. Create must run before
 * the table methods. ChangePassword clears the pool so that later opens cannot reuse a connection
 * keyed with the old password.
 */
using System;
using System.Data;
using System.Data.Common;
using IXDENIA.DAL.Cinemas;
using Microsoft.Data.Sqlite;

namespace IXDENIA.DAL.PostgreSQL.Cinemas
{
    public class SQLiteManager : ISQLiteManager
    {
        /// <summary>
        /// Create does not remove an existing file at dbFile; the example deletes the file first
        /// when it wants a fresh one.
        /// </summary>
        public void Create(string dbFile, string passWord)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dbFile;
            builder.Password = passWord;
            // Writing the header creates the file's first page, keyed by the password.
            DbHelper.Execute(new SqliteConnection(builder.ConnectionString), "PRAGMA user_version = 0");
        }

        public void ChangePassword(string connstring, string passWord)
        {
            using (SqliteConnection conn = new SqliteConnection(connstring))
            {
                conn.Open();
                // PRAGMA takes no parameters, so the new key is quoted by SQLite itself.
                string quoted = (string)DbHelper.Command(conn, null, "SELECT quote(@p0)", passWord).ExecuteScalar();
                DbHelper.Command(conn, null, "PRAGMA rekey = " + quoted).ExecuteNonQuery();
                // Pooled connections are still open with the old key.
                SqliteConnection.ClearPool(conn);
            }
        }

        /// <summary>
        /// IF NOT EXISTS lets this run again without error, and Id INTEGER PRIMARY KEY makes SQLite
        /// assign Id when AddToken leaves it out.
        /// </summary>
        public void CreateToken(string connstring)
        {
            DbHelper.Execute(new SqliteConnection(connstring), "CREATE TABLE IF NOT EXISTS Token (Id INTEGER PRIMARY KEY, Key TEXT, BookingId TEXT, OrderNo TEXT, FunctionCode TEXT, Token TEXT, UserId TEXT, OverTime DATETIME)");
        }

        public void CreateLogger(string connstring)
        {
            DbHelper.Execute(new SqliteConnection(connstring), "CREATE TABLE IF NOT EXISTS Logger (Id TEXT, LocationCd TEXT, OrderNo TEXT, Token TEXT, FunctionName TEXT, Input TEXT, Output TEXT)");
        }

        /// <summary>
        /// A wrong password surfaces here as a SqliteException, which the tests rely on.
        /// </summary>
        public void CheckOpen(string connstring)
        {
            // The key is checked on the first read, so an open alone proves nothing.
            DbHelper.Scalar(new SqliteConnection(connstring), "SELECT COUNT(*) FROM sqlite_master");
        }

        /// <summary>
        /// Removes every token whose OverTime is at or before the local time now; GetToken uses the
        /// strict opposite test (OverTime &gt; now), so at any moment a row is either returned by
        /// GetToken or removed here, never both.
        /// </summary>
        public void CleanStaleToken(string connstring)
        {
            DbHelper.Execute(new SqliteConnection(connstring), "DELETE FROM Token WHERE OverTime <= @p0", DateTime.Now);
        }

        /// <summary>
        /// Runs on the caller's transaction, which the caller commits; the four arguments are
        /// spliced into the text, so (Logger, LogTime, TEXT, NULL) gives ALTER TABLE Logger ADD
        /// COLUMN LogTime TEXT NULL.
        /// </summary>
        public void AddColumn(DbTransaction tran, string table, string columnName, string type, string attribute)
        {
            DbHelper.Execute(tran, String.Format("ALTER TABLE {0} ADD COLUMN {1} {2} {3}", table, columnName, type, attribute));
        }

        public DataTable GetSchemaTable(DbConnection connection, string table)
        {
            // SchemaOnly returns column metadata without fetching rows, and KeyInfo adds key
            // information; the caller must pass an open connection and keeps ownership of it.
            using (DbDataReader reader = DbHelper.Command(connection, null, "SELECT * FROM " + table).ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
            {
                return reader.GetSchemaTable();
            }
        }
    }
}
