namespace Ixberex
{
    /// <summary>
    /// Gives a whole-number reward (coin, energy, car) after the double-reward ad of
    /// GetPropertyPanel.
    /// </summary>
    public interface IGetPropertyHolder
    {
        void ShowPropertyPanel();
    }
}
