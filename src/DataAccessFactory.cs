/*
 * Builds the IDataAccess implementation for a connection by loading a separate assembly at run
 * time. The connection's DataAccess name is looked up in the dataAccess section. The value found
 * is treated as a file path under the application root, and the assembly at that path must export
 * a type named DataAccess.
 */
using System;
using System.Configuration;
using System.IO;
using IXDENIA.Utility.Tools;
using log4net;
using System.Reflection;

namespace IXDENIA.DAL
{
    /// <summary>
    /// 数据访问层工厂类
    /// </summary>
    public class DataAccessFactory
    {
        /// <summary>
        /// Read once, when the class is first used, so later changes to the dataAccess section are
        /// not seen by this class.
        /// </summary>
        private static DataAccessConfig dataAccessConfig = ConnectionConfigManager.GetDataAccessConfig();

        /// <summary>
        /// 返回IDataAccess接口实现,创建数据库连接
        /// </summary>
        /// <param name="log">日志</param>
        /// <param name="connection">数据库连接配置</param>
        public static IDataAccess Create(ILog log, IConnectionInfo connection)
        {
            if (dataAccessConfig == null || dataAccessConfig.Settings.Count == 0)
            {
                throw new ConfigurationErrorsException("配置文件检索不到节点“dataAccess”.");
            }

            // The indexer returns null for an unknown name, and the next check turns that null
            // into a configuration error.
            KeyValueConfigurationElement element = dataAccessConfig.Settings[connection.DataAccess];

            if (element == null)
            {
                throw new ConfigurationErrorsException(String.Format("配置文件的节点“dataAccess”中检索不到该键值“{0}”.", connection.DataAccess));
            }

            String dalPath = element.Value;
            if (String.IsNullOrEmpty(dalPath))
            {
                throw new ConfigurationErrorsException(String.Format("配置文件的节点“dataAccess”中检索不到该键值“{0}”.", connection.DataAccess));
            }

            string path = Path.Combine(Tools.GetMapPath("/"), dalPath);

            if (!File.Exists(path))
            {
                throw new FileNotFoundException("找不到该文件.", path);
            }

            Assembly dll = Assembly.LoadFile(path);

            string typeName = "";
            // Matches on the short type name only, so the first exported DataAccess type wins
            // whatever its namespace.
            foreach (Type exportedType in dll.GetExportedTypes())
            {
                if (exportedType.Name == "DataAccess")
                {
                    typeName = exportedType.FullName;
                    break;
                }
            }

            // Because throwOnError is true, a type that cannot be found, including when nothing
            // matched above, raises an exception instead of returning null; the name match also
            // ignores case.
            Type type = dll.GetType(typeName, true, true);

            // The chosen type needs a public constructor that takes the log and the connection in
            // that order.
            return (IDataAccess)Activator.CreateInstance(type, new Object[] { log, connection });
        }
    }
}
