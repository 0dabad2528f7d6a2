/*
 * Reads the dataAccess section as plain key/value entries, each mapping a DataAccess name to the
 * assembly path that DataAccessFactory loads.
 */
using System.Configuration;
using IXDENIA.Utility.Tools;

namespace IXDENIA.DAL
{
    /// <summary>
    /// 数据访问层配置解析
    /// </summary>
    public class DataAccessConfig : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public KeyValueConfigurationCollection Settings
        {
            get { return (KeyValueConfigurationCollection)this[""]; }
            private set { }
        }
    }
}
