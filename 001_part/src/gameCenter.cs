/*
 * Signs the local user in to the platform's social service when the object starts. It also reports
 * scores, unlocks achievements and opens the built-in leaderboard and achievement screens. Each
 * request passes a callback that only logs whether it succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class gameCenter : MonoBehaviour
{ 
	
	/// <summary>
	/// Leaderboard that ReportScore(int) posts to; can be set per instance in the inspector.
	/// </summary>
	public string leaderboardID = "best_score";
	
	/// <summary>
	/// Runs the leaderboard step once when this object starts: the local user signs in.
	/// </summary>
	public virtual void  Start ()
	{
		DoLeaderboard();
	}
	
	//leaderboard
	public virtual void  DoLeaderboard ()
	{ 
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	public virtual void  ProcessAuthentication (bool success)
	{
		Debug.Log(success ? "Authenticated" : "Failed to authenticate");
	}
	
	public virtual void  reportScoreToBoard ()
	{
		// Reads the stored best score, which is 0 if the key was never set, and posts it through
		// the int overload.
		ReportScore(PlayerPrefs.GetInt("bestScore"));
	}
	
	public virtual void  ReportScore (bool success)
	{
		Debug.Log(success ? "Reported score successfully" : "Failed to report score");
	}
	
	public virtual void  ReportScore (int score)
	{
		Social.ReportScore(score, leaderboardID, ReportScore);
	}
	
	public virtual void  UnlockAchievement (string achievementID)
	{
		Social.ReportProgress(achievementID, 100.0, success => Debug.Log((success ? "Unlocked " : "Failed to unlock ") + achievementID));
	}
	
	public virtual void  ShowLeaderboardUI ()
	{
		Social.ShowLeaderboardUI();
	}
	
	public virtual void  ShowAchievementUI ()
	{
		Social.ShowAchievementsUI();
	}
	
	public virtual void  Main () {}
}
