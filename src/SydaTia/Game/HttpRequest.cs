/*
 * Starts data pulls. InitDataPull asks HttpTime to fetch server UTC time. LoginDataPull resets a
 * pending-pull counter that each pull raises and DataPullEnd lowers.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class HttpRequest : TSingleton<HttpRequest>
    {
        public void InitDataPull()
        {
            TSingleton<HttpTime>.S.PullUtcTime();
        }


        private int PullDataSum = 0;
        public void LoginDataPull()
        {
            this.PullDataSum = 0;
            PullAccountInfo();
        }
        public void DataPullEnd()
        {
            this.PullDataSum--;
        }

        private void PullAccountInfo()
        {
            this.PullDataSum++;
            this.DataPullEnd();
        }
    }
}
