/*
 * Game-over screen: the continue button and text start hidden and disabled and are enabled after 2
 * s. On Android and iOS an end-game video ad is requested at the same 2 s mark.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverManager : MonoBehaviour
{
    public GameObject textContinue;
	public Button btnContinue;
	// Use this for initialization
	void Start ()
	{
		btnContinue.interactable = false;       
		textContinue.SetActive(false);

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			Invoke ("ShowVideo", 2f);
		}
        Invoke ("MakeButtonInteractable", 2f);       
	}
	
    void ShowVideo()
    {
		Singletone<AdManager>.instance.mostrar_video_endgame(); 
    }

    void MakeButtonInteractable()
    {
		btnContinue.interactable = true;
        textContinue.SetActive(true);
    }


}
