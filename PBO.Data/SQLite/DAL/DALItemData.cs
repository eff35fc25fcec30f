/*
 * Gives singleton access to the pbo_item table on top of DALModel<ItemData>. The base class
 * receives the table name and a row mapper. The lookups pass it where-clauses on itemid, poid or
 * newid and keep the first result. GetAllName skips the mapper and returns the raw itemid and name
 * columns.
 */
using System.Data;
using System.Linq;
using PBO.Data.Domain;
using PBO.Data.Util;

namespace PBO.Data.SQLite.DAL
{
    /// <summary>
    /// 物品数据访问层
    /// </summary>
    public class DALItemData:
        DALModel<ItemData>
    {
        /// <summary>
        /// Set on the first GetInstance call and reused on every call after it.
        /// </summary>
        private static DALItemData instance;

        private DALItemData() { }

        public static DALItemData GetInstance()
        {
            if(instance == null)
                instance = new DALItemData();
            return instance;
        }

        /// <summary>
        /// FirstOrDefault over the list from GetModel yields null when no row has that poid.
        /// GetByBWPBOId and GetModel(int) behave the same way.
        /// </summary>
        public ItemData GetByPOId(int id)
        {
            return GetModel("poid=" + id).FirstOrDefault();
        }

        public ItemData GetByBWPBOId(int id)
        {
            return GetModel("newid=" + id).FirstOrDefault();
        }

        /// <summary>
        /// 获取所有物品
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllName()
        {
            string sql = @"select itemid,name from pbo_item";
            return DbHelperSQLite.ExecuteDataTable(sql);
        }

        protected override string GetTableName()
        {
            return "pbo_item";
        }

        protected override ItemData DataRowToModel(DataRow dr)
        {
            // Only these four columns are mapped, and a value that ToInt cannot parse becomes 0.
            ItemData model = new ItemData()
            {
                Id = dr["itemid"].ToString().ToInt(0),
                POId = dr["poid"].ToString().ToInt(0),
                BWPBOId = dr["newid"].ToString().ToInt(0),
                Name = dr["name"].ToString(),
            };
            return model;
        }

        public ItemData GetModel(int id)
        {
            return GetModel("itemid=" + id).FirstOrDefault();
        }
    }
}
