/*
 * Byte-backed enums: BattleType runs from None at zero through the battle types, and LearnType
 * gives each way of learning a move a fixed code from 0 to 9.
 */
namespace PBO.Data
{
	public enum BattleType : byte
	{
		None,
		Normal,
		Fighting,
		Flying,
		Poison,
		Ground,
		Rock,
		Bug,
		Ghost,
		Steel,
		Fire,
		Water,
		Grass,
		Electric,
		Psychic,
		Ice,
		Dragon,
		Dark
	}
    public enum LearnType : byte
    {
        LV=0,
        技能机器=1,
        遗传=2,
        定点教学=3,
        未进化=4,
        旧版=5,
        素描=6,
        Wii=7,
        wifi配信=8,
        NPC=9
    }
}
