/*
 * Sends one like for a story to the cloud ReadersAndLikes table. After Init sets the story and
 * StartMission starts the coroutine, it waits for startup to finish, for a network and for today's
 * count sync. It then raises likes_cnt on the story's row by one, or creates a row with both
 * counts at 1. On success it stores the like count and the liked mark locally. Either way it
 * reports to MySaveCurrentStorageControl and calls DestroyMe, which the base class carries out
 * only once Done has set mission_done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AVOSCloud;

public class MyLeanCloudLikedCntAdd1Object : MyLeanCloudStorageObjectBase
{

    public MyLeanCloudLikedCntAdd1Object()
        : base()
    {
    }

    public override void StartMission()
    {
        StartCoroutine("_StartMission_");
    }

    IEnumerator _StartMission_()
    {
        // Waits for startup first and then for a network, the reverse of the read uploader's
        // order.
        while(MyAppManager.instance.status != AppStatus.FINISHED)
        {
            yield return null;
        }

        while(Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }

        // Both dates are read again each frame, so the loop ends once the sync date is today.
        System.DateTime time_ = MyGameSetting.instance.leancloud_getall_read_cnt_date.Date;
        System.DateTime now = System.DateTime.Now;
        // Holds the upload until MyLeanCloud's daily sync has written today's counts, so the local
        // count used below is fresh.
        while ( time_.Year != now.Year ||
            time_.Month != now.Month ||
            time_.Day != now.Day)
        {
            yield return null;
            time_ = MyGameSetting.instance.leancloud_getall_read_cnt_date.Date;
            now = System.DateTime.Now;
        }

        MyCurrentShowStoryStorage mcsss = new MyCurrentShowStoryStorage();
        mcsss.InitStory(story_name);
        int readers_cnt = mcsss.read_users + 1;
        // The local count plus one is only a starting value. A found row replaces it with the
        // server count plus one.
        int liked_cnt = mcsss.liked_cnt + 1;


        AVQuery<AVObject> query = new AVQuery<AVObject>("ReadersAndLikes").WhereEqualTo("story_name", story_name);

        bool query_an_ans = false;
        bool update_done = false;
        bool update_failed = false;
        // If several rows share the name, only the first is updated. The flag also tells the code
        // below whether a row existed.
        query.FindAsync().ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled)
                {
                    update_failed = true;
                    update_done = true;
                    return;
                }
                IEnumerable<AVObject> results = t.Result;

                foreach (AVObject gt in results)
                {
                    if (!query_an_ans)
                    {
                        liked_cnt = gt.Get<int>("likes_cnt") + 1;
                        gt["likes_cnt"] = liked_cnt;
                        query_an_ans = true;
                        gt.SaveAsync().ContinueWith(tmp => 
                        {
                            // update_done is set inside the save callback, so the coroutine waits
                            // for the save itself, not just the query.
                            update_failed = tmp.IsFaulted || tmp.IsCanceled;
                            update_done = true;
                        });
                        
                    }
                }

                
                if (!query_an_ans)
                {
                    AVObject newob = new AVObject("ReadersAndLikes");
                    newob["story_name"] = story_name;
                    newob["readers_cnt"] = 1;
                    newob["likes_cnt"] = 1;

                    
                    mcsss.read_users = 1;
                    mcsss.liked_cnt = 1;

                    newob.SaveAsync().ContinueWith(tmp1 =>
                    {
                        update_failed = tmp1.IsFaulted || tmp1.IsCanceled;
                        update_done = true;
                    });
                }

            });

        while(!update_done)
        {
            yield return null;
        }

        // A failed query or save records nothing here, so the count is still to be sent.
        if (update_failed)
        {
            MySaveCurrentStorageControl.instance.Story_Liked_Done(story_name);
            DestroyMe();
            yield break;
        }

        int no_use = 0;
        for(int i=0;i<5;++i)
        {
            no_use++;
        }
        //if something wrong plus 1 first
        if(!query_an_ans)
        {
            mcsss.read_users = 1;
            mcsss.liked_cnt = 1;
        }

        mcsss.liked_cnt = liked_cnt;
        // Marks the story as liked locally only after a successful server write.
        mcsss.liked = true;
        MySaveCurrentStorageControl.instance.Story_Liked_Done(story_name);
        DestroyMe();
    }
}
