/*
 * Serves as a static front for the game data. The type initializer loads the image store from
 * images.pgd in the application base directory. The public getters forward lookups of moves,
 * Pokémon, abilities and items to the SQLiteHelper tables, and random team requests go to
 * RandomData. The image service is the only state held here, and it is set once during type
 * initialization, before any member runs. The enum overloads cast to their integer ids and reuse
 * the int overloads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using PBO.Data.Domain;
using PBO.Data.Rnd;
using PBO.Data.Rom;
using PBO.Data.SQLite;

namespace PBO.Data
{
    /// <summary>
    /// 游戏服务
    /// </summary>
    public static class GameService
    {
        #region 静态变量
        #region 常量
        //图片文件名
        private const string IMG_FILE = "images.pgd";
        #endregion

        #region 静态变量
        //图片服务
        private static ImageService image;
        #endregion
        #endregion

        #region 静态方法
        /// <summary>
        /// 静态程序集构造函数
        /// </summary>
        static GameService()
        {
            // Load catches every exception itself, so a missing or broken image file does not make
            // type initialization throw; its bool result is discarded here.
            Load(AppDomain.CurrentDomain.BaseDirectory);
        }

        #region 静态初始化动作
        /// <summary>
        /// 加载服务
        /// </summary>
        /// <param name="dir">目标目录</param>
        private static bool Load(string dir)
        {
            // The image file is looked up directly in the given directory, next to the
            // application's binaries.
            string imgFilePath = Path.Combine(dir, IMG_FILE);
            //加载服务
            try
            {
                image = new ImageService();
                // The 0 is passed straight to ImageService.LoadData.
                image.LoadData(imgFilePath, 0);
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 静态公开方法
        /// <summary>
        /// 从主服务获取图片服务
        /// </summary>
        /// <param name="identity">宝可梦标识</param>
        /// <param name="position">图片位置</param>
        /// <returns></returns>
        public static Bitmap GetImage(int identity, long position)
        {
            // The image is read at the given position in the loaded image store; identity does not
            // take part in the lookup.
            return image.GetImage(position);
        }
        /// <summary>
        /// 根据编号获取招式描述
        /// </summary>
        /// <param name="id">编号</param>
        public static MoveData GetMove(int id)
        {
            // Only the move lookup replaces a null result, with MoveData.Empty; the other getters
            // pass their lookup result through unchanged.
            return SQLiteHelper.MoveData.GetModel(id) ?? MoveData.Empty;
        }
        /// <summary>
        /// 根据编号获取宝可梦描述
        /// </summary>
        /// <param name="id">编号</param>
        public static PokemonData GetPokemon(int id)
        {
            return SQLiteHelper.Pokemon.GetModel(id);
        }
        /// <summary>
        /// 获取一支随机的队伍
        /// </summary>
        /// <param name="random">随机对象</param>
        public static TeamData GetRandomTeam(Random random)
        {
            return RandomData.GetSmogonTeam(random);
        }
        /// <summary>
        /// 获取全部的宝可梦
        /// </summary>
        public static List<PokemonData> GetAllPokemons()
        {
            return SQLiteHelper.Pokemon.GetAllPokemon();
        }
        /// <summary>
        /// 记录一个宝可梦
        /// </summary>
        /// <param name="pid">编号</param>
        public static void PokemonCounter(int pid)
        {
            SQLiteHelper.Pokemon.CounterAdd(pid);
        }
        /// <summary>
        /// 获取特性
        /// </summary>
        /// <param name="id">编号</param>
        public static Ability GetAbility(int id)
        {
            return SQLiteHelper.Ability.GetModel(id);
        }
        /// <summary>
        /// 获取特性
        /// </summary>
        /// <param name="trait">编号</param>
        public static Ability GetAbility(Trait trait)
        {
            // The enum value is used directly as the ability id.
            return GetAbility((int)trait);
        }
        /// <summary>
        /// 根据编号获取道具描述
        /// </summary>
        /// <param name="id">编号</param>
        public static ItemData GetItem(int id)
        {
            return SQLiteHelper.Item.GetModel(id);
        }
        /// <summary>
        /// 获取道具
        /// </summary>
        /// <param name="item">编号</param>
        public static ItemData GetItem(Item item)
        {
            return GetItem((int)item);
        }
        #endregion
        #endregion
    }
}
