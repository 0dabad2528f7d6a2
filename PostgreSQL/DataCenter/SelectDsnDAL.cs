/*
 * Looks up the connection details stored for one cinema link in sdk_dsn on the data center and
 * returns the first match, or null when there is none.
 */
using System.Linq;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;
using Npgsql;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class SelectDsnDAL : ISelectDsnDAL
    {
        public SDKDsn GetBy(string connstring, string cinemaLinkId)
        {
            // Every column is read with GetString, so a NULL in any column of the matching row
            // throws, and Port comes back as text.
            return DbHelper.Open(new NpgsqlConnection(connstring), conn => DbHelper.Query(conn, null,
                "SELECT cinema_link_id, host, port, database, user_name, password FROM sdk_dsn WHERE cinema_link_id = @p0",
                r => new SDKDsn { CinemaLinkId = r.GetString(0), Host = r.GetString(1), Port = r.GetString(2), Database = r.GetString(3), User = r.GetString(4), Password = r.GetString(5) },
                cinemaLinkId)).FirstOrDefault();
        }
    }
}
