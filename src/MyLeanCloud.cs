/*
 * Runs the cloud step that follows story loading. DownLoadAssetBundles marks the status, then a
 * coroutine waits for a network and, at most once per local calendar day, pulls the read and like
 * counts of all stories into local storage. Unless MyAd reports a first open, it also checks once
 * per day for valid stories and downloads at most one new story bundle into the downloaded stories
 * folder. Query callbacks run off the main thread and hand results back through captured flags and
 * lists that the coroutine polls each frame. The coroutine ends by setting status to FINISHED,
 * which releases the waiting uploaders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AVOSCloud;
using UnityEngine;

public class MyLeanCloud : MonoBehaviour
{
    public static MyLeanCloud instance = null;
    

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
	{
        
	}

    //Add Update All AssetBundles One Time In This Version !
    public void DownLoadAssetBundles()
    {
        UnityEngine.Debug.Log(MyAssetBundleStorePath.HOOKED_STORIES_PATH_ROOT);

        // This status holds until the coroutine finishes, and the uploaders keep waiting the whole
        // time.
        MyAppManager.instance.status = AppStatus.DOWNLOAD_NEW_ASSET_BUNDLE;

        StartCoroutine("DownLoadAssetBundles_");
    }

    IEnumerator DownLoadAssetBundles_()
    {

        // The wait has no timeout, so while offline the status never reaches FINISHED.
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }

        //all read update
        DateTime now = DateTime.Now;
        DateTime time_ = MyGameSetting.instance.leancloud_getall_read_cnt_date.Date;
        MyCurrentShowStoryStorage mcsss = new MyCurrentShowStoryStorage();
        bool query_done = false;
        bool query_failed = false;
        List<string> s_names = new List<string>();
        List<int> read_cnt = new List<int>();
        List<int> like_cnt = new List<int>();
        // Comparing year, month and day limits the count sync to once per local calendar day.
        if (time_.Year != now.Year ||
            time_.Month != now.Month ||
            time_.Day != now.Day)
        {
            AVQuery<AVObject> query = new AVQuery<AVObject>("ReadersAndLikes");
            // The callback runs off the main thread and writes to the lists. The coroutine reads
            // them only after query_done becomes true. A failed query ends the wait with no counts.
            query.FindAsync().ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled)
                {
                    query_failed = true;
                    query_done = true;
                    return;
                }
                IEnumerable<AVObject> results = t.Result;

                

                foreach (AVObject gt in results)
                {
                    string temp_s_name = gt.Get<string>("story_name");
                    s_names.Add(temp_s_name);

                    int reader_n = gt.Get<int>("readers_cnt");
                    read_cnt.Add(reader_n);

                    int liked_n = gt.Get<int>("likes_cnt");
                    like_cnt.Add(liked_n);
                }

                query_done = true;
            });

            while(!query_done)
            {
                yield return null;
            }

            // Each result adds to all three lists, so their lengths match once the query is done.
            if(s_names.Count == read_cnt.Count && read_cnt.Count == like_cnt.Count)
            {
                for(int i=0;i<s_names.Count;++i)
                {
                    // InitStory points the shared storage object at each named story before its
                    // counts are written.
                    mcsss.InitStory(s_names[i]);
                    mcsss.read_users = read_cnt[i];
                    mcsss.liked_cnt = like_cnt[i];
                }
            }
            

            // The date is saved after counts are applied, and the read and like uploaders wait for
            // this date to equal today. A failed sync keeps the old date, so it is tried again.
            if (!query_failed)
            {
                MyGameSetting.instance.leancloud_getall_read_cnt_date.Date = now;
            }
        }


        // A fixed 4-second pause separates the count sync from the bundle download.
        yield return new WaitForSeconds(4f);


        //download others ?
        DateTime today = DateTime.Now;
        DateTime first_day = MyGameSetting.instance.first_open_date.Date;
        if (!MyAd.instance.first_open)
        {//download 

            // The download check has its own date, so it also runs at most once per day.
            time_ = MyGameSetting.instance.leancloud_download_assetbundle_date.Date;

            bool down_load_right = false; ;
            bool exception = false;

            if (time_.Year != today.Year || time_.Month != today.Month || time_.Day != today.Day)
            {
                bool find_story_info = false;
                bool story_query_failed = false;

                //lean cloud creat obj MyStories

                AVQuery<AVObject> query = new AVQuery<AVObject>("MyStories").
                    WhereEqualTo("story_valid", true).
                    OrderBy("story_id");

                List<string> story_name = new List<string>();
                List<string> story_txt_url = new List<string>();
                List<int> story_id = new List<int>();
                query.FindAsync().ContinueWith(t =>
                {
                    if (t.IsFaulted || t.IsCanceled)
                    {
                        story_query_failed = true;
                        find_story_info = true;
                        return;
                    }
                    IEnumerable<AVObject> results = t.Result;

                    foreach (AVObject gt in results)
                    {
                        story_txt_url.Add(gt.Get<string>("story_url"));
                        story_id.Add(gt.Get<int>("story_id"));
                        story_name.Add(gt.Get<string>("story_name"));
                    }


                    find_story_info = true;

                });
                while (!find_story_info)
                {
                    yield return null;
                }

                DirectoryInfo dir = new DirectoryInfo(MyAssetBundleStorePath.HOOKED_PATH_ROOT);
                dir.CreateSubdirectory(MyAssetBundleStorePath.SUB_DIR);

                //download the change
                Dictionary<string, bool> already_download = MyAssetBundleStorePath.GetAllHOOKED_ASSETBUNDLE_Names();

                Debug.Log("Query Done! " + story_name.Count.ToString());
                // A failed query counts as an exception, so the date is kept for a retry.
                exception = story_query_failed;
                for (int i = 0; i < story_name.Count; ++i)
                {
                    if (already_download.ContainsKey(story_name[i]))
                    {
                        Debug.Log(story_name[i] + " already download!");
                        continue;
                    }

                    // A name that resolves outside the stories folder gets a null path and is
                    // skipped.
                    string bundle_path = StoryBundlePath(story_name[i]);
                    if (bundle_path == null)
                    {
                        Debug.Log(story_name[i] + ":invalid name!");
                        continue;
                    }

                    //down load
                    Debug.Log(story_txt_url[i]);
                    WWW req = new WWW(story_txt_url[i]);
                    yield return req;

                    try
                    {
                        AssetBundle ab = req.assetBundle;
                        // A null bundle writes nothing and sets no error flag, so the loop moves
                        // on to the next story.
                        if (ab != null)
                        {
                            //check all names

                            string[] all_name_s = ab.GetAllAssetNames();
                            // v counts names containing .asset up and names containing .jpg down,
                            // so the bundle passes only when the two counts are equal, for example
                            // 3 and 3. Other names are ignored, and an empty bundle also passes.
                            int v = 0;
                            for(int j=0;j<all_name_s.Length;++j)
                            {
                                if (all_name_s[j].Contains(".asset"))
                                {
                                    v++;
                                }
                                else if(all_name_s[j].Contains(".jpg"))
                                {
                                    v--;
                                }
                            }
                            // The bundle is opened only for this check. It is unloaded before its
                            // raw bytes are saved, and AppLunch loads the saved file on a later
                            // start.
                            ab.Unload(false);
                            if(v == 0)
                            {
                                Debug.Log(story_name[i] + ":download ok");
                                File.WriteAllBytes(bundle_path, req.bytes);
                                down_load_right = true;
                                // Only one new bundle is saved per run, because the loop stops at
                                // the first good download.
                                break;
                            }
                            else
                            {
                                Debug.Log(story_name[i] + ":data error!");
                            }
                            
                        }
                    }
                    catch (System.Exception e)
                    {
                        down_load_right = false;
                        exception = true;
                        Debug.Log(e.Message);
                    }
                    finally
                    {
                        req.Dispose();
                    }
                    yield return null;


                }
            }

            
            // This reduces to down_load_right or not exception. The date is saved after a good
            // download or after a run with no error, so a failed run with nothing saved is retried
            // on the next launch.
            if ((!down_load_right && !exception) || down_load_right)
            {//! download or download but ok set the date , if download done, the change will be shown the next day
                MyGameSetting.instance.leancloud_download_assetbundle_date.Date = DateTime.Now;
            }
            
        }

        MyAppManager.instance.status = AppStatus.FINISHED;
    }

    /// <summary>
    /// Returns the full path of name.assetbundle inside the stories folder. It returns null for an
    /// empty name, a path that cannot be resolved, or one that resolves outside the folder; for
    /// example "a/../../x" resolves above the root and gives null.
    /// </summary>
    private static string StoryBundlePath(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        try
        {
            string root = Path.GetFullPath(MyAssetBundleStorePath.HOOKED_STORIES_PATH_ROOT);
            string full = Path.GetFullPath(Path.Combine(root, name + ".assetbundle"));
            // The separator is added so a sibling folder such as STORIES2 cannot pass the prefix
            // test.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return full.StartsWith(root, StringComparison.Ordinal) ? full : null;
        }
        catch (System.Exception)
        {
            return null;
        }
    }



}
