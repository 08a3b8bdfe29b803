/*
 * Loads or creates save data at startup, optionally wiping PlayerPrefs first, then derives unlock
 * flags from playerLevel and counts owned characters.
 */
using UnityEngine;
using UnityEngine.UI;


public class ThisLoadsFirst : MonoBehaviour {

	public bool ResetAll;
	private void Awake()
	{
		if(ResetAll == true)
		{
			PlayerPrefs.DeleteAll();
		}
		LoadGame();
	}

	private void LoadGame()
	{
		// A missing key or a value of 1 sets up fresh save files, 0 loads stats, and any other
		// value does neither.
		if(PlayerPrefs.HasKey("FirstLoad"))
		{
			if(PlayerPrefs.GetInt("FirstLoad") == 1)
			{
				GameMananger.firstLoad = 0;
				SaveLoad.SetupSaveFiles();
			}
			else if(PlayerPrefs.GetInt("FirstLoad") == 0)
			{
				SaveLoad.LoadStats();
			}
		}
		else if(!PlayerPrefs.HasKey("FirstLoad"))
		{
			GameMananger.firstLoad = 0;
			SaveLoad.SetupSaveFiles();
		}
		if(GameMananger.playerLevel >= 3)
		{
			GameMananger.shopUnlocked = true;
		}
		if(GameMananger.playerLevel >= 5)
		{
			GameMananger.upgradesUnlocked = true;
		}
		int charactersOwned = 0;
		for (int i = 0; i < GameMananger.charUnlocks.Length; i++) 
		{
			if(GameMananger.charUnlocks[i])
			{
				charactersOwned++;
			}
		}
		GameMananger.charactersOwned = charactersOwned;
	}
}
