/*
 * Sends one read for a story to the cloud ReadersAndLikes table. It waits for a network, then for
 * startup to finish, then for today's count sync. It then raises readers_cnt on the story's row by
 * one, or creates a row with 1 reader and 0 likes. On success it stores the reader count and marks
 * the read as sent. Either way it reports to MySaveCurrentStorageControl and calls DestroyMe,
 * which the base class carries out only after Done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AVOSCloud;

public class MyLeanCloudReadCntAdd1Object : MyLeanCloudStorageObjectBase
{
    public MyLeanCloudReadCntAdd1Object()
        : base()
    {

    }

    public override void StartMission()
    {
        StartCoroutine("_StartMission_");
    }

    IEnumerator _StartMission_()
    {
        int no_use = 0;
        for(int i=0;i<1;++i)
        {
            no_use++;
        }
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }

        while (MyAppManager.instance.status != AppStatus.FINISHED)
        {
            yield return null;
        }

        System.DateTime time_ = MyGameSetting.instance.leancloud_getall_read_cnt_date.Date;
        System.DateTime now = System.DateTime.Now;
        // Both dates are read again each frame, and the loop ends once the sync date is today.
        while ( time_.Year != now.Year ||
            time_.Month != now.Month ||
            time_.Day != now.Day)
        {
            yield return null;
            time_ = MyGameSetting.instance.leancloud_getall_read_cnt_date.Date;
            now = System.DateTime.Now;
        }

        for(int i=0;i<1;++i)
        {
            no_use++;
        }

        MyCurrentShowStoryStorage mcsss = new MyCurrentShowStoryStorage();
        mcsss.InitStory(story_name);
        // A starting value only. A found row replaces it with the server count plus one.
        int readers_cnt = mcsss.read_users + 1;
        int liked_cnt = mcsss.liked_cnt;


        AVQuery<AVObject> query = new AVQuery<AVObject>("ReadersAndLikes").WhereEqualTo("story_name", story_name);

        bool query_an_ans = false;
        bool update_done = false;
        bool update_failed = false;
        query.FindAsync().ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                update_failed = true;
                update_done = true;
                return;
            }
            IEnumerable<AVObject> results = t.Result;

            // If several rows share the name, only the first is updated, and its save callback
            // ends the wait.
            foreach (AVObject gt in results)
            {
                if (!query_an_ans)
                {
                    readers_cnt = gt.Get<int>("readers_cnt") + 1;
                    gt["readers_cnt"] = readers_cnt;
                    query_an_ans = true;
                    gt.SaveAsync().ContinueWith(tmp =>
                    {
                        update_failed = tmp.IsFaulted || tmp.IsCanceled;
                        update_done = true;
                    });
                }
            }

            // With no row found, a new row is saved, and its callback ends the wait instead.
            if (!query_an_ans)
            {
                AVObject newob = new AVObject("ReadersAndLikes");
                newob["story_name"] = story_name;
                newob["readers_cnt"] = 1;
                newob["likes_cnt"] = 0;

                newob.SaveAsync().ContinueWith(tmp1 =>
                {
                    update_failed = tmp1.IsFaulted || tmp1.IsCanceled;
                    update_done = true;
                });
            }
            

        });

        while (!update_done)
        {
            yield return null;

        }

        // A failed query or save records nothing here, so the count is still to be sent.
        if (update_failed)
        {
            MySaveCurrentStorageControl.instance.Story_ReaderCnt_Done(story_name);
            DestroyMe();
            yield break;
        }

        if(!query_an_ans)
        {//if something wrong plus 1 first.
            mcsss.read_users = 1;
            mcsss.liked_cnt = 0;
        }

        for (int i = 0; i < 1; ++i)
        {
            no_use++;
        }


        // This is the server count plus one when a row existed, otherwise the local count plus
        // one. is_reader_cnt_send records that this read was delivered.
        mcsss.read_users = readers_cnt;
        mcsss.is_reader_cnt_send = true;

        for (int i = 0; i < 1; ++i)
        {
            no_use++;
        }
        MySaveCurrentStorageControl.instance.Story_ReaderCnt_Done(story_name);
        DestroyMe();

    }
}
