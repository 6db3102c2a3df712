// Stands in for the ad SDK's ad unit handle: every ad unit is loaded and ready.
namespace Ixberex
{
    public class AdInterface
    {
        public bool isAdReady
        {
            get { return true; }
        }
    }
}
