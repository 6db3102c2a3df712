// Stand-in for the TaurusX ad SDK's AdPosition enum (the SDK is not here).
namespace TaurusXAdSdk.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        Center,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
