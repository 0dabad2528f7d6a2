/*
 * Binds the data-center interfaces to PostgreSQL and the token, log and file-management interfaces
 * to SQLite behind one IDataAccess. The connection info passed in builds the Npgsql connection
 * string that callers hand to the data-center DAL methods, while the SQLite DALs receive file
 * connection strings from the caller. Each DAL is created once, together with its DataAccess, and
 * exposed through a get-only property.
 */
using System;
using System.Data.Common;
using IXDENIA.DAL.Cinemas;
using IXDENIA.DAL.DataCenter;
using IXDENIA.DAL.PostgreSQL.Cinemas;
using IXDENIA.DAL.PostgreSQL.DataCenter;
using log4net;
using Npgsql;

namespace IXDENIA.DAL.PostgreSQL
{
    /// <summary>
    /// PostgreSQL数据访问层: the data center on PostgreSQL, tokens and logs in local SQLite files.
    /// </summary>
    public class DataAccess : IDataAccess
    {
        private readonly IConnectionInfo connection;

        public DataAccess(ILog log, IConnectionInfo connection)
        {
            this.connection = connection;
        }

        public string CreateString()
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            builder.Host = connection.Host;
            // Port is held as text and parsed here, so a non-numeric value throws when the string
            // is built.
            builder.Port = Int32.Parse(connection.Port);
            builder.Database = connection.Database;
            builder.Username = connection.User;
            builder.Password = connection.Password;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Returns an unopened connection; the caller opens and disposes it.
        /// </summary>
        public DbConnection CreateConnection()
        {
            return new NpgsqlConnection(CreateString());
        }

        public IGlobalSysDAL GlobalSysDAL { get; } = new GlobalSysDAL();
        public IHallDAL HallDAL { get; } = new HallDAL();
        public IIbtDAL IbtDAL { get; } = new IbtDAL();
        public ISectionDAL SectionDAL { get; } = new SectionDAL();
        public IShowDAL ShowDAL { get; } = new ShowDAL();
        public ISettingDAL SettingDAL { get; } = new SettingDAL();
        public ISelectDsnDAL SelectDsnDAL { get; } = new SelectDsnDAL();
        public ITokenDAL TokenDAL { get; } = new TokenDAL();
        public ILoggerDAL LoggerDAL { get; } = new LoggerDAL();
        public ISQLiteManager SQLiteManager { get; } = new SQLiteManager();
    }
}
