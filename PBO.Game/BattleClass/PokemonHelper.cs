/*
 * Extension methods on Pokemon for battle logic: one derives the effective attack stat by layering
 * stage, ability, status and item modifiers, and two test type membership and whether a switch-in
 * exists. None of them change the Pokemon or its team.
 */
using PBO.Data;
using System;
using System.Linq;

namespace PBO.Game.BattleClass
{
    public static class PokemonHelper
    {
        /// <summary>
        /// The stage is adjusted first and converted through CalculateAbility, then each multiplier
        /// is applied in turn with truncation after every step, so order matters: e.g. 100 under
        /// Burn becomes 50, Hustle makes it 75, Choice Band 112. Guts skips the burn halving and
        /// applies its own 1.5x under any status.
        /// </summary>
        public static int GetAttack(this Pokemon pm, bool ct = false)
        {
            int ret = 0;
            int att = pm.AttackLV;
            if (pm.GetSelTrait() == Trait.Simple)
                att *= 2;
            if (pm.MyTeam.ground.Unaware
                && pm.GetSelTrait() != Trait.Unaware)
                att = 0;
            // When ct is true, negative stages drop to zero while positive ones are kept.
            if (ct && att < 0)
                att = 0;
            ret = Pokemon.CalculateAbility(pm.GetAttackValue(), att);
            if (pm.State == PokemonState.Burn 
                && pm.GetSelTrait() != Trait.Guts)
                ret = Convert.ToInt32(Math.Truncate(ret * 0.5));
            if (pm.GetSelTrait() == Trait.HugePower)
                ret *= 2;
            if (pm.GetSelTrait() == Trait.PurePower)
                ret *= 2;
            if (pm.GetSelTrait() == Trait.Guts
                 && pm.State != PokemonState.No)
                ret = Convert.ToInt32(Math.Truncate(ret * 1.5));
            if (pm.GetSelTrait() == Trait.Hustle)
                ret = Convert.ToInt32(Math.Truncate(ret * 1.5));
            if (pm.GetSelTrait() == Trait.SlowStart
                && (pm.BattleState.slowStartCounter != 0))
                ret = Convert.ToInt32(Math.Truncate(ret * 0.5));
            if (pm.GetItem() == Item.LightBall
                && pm.Data.Number == 25)
                ret *= 2;
            if (pm.GetItem() == Item.ThickClub
                && (pm.Data.Number == 105
                || pm.Data.Number == 104))
                ret *= 2;
            if (pm.GetItem() == Item.ChoiceBand)
                ret = Convert.ToInt32(Math.Truncate(ret * 1.5));
            return ret;
        }

        public static bool HaveType(this Pokemon pm, BattleType type)
        {
            return pm.Type1 == type || pm.Type2 == type;
        }

        public static bool CanChange(this Pokemon pm)
        {
            // True if at least one other living teammate is not already in SelectedPokemon; null
            // slots are skipped.
            return pm.MyTeam.Pokemons.Any(p => p != null
                && p != pm
                && p.HealthPower > 0
                && !pm.MyTeam.SelectedPokemon.Contains(p));
        }
    }
}
