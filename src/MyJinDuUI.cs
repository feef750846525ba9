using UnityEngine;
using AVOSCloud;

public class MyJinDuUI : MonoBehaviour
{
    public static MyJinDuUI instance = null;

    public UISprite top_jindu_sprite;
    public UISprite down_jindu_sprite;
    public UISprite left_jindu_sprite;
    public UISprite right_jindu_sprite;
    public UIPanel panel;


    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Draws progress as a frame. For jindu/all = 0.5 on a 400-wide panel the top and bottom bars
    /// are 196. all must not be 0.
    /// </summary>
    public void Show(float jindu, float all)
    {
        float width = jindu / all * panel.width;
        float height = jindu / all * panel.height;

        top_jindu_sprite.width = (int)width - 4;
        down_jindu_sprite.width = (int)width - 4;
        left_jindu_sprite.height = (int)height;
        right_jindu_sprite.height = (int)height;
    }

}
