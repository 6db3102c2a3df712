// Stands in for the WeChat SDK wrapper (login and share): a login always succeeds and answers,
// on the next frame, with a fresh one-time code "wxcode_<guid>" through OnLoginSuccess.
using System;
using UnityEngine;

namespace Ixberex
{
    public class WeShareMgr : TSingleton<WeShareMgr>
    {
        public static event Action<string> OnLoginSuccess;

        // The stand-in's login always succeeds, so these two are never raised; the game still
        // subscribes to them.
#pragma warning disable CS0067
        public static event Action<string> OnLoginCancle;
        public static event Action<string> OnLoginFailed;
#pragma warning restore CS0067

        public void Init()
        {
            Debug.Log("[SDK stand-in: WeChat] initialised");
        }

        public void Login(LoginType type)
        {
            string code = "wxcode_" + Guid.NewGuid().ToString("N");
            Debug.Log("[SDK stand-in: WeChat] " + type + " login answered with code " + code);
            TMonoSingleton<Timer>.S.Post2Really(count =>
            {
                Action<string> handler = OnLoginSuccess;
                if (handler != null)
                {
                    handler(code);
                }
            }, 0f, 1);
        }
    }
}
