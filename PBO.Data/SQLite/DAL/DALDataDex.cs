/*
 * Runs read-only queries for the dex screens. Each method builds one SQL string, passes it to
 * DbHelperSQLite.ExecuteDataTable and returns the DataTable it gets back. The ability and item
 * lists also rename their columns for display. No state is kept between calls.
 */
using System;
using System.Data;
using System.Linq;
using PBO.Data.Domain;
using PBO.Data.Util;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 精灵图鉴数据访问层
    /// </summary>
    public static class DALDataDex
    {
        public static DataTable GetPmMoveGrid(int pmId)
        {
            // For a given pmId, this builds exactly the same SQL as GetLearnGrid, so the two
            // methods return the same columns from the same view.
            var sql = string.Format(
                @"select Name,Type,Category,LearnBy from V_Dex_LearnMove where pmid={0}", pmId);

            return DbHelperSQLite.ExecuteDataTable(sql);
        }


        public static DataTable GetLearnGrid(int pmId)
        {
            var sql = string.Format(
                @"select Name,Type,Category,LearnBy from V_Dex_LearnMove where pmid={0}", pmId);

            return DbHelperSQLite.ExecuteDataTable(sql);
        }

        public static DataTable GetMoveGird(string where = "1=1")
        {
            // The where argument goes in verbatim after "where", so callers pass a complete SQL
            // condition. The default 1=1 returns every row of V_Move_Grid.
            var sql = "select * from V_Move_Grid where " + where;
            return DbHelperSQLite.ExecuteDataTable(sql);
        }

        public static DataTable GetTeamMove(int pid, int type = 0)
        {
            var sql = "select * from V_Team_Move where pid=" + pid;

            // A type of 0 means no filter, so every move of the pid is returned. Any other value
            // adds a movetype test.
            if (type != 0)
            {
                sql += " and movetype=" + type;
            }

            return DbHelperSQLite.ExecuteDataTable(sql);
        }

        public static DataTable GetAbilities()
        {
            var sql = @"select id,name,info from pbo_ability where id > 0 order by id";
            var ret = DbHelperSQLite.ExecuteDataTable(sql);
            // Columns are renamed by position, so the select list must keep the order id, name,
            // info or the labels land on the wrong data. GetItems relies on the same rule.
            ret.Columns[0].ColumnName = "ID";
            ret.Columns[1].ColumnName = "名称";
            ret.Columns[2].ColumnName = "简介";
            return ret;
        }

        public static DataTable GetItems()
        {
            var sql = @"select itemid,name,info from pbo_item where itemid > 0 order by itemid";
            var ret = DbHelperSQLite.ExecuteDataTable(sql);
            ret.Columns[0].ColumnName = "ID";
            ret.Columns[1].ColumnName = "名称";
            ret.Columns[2].ColumnName = "简介";
            return ret;
        }
    }
}
