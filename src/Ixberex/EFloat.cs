namespace Ixberex
{
    /// <summary>
    /// A float kept in a private field. Converts to and from float implicitly.
    /// </summary>
    public struct EFloat
    {
        private float m_Value;

        private EFloat(float value)
        {
            m_Value = value;
        }

        public static implicit operator float(EFloat value)
        {
            return value.m_Value;
        }

        public static implicit operator EFloat(float value)
        {
            return new EFloat(value);
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
