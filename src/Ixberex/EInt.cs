namespace Ixberex
{
    /// <summary>
    /// An int kept in a private field (table rows and saved counters hold it). Converts to and
    /// from int implicitly, so it compares and computes as an int.
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        private EInt(int value)
        {
            m_Value = value;
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }

        public static implicit operator EInt(int value)
        {
            return new EInt(value);
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
