using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class gameCenter : MonoBehaviour
{ 
	
	/// <summary>
	/// Runs the leaderboard step once when this object starts; every handler here is empty, so
	/// nothing is reported yet.
	/// </summary>
	public virtual void  Start ()
	{
		DoLeaderboard();
	}
	
	//leaderboard
	public virtual void  DoLeaderboard ()
	{ 
	}
	
	public virtual void  ProcessAuthentication (bool success)
	{
	}
	
	public virtual void  reportScoreToBoard ()
	{
	}
	
	public virtual void  ReportScore (bool success)
	{
	}
	
	public virtual void  Main () {}
}
