/*
 * Handlers for menu buttons: one connects to Google Play game services, two open the achievements
 * and leaderboard screens, and one opens a store page; the last three each report an analytics
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BtnOptions : MonoBehaviour 
{
	public Button btnLogin;
	public Button btnLogros;
	public Button btnMarca;
	public Button btnMasJuegos;

	public void Login()
	{
		SA_Singleton<GooglePlayConnection>.Instance.Connect();
	}

	public void Logros()
	{
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI ();
		Analytics.ReportEvent("GameServices - Android", "Achievements");
	}

	public void Marcadores()
	{
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
		Analytics.ReportEvent("GameServices - Android", "Leaderboards");
	}

	public void MasJuegos()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Mitato");
		Analytics.ReportEvent("GameServices - Android", "More Games");
	}

	
}
