using System;

namespace Ixberex
{
    /// <summary>
    /// Shared server data the game asks for.
    /// </summary>
    public class CoreDataMgr : TSingleton<CoreDataMgr>
    {
        /// <summary>
        /// Asks the credit server for its time (Unix seconds) and passes it to the callback. A
        /// failed request is tried again after retryDelay seconds, up to retryCount more times;
        /// when every try failed the callback gets "".
        /// </summary>
        public void CommonTimeGet(Action<string> callback, int retryCount, float retryDelay)
        {
            TSingleton<CreditServerMgr>.S.GetServerTime(
                () =>
                {
                    if (callback != null)
                    {
                        callback(TSingleton<CreditServerMgr>.S.ServerTimestamp);
                    }
                },
                () =>
                {
                    if (retryCount > 0)
                    {
                        TMonoSingleton<Timer>.S.Post2Really(
                            count => CommonTimeGet(callback, retryCount - 1, retryDelay), retryDelay, 1);
                    }
                    else if (callback != null)
                    {
                        callback(string.Empty);
                    }
                });
        }
    }
}
