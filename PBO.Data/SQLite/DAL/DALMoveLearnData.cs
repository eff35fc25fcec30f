/*
 * Queries pbo_pm_learn, the moves each species can learn. A lazily created singleton maps rows to
 * MoveLearnData through DALModel. Lookups combine a pid with move ids, either as an IN list or as
 * OR-ed moveid tests built by FindMoveMerger. GetLearnPid joins pbo_pm to find species that learn
 * all of the given moves, filtered by egg group. GetWithoutTrait finds one learn row tied to a
 * given ability value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PBO.Data.Domain;
using PBO.Data.Util;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 精灵学习招式数据访问层
    /// </summary>
    public class DALMoveLearnData :
        DALModel<MoveLearnData>
    {
        private static DALMoveLearnData instance;

        private DALMoveLearnData() { }

        public static DALMoveLearnData GetInstance()
        {
            if (instance == null)
                instance = new DALMoveLearnData();
            return instance;
        }

        /// <summary>
        /// 获取精灵不包含指定特性的某个招式
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public MoveLearnData GetWithoutTrait(PokemonCustomInfo info)
        {
            // Zero entries are dropped and duplicates merged first, so a set of all-zero moves
            // adds no move filter at all.
            return GetWithoutTrait(info.Identity, info.Ability, info.Moves.Where(m => m != 0).Distinct().ToArray());
        }

        /// <summary>
        /// 获取精灵不包含指定特性的某个招式
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="ability"></param>
        /// <param name="moves"></param>
        /// <returns></returns>
        public MoveLearnData GetWithoutTrait(int pid, Trait ability, params int[] moves)
        {
            var builder = new StringBuilder();
            builder.Append("select * from pbo_pm_learn");
            builder.Append(" where 1=1");

            builder.Append(" and pid=" + pid);
            // The ability is compared by its integer value against WithoutTraitId.
            builder.Append(" and WithoutTraitId=" + (int)ability);

            // Example: pid 3, ability 9 and moves {10, 20} give "... pid=3 and WithoutTraitId=9
            // and (moveid=10 or moveid=20) limit 1". Without moves, any row of that pid and
            // ability can match.
            if (moves != null && moves.Length > 0)
            {
                builder.AppendFormat(" and ({0})", FindMoveMerger(moves));
            }

            builder.Append(" limit 1");

            var sql = builder.ToString();

            return GetSingle(sql);
        }

        public MoveLearnData GetMove(int pid, int moveId) 
        {
            return GetMoves(pid, moveId).FirstOrDefault();
        }

        public List<MoveLearnData> GetMoves(int pid, params int[] moves) 
        {
            // Example: pid 3 and moves {10, 20} give the condition "pid=3 and moveid in (10,20)".
            // GetInheritMoves builds the same condition and adds LearnType=2.
            var moveids = string.Join(",", moves.Select(i => i.ToString()).ToArray());

            var sql = "pid=" + pid + " and moveid in (" + moveids + ")";

            return GetModel(sql);
        }

        public List<MoveLearnData> GetInheritMoves(int pid, params int[] moves)
        {
            var moveids = string.Join(",", moves.Select(i => i.ToString()).ToArray());

            var sql = "pid=" + pid + " and moveid in (" + moveids + ") and LearnType=2";

            return GetModel(sql);
        }

        public List<MoveLearnData> GetByPid(int pid)
        {
            return GetModel("pid=" + pid);
        }

        /// <summary>
        /// 精灵能否学习全部指定的招式信息
        /// </summary>
        /// <param name="eggGroup">筛选种族</param>
        /// <param name="moves">招式</param>
        /// <returns></returns>
        public IEnumerable<int> GetLearnPid(EggGroup eggGroup, int[] exceptGroups, params int[] moves)
        {
            // Duplicates are removed because the final test compares the distinct move count with
            // moves.Length. With a repeated id that count could never reach the length.
            moves = moves.Distinct().ToArray();

            StringBuilder sb = new StringBuilder();

            // The left join supplies the pbo_pm columns used by the gender and egg group filters
            // that follow.
            sb.Append(
            "select id from " +
            "(select l.pid id,count(distinct l.moveid) count " +
            "from pbo_pm_learn l " +
            "left join pbo_pm p " +
            "on p.pmid=l.pid " +
            "where 1=1 ");

            sb.Append("and p.GenderRestriction<2 ");

            // EggGroup.无 turns off the group filter. Any other group may match in either egg group
            // slot.
            if (eggGroup != EggGroup.无)
            {
                sb.AppendFormat("and (p.egggroup1={0} or p.egggroup2={0}) ", (int)eggGroup);
            }

            // A species stays only if neither of its egg group slots is in the excluded list.
            // Duplicates in that list are merged.
            if (exceptGroups != null && exceptGroups.Length > 0)
            {
                var exceptIds = string.Join(",", exceptGroups.Distinct().Select(i => i.ToString()).ToArray());
                sb.AppendFormat("and p.egggroup1 not in ({0}) ", exceptIds);
                sb.AppendFormat("and p.egggroup2 not in ({0}) ", exceptIds);
            }


            // The OR filter keeps only rows for the requested moves, so counting distinct moveid
            // per pid measures how many of them the species learns.
            if (moves != null && moves.Length > 0)
            {
                sb.AppendFormat("and ({0}) ", FindMoveMerger(moves));
            }

            // A species is kept only when its count of distinct matched moves equals the number of
            // moves, so it must learn every move. With a null moves array, moves.Length throws at
            // the Distinct call above.
            sb.Append("group by l.pid) t where t.count=" + moves.Length);

            var sql = sb.ToString();
            var data = ExecuteDataTable(sql);

            // The result is evaluated lazily over the table rows, and an id that ToInt cannot
            // parse becomes 0.
            return data.Rows.Cast<DataRow>().Select(dr => dr[0].ToString().ToInt(0));
        }

        /// <summary>
        /// Example: {5, 7} becomes "moveid=5 or moveid=7".
        /// </summary>
        static string FindMoveMerger(int[] moves)
        {
            var filters = moves.Select(move => "moveid=" + move);
            return string.Join(" or ", filters.ToArray());
        }

        protected override string GetTableName()
        {
            return "pbo_pm_learn";
        }

        protected override MoveLearnData DataRowToModel(DataRow dr)
        {
            // LearnType and WithoutTraitId are stored as integers and cast to their enums, and any
            // unparsable value becomes 0.
            MoveLearnData model = new MoveLearnData()
            {
                Id = dr["id"].ToString().ToInt(0),
                Pid = dr["pid"].ToString().ToInt(0),
                MoveId = dr["moveid"].ToString().ToInt(0),
                Type = (LearnType)dr["LearnType"].ToString().ToInt(0),
                Info = dr["Info"].ToString(),
                WithoutTrait = (Trait)dr["WithoutTraitId"].ToString().ToInt(0)
            };
            return model;
        }
    }
}
