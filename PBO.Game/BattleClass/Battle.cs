/*
 * Holds the state shared by one battle: the mode, the rules in force, the log sink, the caller's
 * Random and one BattleGround.
 */
using System;
using System.Collections.Generic;
using PBO.Game.BattleLog;
using PokemonBattle.BattleNetwork;

namespace PBO.Game.BattleClass
{
    /// <summary>
    /// 对战
    /// </summary>
    public class Battle
    {
        public Random _random;
        public ILogBuilder log;

        public BattleGround Ground { get; private set; }
        public List<BattleRule> Rules { get; private set; }
        public BattleMode Mode { get; private set; }

        public Battle(BattleMode mode, ILogBuilder log, Random random, params BattleRule[] rules)
        {
            this.Mode = mode;
            this.log = log;
            this._random = random;
            // The params array is copied into a list, so a call with no rules gives an empty list
            // that later code can add to.
            this.Rules = new List<BattleRule>(rules);
            this.Ground = new BattleGround();
        }
    }
}
