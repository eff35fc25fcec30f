/*
 * Builds a random team by drawing distinct species ids from the random-team table and asking the
 * same data layer for a set for each one, passing along the caller's Random.
 */
using System;
using System.Linq;
using PBO.Data.SQLite.DAL;

namespace PBO.Data.Rnd
{
    /// <summary>
    /// 随机数据
    /// </summary>
    public static class RandomData
    {
        /// <summary>
        /// 获取随机队伍：最多六个不同的精灵，精灵不足时余下位置为空
        /// </summary>
        public static TeamData GetSmogonTeam(Random random)
        {
            TeamData team = new TeamData();
            var ids = DALRandomTeam.GetRndPmId().Distinct().ToList();
            // Stops when either the team's slots or the remaining ids run out; with three ids,
            // slots 3 onward keep their default.
            for (int i = 0; i < team.Pokemons.Length && ids.Count > 0; i++)
            {
                int id = ids.ToArray().GetRandom(random);
                // Removing the drawn id keeps later draws from repeating a species.
                ids.Remove(id);
                team.Pokemons[i] = DALRandomTeam.GetSmogonPm(id, random);
            }
            return team;
        }

        /// <summary>
        /// 随机取一个元素
        /// </summary>
        public static T GetRandom<T>(this T[] array, Random random)
        {
            // Next(n) returns 0 to n-1, so any index is in range; an empty array throws.
            return array[random.Next(array.Length)];
        }
    }
}
