/*
 * Declares setting writes that run inside a caller's transaction: delete the settings of a
 * location code, or insert one model per call.
 */
using System.Data.Common;
using IXDENIA.Models.Base;
namespace IXDENIA.DAL.DataCenter
{
    public interface ISettingDAL
    {
        int DeleteSetting(DbTransaction trans, string locationCd);

        int InsertSetting(DbTransaction trans, SettingModel model);
    }
}
