using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace PBO.Data.SQLite
{
    /// <summary>
    /// SQLite数据库访问帮助类
    /// </summary>
    public static class DbHelperSQLite
    {
        /// <summary>
        /// The database file that every query opens; by default pbo.db beside the executable.
        /// </summary>
        public static string DbPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pbo.db");

        private static SqliteCommand CreateCommand(string sql, SqliteParameter[] parameters)
        {
            var conn = new SqliteConnection("Data Source=" + DbPath + ";Version=3");
            conn.Open();
            var cmd = new SqliteCommand(sql, conn);
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        public static DataTable ExecuteDataTable(string sql, params SqliteParameter[] parameters)
        {
            using (var cmd = CreateCommand(sql, parameters))
            using (cmd.Connection)
            using (var adapter = new SqliteDataAdapter(cmd))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public static int ExecuteSql(string sql, params SqliteParameter[] parameters)
        {
            using (var cmd = CreateCommand(sql, parameters))
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first cell, or null when there is no row or the cell is NULL.
        /// </summary>
        public static object GetSingle(string sql, params SqliteParameter[] parameters)
        {
            using (var cmd = CreateCommand(sql, parameters))
            using (cmd.Connection)
            {
                var value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }
    }
}
