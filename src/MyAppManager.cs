/*
 * Runs the app's startup. On Start it loads every story asset from the Resources folder and from
 * each story bundle path, removes duplicates and orders the list, then passes the list and a
 * name-to-bundle map to MyAllStoryLoader. It then hands control to MyLeanCloud for the cloud step,
 * which later sets status to FINISHED. The status property is the shared startup state that the
 * cloud uploaders poll. Two further coroutines load the guess-the-picture and short-horror bundles
 * on demand, set a flag so a second request is answered at once, and signal MyLoadingUI through
 * cb_finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MyAppManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it stays null for any caller that runs before this object has woken.
    /// </summary>
    public static MyAppManager instance = null;

    /// <summary>
    /// Holds the enum's zero value until AppLunch sets LOADING.
    /// </summary>
    private AppStatus status_ = default(AppStatus);
    /// <summary>
    /// Written here and by MyLeanCloud. The read and like uploaders loop on it until it reads
    /// FINISHED.
    /// </summary>
    public AppStatus status
    {
        set
        {
            status_ = value;
        }

        get
        {
            return status_;
        }
    }

    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {

        // The coroutine is started by its name string, so renaming AppLunch without changing this
        // string makes the start fail at run time rather than at compile time.
        StartCoroutine("AppLunch");
    }

    /// <summary>
    /// Loads the stories of Resources and of every story bundle (a missing or broken bundle is
    /// skipped), drops duplicates, sorts them, hands them to MyAllStoryLoader and then starts the
    /// cloud step, which takes the status on to FINISHED.
    /// </summary>
    IEnumerator AppLunch()
    {
        status = AppStatus.LOADING;

        // Resources stories go in first. DeleteTheSame keeps the first story of each name, so a
        // Resources story wins over a bundle story with the same name.
        List<MyStoryBase> stories = GetAllStoriesIn_RESOURCES();
        // Maps each story_name to the first bundle that held it. A story found only in Resources
        // gets no entry.
        Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        // Built-in streaming paths come first, then downloaded files oldest first, so on a name
        // clash the earlier bundle's story is the one kept.
        List<string> paths = MyAssetBundleStorePath.GetAllHOOKED_TXT_PATH();
        for (int i = 0; i < paths.Count; ++i)
        {
            WWW www = new WWW(paths[i]);
            // Paths are loaded one after another, and each waits until its request completes.
            yield return www;

            // A path that fails to load, such as a numbered slot with no file, is passed over
            // without a log line.
            if (!string.IsNullOrEmpty(www.error))
            {
                continue;
            }
            try
            {
                AssetBundle ab = www.assetBundle;
                string[] names = ab.GetAllAssetNames();
                for (int j = 0; j < names.Length; ++j)
                {
                    // Only names ending in .asset are loaded, and the cast turns assets of any
                    // other type into null so they are skipped.
                    MyStoryBase s = names[j].EndsWith(".asset") ? ab.LoadAsset(names[j]) as MyStoryBase : null;
                    if (s != null)
                    {
                        stories.Add(s);
                        if (!bundles.ContainsKey(s.story_name))
                        {
                            bundles.Add(s.story_name, ab);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // A throw partway through a bundle skips the rest of that bundle, but stories
                // already added from it stay in the list and the map.
                Debug.Log(paths[i] + " skipped: " + e.Message);
            }
        }

        // Duplicates are removed before sorting, so the sort's passes see each name once.
        stories = DeleteTheSame(stories);
        stories = SortAllStories(stories);
        // This must follow the sort, because the loader receives the list in its final order.
        MyAllStoryLoader.instance.InitStories(stories, bundles);

        // Starts the cloud step without waiting for it. AppLunch ends here, and status moves on
        // inside MyLeanCloud.
        MyLeanCloud.instance.DownLoadAssetBundles();
    }

    /// <summary>
    /// Set once its bundle has loaded. After that, the matching Init call skips loading and only
    /// sets cb_finished.
    /// </summary>
    public bool guess_loader_init_flag = false;
    public bool short_horror_stories_init_flag = false;

    /// <summary>
    /// Keeps the first story for each story_name in list order. For example, names A, B, A, C give
    /// A, B, C.
    /// </summary>
    private List<MyStoryBase> DeleteTheSame(List<MyStoryBase> s,string str = "")
    {
        str = "a" + MyUtility.rand_i.ToString();

        List<MyStoryBase> rtn_ = new List<MyStoryBase>();
        Dictionary<string, bool> already_in = new Dictionary<string, bool>();
        for(int i=0;i< s.Count ;++i)
        {
            if (already_in.ContainsKey(s[i].story_name))
            {
                continue;
            }
            already_in.Add(s[i].story_name, true);
            rtn_.Add(s[i]);
        }
        str = str + "a" + MyUtility.rand_i.ToString();

        return rtn_;

    }

    /// <summary>
    /// Loads everything under the Resources path Scary and keeps the objects that cast to
    /// MyStoryBase. Other objects are logged by name and skipped, and an empty folder gives an
    /// empty list.
    /// </summary>
    private List<MyStoryBase> GetAllStoriesIn_RESOURCES(string str = "")
    {
        str = MyUtility.rand_i.ToString();

        int have_cnt = 0;
        string s_path = "Scary";
        UnityEngine.Object[] objs = Resources.LoadAll(s_path);
        List< MyStoryBase> rtn_stories = new List<MyStoryBase>();
        if (objs != null)
        {
            for(int i=0;i<objs.Length;++i)
            {
                have_cnt++;
                MyStoryBase s = objs[i] as MyStoryBase;
                if (s != null)
                {
                    rtn_stories.Add(s);
                }
                else
                {
                    Debug.Log((objs[i] != null ? objs[i].name : string.Empty) + " is null");
                }
            }
        }
        else
        {
            Debug.Log(s_path + " Load Error!");

        }

        str = str + have_cnt.ToString() + MyUtility.rand_i.ToString();

        return rtn_stories;
    }

    /// <summary>
    /// Reorders the list in place using each story's saved reading state. Finished stories go to
    /// the back, stories in reading go to the front, and then the last read story is swapped to
    /// index 0. Each pass swaps rather than shifts, so order inside a group is not kept.
    /// </summary>
    private List<MyStoryBase> SortAllStories(List<MyStoryBase> stories,int no_use = 100)
    {

        // One storage object is reused for every check. InitStory points it at a story, so each
        // query must follow its own InitStory.
        MyCurrentShowStoryStorage story_storage = new MyCurrentShowStoryStorage();

        // Read before the passes call InitStory on the same object.
        string pre_read_name = story_storage.cur_story_name;

        //1 all ready done to the end 
        for (int i = 0, j = stories.Count - 1; i < j; ++i)
        {
            story_storage.InitStory(stories[i].story_name);

            // Example with D for done and N for not done: from D, N, D, N with i=0 and j=3, slot 3
            // is N, so slots 0 and 3 swap and j becomes 2. At i=1 nothing moves, and i=2 is not
            // below j, giving N, N, D, D.
            if (story_storage.AlreadyReadyDone())
            {
                //find one not ready done position for CHANGE
                while (i < j)
                {
                    story_storage.InitStory(stories[j].story_name);
                    if (story_storage.AlreadyReadyDone())
                    {
                        j--;
                    }
                    else
                    {
                        break;
                    }
                }

                // If the inner scan met i, everything from i onward is already done and no swap is
                // needed.
                if (i < j)
                {
                    //change
                    MyStoryBase tmp = stories[i];
                    stories[i] = stories[j];
                    stories[j] = tmp;
                    // The done story now at j is in its final place, so j moves past it.
                    j--;
                }
            }
        }

        //2 all in_read to the front
        for (int i = stories.Count - 1, j = 0; i > j; --i )
        {
            // Mirrors the first pass. i scans from the back for stories in reading, and j scans
            // from the front for a slot that is not in reading.
            story_storage.InitStory(stories[i].story_name);

            if (story_storage.IsInReading())
            {
                while (i > j)
                {
                    story_storage.InitStory(stories[j].story_name);
                    if (story_storage.IsInReading())
                    {
                        j++;
                    }
                    else
                    {
                        break;
                    }
                }

                if (i > j)
                {
                    MyStoryBase tmp = stories[i];
                    stories[i] = stories[j];
                    stories[j] = tmp;
                    j++;
                }

            }
        }

        //3 front one is the latest reading.
        if (pre_read_name != string.Empty)
        {
            // A saved name holding the tail word is cut to the words before the first word equal
            // to it, so with tail word T, "X Y T 2" becomes "X Y". If no space-separated word
            // equals it, the name stays empty and no story moves.
            if (pre_read_name.Contains(MyStorySeries.TAIL_WORD))
            {
                string[] tmp_s = pre_read_name.Split(' ');
                pre_read_name = string.Empty;
                for (int i = 0; i < tmp_s.Length; ++i)
                {
                    if (tmp_s[i].Trim() == MyStorySeries.TAIL_WORD.Trim())
                    {
                        for (int j = 0; j < i; ++j)
                        {
                            if (j == 0)
                            {
                                pre_read_name = tmp_s[j].Trim();
                            }
                            else
                            {
                                pre_read_name = pre_read_name + " " + tmp_s[j].Trim();
                            }
                        }

                        break;
                    }
                }
            }

            // Only the first match is swapped with index 0, so the story that was in front moves
            // to the match's old slot.
            for (int i = 0; i < stories.Count; ++i)
            {
                if (pre_read_name == stories[i].story_name)
                {
                    //swap
                    MyStoryBase tp = stories[i];
                    stories[i] = stories[0];
                    stories[0] = tp;
                    break;
                }
            }
        }

        return stories;
    }


    /// <summary>
    /// The first call starts the load, and later calls set cb_finished at once.
    /// </summary>
    public void InitGuessThePicsLoader()
    {
        if (!guess_loader_init_flag)
        {
            StartCoroutine("InitGuessThePicsLoader_");
        }
        else
        {
            MyLoadingUI.instance.cb_finished = true;
        }

    }

    IEnumerator InitGuessThePicsLoader_()
    {
        WWW pics_www = new WWW(MyAssetBundleStorePath.GetGuessThePicAssetPath());

        float cur_time = Time.time;
        float delt_t = 5f ;
        // Waits for the bundle load for up to 5 seconds. On timeout the request is disposed and the
        // coroutine starts itself again with a fresh one, so it retries with no limit until the
        // load finishes.
        while (!pics_www.isDone)
        {

            if(Time.time - cur_time >= delt_t)
            {
                break;
            }

            Debug.Log("Loading" + pics_www.progress);
            yield return null;
        }

        // isDone is false here only when the 5-second timeout broke the loop.
        if (pics_www.isDone)
        {
            // GetMaxPosItem loads textures from this bundle, so it needs the bundle in place
            // first.
            MyGuessThePicsLoader.instance.guess_pic_bundle = pics_www.assetBundle;
            guess_loader_init_flag = true;
            MyLoadingUI.instance.cb_finished = true;
        }
        else
        {
            pics_www.Dispose();
            StartCoroutine("InitGuessThePicsLoader_");
        }
    }

    public void InitShortStoryLoader()
    {
        if (!short_horror_stories_init_flag)
        {
            StartCoroutine("InitShortStoryLoader_");
        }
        else
        {
            MyLoadingUI.instance.cb_finished = true;
        }
    }

    /// <summary>
    /// Uses the same 5-second wait and endless restart by name as the picture loader, here for the
    /// short-horror bundle.
    /// </summary>
    IEnumerator InitShortStoryLoader_()
    {
        WWW pics_www = new WWW(MyAssetBundleStorePath.GetShortHorrorAssetPath());


        float cur_time = Time.time;
        float delt_t = 5f;
        while (!pics_www.isDone)
        {
            if (Time.time - cur_time >= delt_t)
            {
                break;
            }

            Debug.Log("Loading" + pics_www.progress);
            yield return null;
        }

        if (pics_www.isDone)
        {
            // Hands the bundle to the short-story loader singleton before the flag and cb_finished
            // report success.
            MyShortScaryStoriesLoader.instance.short_horror_stories_bundle = pics_www.assetBundle;
            short_horror_stories_init_flag = true;
            MyLoadingUI.instance.cb_finished = true;
        }
        else
        {
            pics_www.Dispose();
            StartCoroutine("InitShortStoryLoader_");
        }
    }

}
