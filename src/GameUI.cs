/*
 * Drives the in-level HUD, starting when a weapon-selected event arrives: after a one-second wait
 * it hides the selection panel, passes the weapon to Player and to whichever stage manager exists,
 * and fills the magazine. Fire-button taps go through a fire-rate gate in ShotEvent, which updates
 * the ammo label. Damage events lower the life slider, and GameOver is scheduled once it reaches
 * zero. Other scripts reach the component through the lazily found static instance to report hits
 * and score and to place alerts. OnEnable subscribes to EventManager events and OnDisable removes
 * the same handlers, so the two lists must stay paired.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
        [Header ("DevTest")]
        public bool isInvincible;

        // Canvas Group Panels
        [Header ("Panels")]
        public Canvas gameCanvas;
        public GameObject levelEndPanel;
        public GameObject pauseMenu;
        public GameObject loadLevelPanel;
        public GameObject optionsPanel;
        public GameObject weaponsSelectionPanel;

        // Interface components
        [Space (1)]
        [Header ("UI Elements")]
        public Button fireButton;
        public Image warningAlert;
        public Image shotAlert;
        public Image pointerImg;
        public Image shotBlood;
        public Text messages;
        public Slider lifeBar;
        /// <summary>
        /// OnZombieAttacksFX picks index 0, 1 or 2 and PlayerDamageOneShot uses index 0, so the
        /// array needs at least three entries.
        /// </summary>
        public GameObject[] fxPanels;
        public Color colorOnEnemy;

        // Bullets
        [Space (1)]
        [Header ("Bullets")]
        public Text bulletsInfo;
        /// <summary>
        /// Decremented per shot by ShotEvent, which sets it back to zero when it goes negative, and
        /// refilled to bulletsPerLoad by Reload.
        /// </summary>
        public int currentBullets;
        public int totalBullets;

        // Score and results
        [Space (1)]
        [Header ("Score And Time")]
        public Text scoreLabel;
        public Text timeLabel;
        public float currentTime;
        public int score;
        /// <summary>
        /// Raised by ShotEvent, including taps on an empty magazine, and by ImpactsCounter;
        /// LevelEndPanel divides the summed hit counts by it for accuracy.
        /// </summary>
        public int shots;

        // To private
        [Space (1)]
        [Header ("To Private")]
        public int headShotCount;
        public int legsShotCount;
        public int torsoShotCount;

        // IN-PROGRESS    
        private Color pointerColor;
        private Color currentColor;
        private bool isPlyBeingDamaged;
        private Weapon currentWeaponData;
        /// <summary>
        /// Seconds between allowed shots, set to 1 / shotsPerSecond in OnLevelWeapon.
        /// </summary>
        private float shotRatio;
        private float currentShotTime;
        private float lastShotTime;

        // Alert System
        private RectTransform canvasRect;

        //
        // Singleton
        //
        private static GameUI myInstance;

        /// <summary>
        /// Searches the scene for a GameUI on first access and caches it; if none is active it logs
        /// an error and returns null, so callers get null.
        /// </summary>
        public static GameUI instance
        {
                get{
                        if(!myInstance) {
                                myInstance = FindObjectOfType(typeof(GameUI)) as GameUI;
                                if (!myInstance) {
                                        Debug.LogError ("There needs to be one active EventManger script on a GameObject in your scene.");
                                }
                                else{
                                        myInstance.Init();
                                }
                        }
                        return myInstance;
                }
        }

        void Init()
        {
                myInstance = this;
        }

        //
        // Class Methods
        //
        void Start()
        {
                // Keeps the Inspector colour of the pointer so CrossOutOfEnemy can restore it
                // after OnEnemyEventHandler tints it.
                pointerColor = pointerImg.color;
                currentColor = pointerColor;
        }

        void OnEnable () {

                //
                // FIXED REFERENCES
                //
                canvasRect = gameCanvas.GetComponent <RectTransform>();

                // Each enable resets the HUD to its weapon-selection state, and the time-scale
                // reset below undoes the near-zero scale set by the pause and options panels.
                levelEndPanel.SetActive(false);
                pauseMenu.SetActive(false);
                loadLevelPanel.SetActive (false);
                optionsPanel.SetActive (false);

                // Weapon Selection
                weaponsSelectionPanel.SetActive (true);

                Time.timeScale = 1;

                // Subscribe to events
                EventManager.OnWeaponSelected += OnLevelWeapon;
                EventManager.OnZombieAttacks += PlayerDamageOneShot;
                EventManager.OnEnemyDetectedEvent += OnEnemyEventHandler;

                // NextPoint disables the fire button while the player moves; OnDestination
                // re-enables it and zeroes currentTime.
                EventManager.StartListening ("NextPoint", LockControls);
                EventManager.StartListening ("OnDestination", UnLockControls);
        }

        void OnDisable () {
                // Unsubscribe from the events
                EventManager.OnWeaponSelected -= OnLevelWeapon;
                EventManager.OnZombieAttacks -= PlayerDamageOneShot;
                EventManager.OnEnemyDetectedEvent -= OnEnemyEventHandler;

                EventManager.StopListening ("NextPoint", LockControls);
                EventManager.StopListening ("OnDestination", UnLockControls);
        }   

        void Update()
        {
        }

        void OnLevelWeapon (Weapon wpSelected)
        {
                currentWeaponData = wpSelected;

                // Example: shotsPerSecond of 5 gives 0.2 s, which ShotEvent compares against the
                // time of the last fired bullet.
                shotRatio = 1f / currentWeaponData.shotsPerSecond;

                // WaitToStart delays the handoff by one second, so the selection panel stays
                // visible that long.
                StartCoroutine (WaitToStart());
        }

        IEnumerator WaitToStart ()
        {

                yield return new WaitForSeconds (1f);

                weaponsSelectionPanel.SetActive (false);
                loadLevelPanel.SetActive (false);

                // Send data to player
                Player.instance.OnLevelWeapon (currentWeaponData);

                // Each manager is notified only if one exists in the scene, so this HUD works with
                // either stage type.
                if (FindObjectOfType<StageManager>() != null) {
                        StageManager.instance.WeaponSelected ();
                }

                if (FindObjectOfType<MissionStageManager>() != null) {
                        MissionStageManager.instance.WeaponSelected ();
                }

                // Reload runs last so the ammo label shows the chosen weapon's bulletsPerLoad.
                Reload();
        }

        public Weapon GetWeaponSelected () {
                return currentWeaponData;
        }

        public void OnZombieAttacksFX () {
                int fxIndex = 0;
                // Random.Range with int bounds excludes the upper one, so the index is 0, 1 or 2;
                // a panel that is already visible is left alone.
                fxIndex = Random.Range (0, 3);

                if (fxPanels[fxIndex].activeInHierarchy) {
                        return;
                }

                fxPanels[fxIndex].SetActive (true);
        }

        public void OnEnemyEventHandler (RaycastHit hit) {
                // Only hits within the current weapon's range on an object tagged Zombie tint the
                // pointer; currentWeaponData must already be set by OnLevelWeapon.
                if (hit.distance <= currentWeaponData.range &&
                    hit.collider.tag == "Zombie") {
                        // Compares rounded green channels to skip reassigning an unchanged colour;
                        // for example, a current green of 0.9 rounds to 1 and matches a
                        // colorOnEnemy whose green also rounds to 1.
                        if (Mathf.RoundToInt(currentColor.g) == Mathf.RoundToInt(colorOnEnemy.g)) {
                                return;
                        }
                        currentColor = colorOnEnemy;
                        pointerImg.color = currentColor;
                }
        }

        public void CrossOutOfEnemy () {
                currentColor = pointerColor;
                pointerImg.color = currentColor;
        }

        void EndOfLevel () {

                // Advances the saved progress index by one; with no saved key it reads 0 and
                // stores 1.
                int nextScene = PlayerPrefs.GetInt ("LastScene", 0);
                nextScene++;
                PlayerPrefs.SetInt ("LastScene", nextScene);
                Debug.Log ("Saved: " + nextScene);
        }

        public void ShotEvent () {

                // Taps within shotRatio of the last real shot are ignored without using ammo.
                // lastShotTime only advances when a bullet is fired, so empty clicks don't extend the
                // cooldown.
                currentShotTime = Time.timeSinceLevelLoad;

                if (currentShotTime < lastShotTime + shotRatio) {
                        return;
                }

                // The shot is counted before the magazine check, so a tap on an empty magazine
                // still raises shots and shows RELOAD.
                currentBullets--;
                shots++;

                if (currentBullets >= 0) {
                        bulletsInfo.text = currentBullets + "/" + totalBullets;
                        EventManager.TriggerEvent ("FireArmFX");

                        // Example: with shotRatio 0.25 and a bullet fired at 10.0 s, taps before
                        // 10.25 s return early.
                        lastShotTime = Time.timeSinceLevelLoad;
                }
                else
                {
                        // Reset to zero so repeated empty taps keep the counter from going below
                        // zero.
                        currentBullets = 0;

                        messages.text = "RELOAD";
                        messages.enabled = true;

                }
        }

        public void CrouchButton () {
                EventManager.TriggerEvent ("Crouch");
        }

        public void StandButton () {
                EventManager.TriggerEvent ("Stand");
        }

        public void Reload () {
                // Both values come from the weapon, so after a reload the label reads full over
                // full, for example 30/30.
                totalBullets = currentWeaponData.bulletsPerLoad;
                currentBullets = currentWeaponData.bulletsPerLoad;

                bulletsInfo.text = currentBullets + "/" + totalBullets;

                messages.text = string.Empty;
                messages.enabled = false;
        }

        public void LockControls () {
                fireButton.interactable = false;

        }

        public void UnLockControls () {
                // Reaching a destination resets currentTime here; nothing in this class advances
                // it.
                currentTime = 0f;
                fireButton.interactable = true;

        }

        void HideText ()
        {
                // Toggles rather than hides, so a second call shows the message again.
                messages.enabled = !messages.enabled;
        }

        void ShowEndOfLevel ()
        {
                levelEndPanel.SetActive (true);
        }

        void PlayerDamageIncreaser (float damage)
        {
                // A crouching player takes no continuous damage; this is checked before
                // invincibility.
                if (Player.instance.isCrouched ) {
                        return;
                }

                if (isInvincible) {
                        return;
                }

                isPlyBeingDamaged = true;

                // Started by name so that PlayerDamageStopper can stop it with the same string.
                StartCoroutine ("DamageIncreaser", damage);

        }

        void PlayerDamageOneShot (float damage)
        {
                if (Player.instance.isCrouched ) {
                        return;
                }

                // Send call to take impact
                EventManager.TriggerEvent ("DamageBegins");

                isPlyBeingDamaged = true;
                // Unlike the continuous drain, this hit lands even when isInvincible is set; only
                // the game-over check is skipped.
                lifeBar.value -= damage;

                // The first FX panel is shown on each hit unless it is already visible.
                if (!fxPanels[0].activeInHierarchy) {
                        fxPanels[0].SetActive (true);
                }

                CheckPlayersLife ();
        }

        void CheckPlayersLife ()
        {
                if (isInvincible) {
                        return;
                }

                // GameOver runs two seconds later through Invoke, so the damage effects play out
                // before the scene change.
                if (lifeBar.value <= 0)
                {
                        Analytics.ReportEvent ("Game State", "Game Over | PLAYER KILLED");
                        // Clearing the flag ends the DamageIncreaser loop at its next check.
                        isPlyBeingDamaged = false;
                        Invoke ("GameOver", 2f);
                }
        }

        public void TimeIsOver () {
                messages.text = "¡TIEMPO AGOTADO!";
                messages.enabled = true;
                Analytics.ReportEvent ("Game State", "Game Over | TIME OUT");
                // The scene change waits two seconds so the time-out message stays on screen.
                Invoke ("TimeOut", 2f);
        }

        public void GameOver () {
                SceneManager.LoadScene ("GameOver");
        }

        public void TimeOut () {
                SceneManager.LoadScene ("TimeOut");
        }

        void PlayerDamageStopper ()
        {
                isPlyBeingDamaged = false;

                StopCoroutine ("DamageIncreaser");
        }

        IEnumerator DamageIncreaser (float damageReceived)
        {
                while (isPlyBeingDamaged)
                {
                        // Subtracts the full damage once per frame, so the drain rate depends on
                        // frame rate: 1 damage at 60 fps removes 60 per second.
                        lifeBar.value -= damageReceived;
                        yield return new WaitForEndOfFrame ();

                        CheckPlayersLife ();
                }

        }

        public void ImpactScore (int zonePoints, int impactZone)
        {
                // Any other zone value still adds its points but raises no zone counter.
                switch (impactZone) {
                case 0:
                        headShotCount++;
                        break;
                case 1:
                        torsoShotCount++;
                        break;
                case 2:
                        legsShotCount++;
                        break;
                }

                score += zonePoints;
                scoreLabel.text = score.ToString ();
        }

        public void ImpactsCounter () {
                // Adds a shot without touching ammo, which lowers the accuracy that LevelEndPanel
                // computes.
                shots++;
        }

        //
        // Pause Menu
        //
        public void PauseMenuButton () {
                if (pauseMenu.activeInHierarchy)
                {
                        pauseMenu.SetActive (false);
                        Time.timeScale = 1;

                        Player.instance.weaponCam.SetActive (true);
                }
                else
                {
                        pauseMenu.SetActive (true);
                        // Scaled time nearly stops; closing the pause menu, PauseMenuOptions and
                        // OnEnable set the scale back to 1.
                        Time.timeScale = 0.0000001f;

                        Player.instance.weaponCam.SetActive (false);
                        Singletone<AdManager>.instance.mostrar_interstitial();
                }

        }

        public void ShowOptionsPanel () {
                Time.timeScale = 0.0000001f;
                optionsPanel.SetActive (true);
                // Disabling the HUD object runs OnDisable and drops its event subscriptions until
                // it is enabled again, when OnEnable also resets the panels.
                gameObject.SetActive (false);
        }

        public void PauseMenuOptions (int buttonIndex) {

                // Time scale is restored before any option is handled, so leaving for the menu or
                // resuming starts at normal speed.
                Time.timeScale = 1;
                switch (buttonIndex) {
                case 0:
                        int lastScene = 0;

                        // Saves the scenario one below the current one, so the main menu's
                        // continue button, which adds one, lands back on this scenario; for
                        // example, scenario 2 saves 1.
                        lastScene = Scenario.currentScenario;
                        lastScene--;

                        PlayerPrefs.SetInt ("LastScene", lastScene);
                        Application.LoadLevel ("MainMenu");

                        break;
                case 1:
                        PauseMenuButton ();
                        break;
                case 2:
                        ShowOptionsPanel ();
                        break;
                }

        }

        public void ReloadLevel () {
                // Reloads the scene currently loaded, by its build index.
                Application.LoadLevel (Application.loadedLevel);
        }

        //
        // ALERT SYSTEM SECTION
        //
        public void ShowWarningAlert () {
                warningAlert.enabled = true;
                warningAlert.GetComponent <BlinkingFX> ().enabled = true;
        }

        public void ShowShotAlert () {
                shotAlert.enabled = true;
                shotAlert.GetComponent <BlinkingFX> ().enabled = true;
        }

        public void ShowShotBlood () {
                shotBlood.enabled = true;
                shotBlood.GetComponent <BlinkingFX> ().enabled = true;

        }

        /// <summary>
        /// Setting both anchors to the same normalized point pins the alert at that fraction of its
        /// parent; (0.5, 0.5) is the centre.
        /// </summary>
        public void SetWarningLocation (Vector2 loc) {
                warningAlert.rectTransform.anchorMin = loc;
                warningAlert.rectTransform.anchorMax = loc;
        }

        public void HideWarningAlert () {
                warningAlert.enabled = false;
                warningAlert.GetComponent <BlinkingFX> ().enabled = false;
        }

        public void HideShotAlert () {
                shotAlert.enabled = false;
                shotAlert.GetComponent <BlinkingFX> ().enabled = false;
        }

        public void HideShotBlood () {
                shotBlood.enabled = false;
                shotBlood.GetComponent <BlinkingFX> ().enabled = false;
        }

        public void WorldPointToCanvasPoint (GameObject worldObject) {

                // Turns viewport coordinates (0 to 1) into canvas units centred on the middle: on
                // an 800x600 canvas, viewport (0.75, 0.5) becomes (200, 0). canvasRect is set in
                // OnEnable, so the HUD must have been enabled first.
                Vector2 ViewportPosition = Camera.main.WorldToViewportPoint(worldObject.transform.position);

                Vector2 WorldObject_ScreenPosition = new Vector2(
                        ((ViewportPosition.x * canvasRect.sizeDelta.x) - (canvasRect.sizeDelta.x * 0.5f)),
                        ((ViewportPosition.y * canvasRect.sizeDelta.y) - (canvasRect.sizeDelta.y * 0.5f)));

                //now you can set the position of the ui element
                warningAlert.rectTransform.anchoredPosition = WorldObject_ScreenPosition;

        }

}
