/*
 * Carries a turn's outcome: whether it finished, which Pokemon fainted, and a Pokemon to pass on.
 */
using System.Collections.Generic;

namespace PBO.Game.BattleClass
{
    public class TurnResult
    {
        private Pokemon passPokemon;

        public Pokemon PassPokemon
        {
            get { return passPokemon; }
            set { passPokemon = value; }
        }
        private bool turnComplete;

        public bool TurnComplete
        {
            get { return turnComplete; }
            private set { turnComplete = value; }
        }

        private List<Pokemon> deadPokemons;

        public List<Pokemon> DeadPokemons
        {
            get { return deadPokemons; }
            private set { deadPokemons = value; }
        }

        /// <summary>
        /// TurnComplete is fixed here, and DeadPokemons starts empty for callers to fill through
        /// its getter.
        /// </summary>
        public TurnResult(bool turnEnded)
        {
            this.TurnComplete = turnEnded;
            this.DeadPokemons = new List<Pokemon>();
        }
    }
}
