// Stand-in for the Android Native plugin's Play Games manager: leaderboards keep the best score each.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	private Dictionary<string, long> mBestScores = new Dictionary<string, long>();

	public IReadOnlyDictionary<string, long> best_scores { get { return mBestScores; } }

	public void SubmitScoreById(string leaderboardId, long score)
	{
		long best;
		if (!mBestScores.TryGetValue(leaderboardId, out best) || score > best)
		{
			mBestScores[leaderboardId] = score;
		}
	}

	// A leaderboard with no score yet shows "-".
	public void ShowLeaderBoardById(string leaderboardId)
	{
		long best;
		string shown = mBestScores.TryGetValue(leaderboardId, out best) ? best.ToString() : "-";
		Console.WriteLine("[leaderboard] " + leaderboardId + ": " + shown);
	}
}
