/*
 * Pairs the scene's store rows with the weapon list at startup. Start finds every
 * WeaponsElementReader and hands out weapons in list order to rows not named Nombre. Rows left
 * over once the weapons run out are hidden, and Show then activates each data row that received a
 * weapon.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WeaponsManager : MonoBehaviour
{
    static WeaponsManager m_instance;

    [Header("Weapons")]
    public List <Weapon > gameWeapons;
    public List <Weapon > adquiredWeapons;
    public List <Weapon > notBuyedWeapons;
    public List <Weapon > weaponsOnScreen;
    public List <WeaponsElementReader > readersOnScreen;

    [Header("Ventana Información Armas")]
    public GameObject weaponPanel;
    public int playerCoins;

    static int m_referenceCount = 0;

    public static WeaponsManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Start ()
    {   
        m_instance = this;
        playerCoins = PlayerPrefs.GetInt ("PlayerCoins" , 0);

        readersOnScreen = FindObjectsOfType <WeaponsElementReader > ().ToList ();

        int readers = readersOnScreen.Count;
        int weaponsAvaiable = gameWeapons.Count;

        int getMinor = ( readers > weaponsAvaiable ) ? weaponsAvaiable : readers;

        int k = 0;

        // With no rows or no weapons, nothing is set up and Show is not called.
        if (readers == 0 || weaponsAvaiable == 0)
        {
            return;
        }


        // k advances only on data rows, so header rows consume no weapon; once k reaches the
        // weapon count, every later row found, header rows included, is hidden.
        foreach (WeaponsElementReader wer in readersOnScreen)
        {
            if ( k >= gameWeapons.Count )
            {
                wer.gameObject.SetActive ( false );
                continue;
            }

            // Las capas de cabecera no reciben datos
            if ( wer.name != "Nombre")
            {
                wer.SetUpPanel (gameWeapons [k] , playerCoins);
                k ++;
            }

        }

        // Funcion para poner todos paneles listos y los que faltan desactivados
        Show ();
    }

    void Show ()
    {
        foreach (WeaponsElementReader wer in readersOnScreen)
        {
            if (wer.name != "Nombre" && wer.thisElement != null)
            {
                wer.gameObject.SetActive (true);
            }
        }
    }

}
