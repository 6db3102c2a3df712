namespace SydaTia.Game
{
    /// <summary>
    /// Event keys of the merge game.
    /// </summary>
    public enum EventID
    {
        OnGasAdd,
        OnBuyBtnClick,
        OnMaxLvlUp,
        OnItemRecycle,
        OnGuidePropertyComplete,
    }
}
