using UnityEngine;
using UnityEngine.UI;

public class TimerCountdown : MonoBehaviour {
  // Singleton
  public static TimerCountdown instance;
  public int currentTime;
  public float currentRealTime;
  private int timeToComplete;
  private Text timeDisplay;

  // Use this for initialization
  void Awake () {
   instance = this;
   timeDisplay = GetComponent<Text>();
  }
// Cuenta el tiempo hacia arriba
 public void StartChronometer() {
   CancelInvoke();
   InvokeRepeating("TimeIncrease", 1, 1);
 }
// Establece el contador en cuenta regresiva
 public void StartCountdown() {
   CancelInvoke();
   InvokeRepeating("TimeDecrease", 1, 1);
 }
// Reestablece el contador a 0
 void ResetTimer(){
   currentTime = 0;
   timeToComplete = 0;
 }
 // Aumenta el contador
 void TimeIncrease(){
   currentTime++;
   timeDisplay.text = string.Format("{0:D1}", currentTime);
 }
 // Disminuye el contador
 void TimeDecrease(){
   currentTime++;
  timeDisplay.text = string.Format("{0:D1}", timeToComplete - currentTime) ;
   if((timeToComplete - currentTime) <= 0)
   {
     GameUI.instance.TimeOut();
     timeDisplay.text = "0";
   }
 }
 // Metodo para recuperar la informacion de cada punto de navegacion
 public void GetNavPointInfo(NavPoint nav) {
   ResetTimer();
   timeToComplete = nav.timeToComplete;
   StartCountdown();
 }
}//fin de la clase
