using System;

namespace PBO.Data
{
    /// <summary>
    /// Base class of every element of the game identified by an ID.
    /// </summary>
    [Serializable]
    public abstract class GameElement
    {
        /// <summary>
        /// Initializes a new instance of the PBO.Data.GameElement class.
        /// </summary>
        public GameElement() { }

        /// <summary>
        /// Only code in this assembly can set the ID, so a new element keeps ID 0 until then.
        /// </summary>
        private int id;

        /// <summary>
        /// Gets the ID of the element.
        /// </summary>
        public int Id { get { return id; } internal set { id = value; } }
    }
}
