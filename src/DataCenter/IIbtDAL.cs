/*
 * Declares Ibt writes that run inside a caller's transaction: delete the rows of a location code,
 * or insert one model per call.
 */
using System.Data.Common;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.DataCenter
{
    public interface IIbtDAL
    {
        int DeleteIbt(DbTransaction trans, string locationCd);

        int InsertIbt(DbTransaction trans, IbtModel model);
    }
}
