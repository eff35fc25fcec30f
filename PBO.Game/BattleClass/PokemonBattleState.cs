/*
 * Changeable per-battle state of one Pokémon: its attack and other stat stages and a slow start
 * counter, plus the major status enum.
 */
using PBO.Data;

namespace PBO.Game.BattleClass
{
    /// <summary>
    /// Pokemon的对战状态
    /// </summary>
    public class PokemonBattleState
    {
        public int slowStartCounter;

        /// <summary>
        /// 能力等级
        /// </summary>
        public BattleStats stats = new BattleStats();
    }

    public enum PokemonState
    {
        No,
        Burn
    }
}
