/*
 * Holds a team as an array of PokemonCustomInfo slots, six after construction, and moves it
 * between memory, byte arrays and files. FromFile picks a reader by the path's ending: .tp goes to
 * POHelper, .ptd goes to From0791, and any other path is decrypted with DataStreamHelper and read
 * through FromBinary and the BinaryLoad override. SaveFile and ToBytes both go through the
 * inherited Save. BinarySave writes each slot in array order, and BinaryLoad reads one record back
 * per slot, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PBO.Data.Util;
using System.Xml.Serialization;
using PBO.Data.PokemonOnline;

namespace PBO.Data
{
    /// <summary>
    /// Describe a set of 6 pokemons.
    /// </summary>
    [Serializable]
    public class TeamData : DataStream, ICloneable, IEquatable<TeamData>
    {
        private PokemonCustomInfo[] pokemons;

        /// <summary>
        /// Retieve the pokemons of the team.
        /// </summary>
        public PokemonCustomInfo[] Pokemons {
            get { return pokemons; }
            private set { pokemons = value; }
        }
                /// <summary>
        /// Create a new Team.
        /// </summary>
        public TeamData()
        {
            // Six slots start as EmptyPokemon; BinaryLoad and BinaryLoad0791 take their record
            // count from this array length, not from the data.
            Pokemons = Enumerable.Repeat(PokemonCustomInfo.EmptyPokemon, 6).ToArray();
        }
        /// <summary>
        /// Return a new team similar to the current team.
        /// </summary>
        public TeamData Clone()
        {
            var team = new TeamData();
            for (int i = 0; i < Pokemons.Length; ++i)
            {
                // Each slot of the fresh six-slot team is replaced with the Clone result of the
                // matching source slot.
                team.Pokemons[i] = this.Pokemons[i].Clone();
            }
            return team;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public bool Equals(TeamData other)
        {
            if (other == null)
                return false;
            // Slots are compared by index, so order matters: a team holding A and B swapped with B
            // and A is not equal.
            for (int i = 0; i < 6; ++i)
            {
                if (!this.Pokemons[i].Equals(other.Pokemons[i]))
                    return false;
            }
            return true;
        }
        public static TeamData FromFile(string path)
        {
            TeamData team = null;
            // The extension test is case-sensitive, so a path ending in .TP falls through to the
            // decrypting branch.
            if (path.EndsWith(".tp"))
            {//.tp file from pokemon online...
                return POHelper.ReadFile(path);
            }
            else if (path.EndsWith(".ptd"))
            {//0.791 ptd
                return From0791(path);
            }
            else
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (var ms = DataStreamHelper.Decrypt(fs))
                    {
                        // Reading starts from position zero of the decrypted stream, whatever
                        // position Decrypt left it at.
                        ms.Seek(0, SeekOrigin.Begin);
                        BinaryReader reader = new BinaryReader(ms);
                        team = FromBinary<TeamData>(reader);
                    }
                    fs.Close();
                }
            }
            return team;
        }

        /// <summary>
        /// Save to file.
        /// </summary>
        public void SaveFile(string path)
        {
            using (var ms = new MemoryStream())
            {
                Save(ms);
                DataStreamHelper.Encrypt(ms, path);
            }
        }

        /// <summary>
        /// Convert to byte array.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                this.Save(ms);
                // GetBuffer returns the whole internal buffer, which can be longer than the data
                // written. Position after Save marks the end of the data, so 100 bytes written
                // into a 256-byte buffer give a 100-byte array.
                bytes = new byte[ms.Position];
                Array.Copy(ms.GetBuffer(), bytes, bytes.Length);
            }
            return bytes;
        }

        /// <summary>
        /// Create a new team from byte array.
        /// </summary>
        public static TeamData FromBytes(byte[] bytes)
        {
            TeamData ret = null;
            using (MemoryStream ms = new MemoryStream())
            {
                // The input is copied into a new stream and rewound so FromBinary reads from its
                // first byte.
                ms.Write(bytes, 0, bytes.Length);
                ms.Seek(0, SeekOrigin.Begin);

                BinaryReader reader = new BinaryReader(ms);
                ret = DataStream.FromBinary<TeamData>(reader);
            }

            return ret;
        }

        /// <summary>
        /// Load a 0791 ptd file.
        /// </summary>
        public static TeamData From0791(string path)
        {
            TeamData team = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (var ms = DataStreamHelper.Decrypt(fs))
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    BinaryReader reader = new BinaryReader(ms);
                    team = BinaryLoad0791(reader);
                }
                fs.Close();
            }
            return team;

        }

        private static TeamData BinaryLoad0791(BinaryReader reader)
        {
            // The two leading strings of the 0791 layout are read and discarded before the pokemon
            // records.
            reader.ReadString();
            reader.ReadString();

            TeamData team = new TeamData();
            for (int i = 0; i < team.Pokemons.Length; i++)
            {
                team.Pokemons[i] = PokemonCustomInfo.Load0791(reader);
            }
            return team;
        }
        public override void  BinaryLoad(BinaryReader reader)
        {
 	        // One record is read per existing slot, so a stream must hold at least as many records
 	        // as the array has slots.
 	        for (int i = 0; i < this.Pokemons.Length; i++)
            {
                this.Pokemons[i]= DataStream.FromBinary<PokemonCustomInfo>(reader);
            }
        }
        public override void BinarySave(BinaryWriter writer)
        {
            foreach (var info in this.Pokemons)
            {
                info.BinarySave(writer);
            }
        }
        
        /// <summary>
        /// Place valid pokemons in the begining.
        /// </summary>
        public void Sort()
        {
            // Identity 0 counts as an empty slot; with none or all empty, the order is left as it
            // is.
            int count = Pokemons.Count(p => p.Identity == 0);
            if (count == 0 || count == Pokemons.Length)
                return;
            List<PokemonCustomInfo> t = new List<PokemonCustomInfo>();
            // Where keeps the original order of the filled slots, and the loop pads with
            // EmptyPokemon back to the old length. For example, A, empty, B, empty, C, D becomes
            // A, B, C, D, empty, empty.
            t.AddRange(Pokemons.Where(p => p.Identity != 0));
            int size = this.Pokemons.Length - t.Count;
            for (int i = 0; i < size; ++i)
            {
                t.Add(PokemonCustomInfo.EmptyPokemon);
            }
            // The array is replaced, not edited in place, so an array read earlier from Pokemons
            // keeps its old order.
            this.Pokemons = t.ToArray();
        }
    }
}
