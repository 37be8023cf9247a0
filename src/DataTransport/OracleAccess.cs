/*
 * Runs commands against Oracle through the managed client, with a fresh connection per call that
 * is disposed afterwards. CreateCommand rewrites the shared @name style into Oracle's :name form,
 * so callers can pass the same SQL and KeyValueModel arrays they would pass to SqlServerAccess.
 */
using DataTransport.Code;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace DataTransport
{
    /// <summary>
    /// Oracle 访问：参数名去掉 @，语句中的 @参数 写作 :参数
    /// </summary>
    public class OracleAccess : IDbAccess
    {
        private readonly string connectionString;

        public OracleAccess(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataTable ExecuteDataTable(string sql, KeyValueModel[] parameters)
        {
            using (OracleConnection conn = new OracleConnection(connectionString))
            using (OracleCommand cmd = CreateCommand(conn, sql, parameters))
            {
                DataTable table = new DataTable();
                // Fill opens and closes the connection itself, so no Open call is needed here.
                new OracleDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        public int ExecuteNonQuery(string sql, KeyValueModel[] parameters)
        {
            using (OracleConnection conn = new OracleConnection(connectionString))
            using (OracleCommand cmd = CreateCommand(conn, sql, parameters))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        private static OracleCommand CreateCommand(OracleConnection conn, string sql, KeyValueModel[] parameters)
        {
            // Text containing a space is run as SQL. A bare name such as LJT_MSFX_Auto is run as a
            // stored procedure.
            bool isText = sql.Contains(" ");
            // For SQL text, @emp_id becomes :emp_id. BindByName makes the parameters match by name
            // instead of by position.
            OracleCommand cmd = new OracleCommand(isText ? Regex.Replace(sql, @"@(\w+)", ":$1") : sql, conn)
            {
                CommandType = isText ? CommandType.Text : CommandType.StoredProcedure,
                BindByName = true
            };
            foreach (KeyValueModel item in parameters ?? new KeyValueModel[0])
            {
                // The leading @ is stripped, so "@type" binds as "type". Null values are sent as
                // DBNull.
                cmd.Parameters.Add(new OracleParameter(item.Key.TrimStart('@'), item.Value ?? DBNull.Value));
            }
            return cmd;
        }
    }
}
