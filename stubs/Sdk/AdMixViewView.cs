// Stands in for the ad SDK's native ("mix view") ad view: showing it activates the view object,
// hiding it deactivates it; no ad content is drawn.
using TaurusXAdSdk.Api;
using UnityEngine;

namespace Ixberex
{
    public class AdMixViewView : MonoBehaviour
    {
        private string m_AdInterfaceName = "";

        public void BindAdInterface(string adInterfaceName)
        {
            m_AdInterfaceName = adInterfaceName ?? "";
            Debug.Log("[SDK stand-in: ads] mix view " + name + " bound to " + m_AdInterfaceName);
        }

        public void ShowAd(int x, int y, AdPosition position)
        {
            Debug.Log(string.Format("[SDK stand-in: ads] mix view {0} ({1}) shown at {2},{3} {4}",
                name, m_AdInterfaceName, x, y, position));
            gameObject.SetActive(true);
        }

        public void HideAd()
        {
            Debug.Log("[SDK stand-in: ads] mix view " + name + " (" + m_AdInterfaceName + ") hidden");
            gameObject.SetActive(false);
        }
    }
}
