/*
 * Runs the revive offer after the player dies. RunRevivePopup marks the revive as used, shows the
 * prices in red or white by affordability, opens the popup animation and starts ProgressCountdown.
 * While the countdown runs, Update turns touches on the diamond or coin button into a purchase: it
 * deducts the price, saves, plays the revive animation and stops the countdown. If the bar empties
 * first, the player is marked alive and the menu closes. The remaining public methods are not
 * called from this class.
 */
using UnityEngine;
using System.Collections;

public class Revive : MonoBehaviour {

	public Player_Controller controlRef;
	public Animator reviveAnim;
	public TextMesh diamondPriceText;
	public TextMesh coinPriceText;
	public TextMesh countDownText;
	public TextMesh infoText;
	public GameObject progressBarRevealer;
	private float progressionTimeFast = 1.3f;
	private float progressionTimeSlow = 2.0f;
	private bool countdownIsRunning;

	public float countDownNumber = 3;

	private float diamondPrice = 4;
	private float coinPrice = 500;
	public TextMesh subtractInfoText;
	public SpriteRenderer subtractCoinObj;
	public SpriteRenderer subtractDiamondObj;
	public Revive_OpacityController opacityControllerRef;
	public Animator subtractAnim;

	private Ray ray = new Ray ();
	private RaycastHit hit = new RaycastHit ();

	private void Update() 
	{			
		if (countdownIsRunning) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == UnityEngine.TouchPhase.Began) {
					ray = Camera.main.ScreenPointToRay (touch.position);
					// Only colliders within 20 units along the touch ray count, matched by object
					// name.
					if (Physics.Raycast (ray, out hit, 20)) {
						if (hit.transform.name == "Diamond_Btn") {
							// The price is taken before SaveStats, so the saved stats already hold
							// the reduced balance.
							if (GameMananger.totalDiamonds >= diamondPrice) {
								ResetAnimBools();
								reviveAnim.SetBool ("reviveNow", true);
								countdownIsRunning = false;
								GameMananger.totalDiamonds -= diamondPrice;
								StartCoroutine(RunSubtractDisplay(0));
								SaveLoad.SaveStats("Revive");
							} else if (GameMananger.totalDiamonds < diamondPrice) {
								infoText.text = "Not enough diamonds!";
								infoText.color = Color.red;
							}
						} else if (hit.transform.name == "Coin_Btn") {
							if (GameMananger.totalCash >= coinPrice) {
								ResetAnimBools();
								reviveAnim.SetBool ("reviveNow", true);
								countdownIsRunning = false;
								GameMananger.totalCash -= coinPrice;
								StartCoroutine(RunSubtractDisplay(1));
								SaveLoad.SaveStats("Revive");
							} else if (GameMananger.totalCash < coinPrice) {
								infoText.text = "Not enough coins!";
								infoText.color = Color.red;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ID 0 shows the diamond icon and ID 1 shows the coin icon. For 1.5 s both sprites take their
	/// alpha from opacityControllerRef each frame, and then everything is hidden again.
	/// </summary>
	private IEnumerator RunSubtractDisplay (int ID) {

		subtractInfoText.gameObject.SetActive (true);
		float myTimer = 1.5f;

		if (ID == 0) {
			subtractInfoText.text = diamondPrice.ToString();
			subtractDiamondObj.gameObject.SetActive(true);
		} else if (ID == 1) {
			subtractInfoText.text = coinPrice.ToString();
			subtractCoinObj.gameObject.SetActive(true);
		}
		subtractAnim.SetTrigger ("Subtract");

		while (myTimer > 0) {
			myTimer -= Time.deltaTime;
			Color myColor = new Color(1,1,1, opacityControllerRef.myOpacity);
			subtractDiamondObj.color = myColor;
			subtractCoinObj.color = myColor;
			yield return new WaitForEndOfFrame ();
		}
		subtractCoinObj.gameObject.SetActive(false);
		subtractDiamondObj.gameObject.SetActive(false);
		subtractInfoText.gameObject.SetActive (false);
	}


	public void RunRevivePopup () {

		GameMananger.reviveUsed = true;

		GameMananger.menuActive = true;

		// F0 prints the prices with no decimals, for example 4 and 500.
		diamondPriceText.text = diamondPrice.ToString("F0");
		coinPriceText.text = coinPrice.ToString("F0");
		infoText.color = Color.white;
		infoText.text = string.Empty;
		if (GameMananger.totalDiamonds < diamondPrice) {
			infoText.text = "Get diamonds in shop";
		}
		countDownText.text = string.Empty;
		ResetAnimBools();
		reviveAnim.SetBool ("revealPopup", true);

		if (GameMananger.totalDiamonds >= diamondPrice) {
			diamondPriceText.color = Color.white;
		} else if (GameMananger.totalDiamonds < diamondPrice) {
			diamondPriceText.color = Color.red;
		}

		if (GameMananger.totalCash >= coinPrice) {
			coinPriceText.color = Color.white;
		} else if (GameMananger.totalCash < coinPrice) {
			coinPriceText.color = Color.red;
		}

		StartCoroutine (ProgressCountdown());
	}

	public void ReviveNow () {

		StartCoroutine (controlRef.RevivePlayer());
		GameMananger.aTotalRevivesUsed++;
	}
		
	private IEnumerator ProgressCountdown () {

		countdownIsRunning = true;

		// The bar runs in 1.3 s if the player can afford diamonds, and in 2.0 s otherwise.
		float progTime = progressionTimeSlow;

		if (GameMananger.totalDiamonds >= diamondPrice) {
			progTime = progressionTimeFast;
		}


		// countdownIsRunning is already true during this half-second delay, so taps on a button
		// register before the bar starts moving.
		yield return new WaitForSeconds (.5f);

		progressBarRevealer.transform.localPosition = new Vector3 (2.3f, progressBarRevealer.transform.localPosition.y, progressBarRevealer.transform.localPosition.z);

		//run bar
		while (progressBarRevealer.transform.localPosition.x > -2.3f && countdownIsRunning) {
			// Each frame the bar moves 4.6 × deltaTime / progTime, so the whole 4.6 units from 2.3
			// to -2.3 take progTime seconds. For example, with progTime 1.3 and a 0.02 s frame, it
			// moves about 0.071 units.
			progressBarRevealer.transform.position -= new Vector3 (4.6f * (Time.deltaTime / progTime), 0, 0);
			yield return new WaitForEndOfFrame();
		}

		//finished
		if (progressBarRevealer.transform.localPosition.x <= -2.3f) {
			progressBarRevealer.transform.localPosition = new Vector3 (-2.3f, progressBarRevealer.transform.localPosition.y, progressBarRevealer.transform.localPosition.z);
			countdownIsRunning = false;
			GameMananger.playerAlive = true;
			GameMananger.menuActive = false;
			ResetAnimBools();
		}
	}
	
	public void StopWaitingForCountDown () {
		GameMananger.waitingForReviveCountDown = false;
	}
	
	public void ChangeCountDownNumber () {
		// Each call lowers the number by one and shows it with no decimals. ResetCountDownNumber
		// puts it back to 3.
		countDownNumber -= 1;
		countDownText.text = countDownNumber.ToString("F0");
	}
	
	public void ResetCountDownNumber () {
		countDownNumber = 3;
		countDownText.text = countDownNumber.ToString("F0");
	}

	private void ResetAnimBools () {
		reviveAnim.SetBool ("revealPopup", false);
		reviveAnim.SetBool ("reviveNow", false);
	}
}
