/*
 * Deletes and inserts da_section rows inside the caller's transaction, each returning the affected
 * row count; ShowDAL forwards its section calls here, and deleting a location's rows before
 * inserting replaces them within one transaction.
 */
using System.Data.Common;
using IXDENIA.DAL.DataCenter;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.PostgreSQL.DataCenter
{
    public class SectionDAL : ISectionDAL
    {
        public int DeleteSection(DbTransaction trans, string locationCd)
        {
            return DbHelper.Execute(trans, "DELETE FROM da_section WHERE location_cd = @p0", locationCd);
        }

        public int InsertSection(DbTransaction trans, SectionModel model)
        {
            return DbHelper.Execute(trans, "INSERT INTO da_section (location_cd, hall_cd, section_cd, section_name) VALUES (@p0, @p1, @p2, @p3)",
                model.LocationCd, model.HallCd, model.SectionCd, model.SectionName);
        }
    }
}
