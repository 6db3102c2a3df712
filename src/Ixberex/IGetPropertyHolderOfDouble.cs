namespace Ixberex
{
    /// <summary>
    /// Gives a fractional reward (phone, TV and coin-bag pieces) after the double-reward ad of
    /// GetPropertyPanel.
    /// </summary>
    public interface IGetPropertyHolderOfDouble
    {
        void ShowPropertyPanel();
    }
}
