/*
 * Holds the database_version row read by GlobalSysDAL.GetDatabaseVersion.
 */
using System;

namespace IXDENIA.Models.Base
{
    public class DatabaseVersionModel
    {
        public string Version { get; set; }
        public DateTime UpdateTime { get; set; }
    }
}
