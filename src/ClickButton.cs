using UnityEngine;
using UnityEngine.Events;

public class ClickButton : MonoBehaviour {

  [System.Serializable]
  public class MyEventType : UnityEvent { }
  public MyEventType OnClick;

	// Use this for initialization
	void Start () {

	}

  public void CastClick() {
    OnClick.Invoke();
    }

	// Update is called once per frame
	void Update () {

  }

  void OnMouseDown() {
    CastClick();
  }
}
