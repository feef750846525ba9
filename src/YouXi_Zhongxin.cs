using UnityEngine;

/// <summary>
/// Game centre: the puzzle's total stars on the Play Games leaderboard.
/// </summary>
public class YouXi_Zhongxin : MonoBehaviour
{
    public static YouXi_Zhongxin instance = null;

    public string total_stars_leaderboard_id = "total_stars";

    void Awake()
    {
        instance = this;
    }

    public void ReportTotalStars()
    {
        GooglePlayManager.Instance.SubmitScoreById(total_stars_leaderboard_id, MyGameSetting.instance.guess_level_cnt.Value);
    }

    public void ShowTotalStarsLeaderBoard()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(total_stars_leaderboard_id);
    }
}
