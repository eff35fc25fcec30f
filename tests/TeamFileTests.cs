/*
 * Round-trips teams through three file forms: the native encrypted file, an older encrypted file
 * written field by field, and the XML team file read and written by POHelper; it then checks
 * POHelper's plain-text listing. SampleTeam fills only slots 1 and 3, so each format's handling of
 * empty slots shows up. Tests that need species, item, move or ability names seed a fresh database
 * first through TestDb.Fresh; the native round trip runs without one.
 */
using System.IO;
using System.Linq;
using System.Text;
using PBO.Data;
using PBO.Data.PokemonOnline;
using PBO.Data.Util;
using Xunit;

namespace PBO.Tests
{
    public class TeamFileTests
    {
        const string Species = "insert into pbo_pm(PmId,Number,Forme,Name,Trait1,Trait2) values(1,25,0,'Pikachu',9,31),(2,487,1,'GiratinaO',26,0)";
        /// <summary>
        /// Item 105 carries poid 50, which is how the XML file's Item="50" reads back as Light
        /// Ball.
        /// </summary>
        const string Items = "insert into pbo_item(itemid,poid,newid,name) values(0,0,0,'None'),(105,50,60,'Light Ball')";

        static string TempFile(string name)
        {
            // A GUID in "N" format, 32 hex digits, keeps each temporary file name unique; the name
            // argument is appended as the extension.
            return Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + name);
        }

        static TeamData SampleTeam()
        {
            var team = new TeamData();
            // Slots 0, 2, 4 and 5 stay empty on purpose, so save, load and sort must cope with
            // gaps.
            team.Pokemons[1] = new PokemonCustomInfo
            {
                Identity = 1, NickName = "Sparky", LV = 50, Gender = PokemonGender.Male, Ability = Trait.Static,
                Nature = PokemonNature.Jolly, Item = Item.LightBall, Moves = new[] { 237, 85, 0, 0 }
            };
            // SetAll(0) clears the default EVs first, so only the three stats set below are
            // nonzero; Gira keeps its defaults, which the text test prints as 85 each.
            team.Pokemons[1].Ev.SetAll(0);
            team.Pokemons[1].Ev[StatType.Hp] = 4;
            team.Pokemons[1].Ev[StatType.Atk] = 252;
            team.Pokemons[1].Ev[StatType.Speed] = 252;
            team.Pokemons[1].Iv[StatType.Def] = 30;
            team.Pokemons[3] = new PokemonCustomInfo { Identity = 2, NickName = "Gira", LV = 100, Ability = Trait.Levitate, Moves = new[] { 85, 0, 0, 0 } };
            return team;
        }

        [Fact]
        public void NativeFileRoundTripsEncrypted()
        {
            var team = SampleTeam();
            var path = TempFile(".pbt");
            team.SaveFile(path);
            // The nickname must not appear as plain UTF-8 in the saved bytes, because the file is
            // encrypted.
            Assert.DoesNotContain("Sparky", Encoding.UTF8.GetString(File.ReadAllBytes(path)));
            Assert.True(team.Equals(TeamData.FromFile(path)));
            Assert.True(team.Equals(TeamData.FromBytes(team.ToBytes())));
            var clone = team.Clone();
            Assert.True(team.Equals(clone));
            // Clone copies each Pokémon entry as a new object rather than sharing it.
            Assert.NotSame(team.Pokemons[1], clone.Pokemons[1]);
            // Sort moves the filled slots 1 and 3 to the front and keeps their order.
            team.Sort();
            Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, team.Pokemons.Select(p => p.Identity));
        }

        [Fact]
        public void OldPtdFileReads()
        {
            TestDb.Fresh(Species, "insert into pbo_move(MoveId,Name,OldName) values(85,'Thunderbolt','Thunderbolt0'),(98,'Quick Attack','QuickAtk')");
            var path = TempFile(".ptd");
            using (var ms = new MemoryStream())
            {
                var w = new BinaryWriter(ms);
                // The writes follow the old layout: two header strings, then the species id, the
                // nickname and the level.
                w.Write("player");
                w.Write("team");
                w.Write(1); w.Write("Sparky"); w.Write((byte)50);
                w.Write(new byte[] { 252, 0, 252, 0, 0, 4 }); // EVs: Atk, Def, Speed, SpAtk, SpDef, Hp
                w.Write(new byte[] { 31, 31, 31, 30, 31, 31 });
                // Ability is stored as byte 2 and reads back as the species' second trait, 31,
                // which the asserts name Lightningrod.
                w.Write((int)PokemonGender.Female); w.Write((byte)2);
                w.Write((int)PokemonNature.Jolly); w.Write((int)Item.LightBall);
                // Move names are looked up by OldName: 'Thunderbolt0' and 'QuickAtk' become 85 and
                // 98, while the empty name and 'Gone', which has no row, become 0.
                foreach (var move in new[] { "Thunderbolt0", "QuickAtk", "", "Gone" }) w.Write(move);
                w.Write(999);
                for (int i = 0; i < 4; i++) w.Write(0);
                // The stream's contents are written to the path in the encrypted form that
                // TeamData.FromFile reads.
                DataStreamHelper.Encrypt(ms, path);
            }
            var team = TeamData.FromFile(path);
            var pm = team.Pokemons[0];
            Assert.Equal("Sparky", pm.NickName);
            // The stored order Atk, Def, Speed, SpAtk, SpDef, Hp is reordered with Hp first, so
            // the bytes 252,0,252,0,0,4 become {4,252,0,252,0,0}.
            Assert.Equal(new[] { 4, 252, 0, 252, 0, 0 }, pm.Ev.ToArray());
            // The fourth IV byte, 30, lands in SpAtk.
            Assert.Equal(30, pm.Iv.SpAtk);
            Assert.Equal(Trait.Lightningrod, pm.Ability);
            Assert.Equal(PokemonGender.Female, pm.Gender);
            Assert.Equal(Item.LightBall, pm.Item);
            Assert.Equal(new[] { 85, 98, 0, 0 }, pm.Moves);
            Assert.True(team.Pokemons.Skip(1).All(p => p.IsEmpty));
        }

        [Fact]
        public void PoFileWritesAndReads()
        {
            TestDb.Fresh(Species, Items);
            var team = SampleTeam();
            var path = TempFile(".tp");
            POHelper.WriteFile(path, team);
            // Writing into a directory that does not exist must throw an IOException.
            Assert.ThrowsAny<IOException>(() => POHelper.WriteFile(Path.Combine(path + ".missing", "team.tp"), team));
            Assert.True(team.Equals(POHelper.ReadFile(path)));
            var fromFile = TeamData.FromFile(path);
            // Reading the XML file through TeamData.FromFile keeps the empty slots in place, so
            // the two Pokémon stay in slots 1 and 3.
            Assert.Equal(new[] { 0, 1, 0, 2, 0, 0 }, fromFile.Pokemons.Select(p => p.Identity));
            Assert.Equal(252, fromFile.Pokemons[1].Ev.Speed);

            // This hand-written XML checks the attribute mapping: Item 50 goes through poid to
            // Light Ball, Ability 31 is Lightningrod and Gender 2 is Female.
            File.WriteAllText(path, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Team gen=""5"" defaultTier="""" version=""1"">
 <Pokemon Item=""50"" Ability=""31"" Num=""25"" Nature=""13"" Shiny=""0"" Nickname=""Pika"" Gen=""5"" Forme=""0"" Happiness=""255"" Lvl=""100"" Gender=""2"">
  <Move>85</Move><Move>0</Move><Move>0</Move><Move>0</Move>
  <DV>31</DV><DV>30</DV><DV>31</DV><DV>29</DV><DV>28</DV><DV>27</DV>
  <EV>4</EV><EV>252</EV><EV>0</EV><EV>1</EV><EV>2</EV><EV>252</EV>
 </Pokemon>
</Team>");
            var pm = POHelper.ReadFile(path).Pokemons[0];
            Assert.Equal("Pika", pm.NickName);
            Assert.Equal(Item.LightBall, pm.Item);
            Assert.Equal(Trait.Lightningrod, pm.Ability);
            Assert.Equal(PokemonGender.Female, pm.Gender);
            // DVs and EVs are listed Hp, Atk, Def, SpAtk, SpDef, Speed and land in Hp, Atk, Def,
            // Speed, SpAtk, SpDef order, so the DVs 31,30,31,29,28,27 become {31,30,31,27,29,28}.
            Assert.Equal(new[] { 4, 252, 0, 252, 1, 2 }, pm.Ev.ToArray());
            Assert.Equal(new[] { 31, 30, 31, 27, 29, 28 }, pm.Iv.ToArray());
            // A truncated document makes ReadFile return null.
            File.WriteAllText(path, "<Team><Pokemon");
            Assert.Null(POHelper.ReadFile(path));
        }

        [Fact]
        public void TeamTextNamesEveryField()
        {
            TestDb.Fresh(Species, Items,
                "insert into pbo_ability values(9,'Static',''),(26,'Levitate','')",
                "insert into pbo_move(MoveId,Name) values(237,'Hidden Power'),(85,'Thunderbolt')");
            var team = SampleTeam();
            // Serious Nature and an empty nickname test the short forms: no stat note follows the
            // nature, and the species name stands alone as the title line.
            team.Pokemons[3].Nature = PokemonNature.Serious;
            team.Pokemons[3].NickName = "";
            // Sparky's nickname differs from the species name, so the species follows in
            // parentheses, and only its nonzero EVs are listed. Carriage returns are stripped so
            // the comparison holds for either line ending.
            Assert.Equal(
                "Sparky (Pikachu) (M) @ Light Ball\nTrait: Static\nEVs: 4 HP / 252 Atk / 252 Spd\nJolly Nature (+Spd, -SAtk)\n- Hidden Power [龙]\n- Thunderbolt\n\n" +
                "GiratinaO\nTrait: Levitate\nEVs: 85 HP / 85 Atk / 85 Def / 85 Spd / 85 SAtk / 85 SDef\nSerious Nature\n- Thunderbolt",
                POHelper.ToString(team).Replace("\r", ""));
        }
    }
}
