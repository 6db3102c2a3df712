using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Named pools of inactive copies of a prefab, kept under this manager's object. Allocate
    /// hands out an active copy (a new one when the pool is empty); Recycle deactivates it and
    /// takes it back, keeping at most maxCount spare copies (-1: no limit).
    /// </summary>
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private readonly Dictionary<string, Pool> m_Pools = new Dictionary<string, Pool>();
        private readonly Dictionary<GameObject, Pool> m_Owners = new Dictionary<GameObject, Pool>();

        /// <summary>
        /// Creates the pool with initCount spare copies. A pool of that name that already exists
        /// is kept as it is.
        /// </summary>
        public void AddPool(string name, GameObject prefab, int maxCount, int initCount = 0)
        {
            if (string.IsNullOrEmpty(name) || m_Pools.ContainsKey(name))
            {
                return;
            }

            if (prefab == null)
            {
                Log.e("GameObjectPoolMgr: pool {0} has no prefab", name);
                return;
            }

            Pool pool = new Pool(prefab, maxCount);
            m_Pools.Add(name, pool);
            for (int i = 0; i < initCount; i++)
            {
                GameObject go = CreateCopy(pool);
                go.SetActive(false);
                go.transform.SetParent(transform, false);
                pool.spares.Push(go);
            }
        }

        /// <summary>
        /// An active copy from the pool, or null (with an error) for an unknown pool.
        /// </summary>
        public GameObject Allocate(string name)
        {
            Pool pool;
            if (name == null || !m_Pools.TryGetValue(name, out pool))
            {
                Log.e("GameObjectPoolMgr: no pool {0}", name);
                return null;
            }

            GameObject go = null;
            while (go == null && pool.spares.Count > 0)
            {
                // A spare destroyed from outside reads as null and is dropped.
                go = pool.spares.Pop();
            }

            if (go == null)
            {
                go = CreateCopy(pool);
            }
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Deactivates the object and returns it to its pool under this manager. An object of no
        /// pool, or one beyond the pool's maxCount, is destroyed.
        /// </summary>
        public void Recycle(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            Pool pool;
            if (!m_Owners.TryGetValue(go, out pool))
            {
                Log.w("GameObjectPoolMgr: {0} belongs to no pool, destroying it", go.name);
                Destroy(go);
                return;
            }

            if (pool.spares.Contains(go))
            {
                return;
            }

            go.SetActive(false);
            if (pool.maxCount >= 0 && pool.spares.Count >= pool.maxCount)
            {
                m_Owners.Remove(go);
                Destroy(go);
                return;
            }

            go.transform.SetParent(transform, false);
            pool.spares.Push(go);
        }

        private GameObject CreateCopy(Pool pool)
        {
            GameObject go = Instantiate(pool.prefab);
            go.name = pool.prefab.name;
            m_Owners[go] = pool;
            return go;
        }

        private class Pool
        {
            public readonly GameObject prefab;
            public readonly int maxCount;
            public readonly Stack<GameObject> spares = new Stack<GameObject>();

            public Pool(GameObject prefab, int maxCount)
            {
                this.prefab = prefab;
                this.maxCount = maxCount;
            }
        }
    }
}
