/*
 * Handles the gravity button by touch: a touch that begins over "Gravity Button" plays its press
 * animation and a click sound, and any ending touch releases it. It needs a Player_Controller on
 * the same object for the audio source and clip.
 */
using UnityEngine;

public class Player_Buttons : MonoBehaviour {

	public Animator gravityBtn;
	private Player_Controller controlRef;

	Ray ray;
	RaycastHit hit;

	void Awake ()
	{
		controlRef = gameObject.GetComponent<Player_Controller>();
	}
	
	void Update () 
	{
		foreach (Touch touch in Input.touches)
		{
			// The ray comes from each touch's own position, so several fingers are checked
			// separately.
			ray = Camera.main.ScreenPointToRay(touch.position);

			//Detection button press:
			if(touch.phase == TouchPhase.Began)
			{
				if (Physics.Raycast (ray, out hit, 20.0f))
				{
					if(hit.transform.name == "Gravity Button")
						GravityBtn();
				}
			}

			//Detection button release:
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// Any finger lifting resets the button, even one that never pressed it.
				ResetButtons();
			}
		}
	}

	void GravityBtn()
	{
		gravityBtn.SetBool("Click", true);

		if(GameMananger.sounds == true)
			controlRef.audioSource.PlayOneShot(controlRef.deathMenuRef.buttonClickSound, controlRef.deathMenuRef.buttonClickSoundVolume);
	}

	void ResetButtons()
	{
		gravityBtn.SetBool("Click", false);
	}
}
