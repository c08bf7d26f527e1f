using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Waypoint area the player walks into. It owns that area's zombies and stoppers, and its tag tells
/// other scripts how to treat it.
/// </summary>
public class NavPoint : MonoBehaviour
{

        /// <summary>
        /// A lista de Zombis que componen el área de destino
        /// </summary>
        [SerializeField]
        public List <Zombie> areaZombies;
        [SerializeField]
        public List <ZombieTrigger> stoppers;

        /// <summary>
        /// Define el limite de zombis que podrán estar activos a la vez dentro del punto de navegación
        /// </summary>
        public int simultaneousLimit;
        public int timeToComplete;

        private int currentActiveZombies;

        private void Awake () {

                // Area zombies start inactive. With an empty list, the stoppers are left as they
                // are.
                if (areaZombies.Count == 0)
                        return;

                // Los desactiva
                foreach (Zombie z in areaZombies) {
                        z.gameObject.SetActive (false);
                }

                ActivateStoppers (false);

        }

        // Use this for initialization
        private void Start () {
                
                // End-of-level points keep their tag and their timeToComplete.
                if (tag == "EndOfLevel")
                        return;
                
                        
                        
                // Nav point sin zombis, ya sea el punto por el que el jugador caera súbitamente o el final del nivel
                if (areaZombies.Count == 0) {
                         // Points without zombies become "NoEnemies". Others become "Untagged",
                         // except that "BossLocation" is kept.
                         tag = "NoEnemies";

                }
                else {

                        if (tag != "BossLocation") {
                                tag = "Untagged";
                        }

                        // Si no contiene ningún zombi (lo primero que hacemos es comprobar esto) no tiene sentido hacer nada
                        if (areaZombies.Count == 0)
                                return;
                
                        // Comprobar que el límite de zombis no esta mal puesto (si es 0 o mayor que el número de zombis)
                        if (simultaneousLimit < 1 || simultaneousLimit > areaZombies.Count) {
                                simultaneousLimit = 1;

                                // Si no hay zombis simplemente deja el valor a 0
                                simultaneousLimit = areaZombies.Count > 0 ? 1 : 0;
                                Debug.LogWarning ("Límite de zombies erróneo (" + name + "), máximo: " + areaZombies.Count + ".  Valor restablecido a 1");

                        }
                }
                
                
                // A boss location gets 300 seconds. Other points get 20 seconds per zombie, so 4
                // zombies give 80 and an empty point gives 0.
                if (tag == "BossLocation")
                        timeToComplete = 300;
                else
                        // 20 segundos por zombie
                        timeToComplete = areaZombies.Count * 20;
                
                // Determinar si es una escena de pruebas (ignora nav points)
                if (StageManager.instance.testStage) {
                        tag = "NoEnemies";
                }
                
        }


        private void OnTriggerEnter (Collider col) {

                // For an end-of-level point, any collider triggers the event, not only the player.
                if (tag == "EndOfLevel") {
                        EventManager.TriggerEvent ("EndOfLevel");
                        return;
                }

                if (col.tag == "Player") {
                        UpdateZombiesList ();
                        // The collider is disabled so arrival fires only once. "OnDestination"
                        // unlocks the fire button in GameUI.
                        GetComponent<BoxCollider> ().enabled = false;
                        EventManager.TriggerEvent ("OnDestination");
                        TimerCountdown.instance.GetNavPointInfo (this);

                }
                
        }

        private void OnTriggerExit (Collider col) {
                if (col.tag == "Player") {
                        // Stoppers are active only while the player is inside.
                        ActivateStoppers (false);
                }
        }

        private void UpdateZombiesList () {

                // Without a StageManager, the point is polled for every 0.2 s. Stoppers are not
                // activated on that path.
                if (StageManager.instance == null) {
                        StartCoroutine ("WaitForStageManager");
                }
                else {
                        ActivateStoppers (true);
                        StageManager.instance.RetrieveNavPoint (this);
                }
        }

        void ActivateStoppers (bool activar) {
                
                if (stoppers.Count > 0) {
                        foreach (ZombieTrigger z in stoppers) {
                                z.gameObject.SetActive (activar);
                        }
                }

        }

        IEnumerator WaitForStageManager () {
                while (StageManager.instance == null) {
                        yield return new WaitForSeconds (0.2f);
                }

                StageManager.instance.RetrieveNavPoint (this);
        }
        
}
