/*
 * Singleton holding the current login state: a success flag, the current user info and the last
 * user-info reply. Each is read and written through a plain property with no checks or events.
 * GameStartCheckLogin chooses by platform whether to run CheckLogin at startup.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;
using SydaTia.Game;
using System;

namespace SydaTia.Game
{
    public class UserInfoMgr : TSingleton<UserInfoMgr>
    {
        bool m_IsLoginSuccess;
        UserInfo m_CurUserInfo;
        User_GetUserInfo.DataReceive m_CurLoginInfo;

        public override void OnSingletonInit()
        {

        }

        public UserInfo CurUserInfo
        {
            get{ return m_CurUserInfo; }
            set{ m_CurUserInfo = value; }
        }

        public User_GetUserInfo.DataReceive CurLoginInfo
        {
            get{ return m_CurLoginInfo; }
            set{ m_CurLoginInfo = value; }
        }

        public bool IsLoginSuccess
        {
            get{ return m_IsLoginSuccess; }
            set{ m_IsLoginSuccess = value; }
        }

        /// <summary>
        /// a端游客注册
        /// </summary>
        public void UsrGusetRegister()
        {
        }

        /// <summary>
        /// b端账号登录
        /// </summary>
        public void UserLogin(UserInfo userInfo, Action<bool> action = null)
        {
        }

        //////****************************game start check login**************////////
        public void GameStartCheckLogin()
        {
            // The iPhone case breaks out without a call. The Android and default cases both call
            // CheckLogin and discard its bool result.
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    break;
                case RuntimePlatform.Android:
                    CheckLogin();
                    break;
                default:
                    CheckLogin();
                    break;
            }
        }

        /// <summary>
        /// 游戏启动时校验登录状态 
        /// </summary>
        /// <returns>login status</returns>
        public bool CheckLogin()
        {
            return false;
        }
    }
}
