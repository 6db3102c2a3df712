/*
 * Counts wheel spins against a daily pool of 10 chances, refilled by ResetWheel.
 */
namespace Ixberex
{
    public class CreditWheelData : DataDirtyHandler
    {
        //初始每日的免费机会
        public int chance = 10;

        public int totalWheelCount;
        
        public bool CalcWheelChance(int count)
        {
            // With 10 chances, count 3 leaves 7 and adds 3 to the total; count 11 or a negative
            // count changes nothing.
            if (count < 0 || chance - count < 0)
            {
                return false;
            }

            chance -= count;
            totalWheelCount += count;
            SetDataDirty();

            return true;
        }

        public void ResetWheel()
        {
            chance = 10;
            SetDataDirty();
        }
    }
}
