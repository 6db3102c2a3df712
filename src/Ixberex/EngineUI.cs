namespace Ixberex
{
    /// <summary>
    /// Panel ids of the framework's own panels (registered by UIMgr itself).
    /// </summary>
    public enum EngineUI
    {
        MaskPanel = 1,
    }
}
