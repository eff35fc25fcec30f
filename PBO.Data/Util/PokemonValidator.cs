/*
 * Repairs team members in place and checks whether a move set can be held together, using the
 * move-learn database and egg-group breeding searches. Validate sends each slot through
 * ValidatePokemonInfo and ValidateMoves, then sorts the team. CheckMoves tests the inherited moves
 * as a group and then every pair of moves. Each pair is judged by its LearnType codes, and a check
 * may recurse into a pre-evolution or into breeding partners. One exceptList grows across that
 * recursion to mark egg groups already searched. FalseMove1 and FalseMove2 hold the move names
 * from the last failed check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PBO.Data.SQLite;

namespace PBO.Data.Util
{
	public static class PokemonValidator
	{
		/// <summary>
		/// Set only when CheckMoves returns false. FalseMove2 may hold several comma-joined names.
		/// </summary>
		private static string FalseMove1;
		private static string FalseMove2;

		/// <summary>
		/// True when every enumerated stat lies in 0..31.
		/// </summary>
		public static bool ValidateIv(this IStats iv)
		{
			return iv.All(p => p >= 0 && p <= 31);
		}

		/// <summary>
		/// Each stat must lie in 0..255 and the total must not pass 510, so 252+252+6 passes and
		/// 252+252+8 fails.
		/// </summary>
		public static bool ValidateEv(this IStats ev)
		{
			return ev.All(p => p >= 0 && p <= 255) && ev.Sum() <= 510;
		}

		/// <summary>
		/// A null team is ignored. Unknown or zero-identity slots are emptied, and members with no
		/// moves or an illegal move set get a single fallback move.
		/// </summary>
		public static void Validate(this TeamData team)
		{
		    if (team == null)
		        return;
		    for (int i = 0; i < team.Pokemons.Length; i++)
		    {
		        var pm = team.Pokemons[i];
		        if (pm == null || pm.Identity == 0 || !ValidatePokemonInfo(pm))
		        {
		            // The slot itself is emptied, so Sort moves it to the end.
		            team.Pokemons[i] = PokemonCustomInfo.EmptyPokemon;
		        }
		        else if (pm.Moves.All(m => m == 0) || !ValidateMoves(pm.Identity, pm.Ability,
		            pm.Moves.Where(m => m > 0).ToArray()))
		        {
		            // Uses the first record GetByPid returns for the species; LINQ First throws if
		            // there are none.
		            pm.Moves[0] = SQLiteHelper.MoveLearnData.GetByPid(pm.Identity).First().MoveId;
		            pm.Moves[1] = pm.Moves[2] = pm.Moves[3] = 0;
		        }
		    }
		    team.Sort();
		}

		/// <summary>
		/// Returns false only when the species is unknown. Otherwise it overwrites invalid fields
		/// in place and returns true.
		/// </summary>
		internal static bool ValidatePokemonInfo(this PokemonCustomInfo info)
		{
			var pm = GameService.GetPokemon(info.Identity);
			if (pm == null) return false;
			// Trims only for the check, so a valid name is stored untrimmed, and NickName must not
			// be null.
			var nick = info.NickName.Trim();
		    if (!StringHelper.ValidatePmName(nick))
		        info.NickName = pm.NameBase;
			if (!pm.Traits.Contains(info.Ability))
				info.Ability = pm.Traits.First();
			if (!pm.Genders.Contains(info.Gender))
				info.Gender = pm.Genders.First();
			// Clamps the level, so 0 becomes 1 and 150 becomes 100.
			info.LV = Math.Max((byte)1, Math.Min((byte)100, info.LV));
			if (!info.Iv.ValidateIv())
				info.Iv.SetAll(31);
			if (!info.Ev.ValidateEv())
				info.Ev.SetAll(85);
			var trait = info.Ability;
			// Keeps moves in the learn list whose WithoutTrait differs from the current ability,
			// drops duplicates and keeps their order.
			var list = SQLiteHelper.MoveLearnData.GetMoves(info.Identity, info.Moves);
			var moves =
				info.Moves.Where(i => list.Any(m => m.MoveId == i && m.WithoutTrait != trait)).Distinct().ToArray();
			// Packs the kept moves into four slots padded with 0, so kept moves 33 and 45 give
			// {33,45,0,0}.
			var nm = Enumerable.Repeat(0, 4).ToArray();
			for (int i = 0; i < moves.Length; i++)
			{
				nm[i] = moves[i];
			}
			info.Moves = nm;
			return true;
		}

		/// <summary>
		///     验证技能组合是否正常
		/// </summary>
		public static bool ValidateMoves(int pid, Trait ability, params int[] moves)
		{
			var pm = GameService.GetPokemon(pid);
			return CheckMoves(moves, pm);
		}

		/// <summary>
		/// Returns the names of the conflicting moves, or null when the set is valid.
		/// </summary>
		public static string[] ValidateMoves2(int pid, Trait ability, params int[] moves)
		{
			var pm = GameService.GetPokemon(pid);
			return GetErrorMoves(moves, pm);
		}

		/// <summary>
		/// 获取蛋组
		/// </summary>
		public static List<PokemonData> GetEggGroup(EggGroup eggGroup, List<EggGroup> exceptList)
		{
			return GameService.GetAllPokemons()
				.Where(
					pm => ((pm.EggGroup1 == eggGroup && !exceptList.Contains(pm.EggGroup2)) || (pm.EggGroup2 == eggGroup && !exceptList.Contains(pm.EggGroup1)))
					&& pm.GenderRestriction != PokemonGenderRestriction.FemaleOnly && pm.GenderRestriction != PokemonGenderRestriction.NoGender)
				.ToList();
		}

		/// <summary>
		/// Candidate partners for except: other species in eggGroup that are neither female-only
		/// nor genderless.
		/// </summary>
		private static List<PokemonData> GetEggGroup(EggGroup eggGroup, PokemonData except)
		{
			int[] eids = {106, 107, 236, 237};
			// For the four species numbers in eids, the partners are the other three numbers
			// instead of an egg-group search.
			if (eids.Contains(except.Number))
			{
				return eids.Where(i => i != except.Number).Select(i => GameService.GetPokemon(i)).ToList();
			}
			IEnumerable<PokemonData> list = from pm in GameService.GetAllPokemons()
											where pm.Id != except.Id && (pm.EggGroup1 == eggGroup || pm.EggGroup2 == eggGroup) 
											&& pm.GenderRestriction != PokemonGenderRestriction.FemaleOnly && pm.GenderRestriction != PokemonGenderRestriction.NoGender
											select pm;
			return list.ToList();
		}


		public static List<PokemonData> GetPMs(List<PokemonData> list, params int[] moves)
		{
			// Narrows list to the species whose Ids GetLearnPid returns for these moves.
			var pmids = SQLiteHelper.MoveLearnData.GetLearnPid(EggGroup.无, null, moves);
			return list.Where(p => pmids.Contains(p.Id)).ToList();
		}

		/// <summary>
		/// 验证
		/// </summary>
		/// <param name="exceptList">除外蛋组</param>
		public static bool CheckMoves(int[] moves, PokemonData pm, List<EggGroup> exceptList = null)
		{
			// With three or more inherited moves, CanInheritMoves must find one partner that
			// passes the whole group; two or fewer are left to the pair checks below.
			var nm = SQLiteHelper.MoveLearnData.GetInheritMoves(pm.Id, moves).Select(m => m.MoveId).ToArray();
			if (nm.Length > 2)
			{
				if (!CanInheritMoves(pm, exceptList, nm))
				{
					var strs = nm.Take(nm.Length - 1).Select(i => GameService.GetMove(i).Name);
					// FalseMove2 gets every failing name but the last, joined by commas, and
					// FalseMove1 gets the last.
					FalseMove2 = string.Join(",", strs.ToArray());
					FalseMove1 = GameService.GetMove(nm.Last()).Name;
					return false;
				}
			}
			// Checks every unordered pair, so four moves make six checks, and it stops at the
			// first failure.
			for (int i = 0; i < moves.Length - 1; i++)
			{
				for (int j = i + 1; j < moves.Length; j++)
				{
					if (!CheckMoves(moves[i], moves[j], pm, exceptList))
					{
						FalseMove1 = GameService.GetMove(moves[i]).Name;
						FalseMove2 = GameService.GetMove(moves[j]).Name;
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs the same checks as CheckMoves but returns names: all inherited moves when the group
		/// fails, the first failing pair otherwise, or null when all pass.
		/// </summary>
		public static string[] GetErrorMoves(int[] moves, PokemonData pm, List<EggGroup> exceptList = null)
		{
			var nm = SQLiteHelper.MoveLearnData.GetInheritMoves(pm.Id, moves).Select(m => m.MoveId).ToArray();
			if (nm.Length > 2)
			{
				if (!CanInheritMoves(pm, exceptList, nm))
				{
					return nm.Select(i => GameService.GetMove(i).Name).ToArray();
				}
			}
			for (int i = 0; i < moves.Length - 1; i++)
			{
				for (int j = i + 1; j < moves.Length; j++)
				{
					if (!CheckMoves(moves[i], moves[j], pm, exceptList))
					{
						return new[] {GameService.GetMove(moves[i]).Name, GameService.GetMove(moves[j]).Name};
					}
				}
			}
			return null;
		}

		private static bool CheckMoves(int move1, int move2, PokemonData pm, List<EggGroup> exceptList = null)
		{
			var learn1 = SQLiteHelper.MoveLearnData.GetMove(pm.Id, move1);
			var learn2 = SQLiteHelper.MoveLearnData.GetMove(pm.Id, move2);
			// The swap rules run in both orders so they hold whichever move comes first; the
			// no-swap rules run once.
			return CheckMovesSwap(pm, learn1, learn2, exceptList) && CheckMovesSwap(pm, learn2, learn1, exceptList) &&
			       CheckMovesNoSwap(pm, learn1, learn2, exceptList);
		}

		private static bool CheckMovesSwap(PokemonData pm, MoveLearnData move1, MoveLearnData move2, List<EggGroup> exceptList = null)
		{
			// An inherited move paired with a 未进化 move marked "旧版" is rechecked on the
			// pre-evolution with a fresh exclusion list.
			if (move1.Type == LearnType.遗传 && move2.Type == LearnType.未进化 && move2.Info == "旧版")
			{
				return CheckMoves(move1.MoveId, move2.MoveId, GameService.GetPokemon(pm.BeforeEvolution), null);
			}
			if (move1.Type == LearnType.遗传 && move2.Type == LearnType.旧版 && (move1.Info == "DSOnly" || move2.Info == "GC"))
			{
				return false;
			}
			// An NPC move cannot be combined with an inherited move.
			if (move1.Type == LearnType.NPC && move2.Type == LearnType.遗传) return false;
			return true;
		}

		private static bool CheckMovesNoSwap(PokemonData pm, MoveLearnData move1, MoveLearnData move2, List<EggGroup> exceptList = null)
		{
			// Two 未进化 moves are rechecked on the pre-evolution, except for species number 292.
			if (move1.Type == LearnType.未进化 && move2.Type == LearnType.未进化)
			{
				if (pm.Number == 292)
				{
					// For species 292, the Info tags are compared only when neither move is in the
					// pre-evolution's learn list; otherwise the pair passes.
					if (SQLiteHelper.MoveLearnData.GetMove(pm.BeforeEvolution, move1.MoveId) == null &&
						SQLiteHelper.MoveLearnData.GetMove(pm.BeforeEvolution, move2.MoveId) == null)
					{
						return CheckNijiaMoveDatas(move1.MoveId, move2.MoveId);
					}
				}
				else
				{
					return CheckMoves(move1.MoveId, move2.MoveId, GameService.GetPokemon(pm.BeforeEvolution), null);
				}
			}
			else if (move1.Type == LearnType.遗传 && move2.Type == LearnType.遗传)
			{
				// Two inherited moves need a breeding partner that can hold both.
				return CanInheritMoves(move1.MoveId, move2.MoveId, pm, exceptList);
			}
			return true;
		}

		private static bool CanInheritMoves(int move1, int move2, PokemonData pm, List<EggGroup> exceptList)
		{
			if (pm.EggGroup1 == EggGroup.陆上 || pm.EggGroup2 == EggGroup.陆上)
				return true; //替身傀儡人族都没法性别继承，错蛋的陆地也属于不能遗传时使用的除外蛋组
			// This list is then shared and extended by every recursive call below.
			if (exceptList == null) exceptList = new List<EggGroup>();
			// When both groups are excluded, or the only group is, no partner is left to search.
			if (exceptList.Contains(pm.EggGroup1) && (exceptList.Contains(pm.EggGroup2) || pm.EggGroup2 == EggGroup.无))
			{
				return false;
			}
			if (exceptList.Contains(pm.EggGroup1) || exceptList.Contains(pm.EggGroup2))
			{
				// With one group excluded, only the other group is searched, and it is excluded
				// first so the recursion cannot return to it.
				var eggGroup = exceptList.Contains(pm.EggGroup1) ? pm.EggGroup2 : pm.EggGroup1;
				if (eggGroup != EggGroup.无)
				{
					exceptList.Add(eggGroup);
					var list1 = GetEggGroup(eggGroup, exceptList);
					var list = GetPMs(list1, move1, move2);
					foreach (var p in list)
					{
						if (CheckMoves(move1, move2, p, exceptList))
						{
							return true;
						}
					}
				}
			}
			else
			{
				var list1 = GetEggGroup(pm.EggGroup1, pm);
				var list = GetPMs(list1, move1, move2);
				// Both groups are excluded before recursing, so partners found from here cannot
				// search back into them.
				exceptList.AddRange(pm.EggGroups);
				foreach (var p in list)
				{
					if (CheckMoves(move1, move2, p, exceptList))
					{
						return true;
					}
				}
				if (pm.EggGroup2 != EggGroup.无)
				{
					// The second group yields only partners whose other group is not already
					// excluded.
					var list2 = GetEggGroup(pm.EggGroup2, exceptList);
					var list3 = GetPMs(list2, move1, move2);
					foreach (var p in list3)
					{
						if (CheckMoves(move1, move2, p, exceptList))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Runs the same partner search as the pair version, but each partner must pass CheckMoves
		/// for the whole move set.
		/// </summary>
		private static bool CanInheritMoves(PokemonData pm, List<EggGroup> exceptList, params int[] moves)
		{
			if (pm.EggGroups.Contains(EggGroup.陆上)) return true; //替身傀儡人族都没法性别继承
			if (exceptList == null) exceptList = new List<EggGroup>();
			// Fails at once when any excluded group is one of this species' groups.
			if (exceptList.Any(e => pm.EggGroups.Contains(e))) return false;
			if (exceptList.Contains(pm.EggGroup1) && (exceptList.Contains(pm.EggGroup2) || pm.EggGroup2 == EggGroup.无))
			{
				return false;
			}
			if (exceptList.Contains(pm.EggGroup1))
			{
				if (pm.EggGroup2 != EggGroup.无)
				{
					exceptList.Add(pm.EggGroup2);
					var list = GetPMs(GetEggGroup(pm.EggGroup2, exceptList), moves);
					foreach (var p in list)
					{
						if (CheckMoves(moves, p, exceptList))
						{
							return true;
						}
					}
				}
			}
			else if (exceptList.Contains(pm.EggGroup2))
			{
				exceptList.Add(pm.EggGroup1);
				var list = GetPMs(GetEggGroup(pm.EggGroup1, exceptList), moves);
				foreach (var p in list)
				{
					if (CheckMoves(moves, p, exceptList))
					{
						return true;
					}
				}
			}
			else
			{
				// Both groups are excluded before the first-group partners are tried, which also
				// filters the second-group search.
				exceptList.AddRange(pm.EggGroups);
				var list = GetPMs(GetEggGroup(pm.EggGroup1, pm), moves);
				foreach (var p in list)
				{
					if (CheckMoves(moves, p, exceptList))
					{
						return true;
					}
				}
				if (pm.EggGroup2 != EggGroup.无)
				{
					var list1 = GetPMs(GetEggGroup(pm.EggGroup2, exceptList), moves);
					foreach (var p in list1)
					{
						if (CheckMoves(moves, p, exceptList))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private static bool CheckNijiaMoveDatas(int id1, int id2)
		{
			var n1 = SQLiteHelper.MoveLearnData.GetMove(292, id1);
			var n2 = SQLiteHelper.MoveLearnData.GetMove(292, id2);
			// A record with empty Info passes. Otherwise both tags must parse to the same integer,
			// so "3" and "3" pass and "3" and "5" fail; text that is not a number makes
			// Convert.ToInt32 throw.
			if (string.IsNullOrEmpty(n1.Info) || string.IsNullOrEmpty(n2.Info)) return true;
			return Convert.ToInt32(n1.Info) == Convert.ToInt32(n2.Info);
		}

		public static string CheckTrait(int pid, Trait ability, params int[] moves)
		{
			var learn = SQLiteHelper.MoveLearnData.GetWithoutTrait(pid, ability, moves);
			// Returns the name of the move GetWithoutTrait reports for this ability, or an empty
			// string when it reports none.
			return learn == null ? string.Empty : GameService.GetMove(learn.MoveId).Name;
		}
	}
}
