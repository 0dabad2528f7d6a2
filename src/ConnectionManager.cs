/*
 * Returns connection settings for a cinema and connection type by walking the parsed configuration
 * from section to cinema to connection. Callers reach it through the static Intance method, which
 * keeps one shared instance and refreshes its configuration on every call.
 */
using System;

namespace IXDENIA.DAL
{
    /// <summary>
    /// 连接配置管理者
    /// </summary>
    public class ConnectionManager
    {
        private static ConnectionManager instance;

        /// <summary>
        /// 设置连接管理者的实例
        /// </summary>
        public static ConnectionManager Intance()
        {
            if (instance == null)
            {
                instance = new ConnectionManager();
            }

            // Re-reading here means edits to connection.config are picked up on the next Intance
            // call. Because the instance is shared, everyone holding it sees the new
            // configuration.
            instance.connectionConfig = ConnectionConfigManager.GetConnectionConfig();

            return instance;
        }

        protected ConnectionConfig connectionConfig = ConnectionConfigManager.GetConnectionConfig();

        /// <summary>
        /// 获取连接配置节点行
        /// </summary>
        public ConnectionConfig Config
        {
            get { return connectionConfig; }
        }

        /// <summary>
        /// 得到默认连接
        /// </summary>
        /// <param name="type">连接类型</param>
        /// <returns>默认连接</returns>
        public IConnectionInfo DefaultConnection(ConnectionType type)
        {
            // Uses the DefaultCinema id as the cinema key. An unknown id makes the cinema lookup
            // null, and accessing Connections then throws NullReferenceException; an unconfigured
            // type simply returns null.
            return connectionConfig.Cinemas[connectionConfig.DefaultCinema].Connections[type];
        }

        /// <summary>
        /// 得到数据库连接
        /// </summary>
        /// <param name="cinemaId">电影院ID</param>
        /// <param name="type">连接类型</param>
        /// <returns>数据库连接</returns>
        public IConnectionInfo GetConnection(String cinemaId, ConnectionType type)
        {
            return connectionConfig.Cinemas[cinemaId].Connections[type];
        }
    }
}
