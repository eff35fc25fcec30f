using System.Linq;
using PBO.Data;
using Xunit;

namespace PBO.Tests
{
    public class LookupTests
    {
        [Fact]
        public void GameServiceLooksUpRows()
        {
            TestDb.Fresh(
                "insert into pbo_pm(PmId,Number,Name,Trait1,Trait2,AtkBase,Type1) values(1,25,'Pikachu',9,31,55,13)",
                "insert into pbo_ability values(9,'Static','x'),(31,'Lightningrod','y')",
                "insert into pbo_move(MoveId,Name,Power,TypeId,Contact,Punch) values(7,'Fire Punch',75,10,1,1)",
                "insert into pbo_item(itemid,poid,newid,name) values(105,50,60,'Light Ball')");
            var pm = GameService.GetPokemon(1);
            Assert.Equal("Pikachu", pm.NameBase);
            Assert.Equal(55, pm.BaseStats.Atk);
            Assert.Equal(new[] { "Static", "Lightningrod" }, pm.Abilities.Select(a => a.Name));
            var move = GameService.GetMove(7);
            Assert.Equal(75, move.Power);
            Assert.Equal(new[] { true, false, false, false, false, false, false, true }, move.Details);
            Assert.Same(MoveData.Empty, GameService.GetMove(8));
            Assert.Equal("Light Ball", GameService.GetItem(Item.LightBall).Name);
            Assert.Equal(Trait.Static, GameService.GetAbility(Trait.Static).Trait);
            Assert.Single(GameService.GetAllPokemons());
        }
    }
}
