/*
 * Maintains show rows in da_show and their dependent rows in da_market_price and
 * da_show_detail_ibt on the PostgreSQL data center. Single-row writes run on a transaction
 * supplied by the caller. The list overloads open their own connection, wrap all items in one
 * transaction and commit once, so an exception on any item ends the transaction uncommitted and
 * nothing from the list is written. Reads open and close their own connection, and section writes
 * go to a private SectionDAL.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;
using Npgsql;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class ShowDAL : IShowDAL
    {
        /// <summary>
        /// The select and the insert share this list, so both follow the reader's ordinals 0 to 7.
        /// </summary>
        private const string ShowColumns = "show_id, location_cd, ref_seq_no, hall_cd, film_cd, update_level, operation_date, start_time";

        private readonly SectionDAL sectionDAL = new SectionDAL();

        /// <summary>
        /// Name of the sequence passed to GlobalSysDAL.GetSequence to number new shows, as the
        /// example does.
        /// </summary>
        public string SEQ_DA_SHO_ID_SEQ
        {
            get { return "SEQ_DA_SHO_ID_SEQ"; }
        }

        /// <summary>
        /// COALESCE returns 0 when the location has no show on that date, and the cast compares
        /// only the date part.
        /// </summary>
        public int GetMaxUpdateLevel(string connstring, string locationCd, DateTime operationDate)
        {
            return Convert.ToInt32(DbHelper.Scalar(new NpgsqlConnection(connstring),
                "SELECT COALESCE(MAX(update_level), 0) FROM da_show WHERE location_cd = @p0 AND operation_date = CAST(@p1 AS date)",
                locationCd, operationDate));
        }

        /// <summary>
        /// Wraps the single number in a one-element list.
        /// </summary>
        public List<ShowModel> GetShowByRefSeqNo(string connstring, string locationCd, string refSeqNo, int? updateLevel, DateTime? operationDate)
        {
            return GetShowByRefSeqNoList(connstring, locationCd, new List<string> { refSeqNo }, updateLevel, operationDate);
        }

        public List<ShowModel> GetShowByRefSeqNoList(string connstring, string locationCd, List<string> refSeqNoList, int? updateLevel, DateTime? operationDate)
        {
            string sql = "SELECT " + ShowColumns + " FROM da_show WHERE location_cd = @p0 AND ref_seq_no = ANY(@p1)"
                + (updateLevel.HasValue ? " AND update_level = @p2" : "")
                + (operationDate.HasValue ? " AND operation_date = CAST(@p3 AS date)" : "")
                + " ORDER BY show_id";
            return DbHelper.Open(new NpgsqlConnection(connstring), conn => DbHelper.Query(conn, null, sql, r => new ShowModel
            {
                ShowId = r.GetString(0),
                LocationCd = r.GetString(1),
                RefSeqNo = r.GetString(2),
                HallCd = r.GetString(3),
                FilmCd = r.GetString(4),
                UpdateLevel = r.GetInt32(5),
                OperationDate = r.GetDateTime(6),
                StartTime = r.GetDateTime(7)
            }, locationCd, refSeqNoList.ToArray(), updateLevel ?? 0, operationDate ?? DateTime.MinValue));
        }

        /// <summary>
        /// Forwards to SectionDAL on the same transaction.
        /// </summary>
        public int AddSections(DbTransaction trans, SectionModel model)
        {
            return sectionDAL.InsertSection(trans, model);
        }

        /// <summary>
        /// Values follow the ShowColumns order, and ShowId must already be set by the caller, for
        /// example from SEQ_DA_SHO_ID_SEQ.
        /// </summary>
        public int AddShow(DbTransaction trans, ShowModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_show (" + ShowColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                model.ShowId, model.LocationCd, model.RefSeqNo, model.HallCd, model.FilmCd, model.UpdateLevel, model.OperationDate, model.StartTime);
        }

        /// <summary>
        /// Each insert runs on the one shared transaction, which commits after the last item.
        /// </summary>
        public void AddShow(string conn, List<ShowModel> list)
        {
            DbHelper.InTransaction(new NpgsqlConnection(conn), trans => list.ForEach(model => AddShow(trans, model)));
        }

        /// <summary>
        /// Matches on the refSeqNo passed separately, so the model may carry a new one; show_id is
        /// left unchanged, and every row with the old refSeqNo receives the same values.
        /// </summary>
        public int UpdateShow(DbTransaction trans, ShowModel model, string refSeqNo)
        {
            return DbHelper.Execute(trans, "UPDATE da_show SET location_cd = @p0, ref_seq_no = @p1, hall_cd = @p2, film_cd = @p3, update_level = @p4, operation_date = @p5, start_time = @p6 WHERE ref_seq_no = @p7",
                model.LocationCd, model.RefSeqNo, model.HallCd, model.FilmCd, model.UpdateLevel, model.OperationDate, model.StartTime, refSeqNo);
        }

        public int DeleteSections(DbTransaction trans, string locationCd)
        {
            return sectionDAL.DeleteSection(trans, locationCd);
        }

        /// <summary>
        /// Removes only the da_show rows; Delete also clears the price and detail rows that belong
        /// to them.
        /// </summary>
        public int DeleteShow(DbTransaction trans, string refSeqNo)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_show WHERE ref_seq_no = @p0", refSeqNo);
        }

        /// <summary>
        /// Three statements in one command: price rows and da_show_detail_ibt rows go first because
        /// they are found through da_show, then the shows themselves. The return value is the count
        /// the provider reports for the whole batch.
        /// </summary>
        public int Delete(DbTransaction trans, string refSeqNo)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_market_price WHERE show_id IN (SELECT show_id FROM da_show WHERE ref_seq_no = @p0);"
                + "DELETE FROM da_show_detail_ibt WHERE show_id IN (SELECT show_id FROM da_show WHERE ref_seq_no = @p0);"
                + "DELETE FROM da_show WHERE ref_seq_no = @p0", refSeqNo);
        }

        public int AddMarkPrice(DbTransaction trans, MarketPriceModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_market_price (show_id, price) VALUES (@p0, @p1)", model.ShowId, model.Price);
        }

        /// <summary>
        /// Same single-transaction pattern as the list overload of AddShow.
        /// </summary>
        public void AddMarkPrice(string conn, List<MarketPriceModel> list)
        {
            DbHelper.InTransaction(new NpgsqlConnection(conn), trans => list.ForEach(model => AddMarkPrice(trans, model)));
        }

        public int DeleteMarkPrice(DbTransaction trans, string showId)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_market_price WHERE show_id = @p0", showId);
        }

        public int AddShowDetailIbt(DbTransaction trans, ShowDetailIbtModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_show_detail_ibt (show_id, ibt_cd, price) VALUES (@p0, @p1, @p2)", model.ShowId, model.IbtCd, model.Price);
        }

        /// <summary>
        /// Same single-transaction pattern as the list overload of AddShow.
        /// </summary>
        public void AddShowDetailIbt(string conn, List<ShowDetailIbtModel> list)
        {
            DbHelper.InTransaction(new NpgsqlConnection(conn), trans => list.ForEach(model => AddShowDetailIbt(trans, model)));
        }

        public int DeleteShowDetailIbt(DbTransaction trans, string showId)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_show_detail_ibt WHERE show_id = @p0", showId);
        }

        /// <summary>
        /// Deletes shows whose operation_date is more than days before the server's current date:
        /// with days 7, a show dated exactly seven days ago is kept and one dated eight days ago is
        /// deleted. Dependent price and detail rows are not touched.
        /// </summary>
        public int DeleteOutDateShow(DbTransaction trans, string locationCd, int days)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_show WHERE location_cd = @p0 AND operation_date < CURRENT_DATE - @p1", locationCd, days);
        }
    }
}
