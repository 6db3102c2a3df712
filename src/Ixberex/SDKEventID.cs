namespace Ixberex
{
    /// <summary>
    /// Event keys raised by the SDK wrappers.
    /// </summary>
    public enum SDKEventID
    {
        OnMixViewViewClicked = 1,
    }
}
