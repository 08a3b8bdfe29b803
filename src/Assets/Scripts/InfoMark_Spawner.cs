/*
 * Runs the tutorial's on-screen hints and the random tip popup. Each CompleteStage call acts only
 * once: it dims the finished stage's InfoObject in tutorialInfoList, raises the next one to full
 * opacity, records tutorialProgress and starts a popup coroutine on popupRef. Stage four hides all
 * four hints, grounds the player through controlRef and opens the death menu a second later.
 * SetTipsInfo spawns a new InfoObject above the player holding a random tip from tipsDatabaseRef.
 * tutorialInfoList must hold at least four entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfoMark_Spawner : MonoBehaviour {

	// REFERENCES -- -- 
	public Tips_Database tipsDatabaseRef;
	public PopupText popupRef;
	public DeathMenu deathMenuRef;
	public Player_Controller controlRef;
	public Spawner_Player spawnerRef;

	// -- SPAWN -- -- -- 
	public GameObject infoObj;
	public GameObject playerRef;
	public GameObject startPlatformRef;
	public GameObject firstHookRef;
	public GameObject firstPlatformRef;
	private string curTips = "";

	//Materials
	private float opacityPartly = 20.0f;

	//Completion
	private bool stage01Done = false;
	private bool stage02Done = false;
	private bool stage03Done = false;
	private bool stage04Done = false;
	private bool tutorialDone = false;

	public int tutorialProgress;
	[HideInInspector]
	public bool goalDone;

	public List<InfoObject> tutorialInfoList = new List<InfoObject>();

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so any index of tipsList can be picked; an
	/// empty list leaves no valid index.
	/// </summary>
	public void SetTipsInfo()
	{
		int rand = Random.Range(0, tipsDatabaseRef.tipsList.Count);
		curTips = tipsDatabaseRef.tipsList[rand].tips;

		//Set position in front of player.
		Vector3 objPos = new Vector3(playerRef.transform.position.x, playerRef.transform.position.y + 2.5f, 0);
		//Spawn the Info Object and move it to its new position..
		GameObject tipsObj = Instantiate(infoObj.gameObject, objPos, Quaternion.identity) as GameObject;
		InfoObject tipsInfo = tipsObj.gameObject.GetComponent<InfoObject>();
		tipsInfo.SetInfoText(curTips);
		tipsInfo.SetCommandText("Tips:");
		// SetOpacity takes a percentage, so 100 shows the tip at each part's full default opacity.
		tipsInfo.SetOpacity(100.0f);
	}

	/// <summary>
	/// The stage flag makes repeat calls do nothing, so the popup and progress change happen only
	/// on the first call.
	/// </summary>
	public void CompleteStage01()
	{
		if(stage01Done == false)
		{
			stage01Done = true;
			tutorialInfoList[0].SetOpacity(opacityPartly);
			tutorialInfoList[1].SetOpacity(100.0f);

			tutorialProgress = 1;

			StartCoroutine(popupRef.RunPopup("Stage 1 complete!"));
		}
	}
	public void CompleteStage02()
	{
		if(stage02Done == false)
		{
			stage02Done = true;
			tutorialInfoList[1].SetOpacity(opacityPartly);
			tutorialInfoList[2].SetOpacity(100.0f);

			tutorialProgress = 2;
			
			StartCoroutine(popupRef.RunPopup("Stage 2 complete!"));
		}
	}
	public void CompleteStage03()
	{
		if(stage03Done == false)
		{
			stage03Done = true;
			tutorialInfoList[2].SetOpacity(opacityPartly);
			tutorialInfoList[3].SetOpacity(100.0f);

			tutorialProgress = 3;
			
			StartCoroutine(popupRef.RunPopup("Stage 3 complete!"));
		}
	}
	/// <summary>
	/// Must be started with StartCoroutine; the death screen appears only after the one-second
	/// wait, which is measured in Unity's scaled time.
	/// </summary>
	public IEnumerator CompleteStage04()
	{
		if(stage04Done == false)
		{
			stage04Done = true;
			//Turn off existing info-objs
			tutorialInfoList[0].SetOpacity(0.0f);
			tutorialInfoList[1].SetOpacity(0.0f);
			tutorialInfoList[2].SetOpacity(0.0f);
			tutorialInfoList[3].SetOpacity(0.0f);
			
			tutorialProgress = 4;
			
			StartCoroutine(popupRef.RunPopup("Tutorial complete!"));

			// The player is grounded before the wait, so it stops while the popup shows.
			controlRef.ChangeStateToGrounded();
			yield return new WaitForSeconds(1.0f);
			deathMenuRef.ActivateDeathScreen();
		}
	}
}
