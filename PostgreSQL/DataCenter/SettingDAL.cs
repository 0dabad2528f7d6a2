/*
 * Deletes and inserts da_setting rows inside the caller's transaction, each returning the affected
 * row count; deleting a location's rows and then inserting lets a caller replace them in one
 * transaction.
 */
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class SettingDAL : ISettingDAL
    {
        public int DeleteSetting(DbTransaction trans, string locationCd)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_setting WHERE location_cd = @p0", locationCd);
        }

        public int InsertSetting(DbTransaction trans, SettingModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_setting (location_cd, setting_cd, setting_value) VALUES (@p0, @p1, @p2)",
                model.LocationCd, model.SettingCd, model.SettingValue);
        }
    }
}
