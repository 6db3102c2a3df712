using LitJson;

namespace Ixberex
{
    /// <summary>
    /// Teaches LitJson the project's value types, which keep their value in private fields:
    /// EInt as a JSON int, EFloat as a JSON number, BigInteger as a JSON string of digits.
    /// </summary>
    internal static class DataJsonTypes
    {
        private static bool m_IsRegistered;

        internal static void Register()
        {
            if (m_IsRegistered)
            {
                return;
            }
            m_IsRegistered = true;

            JsonMapper.RegisterExporter<EInt>((value, writer) => writer.Write((int)value));
            JsonMapper.RegisterImporter<int, EInt>(value => value);
            JsonMapper.RegisterImporter<long, EInt>(value => (int)value);

            JsonMapper.RegisterExporter<EFloat>((value, writer) => writer.Write((double)(float)value));
            JsonMapper.RegisterImporter<double, EFloat>(value => (float)value);
            JsonMapper.RegisterImporter<int, EFloat>(value => (float)value);
            JsonMapper.RegisterImporter<long, EFloat>(value => (float)value);

            JsonMapper.RegisterExporter<BigInteger>((value, writer) => writer.Write(value.ToString()));
            JsonMapper.RegisterImporter<string, BigInteger>(value => new BigInteger(value));
            JsonMapper.RegisterImporter<int, BigInteger>(value => value);
            JsonMapper.RegisterImporter<long, BigInteger>(value => value);
        }
    }
}
