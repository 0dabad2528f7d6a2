/*
 * Declares hall writes that run inside a caller's transaction: delete the halls of a location
 * code, or insert one model per call.
 */
using System.Data.Common;
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.DataCenter
{
    public interface IHallDAL
    {
        int DeleteHall(DbTransaction trans,string locationCd);

        int InsertHall(DbTransaction trans,HallModel model);
    }
}
