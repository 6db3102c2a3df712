/*
 * One-letter codes for the two mobile platforms, Android and iOS.
 */
namespace SydaTia.Game
{
    public class PhonePlatform
    {
        public const string Android = "a";
        public const string Ios = "i";
    }
}
