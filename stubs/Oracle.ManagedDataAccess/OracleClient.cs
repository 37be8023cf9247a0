// Stand-in for Oracle.ManagedDataAccess.Client: only the members the program calls. It hands
// every call on to System.Data.SqlClient, so a site set to Oracle reaches the ERP database
// stand-in (stubs/erpdb): parameter names get "@" back and ":name" in command text becomes "@name".
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly SqlConnection Inner;

        public OracleConnection(string connectionString)
        {
            Inner = new SqlConnection(connectionString);
        }

        public void Open() => Inner.Open();

        public void Dispose() => Inner.Dispose();
    }

    public sealed class OracleParameter
    {
        public OracleParameter(string parameterName, object obj)
        {
            ParameterName = parameterName;
            Value = obj;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class OracleParameterCollection
    {
        internal readonly List<OracleParameter> Items = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter parameter)
        {
            Items.Add(parameter);
            return parameter;
        }
    }

    public sealed class OracleCommand : IDisposable
    {
        private readonly OracleConnection connection;

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            CommandText = cmdText;
            connection = conn;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        /// <summary>
        /// BindByName is kept but never read, so parameters are always matched by name, while
        /// ODP.NET binds by position when it is false, its default.
        /// </summary>
        public bool BindByName { get; set; }

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        internal SqlCommand ToSql()
        {
            SqlCommand cmd = new SqlCommand(Regex.Replace(CommandText, @":(\w+)", "@$1"), connection.Inner) { CommandType = CommandType };
            foreach (OracleParameter p in Parameters.Items)
            {
                cmd.Parameters.AddWithValue("@" + p.ParameterName, p.Value ?? DBNull.Value);
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqlCommand cmd = ToSql())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Dispose does nothing here, unlike ODP.NET, where it releases the command's resources;
        /// each SqlCommand is instead disposed right after its one call.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class OracleDataAdapter
    {
        private readonly OracleCommand command;

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqlCommand cmd = command.ToSql())
            {
                return new SqlDataAdapter(cmd).Fill(dataTable);
            }
        }
    }
}
