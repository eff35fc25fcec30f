namespace PBO.Data.Util
{
	/// <summary>
	/// Natures come in groups of five in declaration order: the group is the stat raised, the
	/// place in the group the stat lowered.
	/// </summary>
	public static class PokemonNatureHelper
	{
		private static readonly StatType[] STATS = { StatType.Atk, StatType.Def, StatType.Speed, StatType.SpAtk, StatType.SpDef };

		/// <summary>
		/// The StatType number the nature raises, or 0 for a neutral nature.
		/// </summary>
		public static int StatBoosted(PokemonNature nature)
		{
			int i = (int)nature;
			return i / 5 == i % 5 ? 0 : (int)STATS[i / 5];
		}

		/// <summary>
		/// The StatType number the nature lowers, or 0 for a neutral nature.
		/// </summary>
		public static int StatHindered(PokemonNature nature)
		{
			int i = (int)nature;
			return i / 5 == i % 5 ? 0 : (int)STATS[i % 5];
		}
	}
}
