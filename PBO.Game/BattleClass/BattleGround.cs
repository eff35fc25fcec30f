/*
 * Field-wide battle state; while Unaware is set, attack values ignore stat stages.
 */
namespace PBO.Game.BattleClass
{
    /// <summary>
    /// 对战场地
    /// </summary>
    public class BattleGround
    {
        public bool Unaware { get; set; }
    }
}
