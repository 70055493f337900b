// Small working replacement for the EZ object pool plug-in: at Start it makes PoolSize inactive
// copies of Template; TryGetNextObject places and activates the first free one.
using System.Collections.Generic;
using UnityEngine;

public class EZObjectPool : MonoBehaviour
{
    public GameObject Template;
    public int PoolSize;
    readonly List<GameObject> pool = new List<GameObject>();

    void Start()
    {
        for (int i = 0; i < PoolSize; i++)
        {
            GameObject copy = Instantiate(Template);
            copy.SetActive(false);
            pool.Add(copy);
        }
    }

    /// <summary>False, and nothing happens, when every copy is in use.</summary>
    public bool TryGetNextObject(Vector3 position, Quaternion rotation)
    {
        foreach (GameObject obj in pool)
        {
            if (!obj.activeSelf)
            {
                obj.transform.position = position;
                obj.transform.rotation = rotation;
                obj.SetActive(true);
                return true;
            }
        }
        return false;
    }
}
