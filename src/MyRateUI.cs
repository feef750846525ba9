/*
 * Singleton rating prompt: Open and Close toggle its container, and Rate hands Close to
 * MyDebugSettings.RewardRate as its callback.
 */
using UnityEngine;

public class MyRateUI : MonoBehaviour
{
    public static MyRateUI instance = null;

    public Transform Container;

    void Awake()
    {
        instance = this;
    }

    public void Open(int no_use = 0)
    {
        Container.gameObject.SetActive(true);
    }

    public void Close()
    {
        Container.gameObject.SetActive(false);
    }

    public void Rate(int no_use = 0)
    {
        MyDebugSettings.instance.RewardRate ( Close);
    }

}
