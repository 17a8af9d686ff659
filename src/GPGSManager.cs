/*
 * Wraps sign-in, achievements and one leaderboard of GPGSUnityPlugin behind a static instance set
 * in Start, which also starts the plugin's connections.
 */
using UnityEngine;
using System;

public class GPGSManager : MonoBehaviour
{
	public static GPGSManager instance;
			
	string[] achievementID = new string[] { "ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3", "ACHIEVEMENT_ID_4", "ACHIEVEMENT_ID_5"};
	string leaderboardid = "LEADERBOARD_ID";

	void Awake()
	{
	}

	void Start ()
	{
		instance = this;
		GPGSUnityPlugin.StartConnections();
	}

	public void Login()
	{
		GPGSUnityPlugin.BeginUserInitiatedSignIn();
	}

	public void Logout()
	{
		GPGSUnityPlugin.SignOut();	
	}

	public void UnlockAchievement(string achievementID)
	{
		GPGSUnityPlugin.UnlockAchievement(achievementID);	
	}

	public void ShowLeaderboard()
	{
		GPGSUnityPlugin.ShowLeaderboard(leaderboardid);
	}

	public void ShowAchievements()
	{
		GPGSUnityPlugin.ShowAchievements();	
	}

	/// <summary>
	/// Widens the score to Int64 for the plugin; any exception from the submission is logged
	/// instead of thrown.
	/// </summary>
	public void SubmitScoreToLeaderboard(int score)
	{
		try{
			Int64 score64 = Convert.ToInt64(score);
			GPGSUnityPlugin.SubmitScore(leaderboardid,score64);
		}catch(Exception e){
			Debug.Log("Score not submitted: " + e.Message);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}


}
