/*
 * Keeps a story's reading position, counts and flags in int and bool storage wrappers. InitStory
 * creates each wrapper under a key made of the story name plus a suffix, so one instance can move
 * from story to story by calling InitStory again, as MyAllStoryLoader's Filter does. Every
 * per-story property reads and writes through those wrappers; only cur_story_name goes straight to
 * PlayerPrefs and needs no InitStory.
 */
using UnityEngine;

/// <summary>
/// Per-story state in PlayerPrefs, keyed by the story name given to InitStory. cur_story_name is
/// one for the whole game: the story being read, empty when none.
/// </summary>
public class MyCurrentShowStoryStorage
{
    public const int START_READING_POS = 0;

    /// <summary>
    /// These fields are null until InitStory runs, so reading any per-story property before then
    /// throws a NullReferenceException.
    /// </summary>
    private MyIntStorage reading_pos_;
    private MyIntStorage read_users_;
    private MyIntStorage liked_cnt_;
    private MyBoolStorage liked_;
    private MyBoolStorage is_reader_cnt_send_;
    private MyBoolStorage is_opened_once_;
    private MyBoolStorage ready_done_;

    public void InitStory(string story_name)
    {
        reading_pos_ = new MyIntStorage(story_name + "_reading_pos", START_READING_POS);
        read_users_ = new MyIntStorage(story_name + "_read_users", 0);
        liked_cnt_ = new MyIntStorage(story_name + "_liked_cnt", 0);
        liked_ = new MyBoolStorage(story_name + "_liked", false);
        is_reader_cnt_send_ = new MyBoolStorage(story_name + "_is_reader_cnt_send", false);
        is_opened_once_ = new MyBoolStorage(story_name + "_is_opened_once", false);
        ready_done_ = new MyBoolStorage(story_name + "_ready_done", false);
    }

    /// <summary>
    /// One fixed key shared by every instance, whatever story InitStory was given.
    /// </summary>
    public string cur_story_name
    {
        get { return PlayerPrefs.GetString("cur_story_name", string.Empty); }
        set { PlayerPrefs.SetString("cur_story_name", value); }
    }

    public int reading_pos
    {
        get { return reading_pos_.Value; }
        set { reading_pos_.Value = value; }
    }

    public int read_users
    {
        get { return read_users_.Value; }
        set { read_users_.Value = value; }
    }

    public int liked_cnt
    {
        get { return liked_cnt_.Value; }
        set { liked_cnt_.Value = value; }
    }

    public bool liked
    {
        get { return liked_.isTrue; }
        set { liked_.isTrue = value; }
    }

    public bool is_reader_cnt_send
    {
        get { return is_reader_cnt_send_.isTrue; }
        set { is_reader_cnt_send_.isTrue = value; }
    }

    public bool is_opened_once
    {
        get { return is_opened_once_.isTrue; }
        set { is_opened_once_.isTrue = value; }
    }

    public bool ready_done
    {
        get { return ready_done_.isTrue; }
        set { ready_done_.isTrue = value; }
    }

    public bool AlreadyReadyDone()
    {
        return ready_done;
    }

    public bool IsInReading()
    {
        // With reading_pos 5 and ready_done false the story counts as in reading; at position 0,
        // or once it is marked done, it does not.
        return reading_pos > START_READING_POS && !AlreadyReadyDone();
    }
}
