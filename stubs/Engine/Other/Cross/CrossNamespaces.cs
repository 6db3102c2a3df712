// Stand-in for the Cross plugin's Cross.Http and Cross.Crypto namespaces (the plugin is not
// here). The scripts import them but use nothing from them; each namespace needs a type to exist.
namespace Cross.Http
{
    internal static class HttpNamespace
    {
        internal const string Name = "Cross.Http";
    }
}

namespace Cross.Crypto
{
    internal static class CryptoNamespace
    {
        internal const string Name = "Cross.Crypto";
    }
}
