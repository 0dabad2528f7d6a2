using System.Data.Common;
using System.Data;
namespace IXDENIA.DAL.Cinemas
{
    /// <summary>
    /// Manages local SQLite files holding token and log tables.
    /// </summary>
    public interface ISQLiteManager
    {
        /// <summary>
        /// Creates the database file, protected by the given password.
        /// </summary>
        void Create(string dbFile, string passWord);

        void ChangePassword(string connstring, string passWord);

        void CreateToken(string connstring);

        void CreateLogger(string connstring);

        void CheckOpen(string connstring);

        /// <summary>
        /// Removes token rows that have expired.
        /// </summary>
        void CleanStaleToken(string connstring);

        /// <summary>
        /// 在表中增加一个列
        /// </summary>
        /// <param name="tran">数据事务</param>
        /// <param name="table">数据表</param>
        /// <param name="columnName">列名</param>
        /// <param name="type">类型</param>
        /// <param name="attribute">属性</param>
        void AddColumn(DbTransaction tran, string table, string columnName, string type, string attribute);

        /// <summary>
        /// 查找表的SchemaTable
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="table">数据表</param>
        /// <returns>数据结构表</returns>
        DataTable GetSchemaTable(DbConnection connection, string table);
    }
}
