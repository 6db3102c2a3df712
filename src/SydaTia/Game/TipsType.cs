namespace SydaTia.Game
{
    /// <summary>
    /// Tip prefabs of TipsMsgPanel. TipsMgr walks the values from 0 to count - 1, so they stay
    /// consecutive from 0.
    /// </summary>
    public enum TipsType
    {
        TxtBottom = 0,
        Waitting = 1,
        Back = 2,
        Boost = 3,
    }
}
