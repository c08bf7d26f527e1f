/*
 * Each time the object is enabled, its Image is made fully opaque and then faded out over
 * timeToComplete seconds, after which the object deactivates itself, so enabling it again replays
 * the fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeAlphaPanel : MonoBehaviour {

  private Image backTitle;
  private Color backTitleColor;
  private Color originalColor;

  [Range(0.25f, 1.0f)]
  public float timeToComplete = 0.25f;

  // Use this for initialization
  void OnEnable ()
  {
    timeToComplete = timeToComplete < 0.25f ? 0.25f : timeToComplete; //Mandatory time to fade out
    backTitle = GetComponent<Image>();
    backTitleColor = backTitle.color;
    backTitleColor.a = 1.0f;
    backTitle.color = backTitleColor;
    StartCoroutine ("UpdateColor");
  }
  IEnumerator UpdateColor ()
  {
    float t = 0.0f;
    float alpha = 0.0f;
    while(alpha < 0.9f)
    {
      t += Time.deltaTime;
      // The loop ends at alpha 0.9. With timeToComplete at 0.25 that takes about 0.225 s, leaving
      // opacity at most 0.1 before deactivation.
      alpha = (t / timeToComplete);
      Color newColor = new Color (backTitleColor.r, backTitleColor.g, backTitleColor.b, 1.0f - (alpha));
      backTitle.color = newColor;
      yield return new WaitForEndOfFrame();
    }
    
    gameObject.SetActive(false);
  }
  void SetGameObjectOff()
  {
    backTitle.color = originalColor;
    gameObject.SetActive(false);    
  }
}
