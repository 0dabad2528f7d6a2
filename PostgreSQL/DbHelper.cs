using System;
using System.Collections.Generic;
using System.Data.Common;

namespace IXDENIA.DAL.PostgreSQL
{
    /// <summary>
    /// 命令帮助类: makes a command with its parameters, named @p0, @p1 and so on, on a
    /// connection or a transaction, for every DAL of this provider.
    /// </summary>
    internal static class DbHelper
    {
        internal static DbCommand Command(DbConnection conn, DbTransaction trans, string sql, params object[] values)
        {
            DbCommand command = conn.CreateCommand();
            command.Transaction = trans;
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>
        /// Runs the statement inside the caller's transaction and returns the rows affected.
        /// </summary>
        internal static int Execute(DbTransaction trans, string sql, params object[] values)
        {
            using (DbCommand command = Command(trans.Connection, trans, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens the connection, runs the statement, closes it and returns the rows affected.
        /// </summary>
        internal static int Execute(DbConnection conn, string sql, params object[] values)
        {
            return Open(conn, c => Command(c, null, sql, values).ExecuteNonQuery());
        }

        /// <summary>
        /// Opens the connection, runs the work on it and closes it.
        /// </summary>
        internal static T Open<T>(DbConnection conn, Func<DbConnection, T> work)
        {
            using (conn)
            {
                conn.Open();
                return work(conn);
            }
        }

        /// <summary>
        /// Runs the work in a transaction of its own on the connection, then commits.
        /// </summary>
        internal static void InTransaction(DbConnection conn, Action<DbTransaction> work)
        {
            Open(conn, c =>
            {
                using (DbTransaction trans = c.BeginTransaction())
                {
                    work(trans);
                    trans.Commit();
                }
                return 0;
            });
        }

        /// <summary>
        /// Maps every row that the query returns.
        /// </summary>
        internal static List<T> Query<T>(DbConnection conn, DbTransaction trans, string sql, Func<DbDataReader, T> map, params object[] values)
        {
            List<T> list = new List<T>();
            using (DbCommand command = Command(conn, trans, sql, values))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(map(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// Opens the connection, returns the first column of the first row and closes it.
        /// </summary>
        internal static object Scalar(DbConnection conn, string sql, params object[] values)
        {
            return Open(conn, c => Command(c, null, sql, values).ExecuteScalar());
        }
    }
}
