/*
 * Pools prefab instances: Spawn reuses an object from the cache whose prefab matches, or
 * instantiates a new one when no cache matches, and Destroy deactivates pooled objects instead of
 * destroying them. Both static methods work through the single spawner reference set in Awake.
 */
using UnityEngine;
using System.Collections;

public class VW_Spawner : MonoBehaviour
{
    private static VW_Spawner spawner;
    public VW_ObjectCache[] caches;
    private Hashtable activeCachedObjects;

    void Awake()
    {
        spawner = this;
        int cacheCount = 0;
        for (int i = 0; i < caches.Length; i++)
        {
            caches[i].Initialize();
            cacheCount += caches[i].cacheSize;
        }
        activeCachedObjects = new Hashtable(cacheCount);
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        VW_ObjectCache cache = null;
        if (spawner)
        {
            for (int i = 0; i < spawner.caches.Length; i++)
            {
                // There is no break, so with duplicate prefabs the last matching cache wins.
                if (spawner.caches[i].prefab == prefab)
                {
                    cache = spawner.caches[i];
                }
            }
        }
        if (cache == null)
        {
            return Instantiate(prefab, position, rotation) as GameObject;
        }

        GameObject nextInCache = cache.GetNextObjectInCache();
        nextInCache.transform.position = position;
        nextInCache.transform.rotation = rotation;
        nextInCache.SetActive(true);
        spawner.activeCachedObjects[nextInCache] = true;
        return nextInCache;
    }

    public static void Destroy(GameObject objectToDestroy)
    {
        // Object.Destroy is written out because a bare Destroy here would bind to this static
        // method and recurse.
        if (spawner && spawner.activeCachedObjects.ContainsKey(objectToDestroy))
        {
            objectToDestroy.SetActive(false);
            // The key stays with the value false, so a later Destroy of the same object still only
            // deactivates it.
            spawner.activeCachedObjects[objectToDestroy] = false;
        }
        else Object.Destroy(objectToDestroy);
    }
}
