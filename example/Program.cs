/*
 * Command-line demo. It points the database at the first argument, then loads, validates and
 * prints the team file given second. It saves the team to a temp file and reads it back to
 * compare. It then builds a battle team from the reloaded copy, prints each member's HP and
 * attack, and logs a send-out message.
 */
using System;
using System.IO;
using System.Linq;
using PBO.Data;
using PBO.Data.PokemonOnline;
using PBO.Data.SQLite;
using PBO.Data.Util;
using PBO.Game.BattleClass;
using PBO.Game.BattleLog;
using PokemonBattle.BattleNetwork;

namespace Example
{
    /// <summary>
    /// Usage: mono Example.exe DATABASE TEAM_FILE
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // Each query opens DbPath when it runs, so the path is set before any other step.
            DbHelperSQLite.DbPath = args[0];
            TeamData team = TeamData.FromFile(args[1]);
            team.Validate();
            Console.WriteLine(POHelper.ToString(team));

            string saved = Path.Combine(Path.GetTempPath(), "example-team.pbt");
            team.SaveFile(saved);
            TeamData loaded = TeamData.FromFile(saved);
            Console.WriteLine();
            // Equals compares the in-memory team with the copy read back from the encrypted file.
            Console.WriteLine("Saved to {0}; read back equal: {1}", saved, team.Equals(loaded));

            var logger = new BattleLogger();
            logger.LogAdded += (text, color) => Console.WriteLine("[log] " + text);
            var battle = new Battle(BattleMode.Single, logger, new Random());
            var battleTeam = new BattleTeam(new BattleGroup(battle), 0, "Player", loaded);
            // Empty slots hold null and are skipped.
            foreach (var pm in battleTeam.Pokemons.Where(p => p != null))
            {
                Console.WriteLine("{0}: HP {1}, Attack {2}", pm.Data.NameBase, pm.HealthPower, pm.GetAttack());
            }
            var lead = battleTeam.SelectedPokemon.First();
            logger.AppendMsg("SendOut", battleTeam.PlayerName, lead.Data.NameBase, lead.GetSelTrait(), lead.GetItem());
        }
    }
}
