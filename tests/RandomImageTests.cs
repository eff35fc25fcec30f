/*
 * Checks three areas: drawing a random team from set rows in a fresh test database, loading a
 * bitmap through GameService.GetImage, and editing a Pokémon's moves plus small string and number
 * helpers. The team test seeds its own database through TestDb.Fresh, while the image and helper
 * tests seed nothing.
 */
using System;
using System.Drawing;
using System.Linq;
using PBO.Data;
using PBO.Data.Util;
using Xunit;

namespace PBO.Tests
{
    public class RandomImageTests
    {
        [Fact]
        public void RandomTeamDrawsSetsWithHiddenPowerIvs()
        {
            // The pbo_pm rows give each species its traits and gender rule; the sg_pm_list rows
            // are the sets the random draw picks from.
            TestDb.Fresh(
                "insert into pbo_pm(PmId,Number,Name,Trait1,Trait2,GenderRestriction) values(1,25,'Pikachu',9,31,0),(2,81,'Magnemite',42,5,3)",
                "insert into pbo_type values(10,'Fire')",
                "insert into pbo_hiddenpower values(10,31,30,31,30,30,31)",
                "insert into sg_pm_list(pmid,ability,item,nature,hp,atk,spe,move1,move2,move3) values" +
                "(1,9,105,13,4,252,252,'85|98|85','237.10',''),(2,0,0,0,0,0,0,'98',null,null)");
            var team = GameService.GetRandomTeam(new Random(7));
            // Two generators seeded with 7 must give equal teams, so the draw is reproducible from
            // the seed.
            Assert.True(team.Equals(GameService.GetRandomTeam(new Random(7))));
            // Only two species have set rows, so the first two slots hold them in either order and
            // every later slot stays empty.
            Assert.Equal(new[] { 1, 2 }, team.Pokemons.Take(2).Select(p => p.Identity).OrderBy(i => i));
            Assert.True(team.Pokemons.Skip(2).All(p => p.IsEmpty));
            var pika = team.Pokemons.First(p => p.Identity == 1);
            Assert.Equal("Pikachu", pika.NickName);
            Assert.Equal(Trait.Static, pika.Ability);
            Assert.Equal(Item.LightBall, pika.Item);
            Assert.Equal(PokemonNature.Jolly, pika.Nature);
            Assert.Equal(100, pika.LV);
            // The set row's hp, atk and spe values become the EVs {4,252,0,252,0,0}, with the
            // unset stats left at 0.
            Assert.Equal(new[] { 4, 252, 0, 252, 0, 0 }, pika.Ev.ToArray());
            // The second move entry '237.10' pairs move 237 with type 10, and the IVs equal the
            // pbo_hiddenpower row stored for type 10.
            Assert.Equal(new[] { 31, 30, 31, 30, 30, 31 }, pika.Iv.ToArray());
            // The entry '85|98|85' allows either listed option as the first move.
            Assert.Contains(pika.Moves[0], new[] { 85, 98 });
            // An empty move entry gives 0 in that slot.
            Assert.Equal(new[] { 237, 0, 0 }, pika.Moves.Skip(1));
            var mag = team.Pokemons.First(p => p.Identity == 2);
            // Magnemite's set has ability 0, so either of the species' two traits is accepted; its
            // GenderRestriction 3 yields no gender and all IVs stay at 31.
            Assert.Contains(mag.Ability, new[] { (Trait)42, Trait.Sturdy });
            Assert.Equal(PokemonGender.None, mag.Gender);
            Assert.True(mag.Iv.All(v => v == 31));
        }

        [Fact]
        public void ImageComesFromThePack()
        {
            // The bitmap is expected to be 2 pixels wide, red then blue along the top row; it is
            // disposed after the checks.
            using (Bitmap image = GameService.GetImage(1, 4))
            {
                Assert.Equal(2, image.Width);
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(1, 0).ToArgb());
            }
        }

        [Fact]
        public void MoveEditingAndText()
        {
            // Trace: adding 33 fails as a duplicate, 52 and 7 fill the empty slots 0 and 2, and 8
            // fails because all four slots are taken.
            var pm = new PokemonCustomInfo { Moves = new[] { 0, 33, 0, 45 } };
            Assert.False(pm.AddMove(33));
            Assert.True(pm.AddMove(52));
            Assert.True(pm.AddMove(7));
            Assert.False(pm.AddMove(8));
            Assert.Equal(new[] { 52, 33, 7, 45 }, pm.Moves);
            // Removing 33 succeeds once and then fails; SortMoves then pulls the remaining moves
            // forward in order, giving {52,7,45,0}.
            Assert.True(pm.RemoveMove(33));
            Assert.False(pm.RemoveMove(33));
            pm.SortMoves();
            Assert.Equal(new[] { 52, 7, 45, 0 }, pm.Moves);
            Assert.True(pm.RemoveMove(52) && pm.RemoveMove(7));
            // After 52 and 7 are removed, 45 is the only move left, and removing it is refused.
            Assert.False(pm.RemoveMove(45));
            // Chinese characters and an underscore pass, while a space or an 11-character name is
            // rejected.
            Assert.True(StringHelper.ValidatePmName("皮卡丘_1"));
            Assert.False(StringHelper.ValidatePmName("Pika chu"));
            Assert.False(StringHelper.ValidatePmName("ElevenChars"));
            // Named placeholders become numbered ones in the order they appear; text without
            // braces comes back unchanged.
            Assert.Equal("a{0}b{1}", StringHelper.BW_MSG_REPLACE("a{x}b{y}"));
            Assert.Equal("plain", StringHelper.BW_MSG_REPLACE("plain"));
            // Text that does not parse returns the default given.
            Assert.Equal(7, "x".ToInt(7));
            Assert.Equal(7L, "x".ToLong(7));
            Assert.Equal(0.5, "x".ToDouble(0.5));
        }
    }
}
