/*
 * Inspector debug panel for PlayerPrefs. Each "execute" bool is a one-shot trigger: Update runs
 * its action and clears it on the same frame. The actions add coins, set every listed weapon's
 * acquired flag, write LastScene capped at 4, delete LastScene, or write an uncapped custom scene
 * value. When several triggers are set together they run in code order, so a clean runs after the
 * current-scene write but before the custom write.
 */
using UnityEngine;


public class CustomPlayerPrefs : MonoBehaviour
{
    [Header("Clean Scene Values")]
    public bool executeCleanScenes;

	[Header("Customized Scene Value")]
	public bool executeSceneValue;
	public int customScene;

	[Header("Coins")]
	public bool coinsAddExecuteNow;
	public int addPlayerCoins;
    
	[Header("Weapons")]
	public bool weaponsExecuteNow;
	public bool adquire;
	public Weapon[] weaponsList;
    

	[Header("Scenes")]
	public bool executeCurrentScene;
    public int currentScene;

	void Update ()
	{
		if (coinsAddExecuteNow)
        {
            ExecuteMoneyNow();
            coinsAddExecuteNow = false;
        }    

        if (weaponsExecuteNow)
        {
            ExecuteWeaponsNow();
            weaponsExecuteNow = false;
        }

        if (executeCurrentScene) {
            // Only values above 4 are capped: 6 is stored as 4, while negative values pass
            // through.
            if(currentScene > 4){           //  En la última escena no se guarda.
                currentScene = 4;
            }
            PlayerPrefs.SetInt("LastScene", currentScene);
            executeCurrentScene = false;
        }

        if(executeCleanScenes){
             PlayerPrefs.DeleteKey("LastScene");
            executeCleanScenes = false;
        }

		if (executeSceneValue) {            
            PlayerPrefs.SetInt("LastScene", customScene);           
            executeSceneValue = false;
        }

    }

    void ExecuteMoneyNow()
    {
        int tempMoney = 0;
        // A missing key counts as 0 coins, so the first add stores addPlayerCoins itself.
        tempMoney = PlayerPrefs.GetInt("PlayerCoins", 0);
        tempMoney += addPlayerCoins;
        PlayerPrefs.SetInt("PlayerCoins", tempMoney);
    }

    void ExecuteWeaponsNow()
    {        
        int tempAdquire = 0;
        tempAdquire = adquire ? 1 : 0;

        // Keys use the array index ("Arma_0", "Arma_1", …), while WeaponSelectionReader reads them
        // by weaponId, so the two match only when index and weaponId agree.
        for (int i = 0; i < weaponsList.Length; i++)
        {            
            weaponsList[i].adquired = adquire;
            PlayerPrefs.SetInt("Arma_" + i, tempAdquire);
        }
    }   

}
