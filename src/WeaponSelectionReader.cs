/*
 * One weapon card on the selection screen. SetUpPanel copies the weapon's name, image and stats,
 * lights the stat toggles in steps of 10, and reads the weapon's acquired flag from PlayerPrefs.
 * It hides the locked overlay when the weapon is acquired or its id is 0. WeaponSelected raises
 * the weapon-selected event, which FireArms uses to show the matching model, and shows this card's
 * selected panel.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;


public class WeaponSelectionReader : MonoBehaviour 
{
    [Header("UI Elements")]
    public int weaponId;
    public Text weaponName;
    public Image weaponImg;
    public ToggleGroup precissionToggle;
    public ToggleGroup damageToggle;
    public ToggleGroup speedToggle;
    public GameObject selectedPanel;
    public GameObject lockedPanel;
    public Weapon thisElement;     // GO que contiene el script que reciben las armas.

    private List<Toggle> precToggles;
    private List<Toggle> damageToggles;
    private List<Toggle> rangeToggles;
    
    [Header("Class Attributes")]
    public int weaponPrecission;
    public int weaponDamage;
    public float weaponRange;

    void Start()
    {
        // Replaces any inspector value with the child named "Locked".
        lockedPanel = transform.FindChild("Locked").gameObject;
    }

   

    public void SetUpPanel(Weapon myWeapon)
    {
        thisElement = myWeapon;
        weaponId = thisElement.weaponId;
        weaponName.text = myWeapon.weaponName;
        weaponImg.sprite = myWeapon.weaponImage;
        weaponPrecission = myWeapon.precission;
        weaponDamage = myWeapon.damage;
        weaponRange = myWeapon.range;
       
        SetUpSliders();

        // Only a stored 1 counts as acquired: a missing key or any other value sets the weapon's
        // flag to false.
        myWeapon.adquired = PlayerPrefs.GetInt("Arma_" + weaponId, 0) == 1 ? true : false;        
        // Weapon 0 is unlocked whatever its stored flag says, and the overlay is only ever hidden
        // here, never shown again.
        if(myWeapon.adquired || weaponId == 0){         // El arma inicial no tiene el game-object.
            lockedPanel.SetActive(false);
        }  
    }

    void SetUpSliders()
    {        
        precToggles = precissionToggle.GetComponentsInChildren<Toggle>().ToList();
        damageToggles = damageToggle.GetComponentsInChildren<Toggle>().ToList();
        // The range toggles come from the group named speedToggle and are compared against
        // weaponRange.
        rangeToggles = speedToggle.GetComponentsInChildren<Toggle>().ToList();

        for(int i = 0; i < precToggles.Count; i++){
            // Toggle i is on when (i + 1) × 10 ≤ the stat, so a precision of 35 turns on the first
            // three toggles (10, 20, 30) and leaves the fourth (40) off, and a stat of 0 turns all
            // of them off.
            precToggles[i].isOn = ((i + 1) * 10) <= weaponPrecission;
        }

        for(int i = 0; i < damageToggles.Count; i++){
            damageToggles[i].isOn = ((i + 1) * 10) <= weaponDamage;
        }

        for(int i = 0; i < rangeToggles.Count; i++){
            rangeToggles[i].isOn = ((i + 1) * 10) <= weaponRange;
        }

    }

     public void WeaponSelected()
     {
         EventManager.OnWeaponSelectedEvent(thisElement);
         // The selected panel is only switched on here and is not hidden on other cards.
         selectedPanel.SetActive(true);
         
     }
    
    
	
}
