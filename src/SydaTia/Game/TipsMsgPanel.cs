/*
 * Panel hosting all active tips in m_TipsBase. ShowMsg allocates a tip from the pool by type,
 * parents it under m_Root, initialises it and tracks it; recycling drops it from the list and
 * returns it to the pool. While open, Update ticks each tip's Trick and closes the panel as soon
 * as the list is empty, and closing the panel recycles every remaining tip.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class TipsMsgPanel : AbstractPanel
	{
		[SerializeField]
		private Transform m_Root;
		private List<TipsBase> m_TipsBase;
		private bool m_IsOpen;

		public override int sortIndex { get { return 10100000; } }
		protected override void OnUIInit()
		{
			if (m_TipsBase == null)
			{
				InitTipsMessage();
			}
		}

		protected override void OnOpen()
		{
			m_IsOpen = true;
		}
		protected override void OnClose()
		{
			m_IsOpen = false;
			CloseAllTipsShow();
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
		}

		public void PlayTipsMsg(params object[] args)
		{
			if (args == null || args.Length == 0)
			{
				Log.e("args == null    or args.length ==1 ");
				return;
			}

			if (MonoSingleton.isApplicationQuit)
				return;
			if (m_TipsBase == null)
			{
				InitTipsMessage();
			}
			ShowMsg(args);
		}

		public void PlaySingleTipsMsg(params object[] args)
		{
			if (args == null || args.Length == 0)
			{
				Log.e("args == null    or args.length ==1 ");
				return;
			}

			if (MonoSingleton.isApplicationQuit)
				return;
			if (m_TipsBase == null)
			{
				InitTipsMessage();
			}
			TipsType type = (TipsType)args[0];
			// One tip per type: an existing match is refreshed with the new arguments, otherwise a
			// new one is shown.
			var tipsbase = m_TipsBase.Find((t) => { return t.TipsItemType == type; });
			if (tipsbase == null)
			{
				ShowMsg(args);
			}
			else
			{
				tipsbase.Refresh(this, args);
			}
		}

		private void ShowMsg(params object[] args)
		{
			TipsType type = (TipsType)args[0];
			var obj = GetObjByName(type);
			if (obj)
			{
				obj.SetActive(true);
				TipsBase tips = obj.GetComponent<TipsBase>();
				obj.transform.SetParent(m_Root, true);
				// Init runs after parenting, so its transform reset is relative to m_Root.
				tips.Init(this, args);
				m_TipsBase.Add(tips);
			}
		}
		private void InitTipsMessage()
		{
			m_TipsBase = new List<TipsBase>();
			m_TipsBase.Clear();
		}

		public GameObject GetObjByName(TipsType type)
		{
			var name = TSingleton<TipsMgr>.S.GetNameByType(type);
			var obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(name);
			if (obj == null)
			{
				Log.e("obj==null   name = " + name);
			}
			return obj;
		}

		public void Recycle(TipsBase tipsBase)
		{
			// Ignores tips not in the list, so a second recycle of the same tip does not return it
			// to the pool twice.
			if (m_TipsBase.Contains(tipsBase))
			{
				m_TipsBase.Remove(tipsBase);
				TMonoSingleton<GameObjectPoolMgr>.S.Recycle(tipsBase.gameObject);
			}
		}

		public void Recycle(TipsType tpye)
		{
			if (m_TipsBase != null)
			{
				// Walks backwards because each RecycleSelf calls back into Recycle(TipsBase),
				// which removes the entry from the list.
				for (int i = m_TipsBase.Count - 1; i >= 0; i--)
				{
					if (m_TipsBase[i].TipsItemType == tpye)
					{
						m_TipsBase[i].RecycleSelf();
					}
				}
			}
		}

		private void Update()
		{
			if (!m_IsOpen)
			{
				return;
			}
			if (m_TipsBase.Count > 0)
			{
				for (int i = 0; i < m_TipsBase.Count; i++)
				{
					m_TipsBase[i].Trick();
				}
			}
			else
			{
				CloseSelfPanel();
			}
		}


		public void CloseAllTipsShow()
		{
			if (m_TipsBase != null && m_TipsBase.Count > 0)
			{
				for (int i = m_TipsBase.Count - 1; i >= 0; i--)
				{
					m_TipsBase[i].RecycleSelf();
				}
			}
		}
	}
}
