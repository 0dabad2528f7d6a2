/*
 * Reads server-side values from the PostgreSQL data center: the newest database_version row, the
 * server's local time and the next value of a named sequence.
 */
using System.Linq;
using System;
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;
using Npgsql;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class GlobalSysDAL : IGlobalSysDAL
    {
        /// <summary>
        /// Sorting by update_time descending and taking one row makes the latest entry win; returns
        /// null when the table is empty.
        /// </summary>
        public DatabaseVersionModel GetDatabaseVersion(string connectionString)
        {
            return DbHelper.Open(new NpgsqlConnection(connectionString), conn => DbHelper.Query(conn, null,
                "SELECT version, update_time FROM database_version ORDER BY update_time DESC LIMIT 1",
                r => new DatabaseVersionModel { Version = r.GetString(0), UpdateTime = r.GetDateTime(1) })).FirstOrDefault();
        }

        public DateTime GetSystemTime(string connectionString)
        {
            return (DateTime)DbHelper.Scalar(new NpgsqlConnection(connectionString), "SELECT LOCALTIMESTAMP");
        }

        /// <summary>
        /// Runs the same query on the caller's connection and transaction, so it joins work that is
        /// already in progress.
        /// </summary>
        public DateTime GetSystemTime(DbTransaction trans)
        {
            return (DateTime)DbHelper.Command(trans.Connection, trans, "SELECT LOCALTIMESTAMP").ExecuteScalar();
        }

        public decimal GetSequence(string conn, string name)
        {
            // nextval advances the sequence on every call, even when the value is not kept; the
            // server's bigint is converted to decimal.
            return Convert.ToDecimal(DbHelper.Scalar(new NpgsqlConnection(conn), "SELECT nextval(CAST(@p0 AS regclass))", name));
        }
    }
}
