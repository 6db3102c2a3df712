namespace Ixberex
{
    /// <summary>
    /// Kind of reward shown by GetPropertyPanel. The value is the index of its icon in
    /// GetPropertyPanel.m_ImgIcons (0 to 9), and the name is the Type string of the jackpot
    /// tables.
    /// </summary>
    public enum PropertyType
    {
        Upgrade = 0,
        Coin = 1,
        GameToken = 2,
        IphonePiece = 3,
        IphoneSuperPiece = 4,
        CoinBagPiece = 5,
        TvPiece = 6,
        TvSuperPiece = 7,
        GameTokenWork = 8,
        Item = 9,
    }
}
