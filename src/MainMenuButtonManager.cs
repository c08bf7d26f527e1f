/*
 * Maps menu button indices to an analytics event, a saved-progress change and a target scene. It
 * then loads that scene and requests an interstitial ad. The loading panel is shown on every press
 * and is hidden again only when the index matches no case.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButtonManager : MonoBehaviour
{

        public GameObject loadingPanel;

        [Header ("TEST")]
        public bool forceToLoadScene;
        public Scenario.ScenarioName sceneName;

        private AudioSource sndButton;

        private int continueScene;

        void Awake () {
                sndButton = GetComponent<AudioSource> ();
        }

        void OnEnable () {
                // Recomputed each time the object is enabled; cases 4 and 5 overwrite it.
                continueScene = (int)sceneName - 1;
        }

        public void OnButtonPressed (int indexButton) {

                // The sentinel stays for any index outside 0 to 9, which then only hides the
                // loading panel.
                string loadScene = "None";

                if (loadingPanel != null) {
                        loadingPanel.SetActive (true);
                }

                if (sndButton != null) {
                        sndButton.enabled = true;
                }

                switch (indexButton) {
                case 0:
                        Analytics.ReportEvent ("Button", "Missions");
                        loadScene = "MissionPlay";
                        break;
                case 1:
                        Analytics.ReportEvent ("Button", "Continue");
                        // Starting stage 1 directly resets saved progress to 0.
                        PlayerPrefs.SetInt ("LastScene", 0);
                        loadScene = "Game_E1";
                        break;
                case 2:
                        Analytics.ReportEvent ("Button", "Store");
                        loadScene = "Store";
                        break;
                case 3:
                        Analytics.ReportEvent ("Button", "MainMenu");
                        loadScene = "MainMenu";
                        break;
                case 4:
                        Analytics.ReportEvent ("Button", "Continue");
                        // A missing key reads -1 and increments to 0; a saved 1 becomes 2.
                        continueScene = PlayerPrefs.GetInt ("LastScene", -1);
                        continueScene++;
                        if (continueScene == -1) {
                                continueScene = 0;
                        }
                        loadScene = "IntroLevel";
                        break;
                case 5:
                        Analytics.ReportEvent ("Button", "New Game");
                        // A new game stores -1, so a later continue increment starts at scenario
                        // 0.
                        PlayerPrefs.SetInt ("LastScene", -1);
                        continueScene = -1;

                        loadScene = "IntroLevel";
                        break;
                case 6:
                        Analytics.ReportEvent ("Button", "Play_E1");
                        loadScene = "Game_E1";
                        break;
                case 7:
                        Analytics.ReportEvent ("Button", "Play_E2");
                        loadScene = "Game_E2";
                        break;
                case 8:
                        Analytics.ReportEvent ("Button", "Play_E3");
                        loadScene = "Game_E3";
                        break;
                case 9:
                        Analytics.ReportEvent ("Button", "Play_E4");
                        loadScene = "Game_E4";
                        break;

                }

                if (string.Compare (loadScene, "None") != 0) {
                        if (loadingPanel != null) {
                                loadingPanel.SetActive (true);
                        }
                        SceneManager.LoadScene (loadScene);
                        // SceneManager.LoadScene completes on a later frame, so this still names
                        // the scene the button was pressed in, and the ad is skipped only from
                        // GameOver.
                        if (Application.loadedLevelName != "GameOver") {
                                Singletone<AdManager>.instance.mostrar_interstitial ();
                        }
                }
                else if (loadingPanel != null) {
                        loadingPanel.SetActive (false);
                }
        }
}
