/*
 * Maps a pool name to a template and a spawn callback; registering the same name again replaces
 * both. Spawn makes a new copy each time rather than reusing one, activates it and hands it to the
 * callback when one is set.
 */
using System.Collections.Generic;
using UnityEngine;
using PELDENOR.GameFacde;

namespace PELDENOR
{
    /// <summary>
    /// 对象池管理器
    /// </summary>
    public class ObjectPoolManager
    {
        private Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        private Dictionary<string, NWAction<GameObject>> spawnActions = new Dictionary<string, NWAction<GameObject>>();

        public void RegisterSpawnPool(string poolName, GameObject template, NWAction<GameObject> onSpawn, NWAction<GameObject> onDespawn)
        {
            templates[poolName] = template;
            spawnActions[poolName] = onSpawn;
        }

        /// <summary>
        /// 实例化模板、激活并交给onSpawn
        /// </summary>
        public GameObject Spawn(string poolName)
        {
            // An unregistered name throws KeyNotFoundException.
            GameObject obj = GameObject.Instantiate(templates[poolName]);
            obj.SetActive(true);
            if (spawnActions[poolName] != null)
            {
                spawnActions[poolName](obj);
            }
            return obj;
        }
    }
}
