/*
 * Helpers over ADO.NET data. TryGet reads a DataRow column without throwing, and Merge upserts a
 * list of objects into the table named after their type. Merge builds the UPDATE and INSERT text
 * once from T's public properties, then sends each item's values through the IDbAccess that
 * SqlExec selects.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace DataTransport.Code
{
    public static class DataExtensions
    {
        /// <summary>
        /// 取列值，表中没有该列时返回 null
        /// </summary>
        public static object TryGet(this DataRow row, string column)
        {
            // Returns null when the table lacks the column, instead of throwing. A column that
            // exists but holds DBNull still returns DBNull.Value.
            return row.Table.Columns.Contains(column) ? row[column] : null;
        }

        /// <summary>
        /// 按主键写入与类型同名的表：先更新，未更新到行时插入
        /// </summary>
        public static void Merge<T>(this List<T> list, string keyName)
        {
            PropertyInfo[] properties = typeof(T).GetProperties();
            string table = typeof(T).Name;
            string update = $"UPDATE {table} SET {string.Join(", ", properties.Select(p => $"{p.Name} = @{p.Name}"))} WHERE {keyName} = @{keyName}";
            string insert = $"INSERT INTO {table} ({string.Join(", ", properties.Select(p => p.Name))}) VALUES ({string.Join(", ", properties.Select(p => "@" + p.Name))})";
            IDbAccess db = new SqlExec().GetDbAccess();
            foreach (T item in list)
            {
                KeyValueModel[] parameters = properties.Select(p => new KeyValueModel("@" + p.Name, p.GetValue(item))).ToArray();
                // Zero affected rows means no row has that key, so the same parameters are sent
                // again as an INSERT. keyName must be one of T's properties, because the WHERE
                // clause reuses its @ parameter.
                if (db.ExecuteNonQuery(update, parameters) == 0)
                {
                    db.ExecuteNonQuery(insert, parameters);
                }
            }
        }
    }
}
