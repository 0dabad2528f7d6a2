/*
 * Declares storage for tokens held per key and function code with an expiry time, plus lookups
 * that link booking ids to order numbers and user ids.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using IXDENIA.Models.Base;


namespace IXDENIA.DAL.Cinemas
{
    public interface ITokenDAL
    {
        TokenModel GetToken(string connstring, string key, string functionCode);

        bool AddToken(string connstring, string key, string bookingId, string orderNo, string functionCode, string token, string userId, DateTime overTime);

        bool UpdateToken(string connstring, string key, string bookingId, string orderNo);

        bool DeleteToken(string connstring, string key);

        /// <summary>
        /// The only member here that takes a transaction, so a token's user id can be changed
        /// within the same unit of work as other writes.
        /// </summary>
        bool UpdateTokenById(DbTransaction trans, string id, string userId);

        string GetBookingId(string connstring, string orderNo, string userId);

        List<string> GetNullUserId(string connstring);

        List<TokenModel> GetBookingIdByDate(string connstring, string beginDate, string endDate);
    }
}
