/*
 * Writes one row per call into the Logger table of a local SQLite file, passing the seven values
 * as @p0 to @p6 through DbHelper.
 */
using IXDENIA.DAL.Cinemas;
using Microsoft.Data.Sqlite;

namespace IXDENIA.DAL.PostgreSQL.Cinemas
{
    public class LoggerDAL : ILoggerDAL
    {
        public bool AddLog(string connstring, string id, string locationCd, string orderNo, string token, string functionName, string input, string output)
        {
            // Returns true only when exactly one row was inserted; DbHelper.Execute opens and
            // closes the connection.
            return DbHelper.Execute(new SqliteConnection(connstring),
                "INSERT INTO Logger (Id, LocationCd, OrderNo, Token, FunctionName, Input, Output) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                id, locationCd, orderNo, token, functionName, input, output) == 1;
        }
    }
}
