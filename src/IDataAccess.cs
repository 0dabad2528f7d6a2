/*
 * Declares what each dynamically loaded data access assembly provides: connection string text, new
 * connections, and one accessor for each group of tables.
 */
using System.Data.Common;
using IXDENIA.DAL.DataCenter;

namespace IXDENIA.DAL
{
    /// <summary>
    /// 数据连接类
    /// </summary>
    public interface IDataAccess
    {
        string CreateString();

        /// <summary>
        /// Returns the provider-neutral DbConnection base type, so callers do not depend on a
        /// particular database provider.
        /// </summary>
        DbConnection CreateConnection();

        IGlobalSysDAL GlobalSysDAL{get;}
        IHallDAL HallDAL{get;}
        IIbtDAL IbtDAL{get;}
        ISectionDAL SectionDAL { get; }
        IShowDAL ShowDAL { get; }
        ISettingDAL SettingDAL { get; }
        ISelectDsnDAL SelectDsnDAL { get; }
        IXDENIA.DAL.Cinemas.ITokenDAL TokenDAL { get; }
        IXDENIA.DAL.Cinemas.ILoggerDAL LoggerDAL { get; }
        IXDENIA.DAL.Cinemas.ISQLiteManager SQLiteManager { get; }
    }
}
