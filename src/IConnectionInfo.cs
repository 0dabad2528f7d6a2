using System;

namespace IXDENIA.DAL
{
    /// <summary>
    /// 数据连接类型
    /// </summary>
    public enum ConnectionType
    {
        DataCenter,//中心数据
        LocationClient,//影院数据
        Ticket,
        Card,
        Voucher,
        CardCenter,
        VoucherCenter
    }

    /// <summary>
    /// 数据连接接口
    /// </summary>
    public interface IConnectionInfo
    {
        /// <summary>
        /// 连接类型
        /// </summary>
        ConnectionType Type { get; set; }

        /// <summary>
        /// 主机域名地址
        /// </summary>
        String Host { get; set; }

        /// <summary>
        /// 连接端口
        /// </summary>
        String Port { get; set; }

        /// <summary>
        /// 数据库名称
        /// </summary>
        String Database { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        String User { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        String Password { get; set; }

        /// <summary>
        /// 加密密码
        /// </summary>
        String EnPassword { get; set; }

        /// <summary>
        /// 数据访问层
        /// </summary>
        String DataAccess { get; set; }

        /// <summary>
        /// 连接键值
        /// </summary>
        String Key { get; }
    }
}
