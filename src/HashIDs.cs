/*
 * Copies the attached Zombie's type and the Animator's parameter list on Awake, logging each
 * parameter.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
	public Zombie.ZombieType zHashType;
	public AnimatorControllerParameter[] paramsController;
	
	void Awake ()
	{
		zHashType = GetComponent<Zombie>().zType;
		paramsController = GetComponent<Animator>().parameters;
		
		foreach(AnimatorControllerParameter acp in paramsController)
		{
			Debug.Log("Parameter " + acp);
		}
	}
}
