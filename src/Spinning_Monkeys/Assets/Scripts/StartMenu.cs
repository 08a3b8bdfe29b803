/*
 * Drives a start menu of three 3D buttons by touch while GameMananger.menuActive is set. While any
 * touch is held, each frame raycasts up to 20 units from the main camera through
 * Input.mousePosition, sets the hit button's Animator Click flag and remembers its name. When a
 * touch ends or is cancelled, that name picks the action and every button resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartMenu : MonoBehaviour {

	public GameGUI gameGuiRef;
	public Animator startMenuAnim;

	public Animator playBtn;
	public Animator charBtn;
	public Animator optionsBtn;
	private bool isTouching;
	private Ray ray;
	private RaycastHit hit;
	private string hitName;

	private void Awake()
	{
		startMenuAnim = gameObject.GetComponent<Animator>();
	}

	private void Update()
	{
		if(GameMananger.menuActive)
		{
			//START - Input Checker
			foreach (Touch touch in Input.touches) 
			{
				if(touch.phase == TouchPhase.Began)
				{
					isTouching = true;
				}
				// ResetAllButtons clears hitName, so releasing a touch acts at most once.
				if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
				{
					isTouching = false;
					//ActivateButtonByName
					if(hitName == "Play_Btn_Start")
					{
						StartCoroutine(PlayBtn());
					}
					else if(hitName == "Char_Btn_Start")
					{
						CharBtn();
					}
					else if(hitName == "Options_Btn_Start")
					{
						OptionsBtn();
					}
					ResetAllButtons();

				}
			}
			if(isTouching)
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				Debug.DrawRay(ray.origin, ray.direction);

				if(Physics.Raycast(ray, out hit, 20.0f))
				{
					if(hit.transform.name == "Play_Btn_Start")
					{

						playBtn.SetBool("Click", true);
						optionsBtn.SetBool("Click", false);
						charBtn.SetBool("Click", false);
						hitName = hit.transform.name;
					}
					else if(hit.transform.name == "Char_Btn_Start")
					{

						charBtn.SetBool("Click", true);
						playBtn.SetBool("Click", false);
						optionsBtn.SetBool("Click", false);
						hitName = hit.transform.name;
					}
					else if(hit.transform.name == "Options_Btn_Start")
					{
						
						optionsBtn.SetBool("Click", true);
						playBtn.SetBool("Click", false);
						charBtn.SetBool("Click", false);	
						hitName = hit.transform.name;
					}
				}
				else
				{
					// A raycast miss also clears hitName, so lifting the finger away from the
					// buttons triggers nothing.
					ResetAllButtons();
				}
			}
		}
	}

	/// <summary>
	/// Plays the menu's Remove animation and waits half a second before resetting the player and
	/// showing the game GUI.
	/// </summary>
	private IEnumerator PlayBtn()
	{
		startMenuAnim.SetBool("Remove", true);
		yield return new WaitForSeconds(0.5f);
		GameMananger.ResetPlayer();
		gameGuiRef.RevealGUI();
	}
	private void CharBtn()
	{

	}
	private void OptionsBtn()
	{

	}
	private void ResetAllButtons()
	{
		optionsBtn.SetBool("Click", false);
		playBtn.SetBool("Click", false);
		charBtn.SetBool("Click", false);	
		hitName = string.Empty;
	}
}
