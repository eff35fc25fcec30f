using System;
using System.IO;
using PBO.Data.SQLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PBO.Tests
{
    /// <summary>
    /// Points the database setting at a new database made from the shipped schema.
    /// </summary>
    static class TestDb
    {
        public static void Fresh(params string[] inserts)
        {
            DbHelperSQLite.DbPath = Path.Combine(Path.GetTempPath(), "pbo-test-" + Guid.NewGuid().ToString("N") + ".db");
            DbHelperSQLite.ExecuteSql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            foreach (var sql in inserts)
            {
                DbHelperSQLite.ExecuteSql(sql);
            }
        }
    }
}
