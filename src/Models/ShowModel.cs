/*
 * Carries one da_show row in ShowColumns order, written by AddShow and read back by
 * GetShowByRefSeqNoList.
 */
using System;

namespace IXDENIA.Models.Base
{
    public class ShowModel
    {
        public string ShowId { get; set; }
        public string LocationCd { get; set; }
        public string RefSeqNo { get; set; }
        public string HallCd { get; set; }
        public string FilmCd { get; set; }
        /// <summary>
        /// Compared exactly in selects; GetMaxUpdateLevel reports 0 when a location has no show on
        /// a date.
        /// </summary>
        public int UpdateLevel { get; set; }
        public DateTime OperationDate { get; set; }
        public DateTime StartTime { get; set; }
    }
}
