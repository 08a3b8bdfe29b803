/*
 * Turns touches into a pause toggle. While a touch is held, a raycast checks whether it is over
 * "PauseButton" and, if so, plays its press animation and remembers the hit. When the touch ends,
 * a remembered hit flips the pause state through GameMananger.timeScale and menuActive, and the
 * button state is cleared.
 */
using UnityEngine;
using System.Collections;

public class Menu_Button : MonoBehaviour {

	//Buttons
	public Animator pauseButton;

	// -- CONTROLS -- 
	private bool optionsMenuActive = false;
	private bool isTouching = false;

	Ray ray;
	RaycastHit hit;
	private string hitName = "";
	
	void Update () 
	{
		//For touch devices
		foreach (Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began)
			{
				isTouching = true;
			}
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				isTouching = false;
				
				//When a button-click has been released:
				if(hitName == "PauseButton")
				{
					// The toggle fires on release, and only if a press over the button was
					// recorded while touching.
					StartCoroutine(PauseBtn());
				}

				//Reset click
				ResetAllButtons();
			}
		}
		
		//Click on buttons:
		if(isTouching)
		{
			// The ray starts from Input.mousePosition rather than the touch's own position.
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 20.0f))
			{
				//Animate press
				if(hit.transform.name == "PauseButton")
				{
					pauseButton.SetBool("Click", true);
					hitName = hit.transform.name;
				}
			}
		}
	}
	
	IEnumerator PauseBtn()
	{
		// Pausing sets GameMananger.timeScale to 0, which freezes gameplay timers that multiply by
		// it, such as the hook countdown.
		optionsMenuActive = !optionsMenuActive;
		
		if(optionsMenuActive == true)
		{
			GameMananger.timeScale = 0.0f;
			GameMananger.menuActive = true;
		}
		else if(optionsMenuActive == false)
		{
			GameMananger.timeScale = 1.0f;
			GameMananger.menuActive = false;
		}
		
		// The state changes as soon as the coroutine starts; this yield only ends it at the
		// frame's end.
		yield return new WaitForEndOfFrame();
	}

	void ResetAllButtons()
	{
		pauseButton.SetBool("Click", false);
		// Clearing hitName stops a later release from toggling pause again without a new press on
		// the button.
		hitName = "";
	}
}
