/*
 * Runs a prize wheel of reward cells. StartDraw asks the jackpot manager for a reward id, builds
 * the list of steps for the final lap, and moves a cover image around the cells before EndDraw
 * grants the reward according to its configured type. The stored callback fires at most once per
 * draw and is then cleared. It fires when a piece reward is granted, when the OnJackPotActDone
 * event arrives (coin rewards wait on this), or when a request times out. In test mode the
 * animation is skipped and each grant sends a refresh event that the cells use for their counters.
 */
using System.Collections;
using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
	public class CreditDrawGroup : MonoBehaviour
	{
		//存储转到的item
		[SerializeField]
		//大转盘中Item状态选择，点亮提示状态
		List<CreditDrawItemBase> m_RwdItemList = new List<CreditDrawItemBase>();
		[SerializeField]
		//遮盖提示，转盘移动提示
		private Image m_CoverImg;
		//中奖的Item的Id
		private int m_RwdId;
		//转奖总数量
		private const int REWARD_TOTAL_NUM = 8;
		//回调奖励发放方法
		private System.Action m_Callback;
		//播放转动是否完毕
		private bool m_DrawStop = true;
		//记录抽奖次数
		private SydaTia.Game.CreditJackpotData m_SaveData;
		private List<Transform> m_ChooseList = new List<Transform>();
		private AbstractPanel m_ParentPanel;
		//测试
		private bool m_IsTest = false;

		/// <summary>
		/// Must run before StartDraw, because it binds the panel events and fills every cell with
		/// its config.
		/// </summary>
		public void Init(AbstractPanel _parentPanel, bool _istest = false)
		{
			m_IsTest = _istest;
			m_ParentPanel = _parentPanel;
			m_ParentPanel.RegisterEvent(CreditEventID.OnJackPotActDone, AddCoinReward);
			_parentPanel.RegisterEvent(CreditEventID.OnCreditRequestTimeout, OnCreditRequestTimeout);
			InitItems();
		}

		/// <summary>
		/// Only acts while a callback is pending. It fires the callback, adds one drawn count,
		/// subtracts one from the current count and hides the cover.
		/// </summary>
		private void OnCreditRequestTimeout(int key, params object[] param)
		{
			if (m_Callback != null)
			{
				CallBack();
				DataClassHandler<SydaTia.Game.CreditJackpotData>.data.AddDrawnCount(1);
				DataClassHandler<SydaTia.Game.CreditJackpotData>.data.SubCurrentDrawCount();
				m_CoverImg.gameObject.SetActive(false);
				m_Callback = null;
			}
		}

		//遮盖图形的转动
		private IEnumerator CoverImgMove()
		{
			// Three full laps at 0.05 s per cell, then a slower partial lap over the first
			// m_ChooseList.Count cells, so the cover comes to rest on the cell with index m_RwdId.
			for (int i = 0; i < m_RwdItemList.Count; i++)
			{
				m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
				yield return new WaitForSeconds(0.05f);
			}
			for (int i = 0; i < m_RwdItemList.Count; i++)
			{
				m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
				yield return new WaitForSeconds(0.05f);
			}
			for (int i = 0; i < m_RwdItemList.Count; i++)
			{
				m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
				yield return new WaitForSeconds(0.05f);
			}
			for (int i = 0; i < m_ChooseList.Count; i++)
			{
				m_CoverImg.transform.position = m_RwdItemList[i].transform.position;
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.1f);
			EndDraw();
		}

		private int GetRwdId()
		{
			return TSingleton<CreditJackpotMgr>.S.GetRandomDrawId();
		}



		private void ResetChooseList()
		{
			m_ChooseList.Clear();

			// Example: m_RwdId 3 gives (3+1)%8 = 4 entries, so the last lap stops on cell 3. For
			// m_RwdId 7 there are 0 entries, and the cover stays on cell 7, where the third lap
			// ended.
			for (int i = 0; i < (m_RwdId + 1)%REWARD_TOTAL_NUM; i++)
			{
				m_ChooseList.Add(m_RwdItemList[i].transform);
			}
		}

		private void CheckAddReward()
		{
			if (m_SaveData == null)
			{
				m_SaveData = DataClassHandler<SydaTia.Game.CreditJackpotData>.data;
			}
			// The type string of the config row decides how the reward is granted.
			SydaTia.Game.TDCreditJackpotItem _data = SydaTia.Game.TDCreditJackpotItemTable.GetData(m_RwdId);
			switch (_data.type.GetStringEnum<PropertyType>())
			{
				case PropertyType.Coin:
					//金币
					TSingleton<CreditServerMgr>.S.MissionSubmit(_data.portId, 0, 0, 1);
					break;
				case PropertyType.CoinBagPiece:
					//金币碎片
					m_SaveData.AddCoinBagPiece(_data.amount);
					m_CoverImg.gameObject.SetActive(false);
					CallBack();
					TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId);
					break;
				case PropertyType.TvPiece:
				case PropertyType.IphonePiece:
					//电视碎片，iphone碎片
					m_SaveData.AddPhoneChips(_data.amount);
					m_CoverImg.gameObject.SetActive(false);
					// The per-item draw counter is raised only when the save data has a record for
					// this id.
					m_SaveData.GetSingleDrawItemData(_data.id)?.AddOneTime();
					CallBack();
					TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId);
					break;
				case PropertyType.TvSuperPiece:
				case PropertyType.IphoneSuperPiece:
					//电视超级碎片，iphone超级碎片
					m_SaveData.AddSuperPhoneChips(_data.amount);
					m_CoverImg.gameObject.SetActive(false);
					m_SaveData.GetSingleDrawItemData(_data.id)?.AddOneTime();
					CallBack();
					TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId);
					break;
				default:
					break;
			}
		}

		private void EndDraw()
		{
			// Set before the reward is handled, so IsDrawStop already reports true while the popup
			// opens.
			m_DrawStop = true;
			CheckAddReward();
			if(m_IsTest)
			{
				TSingleton<EventSystem>.S.Send(CreditEventID.CreditRefreshDrawTestDatas, m_RwdId);
			}
		}

		private void CallBack()
		{
			if (m_Callback != null)
			{
				m_Callback();
				m_Callback = null;
			}
		}

		private void AddCoinReward(int key, params object[] args)
		{
			// Expects a key and a value. Keys with no achievement config return early, leaving the
			// cover and callback untouched.
			if (args != null && args.Length > 1)
			{
				string _key = args[0].ToString();
				string _value = args[1].ToString();
				if (SydaTia.Game.TDCreditJackpotItemTable.GetAchievementConf(_key) == null)
				{
					return;
				}
				m_CoverImg.gameObject.SetActive(false);
				CallBack();
				TMonoSingleton<UIMgr>.S.OpenPanel(CreditUI.CreditJackpotPopPanel, m_RwdId, _key, _value);
				if(m_IsTest)
				{
					TSingleton<EventSystem>.S.Send(CreditEventID.CreditRefreshDrawTestDatas, m_RwdId);
				}
			}
		}


		//开始转奖
		public void StartDraw(System.Action _callback)
		{
			m_RwdId = GetRwdId();
			m_DrawStop = false;
			ResetChooseList();
			// Passing null keeps any callback still pending from before.
			if (_callback != null)
			{
				m_Callback = _callback;
			}
			m_CoverImg.gameObject.SetActive(true);
			if (m_IsTest)
			{
				EndDraw();
			}
			else
			{
				StartCoroutine(CoverImgMove());
			}

		}

		//是否转奖完毕
		public bool IsDrawStop()
		{
			if (m_DrawStop)
				return true;
			return false;
		}

		private void InitItems()
		{
			// m_RwdItemList needs at least as many entries as the table has rows. The cell index
			// is also the id used to look up its config.
			for (int i = 0; i < SydaTia.Game.TDCreditJackpotItemTable.count; i++)
			{
				m_RwdItemList[i].Init(m_ParentPanel, i, m_IsTest);
			}
		}
	}
}
