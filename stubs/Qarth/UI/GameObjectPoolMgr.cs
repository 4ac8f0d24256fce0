// Stand-in for the Qarth framework's GameObjectPoolMgr: pools of copies of a prefab by name; Allocate hands out an
// active copy (made when the pool is empty), Recycle puts it back inactive (destroyed when the pool is full).
using System.Collections.Generic;
using ReferenceEqualityComparer = System.Collections.Generic.ReferenceEqualityComparer;
using UnityEngine;

namespace Qarth
{
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        class Pool
        {
            public string name;
            public GameObject prefab;
            public int maxCount;
            public Transform holder;
            public readonly Stack<GameObject> free = new Stack<GameObject>();
        }

        readonly Dictionary<string, Pool> m_Pools = new Dictionary<string, Pool>();
        readonly Dictionary<GameObject, Pool> m_Owner = new Dictionary<GameObject, Pool>(ReferenceEqualityComparer.Instance);

        /// <summary>Adds a pool of copies of prefab holding at most maxCount idle ones, initCount made at once.
        /// A pool of a name already added is kept as it is.</summary>
        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            if (m_Pools.ContainsKey(poolName)) return;
            if (prefab == null)
            {
                Log.e("GameObjectPoolMgr: no prefab for pool {0}", poolName);
                return;
            }
            var holder = new GameObject(poolName);
            holder.transform.SetParent(transform, false);
            var pool = new Pool { name = poolName, prefab = prefab, maxCount = Mathf.Max(maxCount, 1), holder = holder.transform };
            m_Pools[poolName] = pool;
            for (int i = 0; i < initCount; i++)
            {
                var go = Make(pool);
                go.SetActive(false);
                pool.free.Push(go);
            }
        }

        public GameObject Allocate(string poolName)
        {
            Pool pool;
            if (!m_Pools.TryGetValue(poolName, out pool))
            {
                Log.e("GameObjectPoolMgr: no pool {0}", poolName);
                return null;
            }
            GameObject go = null;
            while (go == null && pool.free.Count > 0) go = pool.free.Pop();
            if (go == null) go = Make(pool);
            go.SetActive(true);
            return go;
        }

        public void Recycle(GameObject go)
        {
            if (go == null) return;
            Pool pool;
            if (!m_Owner.TryGetValue(go, out pool))
            {
                Destroy(go);
                return;
            }
            if (pool.free.Contains(go)) return;
            if (pool.free.Count >= pool.maxCount)
            {
                m_Owner.Remove(go);
                Destroy(go);
                return;
            }
            go.SetActive(false);
            go.transform.SetParent(pool.holder, false);
            pool.free.Push(go);
        }

        GameObject Make(Pool pool)
        {
            var go = Instantiate(pool.prefab, pool.holder);
            go.name = pool.prefab.name;
            m_Owner[go] = pool;
            return go;
        }
    }
}
