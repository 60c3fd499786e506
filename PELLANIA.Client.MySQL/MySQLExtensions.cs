using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using PELLANIA.Common.Base.Interfaces;

namespace PELLANIA.Client.MySQL
{
    /// <summary>
    /// Turns result tables into models and back, and reads the parts of a column definition.
    /// </summary>
    internal static class MySQLExtensions
    {
        /// <summary>
        /// One new T a row; each public property is set from the column of the same name, and
        /// DBNull or a missing column leaves it at its default.
        /// </summary>
        public static List<INodeProperty> ConvertList<T>(this DataTable table) where T : INodeProperty, new()
        {
            var list = new List<INodeProperty>();
            var properties = typeof(T).GetProperties();
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (var property in properties)
                {
                    if (!property.CanWrite || !table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value)
                        continue;
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, Convert.ChangeType(row[property.Name], type));
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// One table with a column for each property of T and a row for each element.
        /// </summary>
        public static DataSet ConvertDataSet<T>(this List<T> list)
        {
            var table = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
            {
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            foreach (var item in list)
            {
                var row = table.NewRow();
                foreach (var property in properties)
                {
                    row[property.Name] = property.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            var ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        private static readonly Regex FieldLength = new Regex(@"\((\d+)(?:,(\d+))?\)");

        /// <summary>
        /// The length of a COLUMN_TYPE, 20 in varchar(20) and 10 in decimal(10,2); 0 where there is none.
        /// </summary>
        public static uint GetFieldLength(this string columnType)
        {
            var match = FieldLength.Match(columnType ?? "");
            return match.Success ? uint.Parse(match.Groups[1].Value) : 0;
        }

        /// <summary>
        /// The scale of a COLUMN_TYPE, 2 in decimal(10,2); 0 where there is none.
        /// </summary>
        public static uint GetFieldSize(this string columnType)
        {
            var match = FieldLength.Match(columnType ?? "");
            return match.Groups[2].Success ? uint.Parse(match.Groups[2].Value) : 0;
        }

        public static bool GetPrimaryKey(this string columnKey)
        {
            return columnKey == "PRI";
        }

        /// <summary>
        /// True when IS_NULLABLE is NO: the designer's FieldIsNull means NOT NULL.
        /// </summary>
        public static bool GetIsNullKey(this string isNullable)
        {
            return isNullable == "NO";
        }

        public static bool GetAutoKey(this string extra)
        {
            return (extra ?? "").Contains("auto_increment", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The CHARSET= value of a CREATE TABLE statement, "" where it has none.
        /// </summary>
        public static string GetCharsetFromSQL(this string createSQL)
        {
            var match = Regex.Match(createSQL ?? "", @"CHARSET=(\w+)");
            return match.Success ? match.Groups[1].Value : "";
        }
    }
}
