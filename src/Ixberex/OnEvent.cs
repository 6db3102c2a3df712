namespace Ixberex
{
    /// <summary>
    /// Handler of an EventSystem event: the key as an int and the arguments the sender passed.
    /// </summary>
    public delegate void OnEvent(int key, params object[] param);
}
