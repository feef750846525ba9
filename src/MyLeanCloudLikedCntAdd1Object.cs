using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AVOSCloud;

/// <summary>
/// Adds one like to the story's ReadersAndLikes row, creating the row if it is missing, then saves
/// the result locally.
/// </summary>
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
        // Waits until the app status is FINISHED, the network is reachable, and the count sync is
        // done, so local counts are not overwritten by the sync.
        while(MyAppManager.instance.status != AppStatus.FINISHED)
        {
            yield return null;
        }

        while(Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }

        // now is read once, so the loop ends only if the sync date was already today when this
        // line ran.
        System.DateTime time_ = MyGameSetting.instance.leancloud_getall_read_cnt_date.Date;
        System.DateTime now = System.DateTime.Now;
        while ( time_.Year != now.Year ||
            time_.Month != now.Month ||
            time_.Day != now.Day)
        {
            yield return null;
        }

        MyCurrentShowStoryStorage mcsss = new MyCurrentShowStoryStorage();
        mcsss.InitStory(story_name);
        int readers_cnt = mcsss.read_users + 1;
        int liked_cnt = mcsss.liked_cnt + 1;


        AVQuery<AVObject> query = new AVQuery<AVObject>("ReadersAndLikes").WhereEqualTo("story_name", story_name);

        bool query_an_ans = false;
        bool update_done = false;
        query.FindAsync().ContinueWith(t =>
            {
                IEnumerable<AVObject> results = t.Result;

                foreach (AVObject gt in results)
                {
                    if (!query_an_ans)
                    {
                        // Only the first matching row is updated, and the new like count comes
                        // from the server value plus one, not from the local count.
                        liked_cnt = gt.Get<int>("likes_cnt") + 1;
                        gt["likes_cnt"] = liked_cnt;
                        query_an_ans = true;
                        gt.SaveAsync().ContinueWith(tmp => 
                        {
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
                        update_done = true;
                    });
                }

            });

        // If the query or save task faults, update_done is never set and this coroutine waits
        // forever.
        while(!update_done)
        {
            yield return null;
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

        // Overrides the ones written just before it, so a newly created row ends up with liked_cnt
        // equal to local likes plus one.
        mcsss.liked_cnt = liked_cnt;
        mcsss.liked = true;
        MySaveCurrentStorageControl.instance.Story_Liked_Done(story_name);
        DestroyMe();
    }
}
