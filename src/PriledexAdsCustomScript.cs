/*
 * Shows a downloaded banner image and an interstitial image chosen by screen orientation, and
 * opens a target link when either one is clicked. Start runs Init, which sets the orientation,
 * copies the image and target URLs from the AdManager singleton unless testing is on, and starts
 * the interstitial download as a coroutine. isLoaded is set as soon as that coroutine starts, and
 * Update copies it to the AdManager on every frame outside testing mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PriledexAdsCustomScript : MonoBehaviour {

  [Header("Testing")]
  public bool testing;
  public bool testBanner;
  public bool testInterstitial;
  [Header("GameObjects")]
  public GameObject bannerObj;
  public GameObject interstitialObjPortrait;
  public GameObject interstitialObjLandscape;
  [Header("Images")]
  public Image banner;
  public Image interstitialPortrait;
  public Image interstitialLandscape;
  [Header("Image urls")]
  public string urlBannerImg = string.Empty;
  public string urlInsterstitialImg = string.Empty;
  [Header("Target urls")]
  public string urlBannerTarget = string.Empty;
  public string urlInsterstitialTarget = string.Empty;
  public orientations orientation;
  public bool isLoaded = false;

  // Use this for initialization
  void Start () {
    Init();
  }
  // Update is called once per frame
  void Update () {
	if(testing == false) {
    Singletone<AdManager>.instance.altivads_is_ready = isLoaded;
	}
    // Each test flag is cleared before its action runs, so ticking it in the Inspector fires the
    // action once.
    if (testBanner == true) {
      testBanner = false;
      LoadBanner();
    }
    if (testInterstitial == true) {
      testInterstitial = false;
      ShowInterstitial();
    }
    if (Input.GetKeyDown(KeyCode.Escape)) {
      CloseInterstitial();
    }
  }

  void Init() {
    SetOrientation();
    GetTargets();
    LoadInterstitial();
    // The download is still running at this point, so this flag only means the load has begun, and
    // a show call may display an Image that has no new sprite yet.
    isLoaded = true;
  }
  // Get Urls from imgs and targets of banner and interstitial
  void GetTargets() {
    // In testing mode, the URLs typed in the Inspector are kept.
    if(testing)
      return;
    urlBannerTarget = Singletone<AdManager>.instance.AltivAds_Banner_Target;
    urlInsterstitialTarget = Singletone<AdManager>.instance.AltivAds_Interstitial_Target;
    urlBannerImg = Singletone<AdManager>.instance.AltivAds_Banner_Img;
    urlInsterstitialImg = Singletone<AdManager>.instance.AltivAds_Interstitial_Img;
  }
  // Download img and assign it to a target object
  IEnumerator DownloadImg(string url, Image img) {
    // An empty URL or a failed connection check skips the download and leaves the Image's current
    // sprite unchanged.
    if (url != string.Empty && CheckConnection.CheckForInternetConnection()) {
      WWW www = new WWW(url);
      yield return (www);
      yield return new WaitForEndOfFrame();
      // The rect covers the whole texture, so a 720x1280 texture gives Rect(0, 0, 720, 1280), and
      // the zero pivot anchors the sprite at its bottom-left corner.
      if (www.progress == 1 && www.texture != null) {
        Sprite spr = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
        img.sprite = spr;
      }
    }
    yield return new WaitForEndOfFrame();
  }

  // Orientation of device
  void SetOrientation() {
    // A square screen counts as landscape, because only a height strictly greater than the width
    // selects portrait.
    if (Screen.height > Screen.width) {
      orientation = orientations.Portrait;
    } else {
      orientation = orientations.Landscape;
    }
  }

  // interstitial load interstitial img once time
  public void LoadInterstitial() {
    if (orientation == orientations.Portrait) {
      StartCoroutine(DownloadImg(urlInsterstitialImg, interstitialPortrait));
    } else {
      StartCoroutine(DownloadImg(urlInsterstitialImg, interstitialLandscape));
    }

  }

  // show interstitial
  public void ShowInterstitial() {
    if (isLoaded) {
      if (orientation == orientations.Portrait) {
        interstitialObjPortrait.SetActive(true);
      } else {
        interstitialObjLandscape.SetActive(true);
      }
    } else {
      // Before Init has run, a show call only starts the download, so ShowInterstitial must be
      // called again to display the ad.
      LoadInterstitial();
    }

  }

  // hide interstitial
  public void CloseInterstitial() {
    if (orientation == orientations.Portrait) {
      interstitialObjPortrait.SetActive(false);
    } else {
      interstitialObjLandscape.SetActive(false);
    }
    Debug.Log("Close Ad");
  }

  // interstitial click
  public void ClickInterstitial() {
    Debug.Log("Click interstitial");
    if (testing) {
      Application.OpenURL(urlInsterstitialTarget);
    } else {
      string url = string.Empty;
      url = "https://play.google.com/store/apps/developer?id=Mitato";
      // An empty target falls back to the fixed store page, while testing mode opens the Inspector
      // target as it is.
      if (urlInsterstitialTarget != string.Empty) {
        url = urlInsterstitialTarget;
      }
      Application.OpenURL(url);
    }
  }

  //banner
  /// banner
  public void LoadBanner() {
    bannerObj.SetActive(true);
    StartCoroutine(DownloadImg(urlBannerImg, banner));
  }

  public void ShowBanner() {
    bannerObj.SetActive(true);
  }

  public void HideBanner() {
    bannerObj.SetActive(false);
  }

  public void ClickBanner() {
    Debug.Log("Click banner");
    if (testing) {
      Application.OpenURL(urlBannerTarget);
    } else {
      string url = string.Empty;
      url = "https://play.google.com/store/apps/developer?id=Mitato";
      if (urlBannerTarget != string.Empty) {
        url = urlBannerTarget;
      }
      Application.OpenURL(url);
    }
  }

  // type of orientations
  public enum orientations { Portrait, Landscape };
}
