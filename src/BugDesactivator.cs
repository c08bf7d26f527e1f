/*
 * Debug panel that shows or hides the "Zombies" layer on each of four cameras. Start switches
 * three toggles on and then wires each toggle's change event to SelectedToggle for its camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class BugDesactivator : MonoBehaviour
{
    public Toggle mainCamToggle;
    public Toggle weaponsCamToggle;
    public Toggle uiCamToggle;
    public Toggle introCamToggle;

    public Camera mainCam;
    public Camera uiCam;
    public Camera introCam;
    public Camera weaponsCam;

    int oldMask;
    int newMask;

    void Start()
    {
        // These are set before any listeners are added, so they change only the toggle display and
        // do not touch camera masks.
        weaponsCamToggle.isOn = true;
        uiCamToggle.isOn = true;
        introCamToggle.isOn = true;

        mainCamToggle.onValueChanged.AddListener(delegate {
            SelectedToggle(mainCam, mainCamToggle.isOn);
        });

        uiCamToggle.onValueChanged.AddListener(delegate {
            SelectedToggle(uiCam, uiCamToggle.isOn);
        });

        introCamToggle.onValueChanged.AddListener(delegate {
            SelectedToggle(introCam, introCamToggle.isOn);
        });

        weaponsCamToggle.onValueChanged.AddListener(delegate {
            SelectedToggle(weaponsCam, weaponsCamToggle.isOn);
        });
    }
    

    public void SelectedToggle(Camera cam, bool value)
    {
        if(value)
        {           
            // OR-ing sets only the Zombies bit and leaves every other layer in the mask as it was.
            cam.cullingMask |= 1 << LayerMask.NameToLayer("Zombies");
        }
        else
        {
            // AND-ing with the complement clears only the Zombies bit.
            cam.cullingMask &= ~(1 << LayerMask.NameToLayer("Zombies"));
        }
    }
}
