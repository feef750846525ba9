using UnityEngine;

/// <summary>
/// Base of every pooled item: the pool runs InitObject_ each time it hands the object out, and
/// DestroyMe runs beforeDestroyMe and gives the object back to the pool, inactive.
/// </summary>
public class MyObjectBase : MonoBehaviour
{
    /// <summary>
    /// -1 for an object that stays until DestroyMe.
    /// </summary>
    public float live_time = -1f;

    public void InitObject()
    {
        InitObject_();
    }

    protected virtual void InitObject_()
    {
    }

    protected virtual void beforeDestroyMe()
    {
    }

    public virtual void DestroyMe()
    {
        beforeDestroyMe();
        MyObjectPool.instance.BackToPool(this);
    }
}
