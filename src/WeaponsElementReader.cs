/*
 * Fills one store row from a Weapon asset and handles buying it. SetUpPanel is called by
 * WeaponsManager with the coin count. It reads ownership from the Arma_<id> preference, shows
 * either the price or the owned panel, and lights the stat toggles that Start collected. The buy
 * flow starts with AvailableWeapon, which opens the Agree panel only if the coins suffice.
 * AdquireWeapon then marks the row owned and runs Transaction, which saves the coins and the
 * ownership and refreshes StoreUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;


public class WeaponsElementReader : MonoBehaviour
{
    [Header("UI Elements")]
    public Text weaponName;
    public Image weaponImg;
    public Image coinsImg;
    public Text weaponPrice;
    public ToggleGroup precissionToggle;
    public ToggleGroup damageToggle;
    public ToggleGroup speedToggle;
    public GameObject adquiredPanel;
    public GameObject agreePanel;
    public Weapon thisElement;

    List <Toggle > precToggles;
    List <Toggle > damageToggles;
    List <Toggle > rangeToggles;

    [Header("Class Attributes")]
    public int weaponPrecission;
    public int weaponDamage;
    public float weaponRange;
    public int price;
    public int playerCoins;

    void Start ()
    {
        precToggles = precissionToggle.GetComponentsInChildren <Toggle > ().ToList ();
        damageToggles = damageToggle.GetComponentsInChildren <Toggle > ().ToList ();
        rangeToggles = speedToggle.GetComponentsInChildren <Toggle > ().ToList();

        agreePanel = transform.FindChild ("Agree").gameObject;
    }

    public void SetUpPanel (Weapon myWeapon , int _playerCoins)
    {

        // Weapon id 0 is saved as owned every time its row is set up, so its row never shows a
        // price.
        if (myWeapon.weaponId == 0)
        {
            PlayerPrefs.SetInt ("Arma_0" , 1);
        }

        thisElement = myWeapon;

        weaponName.text = myWeapon.weaponName;
        weaponImg.sprite = myWeapon.weaponImage;
        weaponPrecission = myWeapon.precission;
        weaponDamage = myWeapon.damage;
        weaponRange = myWeapon.range;

        myWeapon.adquired = (PlayerPrefs.GetInt ("Arma_" + myWeapon.weaponId , 0) == 1 ) ? true : false ;

        weaponPrice.text = (myWeapon.adquired) ? string.Empty : myWeapon.price.ToString ();
        coinsImg.enabled = (myWeapon.adquired) ? false : true;
        // The price turns red when it exceeds the coins passed in, or whenever coins are zero; a
        // price of 500 with 300 coins gives red.
        weaponPrice.color = (myWeapon.price > _playerCoins || _playerCoins == 0) ? Color.red : Color.white;

        price = myWeapon.price;
        playerCoins = _playerCoins;

        adquiredPanel.SetActive ( myWeapon.adquired );

        SetUpSliders ();

    }

    void SetUpSliders ()
    {   
        try
        {

            for ( int i = 0 ; i < precToggles.Count ; i ++ )
            {
                // Toggle i is on when (i+1)*10 is at most the stat, so a stat of 35 lights the
                // first three toggles and a stat of 100 lights ten.
                precToggles [i].isOn = ( (i + 1) * 10 <= weaponPrecission );
            }
            for ( int i = 0 ; i < damageToggles.Count ; i ++ )
            {
                damageToggles [i].isOn = ( (i + 1) * 10 <= weaponDamage );
            }
             for ( int i = 0 ; i < rangeToggles.Count ; i ++ )
            {
                rangeToggles [i].isOn = ( (i + 1) * 10 <= weaponRange );
            }
        }
        catch (System.Exception)
        {
            // Any exception while setting the toggles hides this whole row.
            gameObject.SetActive ( false );
        }

    }

    public void AvailableWeapon ()
    {
        // Coins are read again from preferences rather than taken from setup, so purchases made
        // since then are counted.
        playerCoins = PlayerPrefs.GetInt ("PlayerCoins" , 0);
        if (price > playerCoins)
        {
            return;
        }

        agreePanel.SetActive (true);
    }

    public void AdquireWeapon ()
    {
        // Por si acaso, que no creo que se puedan saltar el canvas
        // del boton de comprar, pero por si acaso se invoca en algún descuido.
        playerCoins = PlayerPrefs.GetInt ("PlayerCoins" , 0);
        if (price > playerCoins)
        {
            return;
        }
        // Cambiar el resto de elementos de la UI para que aparezca
        // propiedad del player.
        thisElement.adquired = true;
        weaponPrice.text = string.Empty;
        coinsImg.enabled = false;
        adquiredPanel.SetActive ( true );

        Transaction ();
    }

    public void Transaction ()
    {
        // This subtracts from whatever playerCoins holds; when the call comes through
        // AdquireWeapon, that is the value just reloaded from preferences.
        playerCoins -= price;
        PlayerPrefs.SetInt ( "PlayerCoins" , playerCoins );
        PlayerPrefs.SetInt ( "Arma_" + thisElement.weaponId , 1 );
        StoreUI.instance.UpdateDineros ();

    }
}
