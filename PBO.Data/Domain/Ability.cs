namespace PBO.Data.Domain
{
    /// <summary>
    /// Class containing domain composition information for a Trait.
    /// </summary>
    public class Ability : GameElement
    {
        /// <summary>
        /// Trait is the Id cast to Trait. The cast never checks that Id names a defined Trait.
        /// </summary>
        private string name;

        /// <summary>
        /// Gets or sets the Ability name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets the Trait this instance describes.
        /// </summary>
        public Trait Trait { get { return (Trait)Id; } }
    }
}
