/*
 * Builds random team members from the preset rows in sg_pm_list. GetRndPmId reads ids from the
 * v_rnd_ids view, and GetPids reads them from sg_pm_list. GetSmogonPm picks one preset row for a
 * species using the caller's Random and loads the species through SQLiteHelper.Pokemon. It then
 * fills a level 100 PokemonCustomInfo with gender, ability, item, nature, EVs and moves, where the
 * gender and any multi-choice fields are drawn at random.
 */
using System;
using System.Data;
using System.Linq;
using PBO.Data.Rnd;
using PBO.Data.Util;

namespace PBO.Data.SQLite.DAL
{
    static class DALRandomTeam
    {
        // 随机获取队伍
        public static int[] GetRndPmId()
        {
            var sql = @"select * from v_rnd_ids";
            DataTable dt = DbHelperSQLite.ExecuteDataTable(sql);
            var all = dt.Rows.Cast<DataRow>()
                            .Select(dr => StringHelper.ToInt(dr[0].ToString(), 0));

            return all.ToArray();
        }

        // 根据精灵Id获得Pid
        public static int[] GetPids(int pmId)
        {
            // Only the pmid column is selected and it is filtered to pmId itself, so the array
            // holds pmId once for each preset row, or is empty when there are none.
            var sql = @"select pmid from sg_pm_list where pmid=" + pmId;
            DataTable dt = DbHelperSQLite.ExecuteDataTable(sql);
            var all = dt.Rows.Cast<DataRow>()
                            .Select(dr => StringHelper.ToInt(dr[0].ToString(), 0));

            return all.ToArray();
        }

        // 随机生成精灵
        public static PokemonCustomInfo GetSmogonPm(int pid, Random random)
        {
            var sql = @"select * from sg_pm_list where pmid=" + pid;
            DataTable dt = DbHelperSQLite.ExecuteDataTable(sql);

            DataRow dr = dt.Select().GetRandom(random);
            var pokemon = SQLiteHelper.Pokemon.GetModel(pid);

            PokemonCustomInfo customData = new PokemonCustomInfo();

            customData.Identity = pokemon.Id;
            customData.NickName = pokemon.NameBase;
            customData.Gender = pokemon.Genders.ToArray().GetRandom(random);
            Trait trait = (Trait)StringHelper.ToInt(dr["ability"].ToString(), 0);
            // The stored ability is used only when it is nonzero and belongs to the species'
            // traits. Otherwise a random trait of the species is chosen.
            customData.Ability = trait != default(Trait) && pokemon.Traits.Contains(trait) ? trait : pokemon.Traits.ToArray().GetRandom(random);
            customData.Item = (Item)StringHelper.ToInt(dr["item"].ToString(), 0);
            customData.Nature = (PokemonNature)StringHelper.ToInt(dr["nature"].ToString(), 0);

            customData.LV = 100;
            // All IVs start at 31, but a hidden power choice below replaces the whole Iv object.
            customData.Iv.SetAll(31);

            customData.Ev[StatType.Hp] = StringHelper.ToInt(dr["hp"].ToString(), 0);
            customData.Ev[StatType.Atk] = StringHelper.ToInt(dr["atk"].ToString(), 0);
            customData.Ev[StatType.Def] = StringHelper.ToInt(dr["def"].ToString(), 0);
            customData.Ev[StatType.SpAtk] = StringHelper.ToInt(dr["spa"].ToString(), 0);
            customData.Ev[StatType.SpDef] = StringHelper.ToInt(dr["spd"].ToString(), 0);
            customData.Ev[StatType.Speed] = StringHelper.ToInt(dr["spe"].ToString(), 0);

            // Each moveN column holds |-separated choices. Duplicates are merged first, so every
            // distinct choice has equal odds.
            for (int i = 0; i < 4; i++)
            {
                string info = dr["move" + (i + 1)].ToString();
                if (!string.IsNullOrEmpty(info))
                {
                    var distinct_info = info.Split('|').Distinct();
                    string move = distinct_info.ToArray().GetRandom(random);
                    // The move id is the part before any dot, so "12.05" gives 12.
                    int moveId = StringHelper.ToInt(move.Split('.').First(), 0);

                    // 是否为隐藏力量
                    if (move.Contains('.'))
                    {
                        move = StringHelper.ToDouble(move, 0.0).ToString("F2");
                        int moveType = StringHelper.ToInt(move.Substring(move.IndexOf('.') + 1), 0);
                        // GetHiddenIv returns null for the default or Normal type, or for an id
                        // with no row, and Iv then becomes null.
                        customData.Iv = DALHiddenPower.GetHiddenIv(moveType);
                    }

                    // A move column that is empty leaves its slot untouched.
                    customData.Moves[i] = moveId;
                }
            }

            return customData;
        }
    }
}
