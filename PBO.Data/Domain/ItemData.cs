namespace PBO.Data.Domain
{
    /// <summary>
    /// Class containing domain composition information for an Item.
    /// </summary>
    public class ItemData : GameElement
    {
        /// <summary>
        /// Initializes a new instance of the PBO.Data.Domain.ItemData class.
        /// </summary>
        public ItemData() { }
        /// <summary>
        /// These two IDs are kept apart from Id. Like the other fields, they can only be set inside
        /// this assembly.
        /// </summary>
        private int poId,
            bwpboId;
        private string name;
        /// <summary>
        /// IsBerry holds for Ids 1 through 64 inclusive. So Id 64 is a berry, while Ids 0 and 65
        /// are not.
        /// </summary>
        private int flingPower;

        /// <summary>
        /// Gets the PO ID of the Item.
        /// </summary>
        public int POId { get { return poId; } internal set { poId = value; } }

        /// <summary>
        /// Gets the BW PBO ID of the Item.
        /// </summary>
        public int BWPBOId { get { return bwpboId; } internal set { bwpboId = value; } }

        /// <summary>
        /// Gets the name of the Item.
        /// </summary>
        public string Name { get { return name; } internal set { name = value; } }

        /// <summary>
        /// Gets the Fling Power of the Item.
        /// </summary>
        public int FlingPower { get { return flingPower; } internal set { flingPower = value; } }

        /// <summary>
        /// Gets the Item ID of the Item.
        /// </summary>
        public Item Item { get { return (Item)Id; } }

        /// <summary>
        /// Gets whether the Item is a Berry.
        /// </summary>
        public bool IsBerry { get { return Id > 0 && Id < 65; } }
    }
}
