/*
 * Fades out a UI image and can pulse its size in step. When enabled, it caches the child Image's
 * color and, if animateSize is set, the RectTransform size, then starts UpdateColor and,
 * optionally, UpdateSize. UpdateColor hides the image and disables this component when it ends,
 * which runs OnDisable and puts the size back. Dissapear is a separate blink-and-deactivate
 * sequence that OnEnable does not start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class BlinkingFX : MonoBehaviour {


  public bool animateSize;

  private Color originalColor;
  private Color currentColor;
  private Image myRenderer;
  private RectTransform myRectTransform;

  private Vector2 originalRTSize = Vector2.zero;
  private Vector2 finalRTSize = Vector2.zero;

  // Use this for initialization
  void OnEnable ()
  {
    myRenderer = GetComponentInChildren<Image>();
    originalColor = myRenderer.color;
    currentColor = originalColor;

    myRectTransform = GetComponent<RectTransform>();

    if(animateSize)
    {
      originalRTSize = myRectTransform.sizeDelta;
      // finalRTSize is 10 larger on each axis, so a 100x40 rect gives 110x50.
      finalRTSize = new Vector2(originalRTSize.x + 10, originalRTSize.y + 10);
    }

    StartCoroutine (UpdateColor());
    if(animateSize)
      StartCoroutine(UpdateSize());
  }

  void OnDisable()
  {
    if(animateSize)
    {
      //Return to original size
      myRectTransform.sizeDelta = originalRTSize;
    }
  }

    IEnumerator Dissapear()
    {
      bool blink = true;
      int blinkingTimes = 0;

        while (blink) {
        // Even counts show the image and odd counts hide it. The loop makes five 0.1 s passes,
        // counts 0 through 4, before the object is deactivated.
        myRenderer.enabled = blinkingTimes % 2 == 0 ? true : false;
        yield return new WaitForSeconds (0.1f);
        blinkingTimes++;

        if(blinkingTimes > 4)
        {
          blink = false;
        }

        }
        myRenderer.enabled = false;
        gameObject.SetActive (false);
    }

  IEnumerator UpdateColor ()
  {
    float t = 0.0f;
    float alpha = 0.0f;
    while(alpha < 0.9f)
    {
      t += Time.deltaTime;
      // Opacity reaches zero at 0.5 s, but the loop stops once alpha reaches 0.9, at about 0.45 s,
      // while opacity is still at most 0.1.
      alpha = (t / 0.5f);
      Color newColor = new Color (currentColor.r, currentColor.g, currentColor.b, 1.0f - (alpha));
      myRenderer.color = newColor;
      yield return new WaitForEndOfFrame();
    }

    myRenderer.enabled = false;
    myRenderer.color = originalColor;
    // Disabling the component triggers OnDisable, which restores the original size when
    // animateSize is set.
    this.enabled = false;
  }

  IEnumerator UpdateSize()
  {
    float t = 0.0f;
    float delta = 0.0f;

    Vector2 currentRTsize = originalRTSize;
    while(t < 0.15f)
    {
      t += Time.deltaTime;
      // The growth compounds, because each frame adds the running delta to the size already grown.
      // Frames add 5, 10, 15, and so on, so after three frames the rect is 30 larger per axis, and
      // the result depends on frame rate.
      delta += 5.0f;

      Vector2 newSize = new Vector2(currentRTsize.x + delta, currentRTsize.y + delta);
      myRectTransform.sizeDelta = newSize;
      currentRTsize = newSize;
      yield return new WaitForEndOfFrame();
    }

    delta = 0.0f;
    myRectTransform.sizeDelta = originalRTSize;
  }
}
