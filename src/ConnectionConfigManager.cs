/*
 * Locates the connection configuration file and pulls named sections out of it.
 * GetConnectionConfig and GetDataAccessConfig both go through GetSection, which calls
 * GetConfiguration, so every call opens the file again instead of reusing a loaded copy. A section
 * that is missing or of another type comes back as null from the as casts.
 */
using System.Configuration;
using System.IO;
using IXDENIA.Utility.Tools;

namespace IXDENIA.DAL
{
    public sealed class ConnectionConfigManager
    {
        /// <summary>
        /// 得到Dao
        /// </summary>
        /// <returns>Dao的配置</returns>
        public static DataAccessConfig GetDataAccessConfig()
        {
            return GetSection("dataAccess") as DataAccessConfig;
        }

        /// <summary>
        /// 得到连接配置
        /// </summary>
        /// <returns>连接配置</returns>
        public static ConnectionConfig GetConnectionConfig()
        {
            return GetSection("connections") as ConnectionConfig;
        }

        /// <summary>
        /// 得到一个Section节点
        /// </summary>
        /// <param name="sectionName">节点名称</param>
        /// <returns>Section的实例</returns>
        public static object GetSection(string sectionName)
        {
            return GetConfiguration().GetSection(sectionName);
        }

        /// <summary>
        /// 得到配置
        /// </summary>
        public static System.Configuration.Configuration GetConfiguration()
        {
            // 连接配置，指定配置文件
            ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();

            // The file is Config/connection.config under the root that Tools.GetMapPath("/")
            // returns; ConfigurationUserLevel.None means no per-user configuration layer is
            // applied.
            configFile.ExeConfigFilename = Path.Combine(Tools.GetMapPath("/"), "Config/connection.config");

            return ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
        }
    }
}
