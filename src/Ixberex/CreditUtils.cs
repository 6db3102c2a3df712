/*
 * Rewrites mission ids and reward amounts to match the current coin damping level read from the
 * remote config manager.
 */
using UnityEngine;
using System;

namespace Ixberex
{
    public static class CreditUtils
    {
        public static string GetStagedMissionId(string id)
        {
            var damping = TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler.coinDampingLvl;
            // Level 0 or below keeps the id; level 2 turns "abc" into "stage3_abc".
            return damping <= 0 ? id : string.Format("stage{0}_{1}", damping + 1, id);
        }

        public static string GetOriginMissionId(string id)
        {
            if (id.Contains("stage"))
            {
                // Drops everything up to the first underscore, so "stage3_abc" becomes "abc"; with
                // no underscore IndexOf gives -1 and the whole id is kept.
                id = id.Substring(id.IndexOf('_') + 1);
            }

            return id;
        }

        public static int GetStagedRewardAmount(int amount)
        {
            var damping = TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler.coinDampingLvl;
            float[] array = CreditDefine.CREDIT_COINRANDOM_DAMPINGS;
            // Levels past the end of the table reuse its last factor; the int cast truncates the
            // product.
            return damping >= array.Length ? (int)(amount * array[array.Length - 1]) : (int)(amount * array[damping]);
        }

    }
}
