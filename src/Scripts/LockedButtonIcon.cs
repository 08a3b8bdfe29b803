/*
 * Shows a menu button as locked or unlocked from GameMananger's shop and upgrade flags, and can
 * mark it unlocked with optional rays.
 */
using UnityEngine;

public class LockedButtonIcon : MonoBehaviour {

	public Sprite[] mySprites;
	public SpriteRenderer myRenderer;
	public string myName;
	public GameObject unlockRays;

	void Awake()
	{
		// Setup runs half a second after Awake, so the sprite reflects the flags as they stand by
		// then.
		Invoke("Setup", 0.5f);
	}

	void Setup()
	{
		if(myName == "Shop")
		{
			if(GameMananger.shopUnlocked == true)
				SetStatus(0, false);
			else
				SetStatus(1, false);
		}

		if(myName == "Upgrades")
		{
			if(GameMananger.upgradesUnlocked == true)
				SetStatus(0, false);
			else
				SetStatus(1, false);
		}
	}

	/// <summary>
	/// status indexes mySprites: 0 is the unlocked look and also sets the matching GameMananger
	/// flag; 1 only swaps the sprite and never clears a flag.
	/// </summary>
	public void SetStatus(int status, bool useRays)
	{
		myRenderer.sprite = mySprites[status];

		if(status == 0)
		{
			if(useRays == true)
				SetUnlockRays(true);

			if(myName == "Shop")
				GameMananger.shopUnlocked = true;
			else if(myName == "Upgrades")
				GameMananger.upgradesUnlocked = true;
		}
	}

	public void SetUnlockRays(bool raysActive)
	{
		if(raysActive == true)
		{
			unlockRays.SetActive(true);
		}
		else if(raysActive == false)
		{
			unlockRays.SetActive(false);
		}
	}
}
