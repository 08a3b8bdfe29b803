/*
 * Drives a tappable wooden sign in the menu that hands out timed quests and, at times, a rating
 * prompt. A coroutine that runs about once a second sets the attention sprite from the
 * GameMananger quest flags. While no quest is available or active, it also shows a countdown to
 * dateTimeQuestAvailable and re-enables the sign once that time passes. Update raycasts each new
 * touch: tapping the sign opens a quest, the rate prompt or the countdown, and tapping the rate
 * button records the rating and opens the store page. Quest state lives in GameMananger and is
 * saved through SaveLoad after each change.
 */
using UnityEngine;
using System.Collections;

public class Sign : MonoBehaviour {

	public Animator woodSignAnim;
	public TextMesh speechText;  
	public TextMesh speechHeaderText;
	private Ray ray;
	private RaycastHit hit = new RaycastHit();

	/// <summary>
	/// Quest id from 0 to 5, either rolled or restored in SetNewQuest.
	/// </summary>
	private int randomQuest;

	public Sprite[] attentionSprites;
	public SpriteRenderer attentionRenderer;
	public GameObject rateUsBtn;
	/// <summary>
	/// Set while the rate prompt is showing, so the once-per-second countdown does not overwrite
	/// its emptied text.
	/// </summary>
	private bool isRatingNow;
	public float questProg;
	public float totalProg;

	void Awake(){
		if(!GameMananger.questActive && !GameMananger.questAvailable){
			attentionRenderer.sprite = attentionSprites[0];
		}else{
			attentionRenderer.sprite = attentionSprites[1];
		}
		rateUsBtn.SetActive(false);
		StartCoroutine(UpdateSystemTime());
	}
	void Update () {

		questProg = GameMananger.curQuestProgress;
		totalProg = GameMananger.curQuestProgressTotal;

		foreach (Touch touch in Input.touches){
			if (touch.phase == TouchPhase.Began){
				ray = Camera.main.ScreenPointToRay(touch.position);
				// Hits are matched by object name within 20 units, and taps are ignored while a
				// menu is open.
				if (Physics.Raycast(ray, out hit, 20) && hit.transform.name == "WoodSign(Clone)"){
					if(!GameMananger.menuActive){
						ClickWoodSign();
					}
				}
				else if(Physics.Raycast(ray, out hit, 20) && hit.transform.name == "RateUs_Btn" && !GameMananger.menuActive){
					GameMananger.haveRatedGame = true;
					SaveLoad.SaveStats("Sign - RateUs");
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.CalneLor.GrappleGuy&hl=no");
				}
			}
		}
	}

	IEnumerator UpdateSystemTime(){
		if(GameMananger.questAvailable &&  !GameMananger.questActive){
			attentionRenderer.sprite = attentionSprites[1];
		}
		else if(!GameMananger.questAvailable && GameMananger.questActive){
			attentionRenderer.sprite = attentionSprites[1];
		}
		else if(!GameMananger.questAvailable && !GameMananger.questActive){
			attentionRenderer.sprite = attentionSprites[0];
			if(!isRatingNow){
				UpdateQuestTimer();
			}

			// Once the stored availability time passes, the sign returns to idle, becomes tappable
			// again and marks a quest as available.
			if(System.DateTime.Now >= GameMananger.dateTimeQuestAvailable){
				woodSignAnim.Play("WoodSign_Idle");
				GetComponent<BoxCollider>().enabled = true;
				attentionRenderer.sprite = attentionSprites[1];
				GameMananger.questAvailable = true;
			}
		}
		yield return new WaitForSeconds(1);
		// Restarts itself, so the check repeats about once a second for the object's lifetime.
		StartCoroutine(UpdateSystemTime());
	}
	
	void UpdateQuestTimer(){
		System.TimeSpan timeLeft = GameMananger.dateTimeQuestAvailable.Subtract(System.DateTime.Now);
		// Only hours, minutes and seconds are shown, so any days are dropped: a wait of 1 day 2 h
		// shows 02:00:00.
		string timer = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
		
		speechText.text = timer;
	}

	void ClickWoodSign(){
		if(GameMananger.questAvailable){
			SetNewQuest();
		}
		else if(!GameMananger.questAvailable){
			// The rate prompt appears from level 5 on, when no quest is running and the game has
			// not been rated; otherwise the countdown is shown.
			if(GameMananger.playerLevel >= 5 && !GameMananger.questActive && !GameMananger.haveRatedGame){
				SetRateUs();
			}else{
				SetTimeToNextQuest();
				isRatingNow = false;
			}
		}
		woodSignAnim.Play("WoodSign_SpeechBubble_Reveal");
		// The collider is disabled after a tap so the bubble cannot be reopened until
		// UpdateSystemTime re-enables it.
		GetComponent<BoxCollider>().enabled = false;
		SaveLoad.SaveStats("ClickWoodSign");
	}

	void SetRateUs(){
		speechText.fontSize = 50;
		speechHeaderText.text = "Like the game?";
		speechText.text = string.Empty;
		rateUsBtn.SetActive(true);
		isRatingNow = true;

	}

	void SetNewQuest(){

		speechText.fontSize = 50;
		speechHeaderText.text = "Quest";
		float levelMulti = 1;

		// The goal and the coin reward scale with level: x1 up to level 5, x2 up to level 10, and
		// x4 above that.
		if(GameMananger.playerLevel <= 5){
			levelMulti = 1;
		}
		else if(GameMananger.playerLevel <= 10){
			levelMulti = 2;
		}
		else if(GameMananger.playerLevel > 10){
			levelMulti = 4;
		}

		if(!GameMananger.questActive){

			randomQuest = Random.Range(0,6);
			// Rerolls until the id differs from the last two quests, so at most two of the six ids
			// are excluded.
			while(randomQuest == GameMananger.prevQuest01 || randomQuest == GameMananger.prevQuest02 ){
				randomQuest = Random.Range(0,6);
			}

			GameMananger.prevQuest02 = GameMananger.prevQuest01;
			GameMananger.prevQuest01 = randomQuest;
			GameMananger.curQuestId = randomQuest;
			GameMananger.questActive = true;
			GameMananger.curQuestProgress = 0f;
			GameMananger.curQuestProgressTotal = 0f;
			GameMananger.questRewardCoinsV = GameMananger.questRewardCoins * levelMulti;
			GameMananger.questRewardDiamondsV = GameMananger.questRewardDiamonds;
			SaveLoad.SaveStats("Generate new quest (sign)");
		}
		else if(GameMananger.questActive){
			// An active quest is shown again with its saved id instead of a new roll.
			randomQuest = GameMananger.curQuestId;
		}
		
		if(randomQuest == 0){
			GameMananger.curQuestGoal = 20  * levelMulti;
			speechText.text = "Pick up "+ GameMananger.curQuestProgress.ToString("F0") +"/" + GameMananger.curQuestGoal + " coins \nin total."; 
		}else if(randomQuest == 1){
			GameMananger.curQuestGoal = 5 * levelMulti;
			speechText.text = "Pick up "+ GameMananger.curQuestGoal + " coins \nthis run.";
		}else if(randomQuest == 2){
			GameMananger.curQuestGoal = 15 * levelMulti;
			speechText.text = "Land on "+ GameMananger.curQuestProgress.ToString("F0") +"/" + GameMananger.curQuestGoal + " platforms \nin total.";
		}else if(randomQuest == 3){
			GameMananger.curQuestGoal = 3 * levelMulti;
			// Quest 3 is capped at 10 platforms: above level 10 the goal would be 3 x 4 = 12,
			// which becomes 10.
			if(GameMananger.curQuestGoal > 10){
				GameMananger.curQuestGoal = 10;
			}
			speechText.text = "Land on "+ GameMananger.curQuestGoal + " platforms \nthis run.";
		}else if(randomQuest == 4){
			GameMananger.curQuestGoal = 500 * levelMulti;
			speechText.text = "Travel "+ GameMananger.curQuestProgress.ToString("F0") + "/" + GameMananger.curQuestGoal + " meters \nin total";
		}else if(randomQuest == 5){
			GameMananger.curQuestGoal = 100 * levelMulti;
			speechText.text = "Travel "+ GameMananger.curQuestGoal + " meters \nthis run";
		}

	}

	void SetTimeToNextQuest(){
		// A larger font is used for the countdown, and UpdateQuestTimer below sets the text.
		speechText.fontSize = 80;
		speechText.text = "05:59:32";
		speechHeaderText.text = "Next quest in:";
		UpdateQuestTimer();

	}
}
