/*
 * Deletes and inserts da_hall rows inside the caller's transaction, each returning the affected
 * row count; deleting a location's rows and then inserting lets a caller replace them in one
 * transaction.
 */
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class HallDAL : IHallDAL
    {
        public int DeleteHall(DbTransaction trans, string locationCd)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_hall WHERE location_cd = @p0", locationCd);
        }

        public int InsertHall(DbTransaction trans, HallModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_hall (location_cd, hall_cd, hall_name) VALUES (@p0, @p1, @p2)",
                model.LocationCd, model.HallCd, model.HallName);
        }
    }
}
