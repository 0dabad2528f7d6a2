/*
 * Maps the connection configuration file onto typed objects through System.Configuration. The
 * section holds a required default cinema id and a collection of cinema elements, and each cinema
 * holds a collection of connection elements. Cinemas are keyed by their id and connections by
 * their ConnectionType. ConnectionManager walks this tree from section to cinema to connection to
 * return an IConnectionInfo, and DataAccessFactory reads that connection's DataAccess name to pick
 * an assembly. Passwords are kept encrypted in the file and decrypted only when Password is read.
 */
using System;
using System.Configuration;
using System.ComponentModel;

namespace IXDENIA.DAL
{  
    /// <summary>
    /// 配置节点——集合
    /// </summary>
    public class ConnectionConfig : ConfigurationSection
    {
        /// <summary>
        /// XML属性名称
        /// </summary>
        private const string defaultCinemaProperty = "defaultCinema";
        private const string cinemasProperty = "";

        /// <summary>
        /// A required attribute holding the id of the cinema that
        /// ConnectionManager.DefaultConnection uses; the section fails to load if the attribute is
        /// absent.
        /// </summary>
        [ConfigurationProperty(defaultCinemaProperty, IsRequired = true)]
        public string DefaultCinema
        {
            get
            {
                // Values live in the base class property bag under the attribute name, so each
                // constant must match the attribute as it is spelled in the file.
                return (string)this[defaultCinemaProperty];
            }
            set
            {
                this[defaultCinemaProperty] = value;
            }
        }

        /// <summary>
        /// IsDefaultCollection lets the cinema elements sit directly inside the section element,
        /// with no wrapping collection element.
        /// </summary>
        [ConfigurationProperty(cinemasProperty, IsDefaultCollection = true)]
        public CinemaCollection Cinemas
        {
            get
            {
                return (CinemaCollection)this[cinemasProperty];
            }
            set
            {
                this[cinemasProperty] = value;
            }
        }
    }

    /// <summary>
    /// 配置节点——集合
    /// </summary>
    public class CinemaCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Called by the configuration system for each cinema element it reads, returning an empty
        /// CinemaInfo that is then filled from that element's attributes.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new CinemaInfo();
        }

        /// <summary>
        /// Id is the map key, so the string indexer and Remove both find cinemas by their id
        /// attribute.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return (element as CinemaInfo).Id;
        }

        /// <summary>
        /// 得到连接的实体
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>连接的实体</returns>
        new public CinemaInfo this[string id]
        {
            // The new modifier hides ConfigurationElement's protected string indexer for property
            // values. BaseGet returns null for an unknown id, and the as cast keeps that null, so
            // callers get null rather than an exception.
            get { return BaseGet(id) as CinemaInfo; }
        }

        public CinemaInfo this[int index]
        {
            // Positional access, for walking the cinemas without knowing their ids.
            get { return BaseGet(index) as CinemaInfo; }
        }

        /// <summary>
        /// In a BasicMap collection this is the tag each child must use, so the entries are plain
        /// cinema elements rather than add, remove or clear directives.
        /// </summary>
        protected override string ElementName
        {
            get
            {
                return "cinema";
            }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// Add and Remove expose the protected base methods so the collection can be edited in
        /// memory.
        /// </summary>
        public void Add(CinemaInfo item)
        {
            this.BaseAdd(item);
        }

        public void Remove(string key)
        {
            this.BaseRemove(key);
        }
    }

    /// <summary>
    /// 电影院实体
    /// </summary>
    public class CinemaInfo : ConfigurationElement
    {
        private const string idProperty = "id"; // 唯一编号
        private const string codeProperty = "code"; // 电影院编号
        private const string nameProperty = "name"; // 电影院名称
        private const string cardLinkFlagProperty = "cardLinkFlag"; // 会员卡连接服务器联动标志
        private const string voucherLinkFlagProperty = "voucherLinkFlag"; // 现金卡联动标志
        private const string visibleProperty = "visible"; // 是否显示
        private const string connectionsProperty = ""; // 连接配置

        /// <summary>
        /// 唯一编号
        /// </summary>
        [ConfigurationProperty(idProperty, IsRequired = true)]
        public string Id
        {
            get
            {
                return (string)this[idProperty];
            }
            set
            {
                this[idProperty] = value;
            }
        }

        /// <summary>
        /// 电影院编号
        /// </summary>
        [ConfigurationProperty(codeProperty, IsRequired = true)]
        public string Code
        {
            get
            {
                return (string)this[codeProperty];
            }
            set
            {
                this[codeProperty] = value;
            }
        }

        /// <summary>
        /// 电影院名称
        /// </summary>
        [ConfigurationProperty(nameProperty, IsRequired = true)]
        public string Name
        {
            get
            {
                return (string)this[nameProperty];
            }
            set
            {
                this[nameProperty] = value;
            }
        }

        /// <summary>
        /// 会员卡连接服务器联动标志
        /// </summary>
        [ConfigurationProperty(cardLinkFlagProperty, IsRequired = true)]
        public string CardLinkFlag
        {
            get
            {
                return (string)this[cardLinkFlagProperty];
            }
            set
            {
                this[cardLinkFlagProperty] = value;
            }
        }

        /// <summary>
        /// 现金卡联动标志
        /// </summary>
        [ConfigurationProperty(voucherLinkFlagProperty, IsRequired = true)]
        public string VoucherLinkFlag
        {
            get
            {
                return (string)this[voucherLinkFlagProperty];
            }
            set
            {
                this[voucherLinkFlagProperty] = value;
            }
        }

        /// <summary>
        /// BooleanConverter turns the text of the required visible attribute, such as true or
        /// false, into a Boolean.
        /// </summary>
        [ConfigurationProperty(visibleProperty, IsRequired = true)]
        [TypeConverter(typeof(BooleanConverter))]
        public Boolean Visible
        {
            get
            {
                return (Boolean)this[visibleProperty];
            }
            set
            {
                this[visibleProperty] = value;
            }
        }

        /// <summary>
        /// 连接配置
        /// </summary>
        [ConfigurationProperty(connectionsProperty, IsDefaultCollection = true)]
        public ConnectionCollection Connections
        {
            get
            {
                // This is also a default collection, so connection elements sit directly inside
                // their cinema element.
                return (ConnectionCollection)this[connectionsProperty];
            }
            set
            {
                this[connectionsProperty] = value;
            }
        }
    }

    /// <summary>
    /// 配置节点——集合
    /// </summary>
    public class ConnectionCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Supplies an empty ConnectionInfo for each connection element the configuration system
        /// reads.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ConnectionInfo();
        }

        /// <summary>
        /// Connections are keyed by their ConnectionType, so within one cinema the type selects the
        /// entry for both the indexer and Remove.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return (element as ConnectionInfo).Type;
        }

        /// <summary>
        /// 得到连接的实体
        /// </summary>
        /// <param name="type">连接类型</param>
        /// <returns>连接的实体</returns>
        new public ConnectionInfo this[ConnectionType type]
        {
            // Looks up by enum value. A type with no configured entry yields null through the as
            // cast, and ConnectionManager passes that null on to its caller.
            get { return BaseGet(type) as ConnectionInfo; }
        }

        public ConnectionInfo this[int index]
        {
            get { return BaseGet(index) as ConnectionInfo; }
        }

        protected override string ElementName
        {
            get
            {
                return "connection";
            }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        public void Add(ConnectionInfo item)
        {
            this.BaseAdd(item);
        }

        public void Remove(string key)
        {
            // The map is keyed by the enum value, so the string is first parsed into a
            // ConnectionType. For example, Remove("Ticket") removes the Ticket entry, while text
            // that is not a member name or number makes Enum.Parse throw ArgumentException.
            this.BaseRemove(Enum.Parse(typeof(ConnectionType), key));
        }
    }

    /// <summary>
    /// 配置节点——连接的实体
    /// </summary>
    public class ConnectionInfo : ConfigurationElement, IConnectionInfo
    {
        private const string typeProperty = "type"; // 连接类型
        private const string hostProperty = "host"; // 主机域名地址
        private const string portProperty = "port"; // 连接端口
        private const string databaseProperty = "database"; // 数据库名称
        private const string userProperty = "user"; // 用户名
        private const string passwordProperty = "password"; // 加密密码
        private const string dataAccessProperty = "dataAccess";// 数据访问层

        /// <summary>
        /// 连接类型
        /// </summary>
        [ConfigurationProperty(typeProperty, IsRequired = true)]
        public ConnectionType Type
        {
            get
            {
                // The configuration system has already converted the type attribute text into a
                // ConnectionType by the time of this cast.
                return (ConnectionType)this[typeProperty];
            }
            set
            {
                this[typeProperty] = value;
            }
        }

        /// <summary>
        /// 主机域名地址
        /// </summary>
        [ConfigurationProperty(hostProperty, IsRequired = true)]
        public string Host
        {
            get
            {
                return (string)this[hostProperty];
            }
            set
            {
                this[hostProperty] = value;
            }
        }

        /// <summary>
        /// 连接端口
        /// </summary>
        [ConfigurationProperty(portProperty, IsRequired = true)]
        public string Port
        {
            get
            {
                return (string)this[portProperty];
            }
            set
            {
                this[portProperty] = value;
            }
        }

        /// <summary>
        /// 数据库名称
        /// </summary>
        [ConfigurationProperty(databaseProperty, IsRequired = true)]
        public string Database
        {
            get
            {
                return (string)this[databaseProperty];
            }
            set
            {
                this[databaseProperty] = value;
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        [ConfigurationProperty(userProperty, IsRequired = true)]
        public string User
        {
            get
            {
                return (string)this[userProperty];
            }
            set
            {
                this[userProperty] = value;
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get
            {
                // Not a configuration attribute. Each read decrypts EnPassword with TripleDES
                // under Tools.PrivateKey, so the plain text is never held in this element's
                // properties.
                return Utility.Tools.CryptographyHelper.TripleDESDecryptor(Utility.Tools.Tools.PrivateKey, this.EnPassword);
            }
            set
            {
                // Setting a plain password encrypts it with the same key and writes the result
                // into EnPassword, the property bound to the password attribute.
                this.EnPassword = Utility.Tools.CryptographyHelper.TripleDESEncryptor(Utility.Tools.Tools.PrivateKey, value);
            }
        }

        /// <summary>
        /// 加密密码
        /// </summary>
        [ConfigurationProperty(passwordProperty, IsRequired = true)]
        public string EnPassword
        {
            get
            {
                // Returns the text exactly as it appears in the password attribute; Password only
                // works if this is TripleDES output for PrivateKey.
                return (string)this[passwordProperty];
            }
            set
            {
                this[passwordProperty] = value;
            }
        }

        /// <summary>
        /// 数据访问层
        /// </summary>
        [ConfigurationProperty(dataAccessProperty, IsRequired = true)]
        public string DataAccess
        {
            get
            {
                // The name used as a key into the dataAccess settings section, where
                // DataAccessFactory finds the path of the assembly to load.
                return (string)this[dataAccessProperty];
            }
            set
            {
                this[dataAccessProperty] = value;
            }
        }

        /// <summary>
        /// 连接键值
        /// </summary>
        public string Key
        {
            get
            {
                // The key is built from host, port, database and user, then uppercased so that
                // differences in case do not split keys. For example, host db1, port 1433,
                // database Cinema and user app give DB1:1433:CINEMA:APP. The password and the
                // connection type are not part of it.
                return String.Format("{0}:{1}:{2}:{3}", this.Host, this.Port, this.Database, this.User).ToUpper();
            }
        }
    }
}
