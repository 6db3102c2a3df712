namespace Ixberex
{
    /// <summary>
    /// The framework's blank panel (EngineUI.MaskPanel). Panels open it with OpenDependPanel, so
    /// it sits right below them and closes with them.
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
    }
}
