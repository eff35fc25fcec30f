/*
 * Checks team repair and the move and stat rules against small seeded databases. The first test
 * gives TeamData.Validate a team with a bad name, trait, level, stats and moves, an unknown
 * species and gaps between slots, then checks what is repaired, dropped and reordered. The other
 * tests cover the IV and EV bounds, bred moves that need a father reachable through shared egg
 * groups, and a move that a trait rules out.
 */
using System.Linq;
using PBO.Data;
using PBO.Data.Util;
using Xunit;

namespace PBO.Tests
{
    public class ValidatorTests
    {
        [Fact]
        public void ValidateRepairsDropsAndSorts()
        {
            TestDb.Fresh(
                "insert into pbo_pm(PmId,Number,Name,Trait1,Trait2,GenderRestriction) values(1,25,'Pikachu',9,31,0),(2,81,'Magnemite',42,5,3)",
                "insert into pbo_move(MoveId,Name) values(85,'Thunderbolt'),(98,'Quick Attack'),(7,'Fire Punch')",
                "insert into pbo_pm_learn(pid,moveid,LearnType) values(1,85,0),(1,98,0),(2,98,0)");
            var team = new TeamData();
            // Every field here is wrong for Pikachu: a name with a space and a symbol, a trait it
            // lacks, level 0, a move it cannot learn (7) and a duplicate (98).
            var bad = new PokemonCustomInfo { Identity = 1, NickName = "bad name!", Ability = Trait.Levitate, LV = 0, Moves = new[] { 7, 98, 98, 85 } };
            bad.Iv[StatType.Hp] = 32;
            bad.Ev[StatType.Hp] = 256;
            team.Pokemons[1] = bad;
            // Species 999 has no pbo_pm row, so Validate drops this slot.
            team.Pokemons[2] = new PokemonCustomInfo { Identity = 999, NickName = "Ghost" };
            team.Pokemons[4] = new PokemonCustomInfo { Identity = 2, NickName = " Mag ", Gender = PokemonGender.Male, LV = 150, Ability = Trait.Sturdy, Moves = new[] { 7, 0, 0, 0 } };
            team.Validate();
            // The entries left after Validate are packed to the front in slot order.
            Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, team.Pokemons.Select(p => p.Identity));
            // Invalid fields fall back to defaults: the species name, its first trait and level 1.
            // A single bad IV or EV resets all six stats, to 31 and 85.
            Assert.Equal("Pikachu", bad.NickName);
            Assert.Equal(Trait.Static, bad.Ability);
            Assert.Equal(PokemonGender.Male, bad.Gender);
            Assert.Equal(1, bad.LV);
            Assert.True(bad.Iv.All(v => v == 31));
            Assert.True(bad.Ev.All(v => v == 85));
            // Move 7 is not learnable and the second 98 is a duplicate; both are removed and the
            // remaining moves shift left.
            Assert.Equal(new[] { 98, 85, 0, 0 }, bad.Moves);
            var mag = team.Pokemons[1];
            // The padded name is kept as given, level 150 is capped at 100, and Magnemite's
            // GenderRestriction 3 clears the gender.
            Assert.Equal(" Mag ", mag.NickName);
            Assert.Equal(PokemonGender.None, mag.Gender);
            Assert.Equal(Trait.Sturdy, mag.Ability);
            Assert.Equal(100, mag.LV);
            Assert.Equal(new[] { 98, 0, 0, 0 }, mag.Moves);
        }

        [Fact]
        public void IvAndEvLimits()
        {
            // BaseStats(n) sets all six stats to n; the IV check accepts only values from 0 to 31.
            Assert.True(new BaseStats(31).ValidateIv());
            Assert.False(new BaseStats(32).ValidateIv());
            Assert.False(new BaseStats(-1).ValidateIv());
            var ev = new BaseStats(0);
            // Two stats at 255 make a total of 510, which passes; one more point makes 511 and
            // fails, and 256 or -1 in any stat also fails.
            ev[StatType.Atk] = ev[StatType.Speed] = 255;
            Assert.True(ev.ValidateEv());
            ev[StatType.Hp] = 1;
            Assert.False(ev.ValidateEv());
            Assert.False(new BaseStats(256).ValidateEv());
            Assert.False(new BaseStats(-1).ValidateEv());
        }

        /// <summary>
        /// Egg groups link the species: Mother and Bridge share group 3, Bridge and Father share
        /// group 5, Trio and TrioDad share group 11, and Lonely's group 8 has no partner.
        /// </summary>
        const string Breeding =
            "insert into pbo_pm(PmId,Number,Name,EggGroup1,EggGroup2) values" +
            "(10,10,'Mother',3,0),(11,11,'Bridge',3,5),(12,12,'Father',5,0),(13,13,'Lonely',8,0),(14,14,'Trio',11,0),(15,15,'TrioDad',11,0)";
        /// <summary>
        /// The asserts treat LearnType 2 rows as bred moves and LearnType 0 rows as moves a father
        /// can pass on; the last row sets WithoutTraitId 9 on Quick Attack for Mother.
        /// </summary>
        const string Learn =
            "insert into pbo_pm_learn(pid,moveid,LearnType,WithoutTraitId) values" +
            "(10,33,2,0),(10,45,2,0),(11,33,2,0),(11,45,2,0),(12,33,0,0),(12,45,0,0),(13,33,2,0),(13,45,2,0)," +
            "(14,33,2,0),(14,45,2,0),(14,52,2,0),(15,33,0,0),(15,45,0,0),(15,52,0,0),(10,98,0,9)";

        [Fact]
        public void BredMovesNeedAFather()
        {
            TestDb.Fresh(Breeding, Learn,
                "insert into pbo_move(MoveId,Name) values(33,'Tackle'),(45,'Growl'),(52,'Ember'),(98,'Quick Attack')");
            // Mother reaches Father through Bridge, so Tackle and Growl pass; ValidateMoves2
            // returns null when nothing fails.
            Assert.True(PokemonValidator.ValidateMoves(10, Trait.None, 33, 45));
            Assert.Null(PokemonValidator.ValidateMoves2(10, Trait.None, 33, 45));
            // Trio can get all three moves from TrioDad, which shares its egg group.
            Assert.True(PokemonValidator.CheckMoves(new[] { 33, 45, 52 }, GameService.GetPokemon(14)));
            Assert.Null(PokemonValidator.GetErrorMoves(new[] { 33, 45, 52 }, GameService.GetPokemon(14)));
            // Lonely has no partner species, so both moves fail and ValidateMoves2 lists their
            // names in move order.
            Assert.False(PokemonValidator.ValidateMoves(13, Trait.None, 33, 45));
            Assert.Equal(new[] { "Tackle", "Growl" }, PokemonValidator.ValidateMoves2(13, Trait.None, 33, 45));
            // With Static (trait 9), Quick Attack is reported by name because its row excludes
            // that trait; a list without it gives an empty string.
            Assert.Equal("Quick Attack", PokemonValidator.CheckTrait(10, Trait.Static, 33, 98));
            Assert.Equal("", PokemonValidator.CheckTrait(10, Trait.Static, 33));
        }

        [Fact]
        public void ThreeBredMovesFailWithoutACommonFather()
        {
            TestDb.Fresh(Breeding, Learn,
                "insert into pbo_pm_learn(pid,moveid,LearnType) values(10,52,2),(11,52,2),(12,52,0)",
                "insert into pbo_move(MoveId,Name) values(33,'Tackle'),(45,'Growl'),(52,'Ember')");
            var mother = GameService.GetPokemon(10);
            // With Ember added, Mother's three-move set fails even though Bridge and Father have
            // rows for Ember, and GetErrorMoves names all three moves.
            Assert.False(PokemonValidator.CheckMoves(new[] { 33, 45, 52 }, mother));
            Assert.Equal(new[] { "Tackle", "Growl", "Ember" }, PokemonValidator.GetErrorMoves(new[] { 33, 45, 52 }, mother));
        }
    }
}
