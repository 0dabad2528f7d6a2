/*
 * Declares reads and writes for a location's show data. Reads take a connection string, while
 * single-row writes take a caller's DbTransaction so that several of them can commit or roll back
 * together. Shows, market prices and show detail ibt rows each have two ways to add: one row at a
 * time under a transaction, or a whole list with only a connection string.
 */
using IXDENIA.Models.Base;
using System.Collections.Generic;
using IXDENIA.Utility;
using System;
using System.Data.Common;


namespace IXDENIA.DAL.DataCenter
{
    public interface IShowDAL
    {
        string SEQ_DA_SHO_ID_SEQ { get; }

        int GetMaxUpdateLevel(string connstring, string locationCd, DateTime operationDate);

        /// <summary>
        /// Both updateLevel and operationDate are nullable, so callers may leave either one unset.
        /// </summary>
        List<ShowModel> GetShowByRefSeqNo(string connstring, string locationCd, string refSeqNo, int? updateLevel,DateTime?operationDate);

        /// <summary>
        /// 通过场数据索引的列表查询场次信息
        /// </summary>
        /// <param name="connstring">数据库连接字符串</param>
        /// <param name="locationCd">场所（影院）编号</param>
        /// <param name="refSeqNoList">场次索引号</param>
        /// <param name="updateLevel">更新层级</param>
        /// <param name="operationDate">影院营业日</param>
        /// <returns></returns>
        List<ShowModel> GetShowByRefSeqNoList(string connstring, string locationCd, List<string> refSeqNoList, int? updateLevel, DateTime? operationDate);

        int AddSections(DbTransaction trans, SectionModel model);

        int AddShow(DbTransaction trans, ShowModel model);

        /// <summary>
        /// This list overload takes a connection string instead of a transaction and returns
        /// nothing, so a failure can only surface as an exception.
        /// </summary>
        void AddShow(string conn, List<ShowModel> list);

        int UpdateShow(DbTransaction trans, ShowModel model, string refSeqNo);

        int DeleteSections(DbTransaction trans, string locationCd);

        int DeleteShow(DbTransaction trans, string refSeqNo);

        int Delete(DbTransaction trans, string refSeqNo);

        int AddMarkPrice(DbTransaction trans, MarketPriceModel model);

        void AddMarkPrice(string conn, List<MarketPriceModel> list);

        int DeleteMarkPrice(DbTransaction trans, string showId);

        int AddShowDetailIbt(DbTransaction trans, ShowDetailIbtModel model);

        void AddShowDetailIbt(string conn, List<ShowDetailIbtModel> list);

        int DeleteShowDetailIbt(DbTransaction trans, string showId);

        int DeleteOutDateShow(DbTransaction trans, string locationCd, int days);
    }
}
