// Stands in for the ad SDK's placement (a slot with a show-frequency rule): it has no frequency
// limit, so an ad may show at any time.
namespace Ixberex
{
    public class AdPlacement
    {
        public bool IsTimeShowAble()
        {
            return true;
        }
    }
}
