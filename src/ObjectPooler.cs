using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fixed pool of inactive copies of one marker, handed out one at a time.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
    public GameObject pooledObject;
    public int pooledAmount = 5;
    List<GameObject> pooledObjects = new List<GameObject>();

    // The copies carry the tag that the controllers search for when they hide the markers.
    protected void Fill(string tag)
    {
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.tag = tag;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>An object not in use, or null when every one is.</summary>
    public GameObject GetPooledObject()
    {
        foreach (var obj in pooledObjects)
        {
            if (!obj.activeInHierarchy)
            {
                return obj;
            }
        }
        return null;
    }
}
