/*
 * Root of a PO team file: each Pokemon element in the XML becomes one entry of Pokemons.
 */
using System.Xml.Serialization;

namespace PBO.Data.PokemonOnline
{
    /// <summary>
    /// PO队伍文件(.tp)
    /// </summary>
    public class Team
    {
        [XmlElement("Pokemon")]
        public Pokemon[] Pokemons { get; set; }
    }
}
