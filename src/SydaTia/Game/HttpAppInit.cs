/*
 * Marks its GameObject with DontDestroyOnLoad in Awake, so the object and this component persist
 * across scene changes.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class HttpAppInit : MonoBehaviour
    {
        private int m_TimeInterval = 60;
        private float tempTime;
        void Awake()
        {
            GameObject.DontDestroyOnLoad(gameObject);
        }

        void Start()
        {
           
        }

        void LateUpdate()
        {
          
           
        }
    }
}
