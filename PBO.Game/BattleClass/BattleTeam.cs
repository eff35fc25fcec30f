/*
 * Keeps one player's ordered Pokemon list for a battle, and the order decides who is on the field.
 * The constructor builds the list from the team data and sets up the leading slots: one in a
 * single battle, two in a double. Random, log and ground are read through the group's battle, so
 * they are shared with the rest of the battle. Swapping positions moves a Pokemon between the
 * field and the bench.
 */
using PBO.Data;
using PokemonBattle.BattleNetwork;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PBO.Game.BattleClass
{
    public class BattleTeam
    {
        #region Properties

        /// <summary>
        /// 对战位置
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// 玩家名称
        /// </summary>
        public string PlayerName { get; private set; }

        /// <summary>
        /// 对战组
        /// </summary>
        public BattleGroup Group { get; private set; }

        /// <summary>
        /// 参战Pokemont的顺序
        /// </summary>
        public List<Pokemon> Pokemons { get; private set; }

        /// <summary>
        /// 随机函数
        /// </summary>
        public Random random
        {
            get
            {
                return this.Group.Battle._random;
            }
        }

        /// <summary>
        /// 日志
        /// </summary>
        public BattleLog.ILogBuilder log
        {
            get
            {
                return this.Group.Battle.log;
            }
        }

        /// <summary>
        /// 对战场地
        /// </summary>
        public BattleGround ground
        {
            get
            {
                return this.Group.Battle.Ground;
            }
        }

        #endregion

        #region Constructors

        public BattleTeam(BattleGroup group, int id, string name, TeamData team)
        {
            this.Id = id;
            this.PlayerName = name;
            this.Group = group;
            this.Pokemons = new List<Pokemon>();
            foreach (var p in team.Pokemons)
            {
                if (p.IsEmpty)
                {
                    // A null placeholder keeps each slot at the same index as in the team data.
                    this.Pokemons.Add(null);
                }
                else
                {
                    // The last argument is true only when the battle's rules contain
                    // PokemonMustLevel1.
                    var pkm = new Pokemon(p, this, Group.Battle.Rules.Contains(BattleRule.PokemonMustLevel1));
                    this.Pokemons.Add(pkm);
                }
            }
            // This must come after the list is filled, because SelectedPokemon reads Pokemons;
            // only the leading slots get a battle state and are registered with the group.
            foreach (var p in SelectedPokemon)
            {
                p.BattleState = new PokemonBattleState();
                Group.AddPokemonHandler(p);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 选中的Pokemon数量
        /// </summary>
        public int SelectedCount
        {
            get
            {
                // Double mode gives 2; any other mode gives 1.
                return Group.Battle.Mode == BattleMode.Double ? 2 : 1;
            }
        }
        /// <summary>
        /// 选中的Pokemon
        /// </summary>
        public IEnumerable<Pokemon> SelectedPokemon
        {
            get
            {
                return this.Pokemons.Take(SelectedCount);
            }
        }
        /// <summary>
        /// 未上场的Pokemon
        /// </summary>
        public IEnumerable<Pokemon> CanChangePokemons
        {
            get
            {
                // For six slots in a double battle, this checks indexes 2 to 5 and drops nulls and
                // Pokemon at 0 HP.
                return this.Pokemons.Skip(SelectedCount)
                    .Where(p => p != null && p.HealthPower > 0);
            }
        }

        #endregion

        /// <summary>
        /// 交换Pokemon的位置
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public void SwapPokemon(Pokemon p1, Pokemon p2)
        {
            // Swapping a bench Pokemon into a leading index makes it part of SelectedPokemon.
            int i1 = Pokemons.IndexOf(p1);
            int i2 = Pokemons.IndexOf(p2);
            Pokemons[i1] = p2;
            Pokemons[i2] = p1;
        }
    }
}
