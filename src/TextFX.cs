/*
 * Reveals a title after a delay, either by typing it one letter at a time or by fading its alpha
 * up to opaque. Start picks exactly one effect, with typing taking priority, and schedules it
 * through Invoke. The typing path also fires a shake event and shows the two buttons once the text
 * is complete.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextFX: MonoBehaviour {
  public Text title;
  public GameObject btnEnglish;
  public GameObject btnOptions;
  [Header("Alpha to Opaque FX")]
  public bool fadingFX = false;
  [Header("Typing FX")]
  public bool typingFX = true;
  public string finalText = string.Empty;
  public float delayTyping = 1.9f;
  public float delayFading = 2.5f;

  // Use this for initialization
  void Start () {
    title = GetComponent<Text>();
    if (typingFX) {
      fadingFX = false;
    } else {
      typingFX = false;
      fadingFX = true;
    }
    if(title == null) {
      enabled = false;
    }
    if (typingFX) {
      Invoke("TypingTitle", delayTyping);
    } else {
      Invoke("FadingTitle", delayFading);
    }
  }
  // Invoke the coroutine effect
  void TypingTitle() {
    EventManager.TriggerEvent("ShakeEvent");
    StartCoroutine("Typing");
  }
  // Typing effect, adding a string letter by time
  IEnumerator Typing() {
    string curStr = string.Empty;
    title.text = string.Empty;
    for (int i = 0; i < finalText.Length; i++) {
      // At 0.1 seconds per letter, a 20-letter finalText takes about 2 seconds after the delay
      // before the buttons appear.
      curStr = finalText.Substring(i, 1);
      title.text = title.text + curStr;
      yield return new WaitForSeconds(0.1f);
    }
    btnEnglish.SetActive(true);
    btnOptions.SetActive(true);
  }
  // Invoke the coroutine
  void FadingTitle() {
    StartCoroutine("FadeAlpha");
  }
  // Coroutine to change the alpha value of an opaque object
  IEnumerator FadeAlpha() {
    float startAlpha = title.color.a;
    // t advances by frame time, so the fade lasts about one second, and the last step may leave
    // the alpha just below 1.
    for (float t = 0.0f; t < 1.0f; t += Time.deltaTime) {
      Color newColor = new Color(title.color.r, title.color.g, title.color.b, Mathf.Lerp(startAlpha, 1.0f, t));
      title.color = newColor;
      yield return null;
    }
  }
}//clase
