/*
 * Deletes and inserts da_ibt rows inside the caller's transaction, each returning the affected row
 * count; deleting a location's rows and then inserting lets a caller replace them in one
 * transaction.
 */
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class IbtDAL : IIbtDAL
    {
        public int DeleteIbt(DbTransaction trans, string locationCd)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_ibt WHERE location_cd = @p0", locationCd);
        }

        public int InsertIbt(DbTransaction trans, IbtModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_ibt (location_cd, ibt_cd, ibt_name) VALUES (@p0, @p1, @p2)",
                model.LocationCd, model.IbtCd, model.IbtName);
        }
    }
}
