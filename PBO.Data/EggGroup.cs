/*
 * Numbers the egg groups 0 to 15, with 无 at zero.
 */
namespace PBO.Data
{
	public enum EggGroup
	{
		无 = 0,
		人型 = 1,
		植物 = 2,
		怪兽 = 3,
		龙 = 4,
		水中1 = 5,
		水中2 = 6,
		水中3 = 7,
		虫 = 8,
		飞行 = 9,
		陆上 = 10,
		妖精=11,
		矿物=12,
		不定形=13,
		百变怪=14,
		未发现=15,
	}
}
