/*
 * Runs a prize wheel. On each open it lays out one slice object per wheel table row, rotated
 * around a shared parent, and on close it destroys them again. A spin starts only when the wheel
 * data grants a chance; it picks a target row, tweens the parent so that row's slice ends at the
 * parent's zero angle, then pays the row's reward through a handler named in the table.
 * m_IsWheeling locks both the spin and back buttons while the tween runs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditWheelPanel : AbstractPanel
    {
        private List<GameObject> m_ObjItems = new List<GameObject>();
        private float m_Offset = 22.5f;
        private int m_WheelPiece = 8;

        [SerializeField] private Button m_BtnWheel;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private GameObject m_ObjItemBase;
        [SerializeField] private Transform m_TrsItemParent;
        [SerializeField] private Text m_TxtPts;
        [SerializeField] private Text m_TxtWheelCount;

        private bool m_IsWheeling;
        private int  m_RewardId;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnWheel.onClick.AddListener(OnClickWheel);
            // Slice count follows the table, so the angle per slice and the loop in
            // InitWheelContent both track the table size.
            m_WheelPiece = TDCreditWheelTable.count;
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent(CreditEventID.OnCreditPtUpdate, UpdateWheelCount);
            InitWheelContent();
            UpdateWheelCount(0);
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Slices are rebuilt on every open, so they are destroyed here to keep a second set
            // from stacking up on the next open.
            m_ObjItems.ForEach(p => GameObject.Destroy(p));
            m_ObjItems.Clear();
        }

        #endregion -OnPanelOpen 页面打开-Start-

        #region -InitWheelContent 初始化转盘-Start-

        private void InitWheelContent()
        {
            float eulerAngles = 360f / m_WheelPiece;

            for (int i = 0; i < m_WheelPiece; i++)
            {
                TDCreditWheel data = TDCreditWheelTable.dataList[i];
                var            obj = Instantiate(m_ObjItemBase, m_TrsItemParent);
                obj.transform.localPosition = Vector3.zero;
                // Slice i sits at (360/count)*i plus the offset; with 8 rows that is 45*i + 22.5,
                // so slice 3 sits at 157.5 degrees.
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, eulerAngles * i + m_Offset));
                obj.GetComponent<CreditWheelItemBase>().UpdateItem(this, data, i);
                m_ObjItems.Add(obj);
            }
        }

        #endregion -InitWheelContent 初始化转盘-Start-

        #region -UpdateWheelCount 更新转盘信息-Start-

        private void UpdateWheelCount(int key, params object[] args)
        {
            // Has the event callback signature, so it can be registered for point updates and also
            // called directly with key 0.
            m_TxtWheelCount.text = $"{DataClassHandler<CreditLocalData>.data.wheelData.chance}";
            m_TxtPts.text        = $"{TDCreditLanguageTable.GetFormat("points_yourpoints")}:\n{DataClassHandler<CreditLocalData>.data.strPt}";
        }

        #endregion -UpdateWheelCount 更新转盘信息-Start-
        

        #region -OnClickXXX 事件处理-Start-

        /// <summary>
        /// 点击关闭
        /// </summary>
        private void OnClickBack()
        {
            if (m_IsWheeling) return;
            CloseSelfPanel();
        }

        /// <summary>
        /// 点击抽取抽取
        /// </summary>
        private void OnClickWheel()
        {
            if (m_IsWheeling) return;

            // The spin only starts when CalcWheelChance(1) returns true; the labels refresh first
            // so the new chance count shows during the spin.
            if (DataClassHandler<CreditLocalData>.data.wheelData.CalcWheelChance(1))
            {
                UpdateWheelCount(0);
                //转一次盘.
                GoWheeling();
            }
        }

        #region  -GoWheeling 去抽奖

        private void GoWheeling(bool free = true)
        {
            m_IsWheeling = true;
            float eulerAngles = 360f / m_WheelPiece;
            // The id is used both for the target angle and as an index into
            // TDCreditWheelTable.dataList, so it must lie in 0..count-1.
            m_RewardId = CreditWheelMgr.S.GetRandomTarId();

            Log.i(m_RewardId);
            float initialEualer = m_TrsItemParent.eulerAngles.z;
            // Target z is 360*k minus the slice's own angle, with k drawn from 4, 5 or 6 because
            // the int max is exclusive. For example, id 2 of 8 with k 5 gives 1800 - 90 - 22.5 =
            // 1687.5, which with slice 2's 112.5 makes 1800, a whole number of turns.
            // FastBeyond360 turns through the full amount over 4.5 s rather than taking the
            // shortest path.
            m_TrsItemParent.DORotate(new Vector3(0, 0, 360 * UnityEngine.Random.Range(4, 7) - m_RewardId * eulerAngles - m_Offset), 4.5f, RotateMode.FastBeyond360)
                .OnUpdate(() =>
                {
                    float curEuler = m_TrsItemParent.eulerAngles.z;
                    float angleSpan = 0;
                    if (curEuler >= initialEualer)
                    {
                        angleSpan = curEuler - initialEualer;
                    }
                    else
                    {
                        angleSpan = 360 - initialEualer + curEuler;
                    }

                    if (angleSpan >= 35)
                    {
                        initialEualer = m_TrsItemParent.eulerAngles.z;
                    }
                })
                .OnComplete(() =>
                {
                    // The lock is released before the payout, so both buttons respond again as
                    // soon as the reward step runs.
                    m_IsWheeling = false;

                    OnWheelComplete();
                })
                .SetEase(Ease.InOutCubic);
        }

        #endregion
        #region  -OnWheelComplete 处理抽奖接口回调

        private void OnWheelComplete()
        {
            //处理奖励
            TDCreditWheel data = TDCreditWheelTable.dataList[m_RewardId];
            // Rows with an amount of zero or less give nothing and show no ad; otherwise the
            // handler named in the row receives the amount and an interstitial is shown.
            if (data.amount > 0)
            {
                CustomExtensions.CreateHandler<CreditWheelHandler>(data.handlerName).Handle(data.amount);
                AdDisplayer.Builder().SetPlacementID(Define.AD_PLACEMENT_INTER).Show("CreditWheelInter");
            }

            UpdateWheelCount(0);
        }

        #endregion
        #endregion -OnClickXXX 事件处理-Start-
    }
}
