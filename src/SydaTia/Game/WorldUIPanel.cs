/*
 * Spawns pooled pop-up markers for gas and coins. OnUIInit publishes the instance in the static S
 * and registers two pools using the serialized m_Gas and m_Coin objects as templates; the allocate
 * methods take an instance, reset its scale and rotation, place it and call Show, while the hide
 * methods delegate to the marker's Hide, which returns it to the pool.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WorldUIPanel : AbstractPanel
    {
        public static WorldUIPanel S;

        [SerializeField]
        private WorldUI_PopGas m_Gas;
        [SerializeField]
        private WorldUI_PopCoin m_Coin;

        protected override void OnUIInit()
        {
            S = this;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("PopGas", m_Gas.gameObject, -1, 5);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("PopCoin", m_Coin.gameObject, -1, 3);
        }

        protected override void OnOpen()
        {

        }

        public WorldUI_PopGas AllocateGas(Transform target, string str)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("PopGas");
            // The gas marker becomes a child of target and sits 100 units above its origin.
            go.transform.parent = target;
            go.transform.localScale = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = new Vector3(0, 100, 0);
            WorldUI_PopGas gas = go.GetComponent<WorldUI_PopGas>();
            gas.Show(str);
            return gas;
        }

        public void HideGas(WorldUI_PopGas handler)
        {
            handler.Hide();
        }

        public WorldUI_PopCoin AllocateCoin(Vector3 localPos, int count)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("PopCoin");
            // Coin markers share the template's parent and take localPos in that parent's space.
            go.transform.parent = m_Coin.transform.parent;
            go.transform.localScale = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = localPos;
            WorldUI_PopCoin coin = go.GetComponent<WorldUI_PopCoin>();
            coin.Show(count);
            return coin;
        }

        public void HideCoin(WorldUI_PopCoin handler)
        {
            handler.Hide();
        }

    }
}
