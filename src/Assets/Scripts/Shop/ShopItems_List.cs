/*
 * Builds and drives the shop carousel for one category at a time. Each Spawn method destroys all
 * existing clones, instantiates every template of its category several times under shopItemObj,
 * then calls SetItemPos to lay them out along x and give every clone the shared wrap limits. The
 * arrow handlers forward a click to all clones of the current category, throttled by a short
 * delay. The unlock methods update GameMananger state: unlocking a character, buying diamonds
 * through the purchaser, or trading diamonds for coins.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShopItems_List : MonoBehaviour {

	public Character_Database charDatabaseRef;
	public Purchaser purchaseRef;
	public GeneralSounds generalSoundsRef;
	public ShopItem[] charList;
	public ShopItem[] consumeList;
	public ShopItem[] diamondsList;
	public List<ShopItem> ShopCharList = new List<ShopItem>();
	public List<ShopItem> ShopDiamondList = new List<ShopItem>();
	public List<ShopItem> ShopConsumableList = new List<ShopItem>();
	public GameObject shopItemObj;
	private float maxPosX;
	private float minPosX;
	private float lastTimeArrowClicked; //Anti clicking too quick on arrows
	private float arrowClickDelay = 0.25f;

	/// <summary>
	/// Copies database values and the saved best score and unlock state into the template items by
	/// index. charDatabaseRef.charList, bestScores and charUnlocks must therefore line up with
	/// charList and be at least as long.
	/// </summary>
	public void PopulateCharListStats(){
		for(int i = 0; i < charList.Length; i ++){
			charList[i].myId = charDatabaseRef.charList[i].charId;
			charList[i].myName = charDatabaseRef.charList[i].charName;
			charList[i].myScore = GameMananger.bestScores[i];
			charList[i].myCoinPrice = charDatabaseRef.charList[i].charCoinPrice;
			charList[i].myDiamondPrice = charDatabaseRef.charList[i].charDiamondPrice;
			charList[i].myUnlockStatus = GameMananger.charUnlocks[i];
		}
	}

	public void SpawnCharItems () {

		ResetAllLists();
		PopulateCharListStats();

		int charListLenght = charList.Length;
		// Short lists are repeated so the carousel has enough clones to wrap: 1 template gives 5
		// copies, 2 give 6, 3 give 6, 4 give 8, and 5 or more are spawned once.
		int duplicateAmount = 1;
		if(charListLenght == 1){
			duplicateAmount = 5; 
		}
		else if(charListLenght == 2){
			duplicateAmount = 3; 
		}
		else if(charListLenght == 3 || charListLenght == 4){
			duplicateAmount = 2; 
		}

		for(int j = 0; j < duplicateAmount; j ++){
			for(int i = 0; i < charListLenght; i ++){
				GameObject newItem = Instantiate(charList[i].gameObject, shopItemObj.transform.position, charList[i].transform.rotation) as GameObject;
				ShopCharList.Add(newItem.gameObject.GetComponent<ShopItem>());	
				// Parenting after Instantiate keeps the clone's world position; SetItemPos then
				// overwrites its localPosition.
				newItem.gameObject.transform.parent = shopItemObj.transform;
			}
		}
		SetItemPos();
	}

	public void SpawnDiamondItems () {
		
		ResetAllLists();
		
		int dimondItems = diamondsList.Length;
		// Diamond templates are always spawned twice, whatever their count.
		int duplicateAmount = 2;	

		for(int j = 0; j < duplicateAmount; j ++){
			for(int i = 0; i < dimondItems; i ++){
				GameObject newItem = Instantiate(diamondsList[i].gameObject, shopItemObj.transform.position, diamondsList[i].transform.rotation) as GameObject;
				ShopDiamondList.Add(newItem.gameObject.GetComponent<ShopItem>());	
				newItem.gameObject.transform.parent = shopItemObj.transform;
			}
		}
		SetItemPos();
	}

	public void SpawnConsumableItems () {
		
		ResetAllLists();

		int consumableItems = consumeList.Length;
		// Consumable templates are always spawned five times.
		int duplicateAmount = 5;	

		for(int j = 0; j < duplicateAmount; j ++){
			for(int i = 0; i < consumableItems; i ++){
				GameObject newItem = Instantiate(consumeList[i].gameObject, shopItemObj.transform.position, consumeList[i].transform.rotation) as GameObject;
				ShopConsumableList.Add(newItem.gameObject.GetComponent<ShopItem>());	
				newItem.gameObject.transform.parent = shopItemObj.transform;
			}
		}
		SetItemPos();
	}

	void SetItemPos(){
		float prevPosX = 0; //placeholder pos for old item
		float nextPos = 0; //how far from last item

		if(GameMananger.curShopCategory == 2){ // if characters
			// Items 0, 1, 2 and onward go rightward at 0, 5, 12, 19 and so on. The last two
			// restart from 0 at -12 and -5, so the end of the list fills the slots left of centre.
			// With 6 clones the positions are 0, 5, 12, 19, -12, -5.
			for(int i = 0; i < ShopCharList.Count; i ++){
				if(i == 0){
					nextPos = 0; 
				}else if(i == 1){
					nextPos = 5;
				}
				else if(i == ShopCharList.Count-2){
					nextPos = -12;
					prevPosX = 0;
				}
				else if(i == ShopCharList.Count-1){
					nextPos = -5;
					prevPosX = 0;
				}
				else if(i == ShopCharList.Count){
					nextPos = -5;
					prevPosX = 0;
				}
				else{
					nextPos = 7;
				}
				ShopCharList[i].gameObject.transform.localPosition = new Vector3(prevPosX + nextPos,0,0);
				prevPosX = ShopCharList[i].gameObject.transform.localPosition.x;
				ShopCharList[i].SetStartPos();
			}
			
			// Wrap limits: minPosX is the leftmost slot (-12 in the example) and maxPosX is the
			// last rightward slot (19). Both are read from the end of the list, so it needs at
			// least three clones.
			minPosX = ShopCharList[ShopCharList.Count-2].transform.localPosition.x;
			maxPosX = ShopCharList[ShopCharList.Count-3].transform.localPosition.x;
			
			for(int i = 0; i < ShopCharList.Count; i ++){
				ShopCharList[i].minPosX = minPosX;
				ShopCharList[i].maxPosX = maxPosX;
			}
			
		}
		else if(GameMananger.curShopCategory == 0){ // if diamonds
			// Same layout and wrap limits as the character branch, applied to the diamond clones.
			for(int i = 0; i < ShopDiamondList.Count; i ++){
				if(i == 0){
					nextPos = 0; 
				}else if(i == 1){
					nextPos = 5;
				}
				else if(i == ShopDiamondList.Count-2){
					nextPos = -12;
					prevPosX = 0;
				}
				else if(i == ShopDiamondList.Count-1){
					nextPos = -5;
					prevPosX = 0;
				}
				else if(i == ShopDiamondList.Count){
					nextPos = -5;
					prevPosX = 0;
				}
				else{
					nextPos = 7;
				}
				ShopDiamondList[i].gameObject.transform.localPosition = new Vector3(prevPosX + nextPos,0,0);
				prevPosX = ShopDiamondList[i].gameObject.transform.localPosition.x;
				ShopDiamondList[i].SetStartPos();
			}
			
			minPosX = ShopDiamondList[ShopDiamondList.Count-2].transform.localPosition.x;
			maxPosX = ShopDiamondList[ShopDiamondList.Count-3].transform.localPosition.x;
			
			for(int i = 0; i < ShopDiamondList.Count; i ++){
				ShopDiamondList[i].minPosX = minPosX;
				ShopDiamondList[i].maxPosX = maxPosX;
			}
			
		}
		
		else if(GameMananger.curShopCategory == 1){ // if consumables
			// Same layout and wrap limits as the character branch, applied to the consumable
			// clones.
			for(int i = 0; i < ShopConsumableList.Count; i ++){
				if(i == 0){
					nextPos = 0; 
				}else if(i == 1){
					nextPos = 5;
				}
				else if(i == ShopConsumableList.Count-2){
					nextPos = -12;
					prevPosX = 0;
				}
				else if(i == ShopConsumableList.Count-1){
					nextPos = -5;
					prevPosX = 0;
				}
				else if(i == ShopConsumableList.Count){
					nextPos = -5;
					prevPosX = 0;
				}
				else{
					nextPos = 7;
				}
				ShopConsumableList[i].gameObject.transform.localPosition = new Vector3(prevPosX + nextPos,0,0);
				prevPosX = ShopConsumableList[i].gameObject.transform.localPosition.x;
				ShopConsumableList[i].SetStartPos();
			}
			
			minPosX = ShopConsumableList[ShopConsumableList.Count-2].transform.localPosition.x;
			maxPosX = ShopConsumableList[ShopConsumableList.Count-3].transform.localPosition.x;
			
			for(int i = 0; i < ShopConsumableList.Count; i ++){
				ShopConsumableList[i].minPosX = minPosX;
				ShopConsumableList[i].maxPosX = maxPosX;
			}
		}

	}
	public void ArrowLeftClick(){
		// lastTimeArrowClicked holds the earliest time the next click is accepted, so clicks
		// within 0.25 s of an accepted one are ignored.
		if(Time.time > lastTimeArrowClicked){
			lastTimeArrowClicked = Time.time + arrowClickDelay; 

			if(GameMananger.curShopCategory == 2){
					// Every clone shifts by the same rule, so the whole row moves one slot and the
					// item arriving at 0 becomes the selection.
					for(int i = 0; i < ShopCharList.Count; i ++){
					ShopCharList[i].LeftArrowClick();
				}
			}
			else if(GameMananger.curShopCategory == 0){
				for(int i = 0; i < ShopDiamondList.Count; i ++){
					ShopDiamondList[i].LeftArrowClick();
				}
			}
			else if(GameMananger.curShopCategory == 1){
				for(int i = 0; i < ShopConsumableList.Count; i ++){
					ShopConsumableList[i].LeftArrowClick();
				}
			}
		}
	}
	
	public void ArrowRightClick(){
			if(Time.time > lastTimeArrowClicked){
			lastTimeArrowClicked = Time.time + arrowClickDelay; 
			if(GameMananger.curShopCategory == 2){
				for(int i = 0; i < ShopCharList.Count; i ++){
					ShopCharList[i].RightArrowClick();
				}
			}
			else if(GameMananger.curShopCategory == 0){
				for(int i = 0; i < ShopDiamondList.Count; i ++){
					ShopDiamondList[i].RightArrowClick();
				}
			}
			else if(GameMananger.curShopCategory == 1){
				for(int i = 0; i < ShopConsumableList.Count; i ++){
					ShopConsumableList[i].RightArrowClick();
				}
			}
		}
	}

	void ResetAllLists(){
		// Clones of all three categories are destroyed, so switching category leaves only the new
		// set. Destroy takes effect at the end of the frame, while the lists are cleared at once.
		if(ShopCharList.Count > 0){
			for(int i = 0; i < ShopCharList.Count; i ++){
				Destroy(ShopCharList[i].gameObject);
			}
			ShopCharList.Clear();
		}

		if(ShopDiamondList.Count > 0){
			for(int i = 0; i < ShopDiamondList.Count; i ++){
				Destroy(ShopDiamondList[i].gameObject);
			}
			ShopDiamondList.Clear();
		}

		if(ShopConsumableList.Count > 0){
			for(int i = 0; i < ShopConsumableList.Count; i ++){
				Destroy(ShopConsumableList[i].gameObject);
			}
			ShopConsumableList.Clear();
		}

	}

	public void UnlockCharacter(int paymentType){
		// The unlock is stored in GameMananger.charUnlocks under the selected id. Every clone with
		// that id, including duplicates, gets the unlocked materials, and the item at x 0 plays
		// its unlock animation.
		GameMananger.charUnlocks[GameMananger.curSelectedChar] = true;
		for(int i =0; i < ShopCharList.Count; i ++){
			if(ShopCharList[i].myId == GameMananger.curSelectedChar){
				ShopCharList[i].myUnlockStatus = true;
				ShopCharList[i].SetUnlockMat();
			}
			if(ShopCharList[i].targetX == 0){
				ShopCharList[i].UnlockCharacter();	
			}
			generalSoundsRef.PlayUnlockSound();
		}

		// paymentType 1 deducts the coin price from totalCash and 2 deducts the diamond price from
		// totalDiamonds; any other value changes only the unlock state.
		if(paymentType == 1){
			GameMananger.totalCash -= ShopCharList[GameMananger.curSelectedChar].myCoinPrice; 
		}
		else if(paymentType == 2){
			GameMananger.totalDiamonds -= ShopCharList[GameMananger.curSelectedChar].myDiamondPrice;
		}
	}

	
	public void UnlockDiamonds(int tier){
		// Tiers 1 to 3 map to the purchaser's three buy methods; any other value does nothing.
		if(tier == 1){
			purchaseRef.BuyTierOneDiamonds();
		}
		else if(tier == 2){
			purchaseRef.BuyTierTwoDiamonds();
		}
		else if(tier == 3){
			purchaseRef.BuyTierThreeDiamonds();
		}
	}

	public void UnlockCoins(int id){
		generalSoundsRef.PlayUnlockSound();
		// Spends the diamond price published by the centred item and adds coinValues[id] coins.
		GameMananger.totalDiamonds -= GameMananger.curSelectedDiamondPrice;
		GameMananger.totalCash += GameMananger.coinValues[id];
	}
}
