/*
 * Holds one Pokémon entry of a PO team file for XmlSerializer. Scalar properties are written as
 * attributes. The Move, DV and EV arrays are each written as one repeated element per value.
 */
using System.Xml.Serialization;

namespace PBO.Data.PokemonOnline
{
    /// <summary>
    /// PO队伍文件中的宝可梦，EV和DV按HP、物攻、物防、特攻、特防、速度排列
    /// </summary>
    public class Pokemon
    {
        [XmlAttribute]
        public int Num { get; set; }

        [XmlAttribute]
        public int Forme { get; set; }

        [XmlAttribute]
        public string Nickname { get; set; }

        [XmlAttribute]
        public int Ability { get; set; }

        [XmlAttribute]
        public int Item { get; set; }

        [XmlAttribute]
        public int Gender { get; set; }

        [XmlAttribute]
        public int Lvl { get; set; }

        [XmlAttribute]
        public int Nature { get; set; }

        [XmlAttribute]
        public int Gen { get; set; }

        /// <summary>
        /// The property is spelled Hapiness but the attribute is named Happiness, so renaming the
        /// property leaves the file format unchanged.
        /// </summary>
        [XmlAttribute("Happiness")]
        public int Hapiness { get; set; }

        [XmlElement]
        public int[] Move { get; set; }

        [XmlElement]
        public int[] DV { get; set; }

        [XmlElement]
        public int[] EV { get; set; }
    }
}
