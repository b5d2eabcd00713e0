using System.Collections.Generic;
using UnityEngine;

namespace DigitalColoring
{
    /// <summary>
    /// Reuses spawned objects, kept by the fullName of their prefab under Resources.
    /// </summary>
    public class PoolManager : BaseManager
    {
        private Dictionary<string, List<GameObject>> dict_Pool;

        public PoolManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            dict_Pool = new Dictionary<string, List<GameObject>>();
        }

        /// <summary>
        /// Gives back an inactive object of that name, or a new one from its prefab, active under
        /// parent.
        /// </summary>
        public GameObject Spawn(string fullName, Transform parent = null)
        {
            if (!dict_Pool.TryGetValue(fullName, out List<GameObject> pool))
            {
                pool = new List<GameObject>();
                dict_Pool[fullName] = pool;
            }
            GameObject go = pool.Find(item => !item.activeSelf);
            if (go == null)
            {
                go = GameObject.Instantiate(Resources.Load<GameObject>(fullName));
                pool.Add(go);
            }
            go.transform.SetParent(parent);
            go.SetActive(true);
            return go;
        }

        public void UnSpawn(GameObject go)
        {
            go.SetActive(false);
        }

        public void UnSpawnAll()
        {
            foreach (string fullName in dict_Pool.Keys)
            {
                UnSpawnAll(fullName);
            }
        }

        public void UnSpawnAll(string fullName)
        {
            if (dict_Pool.TryGetValue(fullName, out List<GameObject> pool))
            {
                pool.ForEach(UnSpawn);
            }
        }
    }
}
