/// <summary>
/// The story being read: the single story, or the episode of a series, and the next line's index.
/// </summary>
public class MyCurrentShowStory
{
    private static MyCurrentShowStory instance_ = null;
    public static MyCurrentShowStory instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MyCurrentShowStory();
            }
            return instance_;
        }
    }

    public MyCurrentShowStoryStorage mcsss = new MyCurrentShowStoryStorage();

    /// <summary>
    /// The episode's index in a series, 0 for a single story.
    /// </summary>
    public int SINGLE_STORY_POS = 0;
    public int single_story_item_pos
    {
        get { return mcsss.reading_pos; }
        set { mcsss.reading_pos = value; }
    }

    private MyStoryNode node;
    private MyStorySingle single;

    /// <summary>
    /// A series opens episode part - 1. The reader count is sent once per story.
    /// </summary>
    public void InitStory(MyStoryNode n, int part)
    {
        node = n;
        MyStorySeries series = n.story as MyStorySeries;
        if (series != null)
        {
            SINGLE_STORY_POS = part - 1;
            single = series.GetStoryAtPos(SINGLE_STORY_POS);
        }
        else
        {
            SINGLE_STORY_POS = 0;
            single = n.story as MyStorySingle;
        }

        mcsss.InitStory(single.story_name);
        mcsss.cur_story_name = single.story_name;

        if (!mcsss.is_reader_cnt_send)
        {
            MySaveCurrentStorageControl.instance.Story_AddReaderCnt_New_Mission(single.story_name);
        }
    }

    public MyStoryNode GetCurrentStoryNode()
    {
        return node;
    }

    public MyLineItem GetLineByPos(int pos, int no_use = 0)
    {
        if (single == null || pos < 0 || pos >= single.items.Count)
        {
            return null;
        }
        return single.items[pos];
    }

    public int GetLinesCount(int no_use = 0)
    {
        return single.items.Count;
    }

    /// <summary>
    /// Hands out the next line and moves on. With the last line the story is finished, and
    /// cur_story_name becomes the next episode's name, or empty when there is none (a series is then
    /// finished under its own name too). Null when nothing is left.
    /// </summary>
    public MyLineItem GetNextLine(int no_use = 0)
    {
        MyLineItem itm = GetLineByPos(single_story_item_pos);
        if (itm == null)
        {
            return null;
        }

        single_story_item_pos++;

        if (single_story_item_pos >= single.items.Count)
        {
            mcsss.ready_done = true;

            MyStorySeries series = node.story as MyStorySeries;
            if (series != null && SINGLE_STORY_POS + 1 < series.GetStoryCount())
            {
                mcsss.cur_story_name = series.GetStoryAtPos(SINGLE_STORY_POS + 1).story_name;
            }
            else
            {
                mcsss.cur_story_name = string.Empty;
                if (series != null)
                {
                    MyCurrentShowStoryStorage series_storage = new MyCurrentShowStoryStorage();
                    series_storage.InitStory(series.story_name);
                    series_storage.ready_done = true;
                }
            }
        }
        return itm;
    }

    /// <summary>
    /// Schedules the next two lines as a notification, as the reader would see them.
    /// </summary>
    public void PushNextTwoLines(int no_use = 0)
    {
        string text = string.Empty;
        for (int i = single_story_item_pos; i < single_story_item_pos + 2; ++i)
        {
            MyLineItem itm = GetLineByPos(i);
            if (itm != null)
            {
                string info = MyLineEncrypt.Decrypt(itm.info, i);
                text += (itm.people == string.Empty ? info : itm.people + ": " + info) + "\n";
            }
        }

        if (text != string.Empty)
        {
            MyPushNotification.instance.NextStoryNotification(text.TrimEnd('\n'));
        }
    }
}
