namespace PBO.Data.Util
{
	public static class CalculateHelper
	{
		/// <summary>
		/// The hidden power type: the lowest bit of each IV, weighted Hp 1 to SpDef 32, summed,
		/// times 15 / 63, counted from Fighting.
		/// </summary>
		public static BattleType GetHiddenType(IStats iv)
		{
			int sum = (iv.Hp & 1) + 2 * (iv.Atk & 1) + 4 * (iv.Def & 1) + 8 * (iv.Speed & 1)
				+ 16 * (iv.SpAtk & 1) + 32 * (iv.SpDef & 1);
			return (BattleType)((int)BattleType.Fighting + sum * 15 / 63);
		}
	}
}
