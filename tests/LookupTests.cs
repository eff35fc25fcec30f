/*
 * Tests the SQLite lookups, with each test first calling TestDb.Fresh with the rows it needs. It
 * covers GameService lookups of species, moves, items and abilities, the usage counter, the
 * data-dex grids, the Pokémon, item and move queries, and the learnset and hidden power queries.
 * Rows flattens a DataTable into colon-joined strings for comparison.
 */
using System.Data;
using System.Linq;
using PBO.Data;
using PBO.Data.SQLite;
using PBO.Data.SQLite.DAL;
using Xunit;

namespace PBO.Tests
{
    public class LookupTests
    {
        /// <summary>
        /// Giratina appears twice under number 487, as forme 0 and forme 1, so lookups by number
        /// and by forme can be told apart.
        /// </summary>
        const string Species = "insert into pbo_pm(PmId,Number,Forme,Name,Trait1,Trait2,AtkBase,Type1,Type2,EggGroup1) values" +
            "(1,25,0,'Pikachu',9,31,55,13,0,3),(2,487,0,'Giratina',46,0,100,8,16,15),(3,487,1,'GiratinaO',26,0,120,8,16,15)";
        /// <summary>
        /// Counter has a null OldName, and Thunderbolt's OldName holds an apostrophe, written
        /// doubled as SQL needs, along with a null Info.
        /// </summary>
        const string Moves = "insert into pbo_move(MoveId,Name,OldName,Info,Power,TypeId,Contact,Punch) values" +
            "(7,'Fire Punch','FirePunch','Burns',75,10,1,1),(68,'Counter',null,'',0,2,1,0),(85,'Thunderbolt','Thunder''s',null,95,13,0,0)";

        [Fact]
        public void GameServiceLooksUpRows()
        {
            TestDb.Fresh(Species, Moves,
                "insert into pbo_ability values(9,'Static','x'),(31,'Lightningrod','y')",
                "insert into pbo_item(itemid,poid,newid,name) values(105,50,60,'Light Ball')");
            var pm = GameService.GetPokemon(1);
            Assert.Equal("Pikachu", pm.NameBase);
            Assert.Equal(55, pm.BaseStats.Atk);
            // The species' two ability numbers, 9 and 31, come back as named abilities from
            // pbo_ability.
            Assert.Equal(new[] { "Static", "Lightningrod" }, pm.Abilities.Select(a => a.Name));
            var move = GameService.GetMove(7);
            Assert.Equal(75, move.Power);
            // Fire Punch has Contact and Punch set, and of its eight flags only the first and last
            // are true.
            Assert.Equal(new[] { true, false, false, false, false, false, false, true }, move.Details);
            // An unknown move id returns the shared MoveData.Empty instance, not null.
            Assert.Same(MoveData.Empty, GameService.GetMove(8));
            Assert.Equal("Light Ball", GameService.GetItem(Item.LightBall).Name);
            Assert.Equal(Trait.Static, GameService.GetAbility(Trait.Static).Trait);
            // Abilities can be looked up either by Trait value or by number.
            Assert.Equal("Lightningrod", GameService.GetAbility(31).Name);
            Assert.Equal(3, GameService.GetAllPokemons().Count);
            Assert.Equal(Item.GriseousOrb, GameService.GetPokemon(3).ItemRestriction);
            // Forme 1 of 487 is tied to the Griseous Orb, while forme 0 has no item restriction.
            Assert.Equal(Item.None, GameService.GetPokemon(2).ItemRestriction);
        }

        [Fact]
        public void UsageCounterCountsAndClears()
        {
            TestDb.Fresh(Species);
            GameService.PokemonCounter(2);
            GameService.PokemonCounter(1);
            GameService.PokemonCounter(2);
            var rows = SQLiteHelper.Pokemon.GetCounter().Rows.Cast<DataRow>().Select(r => r["Name"] + ":" + r["UsageCount"]);
            // Counts are kept per species; Giratina, counted twice, comes before Pikachu.
            Assert.Equal(new[] { "Giratina:2", "Pikachu:1" }, rows);
            SQLiteHelper.Pokemon.ClearCounter();
            // ClearCounter leaves no rows.
            Assert.Equal(0, SQLiteHelper.Pokemon.GetCounter().Rows.Count);
        }

        [Fact]
        public void DexGridsListRows()
        {
            TestDb.Fresh(Species, Moves,
                "insert into pbo_type values(10,'Fire'),(13,'Electric')",
                "insert into pbo_ability values(0,'None',''),(9,'Static','Paralyzes')",
                "insert into pbo_item(itemid,poid,newid,name,info) values(0,0,0,'None',''),(105,50,60,'Light Ball','Doubles')",
                "insert into pbo_pm_learn(pid,moveid,LearnType) values(1,85,0),(1,7,3)");
            // Each learnable move comes with its type name and its LearnType value.
            Assert.Equal(new[] { "Thunderbolt:Electric:0", "Fire Punch:Fire:3" }, Rows(DALDataDex.GetPmMoveGrid(1), "Name", "Type", "LearnBy"));
            Assert.Equal(2, DALDataDex.GetLearnGrid(1).Rows.Count);
            Assert.Equal(new[] { "Fire Punch:Fire" }, Rows(DALDataDex.GetMoveGird("TypeId=10"), "Name", "Type"));
            // GetMoveGird takes an optional where clause; with none, all three moves are listed.
            Assert.Equal(3, DALDataDex.GetMoveGird().Rows.Count);
            // Giving a type keeps only that type's moves: 13 leaves Thunderbolt.
            Assert.Equal(new[] { "Thunderbolt" }, Rows(DALDataDex.GetTeamMove(1, 13), "name"));
            Assert.Equal(2, DALDataDex.GetTeamMove(1).Rows.Count);
            Assert.Equal(new[] { "9:Static:Paralyzes" }, Rows(DALDataDex.GetAbilities(), "ID", "名称", "简介"));
            // The id-0 None rows are left out of both the ability and item lists.
            Assert.Equal(new[] { "105:Light Ball:Doubles" }, Rows(DALDataDex.GetItems(), "ID", "名称", "简介"));
        }

        [Fact]
        public void PokemonItemAndMoveQueries()
        {
            TestDb.Fresh(Species, Moves,
                "insert into pbo_pm(PmId,Number,Name,Type1,Type2) values(4,6,'Charizard',10,3),(5,146,'Moltres',3,10)",
                "insert into pbo_item(itemid,poid,newid,name) values(0,0,0,'None'),(105,50,60,'Light Ball')");
            var pokemon = SQLiteHelper.Pokemon;
            // Names come back formatted as "No." plus the number, a space and the name.
            Assert.Equal("No.25 Pikachu", DALPokemonData.GetAllNames().Rows[0]["name"]);
            Assert.Equal(new[] { 1 }, pokemon.GetByType(13, 0, 13).Select(p => p.Id));
            // Type order does not matter: Charizard (10,3) and Moltres (3,10) both match 3 and 10.
            Assert.Equal(new[] { 4, 5 }, pokemon.GetByType(3, 10).Select(p => p.Id));
            // A lone 0 gives null rather than an empty list.
            Assert.Null(pokemon.GetByType(0));
            Assert.Equal(new[] { 2, 3 }, pokemon.GetByNumber(487).Select(p => p.Id));
            // Both Giratina formes share number 487; GetModel(487, 1) picks forme 1.
            Assert.Equal("GiratinaO", pokemon.GetModel(487, 1).NameBase);
            Assert.Equal(Item.LightBall, SQLiteHelper.Item.GetByPOId(50).Item);
            Assert.Equal(Item.LightBall, SQLiteHelper.Item.GetByBWPBOId(60).Item);
            // Items can be found by their PO id or their newid column; an unknown id gives null.
            Assert.Null(SQLiteHelper.Item.GetByPOId(51));
            // GetAllName includes the None row.
            Assert.Equal(2, SQLiteHelper.Item.GetAllName().Rows.Count);
            // With move 7 given, neither 7 nor Counter comes back, only 85.
            Assert.Equal(new[] { 85 }, DALMoveData.GetMetronomeMoveIds(7));
            Assert.Equal(85, DALMoveData.GetMoveIdByOldName("Thunder's"));
            // Old names match exactly, apostrophe included; an unknown name gives 0.
            Assert.Equal(0, DALMoveData.GetMoveIdByOldName("Nothing"));
            Assert.Equal("Burns", SQLiteHelper.MoveData.GetMoveInfo(7));
        }

        [Fact]
        public void LearnAndHiddenPowerQueries()
        {
            TestDb.Fresh(Species,
                "insert into pbo_pm(PmId,Number,Name,EggGroup1,EggGroup2,GenderRestriction) values" +
                "(4,4,'Charmander',3,4,0),(5,29,'NidoranF',3,0,2),(6,7,'Squirtle',3,5,0)",
                "insert into pbo_pm_learn(pid,moveid,LearnType,WithoutTraitId) values" +
                "(1,7,0,0),(1,85,0,9),(4,7,0,0),(4,85,0,0),(5,7,0,0),(5,85,0,0),(6,7,0,0),(6,7,2,0)",
                "insert into pbo_type values(10,'Fire'),(11,'Water')",
                "insert into pbo_hiddenpower values(10,31,30,31,30,30,31),(11,31,31,30,30,30,31)");
            var learn = SQLiteHelper.MoveLearnData;
            // Squirtle learns only move 7 and is left out, and the repeated 7 does not change the
            // result.
            Assert.Equal(new[] { 1, 4 }, learn.GetLearnPid(EggGroup.怪兽, null, 7, 85, 7).OrderBy(i => i));
            // With 4 passed as the second argument, Charmander drops out and only Pikachu remains.
            Assert.Equal(new[] { 1 }, learn.GetLearnPid(EggGroup.无, new[] { 4 }, 7, 85));
            var info = new PokemonCustomInfo { Identity = 1, Ability = Trait.Static, Moves = new[] { 7, 85, 0, 0 } };
            // With Static, the learn row for move 85, whose WithoutTraitId is 9, comes back; with
            // Lightningrod there is none.
            Assert.Equal(85, learn.GetWithoutTrait(info).MoveId);
            info.Ability = Trait.Lightningrod;
            Assert.Null(learn.GetWithoutTrait(info));
            var fire = new BaseStats(31);
            // The expected Fire IVs are 31 except for 30 in attack, speed and special attack.
            fire[StatType.Atk] = fire[StatType.Speed] = fire[StatType.SpAtk] = 30;
            // A name containing a quote gives null instead of failing.
            Assert.Null(DALHiddenPower.GetHiddenIv("fi'"));
            // Names match after trimming and ignoring case, and the BattleType overload finds the
            // same row.
            Assert.True(fire.Equals(DALHiddenPower.GetHiddenIv(" FIRE ")));
            Assert.True(fire.Equals(DALHiddenPower.GetHiddenIv(BattleType.Fire)));
            // Lookup by number returns the row's IVs, so type 11's defense IV is 30.
            Assert.Equal(30, DALHiddenPower.GetHiddenIv(11).Def);
            Assert.Null(DALHiddenPower.GetHiddenIv(BattleType.Normal));
            // Types with no row, given either by enum or by name, give null.
            Assert.Null(DALHiddenPower.GetHiddenIv("grass"));
        }

        /// <summary>
        /// Joins the chosen columns of each row with ":" so that whole rows compare as strings.
        /// </summary>
        static string[] Rows(DataTable table, params string[] columns)
        {
            return table.Rows.Cast<DataRow>().Select(r => string.Join(":", columns.Select(c => r[c].ToString()))).ToArray();
        }
    }
}
