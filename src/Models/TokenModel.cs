/*
 * Carries one Token row as mapped by TokenDAL.Query.
 */
using System;

namespace IXDENIA.Models.Base
{
    public class TokenModel
    {
        /// <summary>
        /// The SQLite integer key, turned into text.
        /// </summary>
        public string Id { get; set; }
        public string Key { get; set; }
        public string BookingId { get; set; }
        public string OrderNo { get; set; }
        public string FunctionCode { get; set; }
        public string Token { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// GetToken returns the row only while this lies after the local time now.
        /// </summary>
        public DateTime OverTime { get; set; }
    }
}
