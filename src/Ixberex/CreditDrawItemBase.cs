/*
 * One wheel cell. Init loads the config row by id, sets the icon and description, and shows or
 * hides a test overlay. In test mode the cell listens for the refresh event sent after each draw,
 * counts how often its own id came up, and shows totals read from the jackpot save data.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;
namespace Ixberex
{
	public class CreditDrawItemBase : MonoBehaviour
	{
		//奖励图片
		[SerializeField]
		private Image m_ImgIcon;
		//奖励信息
		[SerializeField]
		private Text m_TxtDes;
		//存储配置信息
		private SydaTia.Game.TDCreditJackpotItem m_Conf;
		//测试相关
		[SerializeField]
		private GameObject testRoot;
		[SerializeField]
		private Text m_TextCount;//当前掉落数量
		[SerializeField]
		private Text m_TextCurTime;//当前掉落次数
		[SerializeField]
		private Text m_TextSaveTime;//存储设定的掉落次数
		private int m_CurDrawTime;//当前抽中次数

		//初始化相关数据
		public void Init(AbstractPanel panel,int _rwdId, bool _isTest = false)
		{
			m_Conf  = SydaTia.Game.TDCreditJackpotItemTable.GetData(_rwdId);
			m_ImgIcon.sprite = panel.FindSprite(m_Conf.rwdIcon);
			m_TxtDes.text = m_Conf.des;
			m_ImgIcon.SetNativeSize();
			CheckSetTest(_isTest);
		}

		public SydaTia.Game.TDCreditJackpotItem GetData()
		{
			return m_Conf;
		}

		//检查设置相关回调数据
		private void CheckSetTest(bool _istest)
		{
			if(_istest)
			{
				testRoot.SetActive(true);
				// Unregistering first means a repeated Init leaves only one handler registered.
				TSingleton<EventSystem>.S.UnRegister(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
				TSingleton<EventSystem>.S.Register(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
			}
			else
			{
				TSingleton<EventSystem>.S.UnRegister(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
				testRoot.SetActive(false);
			}
		}

		private void OnDestroy()
		{
			// Removes the handler so the event singleton no longer calls into a destroyed cell.
			TSingleton<EventSystem>.S.UnRegister(CreditEventID.CreditRefreshDrawTestDatas, TestCreditRefreshDrawTestDatas);
		}

		//测试结果逻辑
		private void TestCreditRefreshDrawTestDatas(int key, params object[] para)
		{
			// para[0] is the drawn reward id. Every cell receives the event, but only the matching
			// cell raises its count.
			if(int.Parse(para[0].ToString()) == m_Conf.id)
			{
				m_CurDrawTime += 1;
			}
			CreditJackpotData _data = DataClassHandler<CreditJackpotData>.data;
			// Types not listed here, such as the TV pieces, leave the count and save texts as they
			// were.
			switch (m_Conf.type.GetStringEnum<PropertyType>())
			{
				case PropertyType.Coin:
					//金币
					m_TextCount.text = "";
					m_TextSaveTime.text = "";
					break;
				case PropertyType.CoinBagPiece:
					//金币碎片
					m_TextCount.text = string.Format("当前获得数量:{0}",_data.m_TotalCoinsChip.ToString("0.00"));
					m_TextSaveTime.text = "";
					break;
				case PropertyType.IphonePiece:
					m_TextCount.text = string.Format("当前获得数量:{0}",_data.m_PhoneChip.ToString("0.00"));
					// The save data's draw records are indexed by config id.
					m_TextSaveTime.text = string.Format("存档数量:{0}",_data.GetDrawItemData()[m_Conf.id].m_DrawNum);
					break;
				case PropertyType.IphoneSuperPiece:
					m_TextCount.text = string.Format("当前获得数量:{0}",_data.m_SuperPhoneChip.ToString("0.00"));
					m_TextSaveTime.text = string.Format("存档数量:{0}",_data.GetDrawItemData()[m_Conf.id].m_DrawNum);
					break;
				default:
					break;
			}
			m_TextCurTime.text = string.Format("当前抽到次数:{0}",m_CurDrawTime);
		}
	}
}
