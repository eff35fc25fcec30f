/*
 * Single access point for the data layer. Static fields hold the shared table readers. The helper
 * methods read message templates and colors from pbo_msg by key or id.
 */
using System;
using System.Drawing;
using Mono.Data.Sqlite;
using PBO.Data.SQLite.DAL;

namespace PBO.Data.SQLite
{
    /// <summary>
    /// 数据访问入口
    /// </summary>
    public static class SQLiteHelper
    {
        /// <summary>
        /// Each field is set when the class is first used, from the instance that the reader's
        /// GetInstance returns.
        /// </summary>
        public static readonly DALPokemonData Pokemon = DALPokemonData.GetInstance();
        public static readonly DALMoveData MoveData = DALMoveData.GetInstance();
        public static readonly DALItemData Item = DALItemData.GetInstance();
        public static readonly DALAbility Ability = DALAbility.GetInstance();
        public static readonly DALMoveLearnData MoveLearnData = DALMoveLearnData.GetInstance();

        public static object GetSingle(string sql)
        {
            return DbHelperSQLite.GetSingle(sql);
        }

        /// <summary>
        /// 获取对战消息模板，没有时为null
        /// </summary>
        public static string GetMsg(string key)
        {
            // A missing row or NULL template comes back as null from GetSingle, and casting null
            // to string is allowed, so this returns null.
            return (string)DbHelperSQLite.GetSingle("select template from pbo_msg where key=@key", new SqliteParameter("@key", key));
        }

        public static string GetMsg(int id)
        {
            return (string)DbHelperSQLite.GetSingle("select template from pbo_msg where id=@id", new SqliteParameter("@id", id));
        }

        /// <summary>
        /// 获取对战消息的颜色，没有时为不透明的黑色
        /// </summary>
        public static int GetMsgArgb(string key)
        {
            var argb = DbHelperSQLite.GetSingle("select argb from pbo_msg where key=@key", new SqliteParameter("@key", key));
            // Going through Int64 and then an unchecked cast lets a stored positive value above
            // Int32.MaxValue, such as 4278190080, wrap to the matching negative ARGB int, here
            // -16777216, which is opaque black.
            return argb == null ? Color.Black.ToArgb() : unchecked((int)Convert.ToInt64(argb));
        }
    }
}
