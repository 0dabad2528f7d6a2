/*
 * Declares a list of cinemas and a lookup of one cinema by its id.
 */
using System;
using System.Collections.Generic;

namespace IXDENIA.DAL
{
    /// <summary>
    /// 数据连接配置接口
    /// </summary>
    public interface IConnectionConfig
    {
        List<CinemaInfo> Cinemas { get; set; }

        CinemaInfo this[String id] { get; }
    }
}
