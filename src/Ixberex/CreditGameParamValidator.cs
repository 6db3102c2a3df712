/*
 * Default hooks for querying the game from credit code: each virtual method returns a neutral
 * value (-1 or false) unless a subclass overrides it.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 游戏验证器，用来访问游戏内部的参数
    /// </summary>
    public class CreditGameParamValidator
    {
        public virtual int GetGameLvl()
        {
            return -1;
        }

        public virtual bool IsLevelReportEvt(int target)
        {
            return false;
        }

        public virtual bool HandleGameItemMission(CreditHttpPortData.Mission_Submit.SubData data)
        {
            return false;
        }
    }
}
