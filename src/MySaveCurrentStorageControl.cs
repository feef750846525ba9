/*
 * Starts cloud counter missions from pooled prefabs and keeps one dictionary per kind, keyed by
 * story name, so that a later Done call can find the mission and end it. NewMission takes an
 * object from the pool, initialises it with the story name, records it, then starts it.
 * MissionDone calls Done on the recorded mission and removes it, and does nothing for a story that
 * has none.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts the cloud missions that add one reader or one like to a story, and ends them when done.
/// </summary>
public class MySaveCurrentStorageControl
{
    private static MySaveCurrentStorageControl instance_ = null;
    public static MySaveCurrentStorageControl instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MySaveCurrentStorageControl();
            }
            return instance_;
        }
    }

    private Dictionary<string, MyLeanCloudStorageObjectBase> liked_missions = new Dictionary<string, MyLeanCloudStorageObjectBase>();
    private Dictionary<string, MyLeanCloudStorageObjectBase> reader_missions = new Dictionary<string, MyLeanCloudStorageObjectBase>();

    public void Story_AddLikedCnt_New_Mission(string story_name)
    {
        // Unlike reader missions, this has no check: a second like for the same story replaces the
        // recorded mission, so Story_Liked_Done can end only the newest one.
        NewMission(liked_missions, ItemType._MyLeanCloudLikedCntAdd1Object, story_name);
    }

    /// <summary>
    /// At most one reader mission runs for a story.
    /// </summary>
    public void Story_AddReaderCnt_New_Mission(string story_name)
    {
        if (!reader_missions.ContainsKey(story_name))
        {
            NewMission(reader_missions, ItemType._MyLeanCloudReadCntAdd1Object, story_name);
        }
    }

    public void Story_Liked_Done(string story_name)
    {
        MissionDone(liked_missions, story_name);
    }

    public void Story_ReaderCnt_Done(string story_name)
    {
        MissionDone(reader_missions, story_name);
    }

    private void NewMission(Dictionary<string, MyLeanCloudStorageObjectBase> missions, ItemType type, string story_name)
    {
        Transform t = MyObjectPool.instance.GetTrans(MyAllResources.instance.GetTransform(type));
        MyLeanCloudStorageObjectBase mission = t.GetComponent<MyLeanCloudStorageObjectBase>();
        mission.Init(story_name);
        // The entry stays until MissionDone removes it, and that is what stops
        // Story_AddReaderCnt_New_Mission from starting a second reader mission for the story.
        missions[story_name] = mission;
        mission.StartMission();
    }

    private void MissionDone(Dictionary<string, MyLeanCloudStorageObjectBase> missions, string story_name)
    {
        MyLeanCloudStorageObjectBase mission;
        if (missions.TryGetValue(story_name, out mission))
        {
            mission.Done();
            missions.Remove(story_name);
        }
    }
}
