namespace Ixberex
{
    /// <summary>
    /// RewardType column of the creditWork table.
    /// </summary>
    public enum WorkRewardType
    {
        Gold = 1,
        GameToken = 2,
    }
}
