/*
 * Declares section writes that run inside a caller's transaction: delete the sections of a
 * location code, or insert one model per call.
 */
using System.Data.Common;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.DataCenter
{
    public interface ISectionDAL
    {
        int DeleteSection(DbTransaction trans, string locationCd);

        int InsertSection(DbTransaction trans, SectionModel model);
    }
}
