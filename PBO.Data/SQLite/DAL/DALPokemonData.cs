/*
 * Reads species data from pbo_pm through a lazily created DALModel singleton and keeps a usage
 * counter per species in the UsageCount column. Lookups pass where-clauses on pmid, number, Forme
 * or type columns to the base GetModel, which returns a list. Single-result methods take the first
 * element with FirstOrDefault. The counter methods write straight through DbHelperSQLite:
 * CounterAdd increments one species, ClearCounter zeroes them all, and GetCounter lists the
 * species above zero, most used first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PBO.Data.Domain;
using PBO.Data.Util;
using PBO.Data.Rnd;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 精灵数据访问层
    /// </summary>
    public class DALPokemonData:
        DALModel<PokemonData>
    {
        private static DALPokemonData instance;

        private DALPokemonData() { }

        public static DALPokemonData GetInstance() 
        {
            if (instance == null)
                instance = new DALPokemonData();
            return instance;
        }

        /// <summary>
        /// 获取所有精灵
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllNames() 
        {
            // SQLite's || joins the pieces, so number 25 and name Abc give "No.25 Abc" in a single
            // name column.
            string sql = @"select pmid,('No.'||number||' '||name) name from pbo_pm";
            return DbHelperSQLite.ExecuteDataTable(sql);
        }

        public void CounterAdd(int pid) 
        {
            // A pid with no matching row updates nothing.
            DbHelperSQLite.ExecuteSql("update pbo_pm set UsageCount=UsageCount+1 where pmid=" + pid);
        }

        public void ClearCounter()
        {
            DbHelperSQLite.ExecuteSql("update pbo_pm set UsageCount=0");
        }

        public DataTable GetCounter()
        {
            return DbHelperSQLite.ExecuteDataTable("select Number,Forme,Name,UsageCount from pbo_pm where UsageCount > 0 order by UsageCount desc");
        }

        public List<PokemonData> GetByNumber(int number)
        {
            // Rows can share a number, one per Forme, so every form of that number is returned.
            return GetModel("number=" + number);
        }

        public PokemonData GetModel(int number, int form)
        {
            // Number and Forme together pick one form, and the result is null when it is absent.
            return GetModel("number=" + number + " and Forme=" + form).FirstOrDefault();
        }

        public List<PokemonData> GetAllPokemon() 
        {
            return GetModel("1=1");
        }

        public List<PokemonData> GetByType(params int[] types)
        {
            // Ids of zero or below are dropped and duplicates merged before the query is chosen.
            var pure_types = types.Where(i => i > 0).Distinct().ToArray();

            // A single type matches only species whose type2 is 0, so dual-typed species sharing
            // that type are left out.
            if (pure_types.Length == 1) 
            {
                return GetModel("type2=0 and type1=" + pure_types[0]);
            }
            else if (pure_types.Length > 1) 
            {
                // Two types match in either slot order, and any types after the second are
                // ignored. Example: {3, 7, 9} matches 3/7 and 7/3.
                return GetModel(string.Format(@"(type1={0} and type2={1}) or (type1={1} and type2={0})", pure_types[0], pure_types[1]));
            }

            // If no positive type is given, this returns null rather than an empty list.
            return null;
        }

        protected override string GetTableName()
        {
            return "pbo_pm";
        }

        protected override PokemonData DataRowToModel(DataRow dr)
        {
            PokemonData model = new PokemonData();
            model.Id = dr["PmId"].ToString().ToInt(0);
            model.Number = dr["Number"].ToString().ToInt(0);
            model.Forme = dr["Forme"].ToString().ToInt(0);
            model.NameBase = dr["Name"].ToString();
            model.Trait1 = (Trait)dr["Trait1"].ToString().ToInt(0);
            model.Trait2 = (Trait)dr["Trait2"].ToString().ToInt(0);
            model.EggGroup1 = (EggGroup)dr["EggGroup1"].ToString().ToInt(0);
            model.EggGroup2 = (EggGroup)dr["EggGroup2"].ToString().ToInt(0);
            model.GenderRestriction = (PokemonGenderRestriction)dr["GenderRestriction"].ToString().ToInt(0);
            // Weight is parsed as a double and the image fields as longs, and each parse falls
            // back to 0 on a bad value.
            model.Weight = dr["Weight"].ToString().ToDouble(0);
            // Stats are keyed by StatType rather than position, so the order of these assignments
            // does not matter.
            model.BaseStats[StatType.Hp] = dr["HpBase"].ToString().ToInt(0);
            model.BaseStats[StatType.Atk] = dr["AtkBase"].ToString().ToInt(0);
            model.BaseStats[StatType.Def] = dr["DefBase"].ToString().ToInt(0);
            model.BaseStats[StatType.Speed] = dr["SpeedBase"].ToString().ToInt(0);
            model.BaseStats[StatType.SpAtk] = dr["SpAtkBase"].ToString().ToInt(0);
            model.BaseStats[StatType.SpDef] = dr["SpDefBase"].ToString().ToInt(0);
            model.Type1 = (BattleType)dr["Type1"].ToString().ToInt(0);
            model.Type2 = (BattleType)dr["Type2"].ToString().ToInt(0);
            model.BeforeEvolution = dr["BeforeEvolution"].ToString().ToInt(0);
            model.FrontImage = dr["FrontImage"].ToString().ToLong(0L);
            model.FrontImageF = dr["FrontImageF"].ToString().ToLong(0L);
            model.BackImage = dr["BackImage"].ToString().ToLong(0L);
            model.BackImageF = dr["BackImageF"].ToString().ToLong(0L);
            model.Icon = dr["Icon"].ToString().ToLong(0L);
            model.Frame = dr["Frame"].ToString().ToLong(0L);
            model.FrameF = dr["FrameF"].ToString().ToLong(0L);
            // UsageCount is read here so that the value CounterAdd maintains is visible on the
            // model.
            model.UsageCount = dr["UsageCount"].ToString().ToInt(0);

            return model;
        }

        public PokemonData GetModel(int id)
        {
            return GetModel("pmid=" + id).FirstOrDefault();
        }
    }
}
