/*
 * A pool of inactive copies of one prefab for VW_Spawner: Initialize makes cacheSize copies, and
 * GetNextObjectInCache hands them out in turn, skipping those in use, or gives the next one in
 * turn when all of them are in use.
 */
using UnityEngine;

[System.Serializable]
public class VW_ObjectCache
{
    public GameObject prefab;
    public int cacheSize = 10;

    private GameObject[] objects;
    private int cacheIndex = 0;

    public void Initialize()
    {
        objects = new GameObject[cacheSize];
        for (int i = 0; i < cacheSize; i++)
        {
            objects[i] = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            objects[i].SetActive(false);
        }
    }

    public GameObject GetNextObjectInCache()
    {
        for (int i = 0; i < cacheSize && objects[cacheIndex].activeSelf; i++)
        {
            cacheIndex = (cacheIndex + 1) % cacheSize;
        }
        GameObject next = objects[cacheIndex];
        cacheIndex = (cacheIndex + 1) % cacheSize;
        return next;
    }
}
