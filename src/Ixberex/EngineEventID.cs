namespace Ixberex
{
    /// <summary>
    /// Framework event keys for EventSystem.
    /// </summary>
    public enum EngineEventID
    {
        BackKeyDown = 1,
    }
}
