using System;

namespace PBO.Data
{
    /// <summary>
    /// Class containing information about how a Pokémon can learn a Move.
    /// </summary>
    [Serializable]
    public class MoveLearnData : GameElement
    {
        /// <summary>
        /// Initializes a new instance of the PBO.Data.MoveLearnData class.
        /// </summary>
        public MoveLearnData()
        {
            // Info starts as an empty string rather than null, but the public setter can still
            // make it null.
            Info = String.Empty;
        }

        /// <summary>
        /// Unlike most elements here, every property has a public setter. Pid and MoveId are plain
        /// ints with no link to the listed elements checked.
        /// </summary>
        private int pid;

        /// <summary>
        /// Gets or sets the Pokémon that can learn the Move.
        /// </summary>
        public int Pid { get { return pid; } set { pid = value; } }

        private int moveId;

        /// <summary>
        /// Gets or sets the Move that can be learned.
        /// </summary>
        public int MoveId { get { return moveId; } set { moveId = value; } }

        private string info;

        /// <summary>
        /// Gets or sets the data of the Pokémon needed to learn the Move.
        /// </summary>
        public string Info { get { return info; } set { info = value; } }

        private LearnType type;

        /// <summary>
        /// Gets or sets the type of learning needed to learn the Move.
        /// </summary>
        public LearnType Type { get { return type; } set { type = value; } }

        /// <summary>
        /// Left unset, this holds the Trait whose value is 0.
        /// </summary>
        private Trait withoutTrait;

        /// <summary>
        /// Gets or sets the Trait held by the Pokémon that cannot learn this Move.
        /// </summary>
        public Trait WithoutTrait { get { return withoutTrait; } set { withoutTrait = value; } }
    }
}
