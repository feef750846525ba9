using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class MyAssetBundleStorePath
{


    /// <summary>
    /// Ends with a slash, so a file name can be appended directly.
    /// </summary>
    public static string HOOKED_STORIES_PATH_ROOT = Application.persistentDataPath + "/" + "STORIES" + "/";
    public static string HOOKED_PATH_ROOT = Application.persistentDataPath;
    public static string SUB_DIR = "STORIES";

    public static string GetGuessThePicAssetPath()
    {
        return UnityEngine.Application.streamingAssetsPath + "/GuessThePics/guess.assetbundle";
    }

    public static string GetShortHorrorAssetPath()
    {
        return UnityEngine.Application.streamingAssetsPath + "/ShortHorror/ShortHorror.assetbundle";
    }

    /// <summary>
    /// Returns 20 paths numbered 1 to 20, whether or not each file exists. AppLunch skips any path
    /// that fails to load.
    /// </summary>
    public static List<string> GetAllStreaming_TXT_PTH(bool useless = false)
    {
        List<string> tmp = new List<string>();

        //all scary stories
        for (int i = 1; i <= 20; ++i)
        {
            tmp.Add(Application.streamingAssetsPath + "/ScaryStories/" + i.ToString() + ".assetbundle");
        }

        return tmp;
    }

    public static List<string> GetAllHOOKED_TXT_PATH(bool useless = false)
    {
        List<string> tmp = GetAllStreaming_TXT_PTH();

        DirectoryInfo root_dir = new DirectoryInfo(HOOKED_PATH_ROOT);
        // CreateSubdirectory leaves an existing folder as it is, so GetFiles below finds the
        // folder even on a first run.
        root_dir.CreateSubdirectory(SUB_DIR);

        //all downloaded scary stories
        root_dir = new DirectoryInfo(HOOKED_STORIES_PATH_ROOT);
        FileInfo[] files = root_dir.GetFiles();
        List<FileInfo> list_files = new List<FileInfo>();
        for(int i=0;i<files.Length;++i)
        {
            list_files.Add(files[i]);
        }
        
        //sort
        try
        {
            // Sorts ascending by creation time, so the oldest download comes first.
            list_files.Sort(delegate(FileInfo x, FileInfo y) { return x.CreationTime.CompareTo(y.CreationTime); });

            for (int i = 0; i < list_files.Count; ++i)
            {
                tmp.Add("file://" + list_files[i].FullName);
            }
        }
        catch(System.Exception e)
        {
            Debug.Log("SORT ERROR: " + e.Data);

            tmp.Clear();
            for (int i = 0; i < files.Length; ++i)
            {
                tmp.Add("file://" + files[i].FullName);
            }
        }



        return tmp;
    }

    public static Dictionary<string ,bool >  GetAllHOOKED_ASSETBUNDLE_Names(int no_use = 0)
    {
        List<string> all_hooked = GetAllHOOKED_TXT_PATH();

        Dictionary<string, bool> tmp = new Dictionary<string, bool>();


        // Each entry is cut to the text after its last slash and before its first dot, so
        // ".../ScaryStories/7.assetbundle" gives "7". Names must be unique across the list,
        // because Dictionary.Add throws on a repeat.
        for(int i=0;i<all_hooked.Count;++i)
        {
            string[] s = all_hooked[i].Split('/');
            all_hooked[i] = s[s.Length-1];

            s = all_hooked[i].Split('.');
            all_hooked[i] = s[0];
            tmp.Add(all_hooked[i], true);
        }

        return tmp;
    }
}
