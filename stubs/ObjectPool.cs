// Stand-in for the ObjectPool extension methods: Spawn reuses an inactive copy of the prefab, else
// instantiates one; Recycle deactivates a pooled copy and destroys anything the pool did not make.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    static HashSet<GameObject> made = new HashSet<GameObject>();

    public static GameObject Spawn(this GameObject prefab) => prefab.Spawn(prefab.transform.position, prefab.transform.rotation);

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pooled.TryGetValue(prefab, out List<GameObject> copies)) pooled[prefab] = copies = new List<GameObject>();
        copies.RemoveAll(o => o == null);
        GameObject obj = copies.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, position, rotation);
            copies.Add(obj);
            made.Add(obj);
            return obj;
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (made.Contains(obj)) obj.SetActive(false);
        else Object.Destroy(obj);
    }

    public static void Recycle(this Component component) => component.gameObject.Recycle();
}
