/*
 * Creates the ApplicationMgr singleton on Awake, logging its type name, then destroys this
 * loader's object on Start.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class AppLoader : MonoBehaviour
    {
        void Awake()
        {
            // Application Mgr
            Log.i("Init[{0}]", TMonoSingleton<ApplicationMgr>.S.GetType().Name);
        }

        void Start()
        {
            Destroy(gameObject);
        }
    }
}
