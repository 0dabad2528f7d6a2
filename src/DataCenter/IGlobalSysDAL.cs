/*
 * Declares queries for global database information: the schema version, the system time read
 * either through a connection string or inside an open transaction, and values from a named
 * sequence.
 */
using System;
using IXDENIA.Utility;
using System.Data.Common;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.DataCenter
{
    public interface IGlobalSysDAL
    {
        DatabaseVersionModel GetDatabaseVersion(string connectionString);

        DateTime GetSystemTime(string connectionString);

        DateTime GetSystemTime(DbTransaction trans);

        /// <summary>
        /// 一般格式化序列
        /// </summary>
        /// <param name="name">SQL中序列对象名</param>
        /// <returns>生成一个从0开始的序列</returns>
        decimal GetSequence(string conn, string name);
    }
}
