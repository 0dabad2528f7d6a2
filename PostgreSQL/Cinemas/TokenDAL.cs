/*
 * Stores and reads short-lived tokens in the Token table of a local SQLite file, keyed by Key and
 * FunctionCode and expiring at OverTime. Reads go through Query, which appends a WHERE fragment to
 * the shared column list and maps each row to a TokenModel by column position. Writes go through
 * Execute, which reports whether any row changed. UpdateTokenById runs on the caller's
 * transaction, while the other methods open and close their own connection on each call.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using IXDENIA.DAL.Cinemas;
using IXDENIA.Models.Base;
using Microsoft.Data.Sqlite;

namespace IXDENIA.DAL.PostgreSQL.Cinemas
{
    public class TokenDAL : ITokenDAL
    {
        /// <summary>
        /// The column order here fixes the ordinals that Query reads back, so any reordering must
        /// be matched there; callers supply only the part after WHERE.
        /// </summary>
        private const string Select = "SELECT Id, Key, BookingId, OrderNo, FunctionCode, Token, UserId, OverTime FROM Token WHERE ";

        /// <summary>
        /// Unexpired means OverTime later than the local time now; when several rows match, the
        /// first one returned wins, and null is returned when none match.
        /// </summary>
        public TokenModel GetToken(string connstring, string key, string functionCode)
        {
            return Query(connstring, "Key = @p0 AND FunctionCode = @p1 AND OverTime > @p2", key, functionCode, DateTime.Now).FirstOrDefault();
        }

        /// <summary>
        /// Id is left out so SQLite assigns it; returns true when the insert added a row.
        /// </summary>
        public bool AddToken(string connstring, string key, string bookingId, string orderNo, string functionCode, string token, string userId, DateTime overTime)
        {
            return Execute(connstring, "INSERT INTO Token (Key, BookingId, OrderNo, FunctionCode, Token, UserId, OverTime) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                key, bookingId, orderNo, functionCode, token, userId, overTime);
        }

        /// <summary>
        /// Changes every row with this Key across all function codes, and returns false when no row
        /// has the key.
        /// </summary>
        public bool UpdateToken(string connstring, string key, string bookingId, string orderNo)
        {
            return Execute(connstring, "UPDATE Token SET BookingId = @p1, OrderNo = @p2 WHERE Key = @p0", key, bookingId, orderNo);
        }

        public bool DeleteToken(string connstring, string key)
        {
            return Execute(connstring, "DELETE FROM Token WHERE Key = @p0", key);
        }

        /// <summary>
        /// Runs on the caller's transaction, which the caller must commit, as the test does.
        /// </summary>
        public bool UpdateTokenById(DbTransaction trans, string id, string userId)
        {
            return DbHelper.Execute(trans, "UPDATE Token SET UserId = @p1 WHERE Id = @p0", id, userId) > 0;
        }

        /// <summary>
        /// Returns null when no row matches or BookingId is NULL; expiry is not checked, so expired
        /// rows still answer.
        /// </summary>
        public string GetBookingId(string connstring, string orderNo, string userId)
        {
            return DbHelper.Scalar(new SqliteConnection(connstring), "SELECT BookingId FROM Token WHERE OrderNo = @p0 AND UserId = @p1", orderNo, userId) as string;
        }

        /// <summary>
        /// Collects the Ids, as text, of rows whose UserId is NULL, whether or not they have
        /// expired.
        /// </summary>
        public List<string> GetNullUserId(string connstring)
        {
            return Query(connstring, "UserId IS NULL").Select(m => m.Id).ToList();
        }

        /// <summary>
        /// Both dates are parsed and cut to midnight, and the end moves to the following midnight
        /// so the end day is included; giving the same day as begin and end selects OverTime from
        /// that midnight up to, but not including, the next one. Text that cannot be parsed makes
        /// DateTime.Parse throw.
        /// </summary>
        public List<TokenModel> GetBookingIdByDate(string connstring, string beginDate, string endDate)
        {
            return Query(connstring, "OverTime >= @p0 AND OverTime < @p1", DateTime.Parse(beginDate).Date, DateTime.Parse(endDate).Date.AddDays(1));
        }

        /// <summary>
        /// Returns true when at least one row was affected.
        /// </summary>
        private static bool Execute(string connstring, string sql, params object[] values)
        {
            return DbHelper.Execute(new SqliteConnection(connstring), sql, values) > 0;
        }

        /// <summary>
        /// GetValue(0).ToString turns the integer Id into text, and the other text columns use as
        /// so that NULL becomes null; OverTime is read with GetDateTime, so every row must have
        /// one.
        /// </summary>
        private static List<TokenModel> Query(string connstring, string where, params object[] values)
        {
            return DbHelper.Open(new SqliteConnection(connstring), conn => DbHelper.Query(conn, null, Select + where, r => new TokenModel
            {
                Id = r.GetValue(0).ToString(),
                Key = r.GetValue(1) as string,
                BookingId = r.GetValue(2) as string,
                OrderNo = r.GetValue(3) as string,
                FunctionCode = r.GetValue(4) as string,
                Token = r.GetValue(5) as string,
                UserId = r.GetValue(6) as string,
                OverTime = r.GetDateTime(7)
            }, values));
        }
    }
}
