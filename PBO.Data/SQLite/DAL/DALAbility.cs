/*
 * Maps rows of the pbo_ability table to Ability models through the DALModel base. One shared
 * instance is created on first request.
 */
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;
using PBO.Data.Domain;
using PBO.Data.Util;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 特性数据访问层
    /// </summary>
    public class DALAbility :
        DALModel<Ability>
    {
        private static DALAbility instance;

        private DALAbility() { }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterward.
        /// </summary>
        public static DALAbility GetInstance()
        {
            if (instance == null)
                instance = new DALAbility();
            return instance;
        }

        protected override string GetTableName()
        {
            return "pbo_ability";
        }

        protected override Ability DataRowToModel(DataRow dr)
        {
            Ability model = new Ability()
            {
                Id = dr["id"].ToString().ToInt(0),
                Name = dr["name"].ToString(),
            };
            return model;
        }

        public Ability GetModel(int id)
        {
            // Returns null when no row has that id, because FirstOrDefault of an empty list gives
            // null for the class type Ability.
            return GetModel("id=@id", new SqliteParameter("@id", id)).FirstOrDefault();
        }
    }
}
