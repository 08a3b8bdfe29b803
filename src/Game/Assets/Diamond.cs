/*
 * Reusable diamond pickup. SpawnDiamond resets the pickup state, animation and label and stores
 * the value. The DiamondPickup coroutine plays the pickup animation, adds the value to the run's
 * diamond count and shows a "+value" label, then deactivates the object after one second.
 */
using UnityEngine;
using System.Collections;

public class Diamond : MonoBehaviour {

	public Animator anim;
	public Animator textAnim;
	public TextMesh myTextMesh;

	public bool diamondPickedUp;

	public float diamondValue;

	public AudioSource audioSource;
	public AudioClip diamondPickupSound;
	public float diamondPickupSoundVolume;


	public void SpawnDiamond (float myDiamondValue) {

		diamondPickedUp = false;
		anim.SetBool ("Pickup", false);

		transform.position = new Vector3 (0f, 0f, 0f);

		diamondValue = myDiamondValue;

		myTextMesh.gameObject.SetActive (false);
	}


	public IEnumerator DiamondPickup () {

		anim.SetBool ("Pickup", true);

		// diamondPickedUp stops a second call from crediting the value again before the object is
		// deactivated, though the animation flag is still set.
		if (!diamondPickedUp) {

			if (GameMananger.sounds) {
				audioSource.PlayOneShot (diamondPickupSound, diamondPickupSoundVolume);
			}

			//Add to count and pickup
			GameMananger.curDiamonds += diamondValue;
			diamondPickedUp = true;

			myTextMesh.gameObject.SetActive (true);
			// F0 drops decimals, so a value of 25 shows as "+25".
			myTextMesh.text = "+" + (diamondValue).ToString("F0");
		}

		yield return new WaitForSeconds (1);

		gameObject.SetActive (false);
	}
}
