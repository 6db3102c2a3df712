namespace SydaTia.Game
{
    /// <summary>
    /// How an upgrade item is bought. CostCoin places the car after the energy was paid.
    /// </summary>
    public enum ButtonState
    {
        CostCoin,
    }
}
