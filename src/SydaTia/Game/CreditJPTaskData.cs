namespace SydaTia.Game
{
    /// <summary>
    /// Progress of one jackpot task (a TDCreditJPTask row), saved in CreditJackpotData.
    /// </summary>
    public class CreditJPTaskData
    {
        public int id;

        public int current;

        /// <summary>
        /// The task's name as the server gives it.
        /// </summary>
        public string des;

        public void UpdateDes(string serverDes)
        {
            des = serverDes;
        }
    }
}
