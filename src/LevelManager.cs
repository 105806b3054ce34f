/*
 * On Start, shows the LevelList entry at SelectedLevel minus one when at most 16; otherwise loads
 * Env.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public GameObject[] LevelList;

	int curLevel = LevelController.SelectedLevel -1;

	void Start()
	{
		InitLevel();
	}

	void InitLevel()
	{
		if(curLevel <= 16)
		{
			LevelList[curLevel].SetActive(true);
		}
		else
			Application.LoadLevel("Env");
	}
	
	void Update()
	{
		
	}
}
