/*
 * One entry in a horizontally scrolling shop carousel. The list component positions the clones and
 * calls SetStartPos. Arrow clicks shift targetX by 5 or 7 units, and Update eases localPosition
 * and localScale toward their targets. The item that lands at x 0 is drawn at scaleBig and written
 * to GameMananger as the current selection. A repeating coroutine moves items that pass maxPosX+1
 * or fall below minPosX-1 to the opposite end, so the row wraps around.
 */
using UnityEngine;
using System.Collections;

public class ShopItem : MonoBehaviour {

	private Animator anim;
	public int myId;
	public string myName;
	public float buyAmount;
	public float myScore;
	public float myCoinPrice;
	public float myDiamondPrice;
	public float myDollarPrice;
	public bool myUnlockStatus;
	public SkinnedMeshRenderer myCharacterMat;
	public MeshRenderer myWeaponMat;
	public Material[] materials;
	public bool thisIsACharacter;
	public float targetX;
	private float curPosX;
	private float curScale;
	private float timePosV;
	private float timeScaleV;
	private float timeToLerp = 1f;
	public float scaleBig = 2.8f;
	public float scaleSmall = 1.2f;
	private bool lerpingPos;
	private bool lerpingScale;
	private float targetScale;
	public float maxPosX;
	public float minPosX;
	// Use this for initialization
	void Awake () {
		anim = gameObject.GetComponent<Animator>();
		StartCoroutine(CheckPosMinMax());
		CheckTargetX();
		if(thisIsACharacter){
			SetUnlockMat();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(lerpingPos){
			// timePosV grows by deltaTime/timeToLerp each frame and is used as the Lerp fraction
			// from the current position. The item closes most of the gap early and sits exactly on
			// targetX once the fraction reaches 1, after timeToLerp seconds.
			timePosV += Time.deltaTime/timeToLerp;
			curPosX = Mathf.Lerp(curPosX, targetX, timePosV);
			transform.localPosition = new Vector3(curPosX,0,0);

			if(transform.localPosition.x == targetX){
				lerpingPos = false;
			}
		}

		if(lerpingScale){
			timeScaleV += Time.deltaTime/timeToLerp;
			curScale = Mathf.Lerp(curScale, targetScale, timeScaleV);
			transform.localScale = new Vector3(curScale, curScale, curScale);

			if(transform.localScale.x == targetScale){
				lerpingScale = false;
			}
		}


	}

	IEnumerator CheckPosMinMax(){
		yield return new WaitForEndOfFrame();
		
		// An item past maxPosX+1 jumps to minPosX, and one below minPosX-1 jumps to maxPosX.
		// targetX and curPosX are reset as well, so Update does not slide the item back.
		if(transform.localPosition.x > (maxPosX + 1)){
			transform.localPosition = new Vector3(minPosX,0,0);
			targetX = transform.localPosition.x;
			curPosX = targetX;
		}
		else if(transform.localPosition.x < (minPosX-1)){
			transform.localPosition = new Vector3(maxPosX,0,0);
			targetX = transform.localPosition.x;
			curPosX = targetX;
		}

		// Restarts itself, so the check runs again after each end of frame.
		StartCoroutine(CheckPosMinMax());
	}
	
	public void LeftArrowClick(){

		// The gap is 5 between the centre slot and its neighbours and 7 further out, matching
		// SetItemPos. For example, targetX -5 becomes 0 (the centre) and 5 becomes 12.
		if(targetX >= -5 && targetX <=0){
			targetX +=5;
		}
		else{
			targetX += 7;
		}
		
		lerpingPos = true;
		timePosV = 0;
		
		SetScale();
		CheckTargetX();
	}
	public void RightArrowClick(){

		// Mirror of LeftArrowClick: for example, 5 becomes 0 and -5 becomes -12.
		if(targetX <= 5 && targetX >=0){
			targetX -=5;
		}
		else{
			targetX -= 7;
		}

		
		lerpingPos = true;
		timePosV = 0;
		
		SetScale();
		CheckTargetX();
	}

	public void SetStartPos(){

		targetX = transform.localPosition.x;
		curPosX = targetX;
		curScale = transform.localScale.x;
		SetScale();
		CheckTargetX();
	
	}

	void CheckTargetX(){
		// Only the item landing on x 0 writes the selection. Which GameMananger fields it fills
		// depends on curShopCategory: 2 for characters, 0 for diamonds, 1 for consumables.
		if(targetX == 0){

			if(GameMananger.curShopCategory == 2){
				GameMananger.curSelectedChar = myId;
				GameMananger.curSelectedCoinPrice = myCoinPrice;
				GameMananger.curSelectedDiamondPrice = myDiamondPrice;
			}
			else if(GameMananger.curShopCategory == 0){
				GameMananger.curSelectedDiamondsId = myId;
				GameMananger.curSelectedDollarPrice = myDollarPrice;
			}
			else if(GameMananger.curShopCategory == 1){
				GameMananger.curSelectedConsumableId = myId;
				GameMananger.curSelectedDiamondPrice = myDiamondPrice;
			}
	
			GameMananger.curSelectedItemName = myName;

		}
	}

	void SetScale(){
		if(targetX == 0){
			targetScale = scaleBig;
		}else{
			targetScale = scaleSmall;
		}
		lerpingScale = true;
		timeScaleV = 0;
	}

	public void SetUnlockMat(){
		// An unlocked item uses materials[0] for the character and materials[2] for the weapon; a
		// locked one uses materials[1] for both, so the array needs at least three entries.
		if(myUnlockStatus){
			myCharacterMat.material = materials[0];
			myWeaponMat.material = materials[2];
		}else if(!myUnlockStatus){
			myCharacterMat.material = materials[1];
			myWeaponMat.material = materials[1];
		}
	}

	public void UnlockCharacter(){
		anim.Play("UnlockChar");
	}
}
