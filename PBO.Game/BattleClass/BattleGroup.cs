/*
 * Tracks the Pokémon currently on the field for one battle. The list starts empty, and each
 * AddPokemonHandler call appends one entry with no check for duplicates.
 */
using System.Collections.Generic;

namespace PBO.Game.BattleClass
{
    /// <summary>
    /// 对战组
    /// </summary>
    public class BattleGroup
    {
        public Battle Battle { get; private set; }

        /// <summary>
        /// 在场的Pokemon
        /// </summary>
        public List<Pokemon> FieldPokemons { get; private set; }

        public BattleGroup(Battle battle)
        {
            this.Battle = battle;
            this.FieldPokemons = new List<Pokemon>();
        }

        /// <summary>
        /// 登记上场的Pokemon
        /// </summary>
        public void AddPokemonHandler(Pokemon pm)
        {
            this.FieldPokemons.Add(pm);
        }
    }
}
