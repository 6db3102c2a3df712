using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Toast messages: ShowMsg puts a `FloatMessage` object with the text (a child `Text`) on top
    /// of the UI canvas for two seconds. A new message replaces the one still showing.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        private const string TOAST_NAME = "FloatMessage";
        private const float SHOW_SECONDS = 2f;

        private GameObject m_Toast;
        private Text m_Text;
        private int m_HideTimer = -1;

        public void ShowMsg(string msg)
        {
            Log.i("FloatMessage: {0}", msg);

            if (m_Toast == null)
            {
                m_Toast = new GameObject(TOAST_NAME);
                m_Toast.transform.SetParent(TMonoSingleton<UIMgr>.S.uiRoot, false);
                GameObject textObject = new GameObject("Text");
                textObject.transform.SetParent(m_Toast.transform, false);
                m_Text = textObject.AddComponent<Text>();
            }

            m_Text.text = msg;
            m_Toast.SetActive(true);
            m_Toast.transform.SetAsLastSibling();

            if (m_HideTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_HideTimer);
            }
            m_HideTimer = TMonoSingleton<Timer>.S.Post2Really(count => Hide(), SHOW_SECONDS, 1);
        }

        private void Hide()
        {
            m_HideTimer = -1;
            if (m_Toast != null)
            {
                m_Toast.SetActive(false);
            }
        }
    }
}
