/*
 * Looks up the six individual values tied to a hidden power type in the v_hiddentype view, either
 * by a name fragment or by a type id. The first matching row is copied into a new BaseStats. The
 * BattleType overload screens out the default and Normal values and then defers to the id lookup.
 * Each lookup returns null when no row matches.
 */
using System;
using System.Linq;
using PBO.Data.Util;
using System.Data;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 隐藏力量数据访问层
    /// </summary>
    public static class DALHiddenPower
    {
        /// <summary>
        /// 通过隐藏力量类型获取个体值信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static BaseStats GetHiddenIv(string name)
        {
            // The name is trimmed and lowercased, and its single quotes are doubled, before it is
            // placed inside LIKE '%...%'. Any Name containing that text matches, and limit 1 keeps
            // one row.
            var sql = string.Format(
                @"select v.[Hp],v.[Atk],v.[Def],v.[Spe],v.[SpA],v.[SpD] from v_hiddentype v where v.[Name] like '%{0}%' limit 1", name.Trim().ToLower().Replace("'", "''"));

            var data = DbHelperSQLite.ExecuteDataTable(sql);

            if (data != null && data.Rows.Count > 0)
            {
                var iv = new BaseStats(0);
                DataRow row = data.Rows[0];
                // Columns are copied by position by casting 0 through 5 to StatType, so the select
                // order must line up with that numbering. A value that ToInt cannot parse becomes
                // 0.
                for (int i = 0; i < 6; i++)
                {
                    iv[(StatType)i] = row[i].ToString().ToInt(0);
                }
                return iv;
            }
            return null;
        }

        public static BaseStats GetHiddenIv(BattleType type)
        {
            // Default and Normal yield no IV set. Any other type is looked up by its integer
            // value.
            if (type == default(BattleType) || type == BattleType.Normal) return null;
            return GetHiddenIv((int)type);
        }

        public static BaseStats GetHiddenIv(int id)
        {
            var sql = string.Format(
                @"select v.[Hp],v.[Atk],v.[Def],v.[Spe],v.[SpA],v.[SpD] from v_hiddentype v where v.typeid ={0} limit 1", id);

            var data = DbHelperSQLite.ExecuteDataTable(sql);

            if (data != null && data.Rows.Count > 0)
            {
                var iv = new BaseStats(0);
                DataRow row = data.Rows[0];
                // Here the target stat for each column comes from BaseStats.Types instead of a
                // cast of the index.
                for (int i = 0; i < BaseStats.Types.Length; i++)
                {
                    iv[BaseStats.Types[i]] = row[i].ToString().ToInt(0);
                }
                return iv;
            }
            return null;
        }
    }
}
