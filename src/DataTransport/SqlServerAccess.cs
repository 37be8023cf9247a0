/*
 * Runs commands against SQL Server through System.Data.SqlClient, with one short-lived connection
 * per call. Parameters keep their @ prefix, which SQL Server uses natively, so SQL text passes
 * through unchanged.
 */
using DataTransport.Code;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataTransport
{
    /// <summary>
    /// SQL Server 访问
    /// </summary>
    public class SqlServerAccess : IDbAccess
    {
        private readonly string connectionString;

        public SqlServerAccess(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataTable ExecuteDataTable(string sql, KeyValueModel[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = CreateCommand(conn, sql, parameters))
            {
                DataTable table = new DataTable();
                // The adapter opens the connection for Fill and closes it again afterwards.
                new SqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        public int ExecuteNonQuery(string sql, KeyValueModel[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = CreateCommand(conn, sql, parameters))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        private static SqlCommand CreateCommand(SqlConnection conn, string sql, KeyValueModel[] parameters)
        {
            SqlCommand cmd = new SqlCommand(sql, conn)
            {
                CommandType = sql.Contains(" ") ? CommandType.Text : CommandType.StoredProcedure
            };
            foreach (KeyValueModel item in parameters ?? new KeyValueModel[0])
            {
                // AddWithValue infers the database type from the runtime value. Null is sent as
                // DBNull, so the parameter is still declared.
                cmd.Parameters.AddWithValue(item.Key, item.Value ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
