namespace PokemonBattle.BattleNetwork
{
    /// <summary>
    /// 对战规则
    /// </summary>
    public enum BattleRule
    {
        PokemonMustLevel1
    }

    /// <summary>
    /// 对战模式
    /// </summary>
    public enum BattleMode
    {
        Single,
        Double
    }
}
