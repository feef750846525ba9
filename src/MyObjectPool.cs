using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out objects made from prefabs and takes them back for reuse.
/// </summary>
public class MyObjectPool
{
    private static MyObjectPool instance_ = null;
    public static MyObjectPool instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MyObjectPool();
            }
            return instance_;
        }
    }

    private Dictionary<Transform, List<MyObjectBase>> free = new Dictionary<Transform, List<MyObjectBase>>();
    private Dictionary<MyObjectBase, Transform> prefab_of = new Dictionary<MyObjectBase, Transform>();
    private List<MyObjectBase> living = new List<MyObjectBase>();

    /// <summary>
    /// A returned object made from the prefab, or a new one, active and initialised.
    /// </summary>
    public Transform GetTrans(Transform prefab, int no_use = 0)
    {
        List<MyObjectBase> list;
        if (!free.TryGetValue(prefab, out list))
        {
            list = new List<MyObjectBase>();
            free.Add(prefab, list);
        }

        MyObjectBase obj;
        if (list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        else
        {
            GameObject go = Object.Instantiate(prefab.gameObject);
            obj = go.GetComponent<MyObjectBase>();
            prefab_of.Add(obj, prefab);
        }

        obj.gameObject.SetActive(true);
        obj.InitObject();
        living.Add(obj);
        return obj.transform;
    }

    public void BackToPool(MyObjectBase obj)
    {
        if (living.Remove(obj))
        {
            obj.gameObject.SetActive(false);
            free[prefab_of[obj]].Add(obj);
        }
    }

    /// <summary>
    /// Calls DestroyMe on every living object; one that refuses stays living.
    /// </summary>
    public void LivingToPool(string no_use = "")
    {
        MyObjectBase[] all = living.ToArray();
        for (int i = 0; i < all.Length; ++i)
        {
            all[i].DestroyMe();
        }
    }
}
