namespace Ixberex
{
    /// <summary>
    /// Keys of the game's const table (TDConstTable): each name is looked up as the Key column.
    /// </summary>
    public enum ConstType
    {
        SOUND_DEFAULT_BUTTON = 1,
    }
}
