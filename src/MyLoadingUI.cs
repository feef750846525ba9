/*
 * Plays a full-screen loading transition. The background and labels fade in while a row of emoji
 * sprites light up one by one, a callback runs while the screen is covered, and then everything
 * fades out. LoadUI does this once, 0.3 s each way, and runs the callback at the midpoint. LoadUI_
 * instead loops the emoji animation until other code sets cb_finished, and a second coroutine
 * releases the callback once cb_canrun is raised after the first fade-in. Both paths share the cb
 * field, so starting one replaces any callback still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class MyLoadingUI : MonoBehaviour
{
    public static MyLoadingUI instance = null;

    public Transform Container;

    public UITexture bck_texture;
    public UISprite[] emojis;
    public UILabel scarystories_l;
    public UILabel loading_l;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Does not touch cb_finished, so code waiting on that flag is unaffected by this path.
    /// </summary>
    public void LoadUI(MYLOADING_CALLBACK cb_)
    {
        cb = cb_;
        bck_texture.alpha = 0f;

        for (int i = 0; i < emojis.Length; i++)
        {
            emojis[i].alpha = 0f;
        }

        Container.gameObject.SetActive(true);
        StartCoroutine("_LoadUI_1");
    }

    /// <summary>
    /// Each phase lasts 0.3 s, and one_time splits it among the emojis. With 5 emojis each takes
    /// 0.06 s. At t = 0.15, t_num is 2, so emojis 0 and 1 are lit and emoji 2 is at half alpha.
    /// </summary>
    IEnumerator _LoadUI_1()
    {
        const float time = 0.3f;
        float one_time = time / emojis.Length;
        // Alpha per second that takes the background from 0 to 1 over one phase.
        float bck_speed = 1f / time;
        
        for (float t = 0f; t < time; t+=Time.deltaTime)
        {
            // The yield comes first, so the loop can end before alphas reach their targets; the
            // loops after each phase snap them to their end values.
            yield return null;
            int t_num = (int)(t / one_time);
            float t_seg = t - t_num * one_time;

            bck_texture.alpha += Time.deltaTime * bck_speed;
            scarystories_l.alpha = bck_texture.alpha;
            loading_l.alpha = bck_texture.alpha;

            for (int i = 0; i < emojis.Length; i++)
            {
                if (i < t_num)
                {
                    emojis[i].alpha = 1f;
                }
                else if (i == t_num)
                {
                    emojis[i].alpha = t_seg / one_time;
                }
                else
                {
                    emojis[i].alpha = 0f;
                }
            }
        }

        for (int i = 0; i < emojis.Length; i++)
        {
            emojis[i].alpha = 1f;
        }

        bck_texture.alpha = 1f;

        // Runs with the screen fully covered, then clears cb so the callback cannot run twice.
        if (cb != null)
        {
            cb();
            cb = null;
        }

        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            yield return null;
            int t_num = (int)(t / one_time);
            float t_seg = t - t_num * one_time;

          
            bck_texture.alpha -= Time.deltaTime * bck_speed;
            scarystories_l.alpha = bck_texture.alpha;
            loading_l.alpha = bck_texture.alpha;
            for (int i = 0; i < emojis.Length; i++)
            {
                // Emojis fade out in the order they lit, and the current one goes from 1 toward 0.
                if (i < t_num)
                {
                    emojis[i].alpha = 0f;
                }
                else if (i == t_num)
                {
                    emojis[i].alpha = 1f - t_seg / one_time;
                }
                else
                {
                    emojis[i].alpha = 1f;
                }

            }
        }


        for (int i = 0; i < emojis.Length; i++)
        {
            emojis[i].alpha = 0f;
        }

        Container.gameObject.SetActive(false);
    }



    /// <summary>
    /// Resets both flags and starts two coroutines. emoji_run loops the animation and sets
    /// cb_canrun after its first fade-in; run_cb waits for that flag and then calls the callback.
    /// The overlay stays until cb_finished is set true, as MyShortStorySelectUI does when its list
    /// is built or comes up empty.
    /// </summary>
    public void LoadUI_(MYLOADING_CALLBACK cb_)
    {
        Debug.Log("here");
        cb_finished = false;
        cb_canrun = false;
        cb = cb_;
        bck_texture.alpha = 0f;
        
        for (int i = 0;i < emojis.Length ;i ++)
        {
            emojis[i].alpha = 0f;
        }

        Container.gameObject.SetActive(true);

        StartCoroutine("emoji_run");
        StartCoroutine("run_cb");
    }






    /// <summary>
    /// Shared by both transition paths and cleared after it runs.
    /// </summary>
    MYLOADING_CALLBACK cb;
    public bool cb_canrun = false;
    /// <summary>
    /// Starts true, so waiters such as MyFirstUI do not block before LoadUI_ is ever used.
    /// </summary>
    public bool cb_finished = true;
    IEnumerator run_cb()
    {
        while (!cb_canrun)
        {
            yield return null;
        }

     

        if (cb != null)
        {
            
            cb();
            Debug.Log("run_cb done");
            cb = null;
        }

        

    }

    /// <summary>
    /// Each pass lights all emojis and then fades them out; only the first pass raises the
    /// background. cb_finished is checked between passes, so the overlay can stay up to one full
    /// pass (0.6 s) after the flag is set, then the background fades over 0.3 s.
    /// </summary>
    IEnumerator emoji_run()
    {
        const float time = 0.3f;
        float one_time = time / emojis.Length;
        float bck_speed = 1f / time;
        int cnt = 0;
        while (!cb_finished)
        {
            cnt += 1;
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                yield return null;
                int t_num = (int)(t / one_time);
                float t_seg = t - t_num * one_time;

                if (cnt == 1)
                {
                    bck_texture.alpha += Time.deltaTime * bck_speed;
                    scarystories_l.alpha = bck_texture.alpha;
                    loading_l.alpha = bck_texture.alpha;
                }
                for (int i = 0; i < emojis.Length; i++)
                {
                    if (i < t_num)
                    {
                        emojis[i].alpha = 1f;
                    }
                    else if (i == t_num)
                    {
                        emojis[i].alpha = t_seg / one_time;
                    }
                    else
                    {
                        emojis[i].alpha = 0f;
                    }
                }
            }

            for (int i = 0; i < emojis.Length; i++)
            {
                emojis[i].alpha = 1f;
            }

            bck_texture.alpha = 1f;

            // Set on every pass, but run_cb acts on it only once.
            cb_canrun = true;

            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                yield return null;
                int t_num = (int)(t / one_time);
                float t_seg = t - t_num * one_time;

                for (int i = 0; i < emojis.Length; i++)
                {
                    if (i < t_num)
                    {
                        emojis[i].alpha = 0f;
                    }
                    else if (i == t_num)
                    {
                        emojis[i].alpha = 1f - t_seg / one_time;
                    }
                    else
                    {
                        emojis[i].alpha = 1f;
                    }

                }
            }


            for (int i = 0; i < emojis.Length; i++)
            {
                emojis[i].alpha = 0f;
            }
        }


        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            yield return null;
            bck_texture.alpha -= Time.deltaTime * bck_speed;
            scarystories_l.alpha = bck_texture.alpha;
            loading_l.alpha = bck_texture.alpha;
        }

        Container.gameObject.SetActive(false);
    }

}
