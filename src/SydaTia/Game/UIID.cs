namespace SydaTia.Game
{
    /// <summary>
    /// Panel ids of the merge game. No script opens MainPanel, MergePanel, WorldUIPanel,
    /// OfflinePanel or TopPanel by id; the start-up code registers and opens them.
    /// </summary>
    public enum UIID
    {
        MainPanel,
        MergePanel,
        WorldUIPanel,
        OfflinePanel,
        RulePanel,
        SettingPanel,
        ShopPanel,
        TipsMsgPanel,
        TopPanel,
    }
}
