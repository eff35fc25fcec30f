using System;

namespace PBO.Data
{
    /// <summary>
    /// Class containing information about a Move and its effect in a battle.
    /// </summary>
    [Serializable]
    public class MoveData : GameElement
    {
        /// <summary>
        /// Initializes a new instance of the PBO.Data.MoveData class.
        /// </summary>
        public MoveData()
        {
            // Eight flags, all false at first. The getter hands out this same array, so callers
            // can change its elements even though the setter is internal.
            Details = new bool[8];
        }

        /// <summary>
        /// Gets the empty MoveData.
        /// </summary>
        public static readonly MoveData Empty = new MoveData() { Id = 0 };

        /// <summary>
        /// Empty is one shared instance. Any change made to it inside this assembly is seen by
        /// every holder of Empty.
        /// </summary>
        private int accuracy;

        /// <summary>
        /// Gets the accuracy of the Move.
        /// </summary>
        public int Accuracy { get { return accuracy; } internal set { accuracy = value; } }

        /// <summary>
        /// The two effect slots are independent; either may be left at its default value.
        /// </summary>
        private MoveAdditionalEffect addEffect1;

        /// <summary>
        /// Gets the first possible AdditionalEffect of the Move.
        /// </summary>
        public MoveAdditionalEffect AddEffect1 { get { return addEffect1; } internal set { addEffect1 = value; } }

        private MoveAdditionalEffect addEffect2;

        /// <summary>
        /// Gets the second possible AdditionalEffect of the Move.
        /// </summary>
        public MoveAdditionalEffect AddEffect2 { get { return addEffect2; } internal set { addEffect2 = value; } }

        /// <summary>
        /// There is one odds value for the move, not one for each additional effect.
        /// </summary>
        private int addEffectOdds;

        /// <summary>
        /// Gets the odds of the Move having its AdditionalEffect apply.
        /// </summary>
        public int AddEffectOdds { get { return addEffectOdds; } internal set { addEffectOdds = value; } }

        /// <summary>
        /// Gets a data in the Move.
        /// </summary>
        public bool[] Details
        {
            // This has no backing field. A null assigned here replaces the eight-flag array made
            // by the constructor.
            get;
            internal set;
        }

        private MoveEffect effect;

        /// <summary>
        /// Gets the Move effect in battle.
        /// </summary>
        public MoveEffect Effect { get { return effect; } internal set { effect = value; } }

        private MoveCategory category;

        /// <summary>
        /// Gets the category of the Move.
        /// </summary>
        public MoveCategory Category { get { return category; } internal set { category = value; } }

        private string name;

        /// <summary>
        /// Gets the name of the Move.
        /// </summary>
        public string Name { get { return name; } internal set { name = value; } }

        private int power;

        /// <summary>
        /// Gets the power of the Move.
        /// </summary>
        public int Power { get { return power; } internal set { power = value; } }

        private int pp;

        /// <summary>
        /// Gets the PP of the Move.
        /// </summary>
        public int PP { get { return pp; } internal set { pp = value; } }

        private int priority;

        /// <summary>
        /// Gets the priority of the Move.
        /// </summary>
        public int Priority { get { return priority; } internal set { priority = value; } }

        private MoveTarget target;

        /// <summary>
        /// Gets the target of the Move.
        /// </summary>
        public MoveTarget Target { get { return target; } internal set { target = value; } }

        /// <summary>
        /// This is the move's battle type. Its category is kept separately in Category.
        /// </summary>
        private BattleType type;

        /// <summary>
        /// Gets the type of the Move.
        /// </summary>
        public BattleType Type { get { return type; } internal set { type = value; } }
    }
}
