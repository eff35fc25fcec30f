/*
 * Wraps a team member's custom set for battle. The constructor looks up species data, fixes the
 * level (1 when level1 is set) and computes max HP once. The stat methods derive values from base
 * stats, IVs, EVs, nature and stages.
 */
using System;
using PBO.Data;
using PBO.Data.Util;

namespace PBO.Game.BattleClass
{
    /// <summary>
    /// 参战的Pokemon
    /// </summary>
    public class Pokemon
    {
        private readonly PokemonCustomInfo info;
        private readonly int level;

        public Pokemon(PokemonCustomInfo info, BattleTeam team, bool level1)
        {
            this.info = info;
            this.MyTeam = team;
            this.Data = GameService.GetPokemon(info.Identity);
            this.level = level1 ? 1 : info.LV;
            this.BattleState = new PokemonBattleState();
            // Integer math truncates at each division; for example, base 35 with IV 31 and EV 85
            // at level 50 gives (70+31+21)*50/100+50+10 = 121, and at level 1 gives 122/100+1+10 =
            // 12.
            this.HealthPower = (2 * Data.BaseStats.Hp + info.Iv.Hp + info.Ev.Hp / 4) * level / 100 + level + 10;
        }

        public BattleTeam MyTeam { get; private set; }

        public PokemonData Data { get; private set; }

        public BattleType Type1 { get { return Data.Type1; } }

        public BattleType Type2 { get { return Data.Type2; } }

        public PokemonState State { get; set; }

        public PokemonBattleState BattleState { get; set; }

        public int HealthPower { get; set; }

        /// <summary>
        /// 物攻等级
        /// </summary>
        public int AttackLV { get { return BattleState.stats.AtkLv; } }

        public Trait GetSelTrait()
        {
            return info.Ability;
        }

        public Item GetItem()
        {
            return info.Item;
        }

        /// <summary>
        /// 物攻能力值
        /// </summary>
        public int GetAttackValue()
        {
            // Example: base 55 with IV 31 and EV 85 at level 100 gives 162+5 = 167; a raising
            // nature gives truncate(183.7) = 183, and a lowering one gives truncate(150.3) = 150.
            int value = (2 * Data.BaseStats.Atk + info.Iv.Atk + info.Ev.Atk / 4) * level / 100 + 5;
            if (PokemonNatureHelper.StatBoosted(info.Nature) == (int)StatType.Atk)
                return Convert.ToInt32(Math.Truncate(value * 1.1));
            if (PokemonNatureHelper.StatHindered(info.Nature) == (int)StatType.Atk)
                return Convert.ToInt32(Math.Truncate(value * 0.9));
            return value;
        }

        /// <summary>
        /// 按能力等级计算能力值
        /// </summary>
        public static int CalculateAbility(int value, int stage)
        {
            // Positive stages multiply by (2+stage)/2 and negative ones by 2/(2-stage),
            // truncating: 100 at +6 gives 400, at -1 gives 200/3 = 66, and at -6 gives 25.
            return stage >= 0 ? value * (2 + stage) / 2 : value * 2 / (2 - stage);
        }
    }
}
