/*
 * Tests battle setup, the attack calculation and battle logging, with each test first calling
 * TestDb.Fresh with the rows it needs. MakeTeam builds a team with members in slots 0, 1 and 3.
 * Attack builds a level-100 Pokémon with a chosen ability, item, attack stage, status and slow
 * start count and returns its attack. The assertions check values worked out from the stat
 * formulas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PBO.Data;
using PBO.Data.SQLite;
using PBO.Game.BattleClass;
using PBO.Game.BattleLog;
using PokemonBattle.BattleNetwork;
using Xunit;

namespace PBO.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Magnemite's second type is the one HaveType(Steel) must find, and Pikachu has no such
        /// type.
        /// </summary>
        const string Species = "insert into pbo_pm(PmId,Number,Name,HpBase,AtkBase,Type1,Type2) values" +
            "(1,25,'Pikachu',35,55,13,0),(2,81,'Magnemite',25,35,13,9),(3,104,'Cubone',50,50,5,0)";

        static BattleTeam MakeTeam(BattleMode mode, params BattleRule[] rules)
        {
            var data = new TeamData();
            data.Pokemons[0] = new PokemonCustomInfo { Identity = 1, LV = 50 };
            data.Pokemons[1] = new PokemonCustomInfo { Identity = 2, LV = 50 };
            // Slot 2 is left empty so the tests can check that gaps are skipped when sending out
            // and switching.
            data.Pokemons[3] = new PokemonCustomInfo { Identity = 3, LV = 50 };
            // The log is null here, and Random(1) gives the same sequence on every run.
            return new BattleTeam(new BattleGroup(new Battle(mode, null, new Random(1), rules)), 0, "Ash", data);
        }

        [Fact]
        public void BattleTeamSendsOutLeadsAndSwaps()
        {
            TestDb.Fresh(Species);
            var team = MakeTeam(BattleMode.Single);
            Pokemon pika = team.Pokemons[0], mag = team.Pokemons[1], cubone = team.Pokemons[3];
            // Slots with no custom info get no battle Pokemon, so slots 2, 4 and 5 are null.
            Assert.Equal(new[] { false, false, true, false, true, true }, team.Pokemons.Select(p => p == null));
            // Single mode sends out only the first slot.
            Assert.Equal(new[] { pika }, team.Group.FieldPokemons);
            // From the HP formula, base 35 at level 50 gives (70+IV+EV/4)*50/100+60, so 121 needs
            // IV plus EV/4 to be 52 or 53.
            Assert.Equal(121, pika.HealthPower);
            // Switch candidates are the benched, non-null members with HP left, in slot order.
            Assert.Equal(new[] { mag, cubone }, team.CanChangePokemons);
            Assert.True(mag.HaveType(BattleType.Steel) && !pika.HaveType(BattleType.Steel));
            cubone.HealthPower = 0;
            // Setting HP to 0 drops Cubone from the candidates.
            Assert.Equal(new[] { mag }, team.CanChangePokemons);
            Assert.True(pika.CanChange());
            mag.HealthPower = 0;
            // CanChange holds while at least one candidate remains and fails once none do.
            Assert.False(pika.CanChange());
            team.SwapPokemon(pika, cubone);
            Assert.Same(cubone, team.Pokemons[0]);
            // SwapPokemon exchanges the two members' slots in Pokemons.
            Assert.Same(pika, team.Pokemons[3]);

            // Double mode sends out the first two slots, and the level-1 rule sets every member's
            // level to 1.
            var doubles = MakeTeam(BattleMode.Double, BattleRule.PokemonMustLevel1);
            Assert.Equal(doubles.Pokemons.Take(2), doubles.Group.FieldPokemons);
            // At level 1 the first term of the HP formula is 122/100 = 1, so HP is 1+1+10 = 12.
            Assert.Equal(12, doubles.Pokemons[0].HealthPower);
            // At level 1 attack is (110+IV+EV/4)/100+5, which is 1+5 = 6.
            Assert.Equal(6, doubles.Pokemons[0].GetAttackValue());
            // Both leads are on the field, so only Cubone in slot 3 is left to switch in.
            Assert.Equal(new[] { doubles.Pokemons[3] }, doubles.CanChangePokemons);
        }

        static int Attack(BattleTeam team, int pid, Trait trait = Trait.None, Item item = Item.None, int stage = 0,
            PokemonState state = PokemonState.No, bool ct = false, int slowStart = 0)
        {
            // A new level-100 Pokemon is built for each call, so settings from one case never
            // reach the next.
            var pm = new Pokemon(new PokemonCustomInfo { Identity = pid, LV = 100, Ability = trait, Item = item }, team, false);
            pm.BattleState.stats[StatType.Atk] = stage;
            pm.BattleState.slowStartCounter = slowStart;
            pm.State = state;
            return pm.GetAttack(ct);
        }

        [Fact]
        public void AttackFollowsEachRule()
        {
            TestDb.Fresh(Species);
            var team = MakeTeam(BattleMode.Single);
            // Plain attack is 167; +2 doubles it to 334, -1 gives 167*2/3 = 111, and Simple turns
            // +1 into +2 for 334.
            Assert.Equal(new[] { 167, 334, 111, 334 }, new[] {
                Attack(team, 1), Attack(team, 1, stage: 2), Attack(team, 1, stage: -1), Attack(team, 1, Trait.Simple, stage: 1) });
            // A critical hit drops a negative stage (167) but keeps a positive one (334).
            Assert.Equal(new[] { 167, 334 }, new[] { Attack(team, 1, stage: -1, ct: true), Attack(team, 1, stage: 2, ct: true) });
            team.ground.Unaware = true;
            // With the ground's Unaware set, stage +2 is ignored (167), but a Pokémon that has
            // Unaware itself still gets it (334).
            Assert.Equal(new[] { 167, 334 }, new[] { Attack(team, 1, stage: 2), Attack(team, 1, Trait.Unaware, stage: 2) });
            // The team and its ground are shared by all later cases, so the flag is reset.
            team.ground.Unaware = false;
            // Burn halves 167 to 83; Guts skips the halving and multiplies by 1.5 to 250, but
            // without a status Guts stays at 167.
            Assert.Equal(new[] { 83, 250, 167 }, new[] {
                Attack(team, 1, state: PokemonState.Burn), Attack(team, 1, Trait.Guts, state: PokemonState.Burn), Attack(team, 1, Trait.Guts) });
            // Huge Power and Pure Power double to 334 and Hustle gives 250; Slow Start halves to
            // 83 with a counter of 5 but not with 0.
            Assert.Equal(new[] { 334, 334, 250, 83, 167 }, new[] {
                Attack(team, 1, Trait.HugePower), Attack(team, 1, Trait.PurePower), Attack(team, 1, Trait.Hustle),
                Attack(team, 1, Trait.SlowStart, slowStart: 5), Attack(team, 1, Trait.SlowStart) });
            // Light Ball doubles Pikachu to 334 while Magnemite keeps its plain 127; Thick Club
            // doubles Cubone's 157 to 314; Choice Band gives 250.
            Assert.Equal(new[] { 334, 127, 314, 157, 250 }, new[] {
                Attack(team, 1, item: Item.LightBall), Attack(team, 2, item: Item.LightBall), Attack(team, 3, item: Item.ThickClub),
                Attack(team, 3), Attack(team, 1, item: Item.ChoiceBand) });
            var adamant = new Pokemon(new PokemonCustomInfo { Identity = 1, LV = 100, Nature = PokemonNature.Adamant }, team, false);
            var modest = new Pokemon(new PokemonCustomInfo { Identity = 1, LV = 100, Nature = PokemonNature.Modest }, team, false);
            // Adamant raises attack: 167*1.1 = 183.7, truncated to 183; Modest lowers it: 167*0.9
            // = 150.3, truncated to 150.
            Assert.Equal(new[] { 183, 150 }, new[] { adamant.GetAttackValue(), modest.GetAttackValue() });
            // Stage arithmetic: 100*2/8 = 25, 100*8/2 = 400 and 100*2/3 = 66.
            Assert.Equal(new[] { 25, 400, 66 }, new[] { Pokemon.CalculateAbility(100, -6), Pokemon.CalculateAbility(100, 6), Pokemon.CalculateAbility(100, -1) });
        }

        [Fact]
        public void LoggerFormatsStoredMessages()
        {
            // The ability, item, type and stat rows give the names that the enum arguments turn
            // into in the formatted message.
            TestDb.Fresh(
                "insert into pbo_msg values(1,'hit','{0} {1} {2} {3} {4} {5}',-16776961),(2,'plain','No arguments',-16777216)",
                "insert into pbo_ability values(9,'Static','')",
                "insert into pbo_item(itemid,poid,newid,name) values(105,50,60,'Light Ball')",
                "insert into pbo_type values(10,'Fire')",
                "insert into pbo_stats values(1,'Attack')");
            var logger = new BattleLogger();
            logger.AppendText("unseen");
            // Text appended while no LogAdded handler is attached is not kept, so the logger stays
            // empty.
            Assert.Empty(logger);
            var seen = new List<string>();
            logger.LogAdded += (text, color) => seen.Add(text + "|" + color.ToArgb());
            // Each enum argument becomes its stored name, and the line takes the row's color, here
            // the value of Color.Blue.
            logger.AppendMsg("hit", Trait.Static, Item.LightBall, BattleType.Fire, StatType.Atk, "Pika", 5);
            // A template with no placeholders ignores extra items.
            logger.AppendMsg("plain", "ignored");
            // An unknown key logs "error key : missing" in red.
            logger.AppendMsg("missing");
            // AppendText without a color uses black.
            logger.AppendText("text");
            logger.AppendText("blue", Color.Blue);
            Assert.Equal(new[] {
                "Static Light Ball Fire Attack Pika 5|" + Color.Blue.ToArgb(), "No arguments|" + Color.Black.ToArgb(),
                "error key : missing|" + Color.Red.ToArgb(), "text|" + Color.Black.ToArgb(), "blue|" + Color.Blue.ToArgb() }, seen);
            // Enumerating the logger gives the texts it kept, in order.
            Assert.Equal(seen.Select(s => s.Split('|')[0]), logger);
            Assert.Equal("blue", logger.LastText);
            // A key with no row gives opaque black.
            Assert.Equal(Color.Black.ToArgb(), SQLiteHelper.GetMsgArgb("missing"));
            // BuildLog takes a message id, turns the type and stat into names and passes the
            // strings through unchanged.
            Assert.Equal("Fire Attack a b c d", LogHelper.BuildLog(1, BattleType.Fire, StatType.Atk, "a", "b", "c", "d"));
            Assert.Equal("No arguments", LogHelper.BuildLog(2));
        }
    }
}
