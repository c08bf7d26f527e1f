/*
 * Shows one mission card. MissionManager passes in a Mission through SetIdMission, which copies
 * its texts and sprites into the labels and images, while id -1 hides the card. The child Button
 * reports the card's Mission to MissionUI when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionElementReader : MonoBehaviour {

  public Mission thisMission;

  public Text lblName;
  public Text lblDesc;
  public Text lblRew;

  public Image imgMission;
  public Image imgRewIcon;

  private Button thisMissionButton;

  private string mName;
  private string mDesc;
  private int mType;
  private int mRew;
  private Sprite mImage;
  private Sprite rewIcon;

  private int idElementR;
  public int idElement
  {
    get{return idElementR;}
    private set{idElementR = value;}
  }

  void OnEnable()
  {
    thisMissionButton = GetComponentInChildren<Button>();
    if(thisMissionButton == null)
    {
      // Before SetIdMission has run, idElement still holds its default of 0.
      Debug.LogWarning("Mission panel " + idElement + " not ButtonPlay set -> Disabled");
      return;
    }
    // Removing the listener before adding it keeps repeated enables from registering the handler
    // twice and selecting the mission more than once.
    thisMissionButton.onClick.RemoveListener( MissionSelectedEvent );
    thisMissionButton.onClick.AddListener( MissionSelectedEvent );
  }

  public void SetIdMission(int _idE, Mission _mis)
  {
    idElement = _idE;
    // An id of -1 means there was no pending mission, and in that case _mis may be null and is
    // never read.
    if(idElement == -1)
    {
      Deactivate();
    }
    else
    {
      mName = _mis.name;
      mDesc = _mis.description;
      mType = (int)_mis.missionType;
      mRew = _mis.reward;
      mImage = _mis.missionImage;
      rewIcon = _mis.rewardIcon;
      thisMission = _mis;
      SetUpMissionPanel();        
    }       
  }

  private void SetUpMissionPanel()
  {
    lblName.text = mName;
    lblDesc.text = mDesc;
    lblRew.text = mRew.ToString();
    imgMission.sprite = mImage;
    imgRewIcon.sprite = rewIcon;
  }

  public void Deactivate()
  {
    gameObject.SetActive(false);
  }

  /********************************
    Eventos
  ********************************/
  public void MissionSelectedEvent()
  {
    // The asset itself is passed on, so MissionUI and MissionSpawner work on the same Mission
    // whose state fields get updated.
    MissionUI.instance.SetMissionSelected(thisMission);
  }
  /********************************/  
}
