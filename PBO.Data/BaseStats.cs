using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PBO.Data
{
    /// <summary>
    /// Base Stats of a Pokémon.
    /// </summary>
    public class BaseStats : IStats, IEnumerable<int>, IEquatable<IStats>, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the PBO.Data.BaseStats class with default values.
        /// </summary>
        public BaseStats() : this(0) { }
        /// <summary>
        /// Hp through SpDef read positions 0 to 5 directly. The StatType indexer uses the enum
        /// value as the position.
        /// </summary>
        private int[] stats = new int[6];

        /// <summary>
        /// Initializes a new instance of the BaseStats class with all stats set to the
        /// specified value.
        /// </summary>
        /// <param name="value">Value of the initialized stats.</param>
        public BaseStats(int value)
        {
            // This replaces the initializer array, and all six slots get the value.
            stats = Enumerable.Repeat(value, 6).ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the BaseStats class with al stats copied from the
        /// specified stats.
        /// </summary>
        /// <param name="stats">Stats from which to copy the values in the new instance.</param>
        public BaseStats(IStats stats)
        {
            // The initializer array is kept and filled from any IStats through its StatType
            // indexer. A null source throws NullReferenceException.
            this.SetValue(stats);
        }

        /// <summary>
        /// Sets the value of this instance to the specified value.
        /// </summary>
        /// <param name="value">Value of this instance.</param>
        public void SetAll(int value)
        {
            // This fills all six slots by position, where SetValue goes by Types.
            for (var i = 0; i < stats.Length; i++)
            {
                stats[i] = value;
            }
        }

        /// <summary>
        /// Sets the value of this instance to the specified value.
        /// </summary>
        /// <param name="stats">Stats from which to set the value of this instance.</param>
        public void SetValue(IStats stats)
        {
            // Only the six Types are copied. A slot the source does not hold reads as whatever its
            // indexer returns.
            foreach (StatType type in Types)
            {
                this[type] = stats[type];
            }
        }

        /// <summary>
        /// Gets or sets the value of the stat at the specified index.
        /// </summary>
        public int this[StatType index]
        {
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
                // An out-of-range index reads as 0 instead of throwing, e.g. this[6].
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
        /// Gets the value of the HP stat.
        /// </summary>
        public int Hp { get { return stats[0]; } }

        /// <summary>
        /// Gets the value of the Attack stat.
        /// </summary>
        public int Atk { get { return stats[1]; } }

        /// <summary>
        /// Gets the value of the Defense stat.
        /// </summary>
        public int Def { get { return stats[2]; } }

        /// <summary>
        /// Gets the value of the Speed stat.
        /// </summary>
        public int Speed { get { return stats[3]; } }

        /// <summary>
        /// Gets the value of the Special Attack stat.
        /// </summary>
        public int SpAtk { get { return stats[4]; } }

        /// <summary>
        /// Gets the value of the Special Defense stat.
        /// </summary>
        public int SpDef { get { return stats[5]; } }

        /// <summary>
        /// Enumerates the stats.
        /// </summary>
        /// <returns>Enumerated stats.</returns>
        public IEnumerator<int> GetEnumerator()
        {
            // This yields the six slots in array order.
            foreach (int stat in stats)
            {
                yield return stat;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return stats.GetEnumerator();
        }

        /// <summary>
        /// Only the six Types are compared, through the indexers, so any IStats implementation with
        /// equal values counts as equal. A null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(IStats other)
        {
            foreach (StatType type in Types)
            {
                if (this[type] != other[type])
                    return false;
            }

            // Reached only when all six stats matched.
            return true;
        }

        /// <summary>
        /// Creates a new BaseStats separate from this instance.
        /// </summary>
        /// <returns>Created BaseStats.</returns>
        public object Clone()
        {
            // This copies the six Types through the copy constructor into a new array, so changes
            // to the clone do not reach this instance.
            return new BaseStats(this);
        }

        /// <summary>
        /// All types of Base Stats in a Pokémon.
        /// </summary>
        public static readonly StatType[] Types = new[]
        {
            StatType.Hp,
            StatType.Atk,
            StatType.Def,
            StatType.Speed,
            StatType.SpAtk,
            StatType.SpDef
        };
    }
}
