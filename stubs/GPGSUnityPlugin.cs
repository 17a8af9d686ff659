// A stand-in for the Play Games plugin, not the plugin: each call shows on standard output what it was
// asked. Nothing leaves this machine.
using UnityEngine;

public static class GPGSUnityPlugin {
	public static void StartConnections(){
		Debug.Log("Play Games: connect");
	}

	public static void BeginUserInitiatedSignIn(){
		Debug.Log("Play Games: sign in");
	}

	public static void SignOut(){
		Debug.Log("Play Games: sign out");
	}

	public static void UnlockAchievement(string achievementID){
		Debug.Log("Play Games: unlock achievement " + achievementID);
	}

	public static void ShowLeaderboard(string leaderboardID){
		Debug.Log("Play Games: show leaderboard " + leaderboardID);
	}

	public static void ShowAchievements(){
		Debug.Log("Play Games: show achievements");
	}

	public static void SubmitScore(string leaderboardID, long score){
		Debug.Log("Play Games: submit score " + score + " to " + leaderboardID);
	}
}
