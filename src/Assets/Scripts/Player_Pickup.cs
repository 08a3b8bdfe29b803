/*
 * Handles the player's trigger contacts, matching each collider by tag or name. Coins and diamonds
 * start their own pickup coroutines, and platform triggers count a landing outside the tutorial or
 * start a delayed grounded check inside it. A named box ends the tutorial, and the death wall
 * knocks the player back. The checks are separate ifs, so one collider that matches several of
 * them runs each matching branch.
 */
using UnityEngine;
using System.Collections;

public class Player_Pickup : MonoBehaviour {

	public Player_Controller controlRef;
	private DeathWall deathWallRef;
	private GameObject curCol;

	private void Awake() 
	{
		deathWallRef = GameObject.Find ("DeathWall").GetComponent<DeathWall> ();
	}

	private void OnTriggerEnter (Collider col) 
	{
		if (col.transform.tag == "Coin") {

			StartCoroutine(col.gameObject.GetComponent<Coin>().CoinPickup());

			//tutorial stuff
			if (GameMananger.tutorial) {
				controlRef.PickupTutorialCoin();
			}
		}

		if (col.transform.tag == "Diamond") {
			StartCoroutine(col.gameObject.GetComponent<Diamond>().DiamondPickup());
		}

		if (col.transform.tag == "PlatformTrigger") {

			curCol = col.gameObject;

			// In the tutorial the start platform's trigger is ignored. Outside it, every platform
			// trigger counts once and is then disabled, so it cannot be counted again.
			if (GameMananger.tutorial && col.transform.name != "PlatformTrigger_Start") {
				StartCoroutine(PlatformTrigger());
			} else if (!GameMananger.tutorial) {
				GameMananger.curPlatformsLandedOn++;
				curCol.gameObject.SetActive(false);
			}
		}

		//tutorial done
		if (col.transform.name == "CompleteTutorialBox" && GameMananger.tutorial) {
			controlRef.ChangeStateToGrounded();
			GameMananger.tutorialJustCompleted = true;
			StartCoroutine( controlRef.deathMenuRef.ActivateDeathScreen () );
		}

		if (col.transform.tag == "DeathWall") {
			controlRef.collisionsRef.HitDeathWall (deathWallRef.hitPower);
			StartCoroutine(deathWallRef.ShortStop());
		}
	}
	
	/// <summary>
	/// myCol keeps the collider from the moment the trigger was hit, because a later trigger can
	/// overwrite curCol during the half-second wait. If the player is grounded after the wait and
	/// the trigger is named exactly "PlatformTrigger", the tutorial stops waiting, records the
	/// platform position and hides the trigger. If the player is not grounded, curCol and
	/// menuActive are cleared so a new trigger can start again.
	/// </summary>
	private IEnumerator PlatformTrigger () {

		GameObject myCol = curCol;
		GameMananger.menuActive = true;

		yield return new WaitForSeconds (0.5f);

		if (controlRef.infoRef.curState == Player_Info.States.Grounded) {
			if (myCol.gameObject.transform.name == "PlatformTrigger") {
						GameMananger.tutWaitForPlayer = false;
						GameMananger.menuActive = true;
						GameMananger.prevPlatformPos = myCol.transform.position;
						myCol.gameObject.SetActive (false);
				}
		} else {
			//allow another trigger to occur
			curCol = null;
			GameMananger.menuActive = false;
		}


	}

}
