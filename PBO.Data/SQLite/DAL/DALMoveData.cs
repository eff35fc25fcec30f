/*
 * Reads move data from pbo_move. A lazily created singleton maps rows through DALModel, and
 * GetSqlFields limits the selected columns to the ones DataRowToModel reads. Static helpers build
 * the pool of move ids for a random call and resolve a move id from its old name. GetMoveInfo
 * returns the info text of a single move.
 */
using System;
using System.Data;
using System.Linq;
using PBO.Data.Domain;
using PBO.Data.Util;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 招式数据访问层
    /// </summary>
    public class DALMoveData:
        DALModel<MoveData>
    {
        private static DALMoveData instance;

        public static int[] GetMetronomeMoveIds(params int[] moveids) 
        {
            // Ids in this list are never returned, just like the ids passed in moveids.
            int[] CANNOT_CALL = new int[] { 68,102,118,119,144,165,166,168,173,182,194,197,203,
                214,243,264,266,267,270,271,274,289,343,364,382,383,415,448,469,476,495,501,511,516 };

            var sql = @"select moveid from Pbo_Move";
            
            var data = DbHelperSQLite.ExecuteDataTable(sql);

            var allmoveIds = data.Rows.Cast<DataRow>()
                        .Select(dr => Convert.ToInt32(dr[0]));

            // Example: with moveids {1, 2}, the ids 1, 2 and every CANNOT_CALL id are dropped, and
            // the remaining ids keep the order the table returned. Contains scans each array
            // linearly for every id.
            return allmoveIds.Where(id => !CANNOT_CALL.Contains(id) && !moveids.Contains(id)).ToArray();
        }

        public static int GetMoveIdByOldName(string name) 
        {
            // Single quotes in the name are doubled before it is placed inside the string literal,
            // and limit 1 keeps at most one match.
            var sql = @"select moveid from Pbo_Move where oldname='" + (name == null ? null : name.Replace("'", "''")) + "' limit 1";
            var moveid = DbHelperSQLite.GetSingle(sql);
            // A null result from GetSingle is treated as no match and becomes 0.
            return moveid == null ? 0 : Convert.ToInt32(moveid);
        }

        public string GetMoveInfo(int mid) 
        {
            return DbHelperSQLite.GetSingle(@"select info from pbo_move where moveid=" + mid).ToString();
        }

        private DALMoveData() { }

        public static DALMoveData GetInstance()
        {
            if (instance == null)
                instance = new DALMoveData();
            return instance;
        }

        protected override string GetTableName()
        {
            return "pbo_move";
        }

        protected override MoveData DataRowToModel(DataRow dr)
        {
            MoveData model = new MoveData();
            model.Id = dr["MoveId"].ToString().ToInt(0);
            model.Name = dr["Name"].ToString();
            model.Accuracy = dr["Accuracy"].ToString().ToInt(0);
            model.AddEffect1 = (MoveAdditionalEffect)dr["AddEffect1"].ToString().ToInt(0);
            model.AddEffect2 = (MoveAdditionalEffect)dr["AddEffect2"].ToString().ToInt(0);
            // Stored odds are scaled by 10, so a column value of 3 becomes 30.
            model.AddEffectOdds = dr["AddEffectOdds"].ToString().ToInt(0) * 10;
            model.Effect = (MoveEffect)dr["Effect"].ToString().ToInt(0);
            model.Category = (MoveCategory)dr["Category"].ToString().ToInt(0);
            model.Power = dr["Power"].ToString().ToInt(0);
            model.PP = dr["PP"].ToString().ToInt(0);
            model.Priority = dr["Priority"].ToString().ToInt(0);
            model.Target = (MoveTarget)dr["TargetId"].ToString().ToInt(0);
            model.Type = (BattleType)dr["TypeId"].ToString().ToInt(0);

            // The order of these keys decides which index each flag takes in model.Details. The
            // direct cast requires each value to be a boxed bool, otherwise InvalidCastException
            // is thrown.
            string[] keys = new string[] { "Contact", "Sound", "KingRock", "Snatchable", "AttackAtTarget", "Substitute", "Protectable", "Punch" };
            for (int i = 0; i < keys.Length; i++)
            {
                model.Details[i] = (bool)dr[keys[i]];
            }

            return model;
        }

        public MoveData GetModel(int id)
        {
            return GetModel("moveid=" + id).FirstOrDefault();
        }

        protected override string GetSqlFields()
        {
            // This list must hold every column that DataRowToModel reads. A column mapped there
            // but missing here would not be in the row.
            return @"MoveId,Name,Accuracy,AddEffect1,AddEffect2,AddEffectOdds,Effect,Category,Power,PP,Priority,TargetId,TypeId,Contact,Sound,KingRock,Snatchable,AttackAtTarget,Substitute,Protectable,Punch";
        }
    }
}
