/*
 * Fills the weapon-selection screen on Start. It marks weapon 0 as acquired in PlayerPrefs and
 * then passes gameWeapons[i] to readersOnScreen[i]. readersOnScreen must hold at least as many
 * entries as gameWeapons, or the indexing throws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponSelectionManager : MonoBehaviour
{  
	private static WeaponsManager m_instance = null;
	private static int m_referenceCount = 0;

	public static WeaponsManager Instance
	{
		get {return m_instance;}
		
	}

	[Header("Weapons")]
    public List<Weapon> gameWeapons;
    public List<Weapon> adquiredWeapons;
    public List<Weapon> notBuyedWeapons;
    public List<Weapon> weaponsOnScreen;
    public List<WeaponSelectionReader> readersOnScreen;     // Los que están en el screen

	[Header("Ventana Información Armas")]
	public GameObject weaponPanel;   	  

	void Start () 
	{				
        // This is written before the readers read their "Arma_" keys in SetUpPanel, so the first
        // weapon is stored as acquired.
        PlayerPrefs.SetInt("Arma_0", 1);       // Arma Inicial
        for(int i = 0; i < gameWeapons.Count; i++){
            readersOnScreen[i].SetUpPanel(gameWeapons[i]);
        }
    }
	
	
}
