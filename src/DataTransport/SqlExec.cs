/*
 * Chooses the database implementation from the static link field. It loads the App.config
 * connection string whose name equals the enum's text, "SqlServer" or "Oracle".
 */
using System.Configuration;

namespace DataTransport
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum LinkType
    {
        SqlServer,
        Oracle
    }

    /// <summary>
    /// 数据库访问帮助类，按 link 选择 App.config 中同名的连接字符串
    /// </summary>
    public class SqlExec
    {
        /// <summary>
        /// 当前数据库类型
        /// </summary>
        public static LinkType link = LinkType.SqlServer;

        public IDbAccess GetDbAccess()
        {
            // If there is no entry with that name, the indexer yields null and this line throws.
            string connectionString = ConfigurationManager.ConnectionStrings[link.ToString()].ConnectionString;
            if (link == LinkType.Oracle)
            {
                return new OracleAccess(connectionString);
            }
            return new SqlServerAccess(connectionString);
        }
    }
}
