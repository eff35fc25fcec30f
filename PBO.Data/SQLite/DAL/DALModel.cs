/*
 * Base for table readers: a subclass names its table and turns a DataRow into a model. GetModel
 * builds a select over that table, runs it through DbHelperSQLite and maps each row in result
 * order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 数据访问层基类
    /// </summary>
    public abstract class DALModel<T> where T : class
    {
        public List<T> GetModel(string where, params SqliteParameter[] parameters)
        {
            // The where text is appended as is and must not be empty, or the statement ends in
            // "where" and fails; values go in as parameters such as @id.
            var sql = "select " + GetSqlFields() + " from " + GetTableName() + " where " + where;
            return ExecuteDataTable(sql, parameters).Rows.Cast<DataRow>().Select(DataRowToModel).ToList();
        }

        /// <summary>
        /// Returns the first row of the query as a model, or null when it has no row.
        /// </summary>
        protected T GetSingle(string sql)
        {
            var data = ExecuteDataTable(sql);
            return data.Rows.Count > 0 ? DataRowToModel(data.Rows[0]) : null;
        }

        protected DataTable ExecuteDataTable(string sql, params SqliteParameter[] parameters)
        {
            return DbHelperSQLite.ExecuteDataTable(sql, parameters);
        }

        protected abstract string GetTableName();

        protected abstract T DataRowToModel(DataRow dr);

        /// <summary>
        /// Subclasses can override this to select fewer columns; the default selects all of them.
        /// </summary>
        protected virtual string GetSqlFields()
        {
            return "*";
        }
    }
}
