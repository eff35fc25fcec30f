using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PBO.Data
{
    /// <summary>
    /// Stats used by a Battle Pokémon.
    /// </summary>
    public class BattleStats : ICloneable, IEnumerable<int>
    {
        /// <summary>
        /// Initializes a new instance of the BattleStats class with all stats set to 0.
        /// </summary>
        public BattleStats() : this(0) { }
        /// <summary>
        /// Eight slots but only seven named stats in Type7D. Any slot Type7D does not reach is left
        /// alone by SetAll and SetValue.
        /// </summary>
        private int[] stats = new int[8];

        /// <summary>
        /// Initializes a new instance of the BattleStats class with all stats set to the
        /// specified value.
        /// </summary>
        /// <param name="value">Value of the initialized stats.</param>
        public BattleStats(int value)
        {
            // This replaces the initializer array and fills all eight slots. So BattleStats(5)
            // also sets the slot outside Type7D, while SetAll(5) does not.
            stats = Enumerable.Repeat(value, 8).ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the BattleStats class with al stats copied from the
        /// specified stats.
        /// </summary>
        /// <param name="stats">Stats from which to copy the values in the new instance.</param>
        public BattleStats(BattleStats stats)
        {
            // The initializer array of zeros is kept here, so slots outside Type7D stay 0 in the
            // copy. A null source throws NullReferenceException.
            this.SetValue(stats);
        }

        /// <summary>
        /// Sets the value of this instance to the specified value.
        /// </summary>
        /// <param name="value">Value of this instance.</param>
        public void SetAll(int value)
        {
            // Only the seven Type7D stats are written.
            foreach (StatType type in Type7D)
            {
                this[type] = value;
            }
        }

        /// <summary>
        /// Sets the value of this instance to the specified value.
        /// </summary>
        /// <param name="stats">Stats from which to set the value of this instance.</param>
        public void SetValue(BattleStats stats)
        {
            foreach (StatType type in Type7D)
            {
                // Each value is read through the source's StatType indexer, so out-of-range kinds
                // come back as 0.
                this[type] = stats[type];
            }
        }

        /// <summary>
        /// Gets or sets the value of the stat at the specified index.
        /// </summary>
        public int this[StatType index]
        {
            // The byte cast routes to the int indexer, so the enum value is the array position.
            get { return this[(byte)index]; }
            set { this[(byte)index] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the stat at the specified index.
        /// </summary>
        public int this[int index]
        {
            get
            {
                // An out-of-range index reads as 0 instead of throwing, e.g. this[-1] or this[8].
                if (index >= 0 && index < stats.Length)
                {
                    return stats[index];
                }
                return 0;
            }
            set
            {
                // An out-of-range write is silently dropped.
                if (index >= 0 && index < stats.Length)
                {
                    stats[index] = value;
                }
            }
        }

        /// <summary>
        /// Gets the value of the Attack stat.
        /// </summary>
        public int AtkLv { get { return this[StatType.Atk]; } }

        /// <summary>
        /// Gets the value of the Defense stat.
        /// </summary>
        public int DefLv { get { return this[StatType.Def]; } }

        /// <summary>
        /// Gets the value of the Speed stat.
        /// </summary>
        public int SpeedLv { get { return this[StatType.Speed]; } }

        /// <summary>
        /// Gets the value of the Special Attack stat.
        /// </summary>
        public int SpAtkLv { get { return this[StatType.SpAtk]; } }

        /// <summary>
        /// Gets the value of the Special Defense stat.
        /// </summary>
        public int SpDefLv { get { return this[StatType.SpDef]; } }

        /// <summary>
        /// Gets the value of the Accuracy stat.
        /// </summary>
        public int AccuracyLv { get { return this[StatType.Accuracy]; } }

        /// <summary>
        /// Gets the value of the Evasion stat.
        /// </summary>
        public int EvasionLv { get { return this[StatType.Evasion]; } }

        /// <summary>
        /// Creates a new BattleStats separate from this instance.
        /// </summary>
        /// <returns>Created BattleStats.</returns>
        public object Clone()
        {
            // This goes through the copy constructor, so only Type7D stats are copied. Any other
            // slot is 0 in the clone, even for a BattleStats(3).
            return new BattleStats(this);
        }

        /// <summary>
        /// Enumerates the stats.
        /// </summary>
        /// <returns>Enumerated stats.</returns>
        public IEnumerator<int> GetEnumerator()
        {
            // This yields all eight slots in array order, not Type7D order, including the slot no
            // named stat covers.
            foreach (int stat in stats)
            {
                yield return stat;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Same order and count as the generic enumerator.
            return stats.GetEnumerator();
        }

        /// <summary>
        /// Enumerates the stats in battle except for accuracy and evasion.
        /// </summary>
        /// <returns>Enumerated stats.</returns>
        public IEnumerable<int> Get5D()
        {
            // This reads through the indexer in Type5D order: Attack, Defense, Speed, Special
            // Attack, Special Defense.
            foreach (StatType type in Type5D)
            {
                yield return this[type];
            }
        }

        /// <summary>
        /// Array containing all types of Attack, Defense, Speed, Special Attack, Special Defense,
        /// Accuracy, Evasion.
        /// </summary>
        public static readonly StatType[] Type7D = new StatType[]
        {
            StatType.Atk,
            StatType.Def,
            StatType.Speed,
            StatType.SpAtk,
            StatType.SpDef,
            StatType.Accuracy,
            StatType.Evasion
        };

        /// <summary>
        /// Array containing all types of Attack, Defense, Speed, Special Attack, Special Defense.
        /// </summary>
        public static readonly StatType[] Type5D = new StatType[]
        {
            StatType.Atk,
            StatType.Def,
            StatType.Speed,
            StatType.SpAtk,
            StatType.SpDef
        };
    }
}
