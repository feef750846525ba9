/*
 * Keeps the guess-the-picture progress. A lazily created singleton reads the ordered picture names
 * from a ScriptableObject in Resources and stores the highest unlocked index in PlayerPrefs. It
 * loads the matching texture from the bundle that MyAppManager puts in guess_pic_bundle. Each
 * stored name carries a three-character prefix, which is cut off to give the answer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyGuessThePicsLoader
{
    private MyGuessThePicsObj guess_the_pics = null;
    

    public AssetBundle guess_pic_bundle = null;
    private string guess_pics_key = "guess_the_pics_key";
    private static MyGuessThePicsLoader instance_ = null;
    
    /// <summary>
    /// The constructor is private, so the instance property is the only way to create the loader.
    /// </summary>
    private MyGuessThePicsLoader()
    {
        guess_the_pics = Resources.Load("GuessThePics_Obj/guess_the_pics") as MyGuessThePicsObj;
    }

    public static MyGuessThePicsLoader instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MyGuessThePicsLoader();
            }
            return instance_;
        }
    }

    //从存储中获取当前最大开启图片关卡位置号
    public int maxUnlockPicsPos()
    {
        // A stored index past the end of the list is clamped to the last index and written back.
        // With an empty list this stores -1.
        int max_pos = PlayerPrefs.GetInt(guess_pics_key, 0);
        if (max_pos >= guess_the_pics.all_pics_names.Count)
        {
            max_pos = guess_the_pics.all_pics_names.Count - 1;
            PlayerPrefs.SetInt(guess_pics_key, max_pos);
        }
        return max_pos;
    }

    //改变获取最大位置的 关卡 
    public bool UnlockNext()
    {
        int max_pos = maxUnlockPicsPos();

        // At the last picture nothing is saved and the method returns false.
        if (max_pos < guess_the_pics.all_pics_names.Count - 1)
        {
            PlayerPrefs.SetInt(guess_pics_key, max_pos + 1);
            return true;
        }

        return false;
    }

    //从 内部 Assets 中 取得 当前最大的 开启位置 对应的  真实答案和 图片数据
    public MyGuessThePicsItem GetMaxPosItem()
    {
        Resources.UnloadUnusedAssets();

        int max_pos = maxUnlockPicsPos();
        // guess_level_cnt is only ever raised, to the number of unlocked levels. For example,
        // index 4 means 5 levels.
        if(MyGameSetting.instance.guess_level_cnt.Value < max_pos + 1)
        {
            MyGameSetting.instance.guess_level_cnt.Value = max_pos + 1;
        }

        YouXi_Zhongxin.instance.ReportTotalStars();

        // Substring(3) drops the first three characters to get the answer, while the full name is
        // the asset key in the bundle. guess_pic_bundle must be set before this runs.
        MyGuessThePicsItem item = new MyGuessThePicsItem()
        {
            real_name = guess_the_pics.all_pics_names[max_pos].Substring(3),
            pic_texture = guess_pic_bundle.LoadAsset(guess_the_pics.all_pics_names[max_pos]) as Texture
        };
        return item;
    }

    public string GetMaxPosHintString()
    {
        int max_pos = maxUnlockPicsPos();
        string name = guess_the_pics.all_pics_names[max_pos].Substring(3);
        int len = name.Length;
        if(len < 2)
        {
            return name;
        }
        // Keeps the first character and adds one star for each remaining character, so a 5-letter
        // answer gives its first letter plus four stars. Answers shorter than two characters are
        // returned unmasked.
        string mask = name.Substring(0,1);
        for(int i=0;i<len-1;++i)
        {
            mask += "*";
        }


        return mask;
    }

    public void ResetMaxUnlock()
    {
        // Sets progress back to the first picture.
        PlayerPrefs.SetInt(guess_pics_key, 0);
    }
}

public class MyGuessThePicsItem
{
    public string real_name;
    public Texture pic_texture;
}




public class MyGuessThePicsObj : ScriptableObject
{
    public List<string> all_pics_names = new List<string>();
}
