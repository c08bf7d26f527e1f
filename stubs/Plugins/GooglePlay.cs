// Stand-in for the Google Play games plugin: sign-in and game services are not rebuilt; each call is printed and the player stays signed out.
using System;

public class SA_Singleton<T> where T : new() {
	public static T Instance { get; } = new T();
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public void Connect() { Console.WriteLine("[GooglePlay] Connect"); }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public void ShowAchievementsUI() { Console.WriteLine("[GooglePlay] ShowAchievementsUI"); }
	public void ShowLeaderBoardsUI() { Console.WriteLine("[GooglePlay] ShowLeaderBoardsUI"); }
	public void UnlockAchievementById(string achievementId) { Console.WriteLine("[GooglePlay] UnlockAchievementById " + achievementId); }
	public void SubmitScoreById(string leaderboardId, long score) { Console.WriteLine("[GooglePlay] SubmitScoreById " + leaderboardId + " " + score); }
}
