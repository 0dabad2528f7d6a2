using System;
using System.IO;
using log4net;
using Npgsql;

namespace IXDENIA.DAL.Tests
{
    /// <summary>
    /// The factory's DataAccess for the shipped default connection, and a fresh SQLite file with
    /// the token and log tables.
    /// </summary>
    public class DataAccessFixture : IDisposable
    {
        public readonly IDataAccess DataAccess;
        public readonly string ConnectionString;
        public readonly string SQLiteFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
        public readonly string SQLiteString;

        public DataAccessFixture()
        {
            DataAccess = DataAccessFactory.Create(LogManager.GetLogger(typeof(DataAccessFixture)), ConnectionManager.Intance().DefaultConnection(ConnectionType.DataCenter));
            ConnectionString = DataAccess.CreateString();
            DataAccess.SQLiteManager.Create(SQLiteFile, "pw");
            SQLiteString = "Data Source=" + SQLiteFile + ";Password=pw";
            DataAccess.SQLiteManager.CreateToken(SQLiteString);
            DataAccess.SQLiteManager.CreateLogger(SQLiteString);
        }

        /// <summary>
        /// Runs a statement on the data center, its values as positional parameters.
        /// </summary>
        public void Sql(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, conn))
            {
                conn.Open();
                foreach (object value in values)
                {
                    command.Parameters.Add(new NpgsqlParameter { Value = value });
                }
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            File.Delete(SQLiteFile);
        }
    }
}
