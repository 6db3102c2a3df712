/*
 * Shows the remote-config notice strings one at a time as a text bar that scrolls sideways. Init
 * subscribes UpdateNoticeStates to the notice-fetched event, through the parent panel when one is
 * given and otherwise through the global EventSystem. UpdateUI runs the same refresh by hand. Each
 * refresh copies the notice array, resets the index to 0, and arms a delayed first show. Every
 * finished scroll then waits 30 seconds before showing the next message, so the messages cycle
 * without end.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class NoticeScrollBar : MonoBehaviour
	{
		[SerializeField] private GameObject m_ScrollBarRoot;
		[SerializeField] private Text m_ScrollBarText;
		private bool m_IsLastMsgComplete = true;
		/// <summary>
		/// Starts as an empty array, so the timer callback's length check works before any refresh.
		/// </summary>
		private string[] m_ScrollNoticeStr = new string[0];
		/// <summary>
		/// Index of the next message to show; it wraps to 0 after the last one.
		/// </summary>
		private int m_CurNoticeIndex;
		private int m_NoticeFetchTimeId;
		private int m_NoticeScrollTimeId;
		private AbstractPanel m_ParentPanel;

		public void Init(AbstractPanel _panel)
		{
			m_ParentPanel = _panel;
			if (m_ParentPanel != null)
			{
				m_ParentPanel.RegisterEvent(CreditEventID.OnCreditRemoteConfFetched_Notice, UpdateNoticeStates);
			}
			else
			{
				TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditRemoteConfFetched_Notice, UpdateNoticeStates);
			}
		}

		private void OnDestroy()
		{
			TSingleton<EventSystem>.S.UnRegister(CreditEventID.OnCreditRemoteConfFetched_Notice, UpdateNoticeStates);
		}

		public void UpdateUI()
		{
			UpdateNoticeStates(0);
		}

		private void UpdateNoticeStates(int key, params object[] args)
		{
			if (TSingleton<CreditRemoteConfMgr>.S.noticeHandler.noticeStrArr == null ||
			    TSingleton<CreditRemoteConfMgr>.S.noticeHandler.noticeStrArr.Length == 0)
			{
				// With no notices the bar is only hidden and the stored messages are left as they
				// are.
				m_ScrollBarRoot.SetActive(false);
			}
			else
			{
				m_ScrollNoticeStr = TSingleton<CreditRemoteConfMgr>.S.noticeHandler.noticeStrArr;
				m_CurNoticeIndex = 0;
				ScrollNoticStart();
			}
		}

		private void ScrollNoticStart()
		{
			// Cancels both timers and kills the running tween first, so a second refresh does not
			// leave an old cycle running next to the new one.
			TMonoSingleton<Timer>.S.Cancel(m_NoticeFetchTimeId);
			TMonoSingleton<Timer>.S.Cancel(m_NoticeScrollTimeId);
			m_ScrollBarText.transform.DOKill();
			m_NoticeFetchTimeId = TMonoSingleton<Timer>.S.Post2Really(c =>
			{
				if (m_ScrollNoticeStr.Length == 0)
				{
					return;
				}
				// Once messages exist, the callback cancels its own timer, so only the first
				// successful tick starts the display loop.
				TMonoSingleton<Timer>.S.Cancel(m_NoticeFetchTimeId);
				ScrollNoticShowOneMsg();
			}, 5f, 3);
		}

		private void ScrollNoticShowOneMsg()
		{
			m_ScrollBarText.text = m_ScrollNoticeStr[m_CurNoticeIndex];
			// Moves to the next index and wraps around: with 3 messages, index 2 goes back to 0.
			m_CurNoticeIndex = m_CurNoticeIndex + 1 >= m_ScrollNoticeStr.Length ? 0 : m_CurNoticeIndex + 1;
			m_ScrollBarText.transform.localPosition = new Vector3(580, m_ScrollBarText.transform.localPosition.y, m_ScrollBarText.transform.localPosition.z);
			int strLength = m_ScrollBarText.text.Length;
			// The end X is minus the character count times the font size; for example, 12
			// characters at size 30 scroll to -360.
			var width = -strLength * m_ScrollBarText.fontSize;
			// Allows 0.2 s per character with a 10 s minimum: 12 characters take 10 s, and 80
			// characters take 16 s.
			var time = strLength * 0.2f < 10 ? 10 : strLength * 0.2f;
			m_ScrollBarText.transform.DOLocalMoveX(width, time).OnStart(() =>
			{
				// The bar is shown only when the tween actually starts.
				m_ScrollBarRoot.SetActive(true);
			}).OnComplete(() =>
			{
				// Putting the text back at x=580 and hiding the bar means the next message starts
				// from the same place.
				m_ScrollBarText.transform.localPosition = new Vector3(580, m_ScrollBarText.transform.localPosition.y,m_ScrollBarText.transform.localPosition.z);
				m_ScrollBarRoot.SetActive(false);
				ScrollNoticWaitToShowOneMsg();
			});
		}

		private void ScrollNoticWaitToShowOneMsg(float _waitTime = 30f)
		{
			if (m_NoticeScrollTimeId > 0)
			{
				TMonoSingleton<Timer>.S.Cancel(m_NoticeScrollTimeId);
			}
			m_NoticeScrollTimeId = TMonoSingleton<Timer>.S.Post2Really((int count) =>
			{
				TMonoSingleton<Timer>.S.Cancel(m_NoticeScrollTimeId);
				ScrollNoticShowOneMsg();
			}, _waitTime);
		}
	}
}
