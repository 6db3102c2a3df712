/*
 * Draws one day tile of the withdraw sign-in track and lets the player claim it. SetView compares
 * the tile index with the stored signId: earlier days show as signed, the current day can be
 * claimed only if today's claim is not yet taken and enough play time has passed, and later days
 * stay locked. Clicking plays an ad whose callback submits the matching draw_sign mission and logs
 * a check-in event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditWithdrawSignItemBase : MonoBehaviour
    {
        [SerializeField]
        private Image m_ImgCheck;
        [SerializeField]
        private Button m_BtnSign;
        [SerializeField]
        private Text m_TxtProgress;
        [SerializeField]
        private Text m_TxtDays;
        [SerializeField]
        private Text m_TxtSignedDays;

        private int m_Day;
        private void OnEnable()
        {
            // Adding on enable and removing on disable keeps a tile that is toggled repeatedly
            // from running its handler more than once per click.
            m_BtnSign.onClick.AddListener(OnBtnSignClick);
        }

        private void OnDisable()
        {
            m_BtnSign.onClick.RemoveAllListeners();
        }

        public void SetView(int index)
        {
            // index is zero-based, so index 0 is shown as day 1.
            m_Day = index + 1;

            string dayStr = string.Format("第{0}天", m_Day);
            m_TxtDays.text = m_TxtSignedDays.text = dayStr;

            // Resets the tile to its locked look first, because SetSignState's claimable branch
            // does not touch the check image.
            m_ImgCheck.gameObject.SetActive(false);
            m_BtnSign.interactable = false;

            m_TxtProgress.text = "";

            // With signId 3, indices 0 to 2 show as signed and index 3 (day 4) is the current day.
            if (index < DataClassHandler<CreditLocalData>.data.withdrawSignData.signId)
            {
                SetSignState(true, false);
            }
            else if (index == DataClassHandler<CreditLocalData>.data.withdrawSignData.signId)
            {
                var isSignAble = !DataClassHandler<CreditLocalData>.data.withdrawSignData.isGetDaily();
                SetSignState(false, isSignAble);
            }
            else
            {
                SetSignState(false, false);
            }
        }

        private void OnBtnSignClick()
        {
            SydaTia.Game.GameExtensions.PlayAd("SubmitWithdrawSign", (click) =>
            {
                // The mission id uses the current day number, for example draw_sign4 when signId
                // is 3.
                TSingleton<CreditServerMgr>.S.MissionSubmit(string.Format("draw_sign{0}", DataClassHandler<CreditLocalData>.data.withdrawSignData.signId + 1), 0, 0, 1);
                TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_CheckIn(m_Day.ToString());
            }, "Reward0");
        }

        private void SetSignState(bool isSigned, bool isSignAble)
        {
            // The scale loop below never ends, so any running tween is killed first. Without
            // this, repeated SetView calls would stack loops and a signed tile would go on pulsing.
            m_BtnSign.transform.DOKill();
            if (isSigned)
            {   //已达到并且领取
                m_BtnSign.interactable = false;
                m_ImgCheck.gameObject.SetActive(true);
            }
            else
            {
                if (isSignAble)
                {   //已达到未领取
                    // passMin is read only when SetView runs, so the button does not enable itself
                    // as time passes until SetView is called again; below the need it shows played
                    // minutes against needed minutes.
                    if (TSingleton<CreditTickMgr>.S.passMin >= CreditDefine.WITHDRAW_SIGN_PLAYTIME_NEED)
                    {//完成条件
                        m_BtnSign.interactable = true;
                        m_BtnSign.transform.DOScale(Vector3.one * 1.02f, 0.8f).SetLoops(-1, LoopType.Yoyo);
                        m_TxtProgress.text = "点我签到";
                    }
                    else
                    {//未完成条件
                        m_BtnSign.interactable = false;
                        m_TxtProgress.text = string.Format("{0}/{1}分钟", TSingleton<CreditTickMgr>.S.passMin, CreditDefine.WITHDRAW_SIGN_PLAYTIME_NEED);
                    }

                }
                else
                {   //未达到
                    m_BtnSign.interactable = false;
                    m_ImgCheck.gameObject.SetActive(false);
                    m_TxtProgress.text = "";
                }

            }
        }


    }
}
