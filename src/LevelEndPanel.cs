/*
 * Builds the end-of-level summary from the GameUI singleton's counters when the panel starts. It
 * saves the scenario index as LastScene, adds a per-stage coin bonus to the saved total and
 * reports that stage's achievement and leaderboard score. It then requests a video half a second
 * later. Its buttons load the next stage scene, the main menu or the mission screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelEndPanel : MonoBehaviour
{
        /// <summary>
        /// Set in Start from Scenario.currentScenario; ButtonSelected reads it to pick the next
        /// stage.
        /// </summary>
        public int currentLevel;
        public Text totalShots;
        public Text headShots;
        public Text accuracy;
        public Text levelScore;
        public Text timeToComplete;
        public Text reward;

        void Start () {
                int totalImpacts = 0;
                float totalAccuracy = 0;
                int totalShotsCount = 0;

                int playerCoins;

                totalShotsCount = GameUI.instance.shots;
                totalImpacts = GameUI.instance.headShotCount + GameUI.instance.legsShotCount + GameUI.instance.torsoShotCount;

                if (totalShotsCount > 0) {
                        // Hits over shots as a percentage: 12 hits from 40 shots gives 30.00 %.
                        // The float cast keeps 12/40 from truncating to 0, and with no shots the
                        // value stays 0 instead of dividing by zero.
                        totalAccuracy = (float)totalImpacts / totalShotsCount * 100;
                }

                totalShots.text = totalShotsCount.ToString ();
                headShots.text = GameUI.instance.headShotCount.ToString ();
                accuracy.text = totalAccuracy.ToString ("0.00") + " % ";
                levelScore.text = GameUI.instance.score.ToString ();
                // Copies the text currently shown in the HUD's time label.
                timeToComplete.text = GameUI.instance.timeLabel.text;
                // The reward label is optional; it is filled only when assigned, and then reads
                // the current mission from MissionSpawner.
                if (reward != null) {
                        reward.text = MissionSpawner.instance.curMission.reward.ToString ();
                }

                currentLevel = Scenario.currentScenario;
                PlayerPrefs.SetInt ("LastScene", currentLevel);

                // A test stage overwrites only the labels; the coins, saved progress and reports
                // below are still applied.
                if (FindObjectOfType<StageManager>() != null
                    && FindObjectOfType<StageManager>().testStage) {
                        totalShots.text = "TEST";
                        headShots.text = "TEST";
                        accuracy.text = "TEST";
                        levelScore.text = "TEST";
                        timeToComplete.text = "TEST";
                }

                // Scenarios 0 to 2 map to stages 1 to 3, worth 2000, 3000 and 4000 coins. Any
                // other index, including a negative one, takes the stage 4 branch with 5000. The
                // bonus is added to the saved total each time Start runs.
                if (currentLevel == 0) {
                        SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_STAGE_1");
                        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_STAGE_1", GameUI.instance.score);
                        playerCoins = PlayerPrefs.GetInt ("PlayerCoins", 0);
                        playerCoins += 2000;
                        PlayerPrefs.SetInt ("PlayerCoins", playerCoins);
                }
                else if (currentLevel == 1) {
                        SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_STAGE_2");
                        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_STAGE_2", GameUI.instance.score);
                        playerCoins = PlayerPrefs.GetInt ("PlayerCoins", 0);
                        playerCoins += 3000;
                        PlayerPrefs.SetInt ("PlayerCoins", playerCoins);
                }
                else if (currentLevel == 2) {
                        SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_STAGE_3");
                        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_STAGE_3", GameUI.instance.score);
                        playerCoins = PlayerPrefs.GetInt ("PlayerCoins", 0);
                        playerCoins += 4000;
                        PlayerPrefs.SetInt ("PlayerCoins", playerCoins);
                }
                else {
                        SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_STAGE_4");
                        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_STAGE_4", GameUI.instance.score);
                        playerCoins = PlayerPrefs.GetInt ("PlayerCoins", 0);
                        playerCoins += 5000;
                        PlayerPrefs.SetInt ("PlayerCoins", playerCoins);
                }

                Invoke ("ShowVideo", 0.5f);
        }

        public void ButtonSelected (string buttonName) {

                if (string.Compare (buttonName, "Continue") == 0) {
                        // Test stages always return to the main menu instead of advancing.
                        if (StageManager.instance.testStage) {
                                SceneManager.LoadScene ("MainMenu");
                                return;
                        }

                        // Stages chain 1 to 2 to 3 to 4, and any index other than 0 to 2 wraps to
                        // Game_E1.
                        if (currentLevel == 0){
                                SceneManager.LoadScene ("Game_E2");
                        }
                        else if (currentLevel == 1) {
                                SceneManager.LoadScene ("Game_E3");
                        }
                        else if (currentLevel == 2) {
                                SceneManager.LoadScene ("Game_E4");
                        }
                        else {
                                SceneManager.LoadScene ("Game_E1");
                        }
                }
                else if (string.Compare (buttonName, "Menu") == 0) {
                        SceneManager.LoadScene ("MainMenu");
                }
                else if (string.Compare (buttonName, "Cobrar") == 0) {
                        // Mission data is updated before the scene change.
                        MissionSpawner.instance.UpdateMissionsData ();
                        SceneManager.LoadScene ("MissionPlay");
                }

        }

        void ShowVideo () {
                Singletone<AdManager>.instance.mostrar_video (false);
        }

}
