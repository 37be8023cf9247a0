/*
 * Contract that SqlExec returns for both SQL Server and Oracle. Callers pass SQL text or a
 * procedure name, plus @-named parameters.
 */
using DataTransport.Code;
using System.Data;

namespace DataTransport
{
    /// <summary>
    /// 数据库访问：不含空格的语句按存储过程执行，否则按参数化语句执行
    /// </summary>
    public interface IDbAccess
    {
        DataTable ExecuteDataTable(string sql, KeyValueModel[] parameters);

        int ExecuteNonQuery(string sql, KeyValueModel[] parameters);
    }
}
