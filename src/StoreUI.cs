/*
 * Shows the coin total saved under PlayerCoins and sends the menu button back to MainMenu; the
 * static instance lets purchase code refresh the total through UpdateDineros.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreUI : MonoBehaviour 
{
    public GameObject loadingPanel;
    public Text dineros;
    public static StoreUI instance;
    public Button menuButton;

    void Awake ()
    {
        instance = this;
        menuButton.onClick.AddListener ( ()=> { NavigationButton ( menuButton.gameObject); });
    }

    void Start ()
    {
        dineros.text = PlayerPrefs.GetInt ("PlayerCoins" , 0).ToString ();

    }

    void NavigationButton ( GameObject btn )
    {
        // Only a button whose object is named BtnMenu acts, and the loading panel is shown before
        // the scene load starts.
        if ( btn.name == "BtnMenu" )
        {
            loadingPanel.SetActive (true);
            UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
            Singletone<AdManager>.instance.mostrar_interstitial ();
        }
    }

    public void UpdateDineros ()
    {
        dineros.text = PlayerPrefs.GetInt ("PlayerCoins" , 0).ToString ();
    }
}
