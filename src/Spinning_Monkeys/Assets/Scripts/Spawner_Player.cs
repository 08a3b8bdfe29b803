/*
 * Lays out an endless run by stepping this object's own transform rightward and dropping pooled
 * hooks, platforms, coins and diamonds at each new spot. SpawnPlayer, run as a coroutine, builds
 * the ground, the arrow and the start platform, fills the pools, then starts either StartSetup or
 * the fixed tutorial layout. Outside the tutorial, LateUpdate calls SpawnNext whenever the player
 * passes spawnTrigger, which SetNewSpawnPos keeps 50 units behind the spawner. SpawnNext chooses a
 * hook or a platform, moves the spawner on with SetNewSpawnPos and, after a hook, may ring it with
 * coins. Hook, coin and diamond pools are reused round-robin, while each platform leaves
 * activePlatformList once SpawnPlatform uses it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Player : MonoBehaviour {

	public Character_Database databaseRef;
	public Player_Controller controlRef;
	public InfoMark_Spawner infoMarkRef;
	public PopupText pupupRef;
	public GameGUI gameGuiRef;
	public GameObject coinObj;
	public GameObject diamondObj;
	public GameObject[] hookTypes;
	public GameObject spawnTrigger;
	public GameObject groundPlatformObj;
	public GameObject arrowDownObj;
	public GameObject signObj;
	
	/// <summary>
	/// Pools filled by SetupCoinsAndDiamonds and walked by coinIndex and diamondIndex, which wrap
	/// to 0 past the end, so the oldest pickup object is moved to the new spot.
	/// </summary>
	public List<GameObject> coinList;
	public List<GameObject> diamondList;
	public List<GameObject> platformObjects;
	/// <summary>
	/// Holds two inactive copies of each platformObjects prefab; SpawnPlatform removes each one it
	/// places so it does not pick it again, while the tutorial's PlacePlatform reads fixed indices
	/// without removing.
	/// </summary>
	public List<GameObject> activePlatformList;
	public List<GameObject> hooksNormalList;
	public List<GameObject> hooksMediumList;
	public List<GameObject> hooksHardList;
	/// <summary>
	/// Hooks in play, searched by id in DespawnHook; SpawnHook and PlaceHook append to it.
	/// </summary>
	public List<Hooks> activeHooks = new List<Hooks> ();
	/// <summary>
	/// Only the tutorial's PlacePlatform records positions here.
	/// </summary>
	public List<Vector3> allPlatformsPositions;

	public GameObject startPlatform;
	public GameObject playerObj;
	public GameObject backgroundTexture;
	public GameObject fogBg;
	public GameObject fogFg;

	public int closestHookIndex1;
	public int closestHookIndex2;
	public float closeHookDist1 = 100.0f;
	public float closeHookDist2 = 100.0f;

	//Math Values
	private bool firstHookReferenced;
	/// <summary>
	/// Besides registering the first platform on infoMarkRef once, this flag forces SpawnNext's
	/// first choice after a hook to be a platform.
	/// </summary>
	private bool firstPlatformReferenced;
	private int coinIndex;
	private int diamondIndex;
	private Vector2 preSpawnPos;
	private GameObject prePlatformObj;
	private GameObject preHookObj;
	/// <summary>
	/// Starts false, so the first SpawnNext places a hook; SpawnPlatform reads preHookObj, which is
	/// only set once a hook exists.
	/// </summary>
	private bool lastSpawnWasHook;
	/// <summary>
	/// Reset by SpawnPlatform; once it reaches maxHookSpawnInRow (3), SpawnNext forces a platform.
	/// </summary>
	private int curHookSpawnedInRow;
	/// <summary>
	/// Set for each hook in SpawnCircleCoins as the upper bound of the coin ring radius.
	/// </summary>
	private float maxDistFromHook;

	private int numberOfCoins = 30;
	private int numberOfDiamonds = 5;
	private int numberOfHooks = 8;
	private int numberOfStartSpawns = 4;
	private int maxHookSpawnInRow = 3;
	/// <summary>
	/// SetNewSpawnPos draws each step's X offset from 5 to 10 and an absolute Y from -2 to 3.4,
	/// both ends inclusive in Unity's float Random.Range.
	/// </summary>
	private float maxSpawnPosY = 3.4f;
	private float minSpawnPosY = -2.0f;
	private float maxSpawnPosX = 10.0f;
	private float minSpawnPosX = 5.0f;
	/// <summary>
	/// SpawnPlatform caps a platform at 2 units above the hook placed before it.
	/// </summary>
	private float maxHeightDifferenceBetweenHookAndPlatform =2.0f;
	private float minDistFromHook = 2.0f;

	private int maxCoinsNormal = 3;
	private int maxCoinsMedium = 4;
	private int maxCoinsHard = 5;
	
	private int superCoinsAmount = 10;
	/// <summary>
	/// Checked as a 0–99 roll &lt;= 20, so a super ring of superCoinsAmount coins replaces a normal
	/// one on 21 rolls in 100.
	/// </summary>
	private int superCoinsChance = 20;

	/// <summary>
	/// Marker transform that SpawnCircleCoins moves next to the hook and rotates around it to get
	/// each ring coin's position.
	/// </summary>
	public GameObject coinPosAssigner;

	private int curMaxCoins;
	private int curCoinChance;
	/// <summary>
	/// Counts hooks since the last coin ring; SpawnCircleCoins only tries a ring once this exceeds
	/// hooksBetweenCoinSpawns (2).
	/// </summary>
	private int prevCoinSpawnIndex;
	private int coinCounterForUpgrade;
	private bool diamondSpawedThisRun = false;

	/// <summary>
	/// Chances are tested as a 0–99 roll &lt;= chance, so 30 passes on 31 rolls in 100, 50 on 51
	/// and 80 on 81.
	/// </summary>
	private int coinChanceNormal = 30;
	private int coinChanceMedium = 50;
	private int coinChanceHard = 80;

	private int hooksBetweenCoinSpawns = 2;

	/// <summary>
	/// 1, 2 or 3 for the normal, medium or hard pool last used by SpawnHook; selects the coin
	/// chance and count in SpawnCircleCoins.
	/// </summary>
	private int prevHookType;

	private int curNormalHookIndex;
	private int curMediumHookIndex;
	private int curHardHookIndex;

	private int difficultyIncreaseSpeed = 4;
	/// <summary>
	/// Thresholds on SpawnHook's 0–99 roll; both start at 99 or more, so every hook is normal at
	/// first, and LateUpdate lowers each by 4 per spawn. After 13 such spawns normal is 48 and
	/// medium 98, so rolls 0–48 give normal, 49–98 medium and 99 hard.
	/// </summary>
	private int curNormalHookValue = 100;
	private int curMediumHookValue = 150;

	//TUTORIAL THINGS
	public GameObject tutBotChar;
	public GameObject releaseBoxObj;
	public GameObject jumpBoxObj;
	public GameObject shootBoxObj;
	public GameObject gravityIncreaseBoxObj;
	public GameObject gravityNormalBoxObj;
	public GameObject completeTutorialBoxObj;
	/// <summary>
	/// Set 14 units above the start platform in SpawnPlayer.
	/// </summary>
	private Vector3 tutBotSpawnPos;
	/// <summary>
	/// These flags force the first two SetNewSpawnPos steps to fixed offsets.
	/// </summary>
	private bool firstHookSpawned;
	private bool firstPlatformSpawned;

	/// <summary>
	/// Runs only outside the tutorial and spawns at most once per frame; each spawn moves the
	/// trigger 50 units behind the new spawn point, so the next one waits until the player passes
	/// that mark. Only these spawns lower the hook thresholds, not the ones StartSetup makes.
	/// </summary>
	private void LateUpdate () 
	{
		if(playerObj != null && !GameMananger.tutorial)
		{
			if(playerObj.transform.position.x >= spawnTrigger.transform.position.x)
			{
				SpawnNext();
				curNormalHookValue -= difficultyIncreaseSpeed;
				curMediumHookValue -= difficultyIncreaseSpeed;
			}
		}
	}

	/// <summary>
	/// Must be started with StartCoroutine. Order matters: SetNewSpawnPos runs while prePlatformObj
	/// is the start platform, so the first step clears half its width, and the coin pool is filled
	/// before StartSetup because every SpawnPlatform places a coin or a diamond.
	/// </summary>
	public IEnumerator SpawnPlayer () 
	{
		diamondSpawedThisRun = false;
		infoMarkRef.controlRef = controlRef;
		// The ground sits 10 units below controlRef.fallLimit, at the spawner's starting x.
		GameObject groundObjSpawn = Instantiate(groundPlatformObj.gameObject, new Vector3(transform.position.x, controlRef.fallLimit-10.0f, 0.0f), Quaternion.identity)as GameObject;
		controlRef.groundPlatformObj = groundObjSpawn.gameObject;

		GameObject arrowSpawn = Instantiate(arrowDownObj.gameObject, transform.position, Quaternion.identity)as GameObject;
		controlRef.arrowDownObj = arrowSpawn.gameObject;

		GameObject startPlatformSpawn = Instantiate(startPlatform.gameObject, transform.position, startPlatform.transform.rotation)as GameObject;
		prePlatformObj = startPlatformSpawn;
		startPlatformSpawn.gameObject.transform.name = "StartPlatform";
		infoMarkRef.startPlatformRef = prePlatformObj.gameObject;

		if(!GameMananger.tutorial)
		{
			signObj = Instantiate(signObj.gameObject, new Vector3(prePlatformObj.transform.position.x+2.0f, prePlatformObj.transform.position.y, prePlatformObj.transform.position.z), Quaternion.identity)as GameObject;
		}
		else if(GameMananger.tutorial)
		{
			tutBotSpawnPos = new Vector3(prePlatformObj.transform.position.x, prePlatformObj.transform.position.y+14.0f, 0.0f);
		}

		SetNewSpawnPos();
		
		// The pooled copies are created inactive at the spawner's position after its first step.
		for (int i = 0; i < platformObjects.Count; i++) 
		{
			GameObject spawn01 = Instantiate(platformObjects[i].gameObject, transform.position, Quaternion.identity)as GameObject;
			activePlatformList.Add(spawn01);
			spawn01.SetActive(false);
			GameObject spawn02 = Instantiate(platformObjects[i].gameObject, transform.position, Quaternion.identity)as GameObject;
			activePlatformList.Add(spawn02);
			spawn02.SetActive(false);
		}
		// numberOfHooks (8) objects of each of the three hookTypes are created, so hookTypes needs
		// at least three entries.
		for (int i = 0; i < numberOfHooks; i++) 
		{
			GameObject spawnHookNormal = Instantiate(hookTypes[0].gameObject, transform.position, Quaternion.identity)as GameObject;
			hooksNormalList.Add(spawnHookNormal);
			spawnHookNormal.SetActive(false);
            
			GameObject spawnHookMedium = Instantiate(hookTypes[1].gameObject, transform.position, Quaternion.identity)as GameObject;
			hooksMediumList.Add(spawnHookMedium);
			spawnHookMedium.SetActive(false);
            
			GameObject spawnHookHard = Instantiate(hookTypes[2].gameObject, transform.position, Quaternion.identity)as GameObject;
			hooksHardList.Add(spawnHookHard);
			spawnHookHard.SetActive(false);
		}
		SetupCoinsAndDiamonds();
		if(!GameMananger.tutorial)
		{
			StartCoroutine(StartSetup());
		}
		else if(GameMananger.tutorial)
		{
			// StartCoroutine runs SpawnTutorial at once up to its only yield, so the whole
			// tutorial layout is placed before the next line.
			StartCoroutine(SpawnTutorial());
		}
		infoMarkRef.playerRef = controlRef.playerCollider.gameObject;
		yield return new WaitForEndOfFrame();
		if(GameMananger.tutorial)
		{
			GameObject tutSpawn = Instantiate(tutBotChar, tutBotSpawnPos, Quaternion.identity)as GameObject;
			Tutorial_Controller tutRef = tutSpawn.gameObject.GetComponentInChildren<Tutorial_Controller>();
			tutRef.gameGuiRef = gameGuiRef;

			// The tutorial controller gets every object in hooksNormalList, whether or not
			// SpawnTutorial placed it.
			for (int i = 0; i < hooksNormalList.Count; i++) 
			{
				tutRef.activeHookList.Add(hooksNormalList[i].gameObject);
			}
		}
	}

	/// <summary>
	/// Creates 30 coins and 5 diamonds at the spawner's position, all inactive until SpawnCoin or
	/// SpawnDiamond claims them.
	/// </summary>
	private void SetupCoinsAndDiamonds()
	{
		//Coins
		for (int i = 0; i < numberOfCoins; i++) 
		{
			GameObject coinSpawn = Instantiate(coinObj.gameObject, transform.position, Quaternion.identity)as GameObject;
			coinList.Add(coinSpawn);
			coinSpawn.gameObject.SetActive(false);
		}
		//Diamonds
		for (int i = 0; i < numberOfDiamonds; i++) 
		{
			GameObject diaSpawn = Instantiate(diamondObj.gameObject, transform.position, Quaternion.identity)as GameObject;
			diamondList.Add(diaSpawn);
			diaSpawn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Activates the next pooled coin, passes it its value, places it and advances the round-robin
	/// index, so once the pool is exhausted an uncollected coin can be pulled to the new spot.
	/// </summary>
	private void SpawnCoin(Vector3 pos, float myValue)
	{
		coinCounterForUpgrade++;
		coinList[coinIndex].gameObject.SetActive(true);
		coinList[coinIndex].gameObject.GetComponent<Coin>().SpawnCoin(myValue);
		coinList[coinIndex].transform.position = pos;
		coinIndex++;
		if(coinIndex >= coinList.Count)
		{
			coinIndex = 0;
		}
	}

	/// <summary>
	/// Same round-robin as SpawnCoin; it also marks that a diamond appeared, which stops
	/// SpawnPlatform from offering another this run.
	/// </summary>
	private void SpawnDiamond(Vector3 pos, float myValue)
	{
		diamondSpawedThisRun = true;
		diamondList[diamondIndex].gameObject.SetActive(true);
		diamondList[diamondIndex].gameObject.GetComponent<Diamond>().SpawnDiamond(myValue);
		diamondList[diamondIndex].transform.position = pos;
		diamondIndex++;
		if(diamondIndex >= diamondList.Count)
		{
			diamondIndex = 0;
		}
	}
	
	/// <summary>
	/// Places the first four pieces, one at each frame end. Moving the trigger to the origin
	/// afterwards lets LateUpdate spawn again as soon as the player's x reaches 0, and that spawn
	/// puts the trigger back 50 behind the spawner.
	/// </summary>
	private IEnumerator StartSetup()
	{
		for (int i = 0; i < numberOfStartSpawns; i++) 
		{
			SpawnNext();
			yield return new WaitForEndOfFrame();
		}
		spawnTrigger.transform.position = Vector3.zero;
	}
	/// <summary>
	/// After a platform it always places a hook. After a hook it places a platform the first time,
	/// on a 1-in-3 roll (Random.Range(0,3) gives 0, 1 or 2) or once three hooks stand in a row;
	/// otherwise it places another hook. The spawner is stepped forward before the coin ring, so
	/// the ring's reach is measured to the next spawn point.
	/// </summary>
	private void SpawnNext()
	{
		if(!lastSpawnWasHook)
		{
			SpawnHook();
		}
		else if(lastSpawnWasHook)
		{
			int randomOption = Random.Range(0,3);
			//Force first platform to spawn for references
			if(!firstPlatformReferenced)
			{
				SpawnPlatform();
			}
			else if(randomOption == 0)
			{
				SpawnPlatform();
			}
			else if(curHookSpawnedInRow >= maxHookSpawnInRow)
			{
				SpawnPlatform();
			}
			else
			{
				SpawnHook();
			}


		}
		SetNewSpawnPos();
		if(lastSpawnWasHook)
		{
			SpawnCircleCoins();
		}
	}
	
	/// <summary>
	/// Advances x by a random 5–10 step, plus half the last platform's collider width when the last
	/// piece was a platform, and sets y to an absolute random value. The first call is forced to +9
	/// at y 5, where the first hook goes, and the second to +7 at y 0, where the first platform
	/// goes. Example: spawner x 0 and a start platform 6 wide give x 0+9+3 = 12, y 5 and the
	/// trigger at -38.
	/// </summary>
	private void SetNewSpawnPos()
	{
		float randSpawnPosX = Random.Range(minSpawnPosX, maxSpawnPosX);
		float setYPos = Random.Range(minSpawnPosY, maxSpawnPosY);
		float distFromPrevious = 0.0f;

		if(!lastSpawnWasHook && prePlatformObj != null)
		{
			distFromPrevious = prePlatformObj.gameObject.GetComponent<BoxCollider>().size.x/2;
		}
		//FORCE SPAWN FIRST HOOK FOR REFERENCE
		if(!firstHookSpawned)
		{
			randSpawnPosX = 9.0f;
			setYPos = 5.0f;
			firstHookSpawned = true;
		}
		//FORCE SPAWN FIRST PLATFORM FOR REFERENCE
		else if(!firstPlatformSpawned)
		{
			randSpawnPosX = 7.0f;
			setYPos = 0.0f;
			firstPlatformSpawned = true;
		}
			
		 transform.position = new Vector3(transform.position.x+randSpawnPosX+distFromPrevious, setYPos, transform.position.z);

		spawnTrigger.transform.position = new Vector3(transform.position.x-50.0f, spawnTrigger.transform.position.y, spawnTrigger.transform.position.z);

		preSpawnPos = transform.position;
		
	}
	
	/// <summary>
	/// Picks a random pooled platform, places it one full collider width beyond the spawner and
	/// advances the spawner by that width too. y follows the spawner unless it is more than 2 above
	/// the previous hook: hook y -1.5 and spawner y 3 give y 0.5. Relies on preHookObj, which
	/// SpawnNext always sets first by placing a hook.
	/// </summary>
	private void SpawnPlatform()
	{
		curHookSpawnedInRow = 0;
		lastSpawnWasHook = false;
		int rand = Random.Range(0,activePlatformList.Count);
		prePlatformObj = activePlatformList[rand].gameObject;

		float distFromPrevious = prePlatformObj.GetComponent<BoxCollider>().size.x;
		float setPosY = transform.position.y;

		if(preHookObj.transform.position.y < transform.position.y-maxHeightDifferenceBetweenHookAndPlatform)
		{
			setPosY = preHookObj.transform.position.y+maxHeightDifferenceBetweenHookAndPlatform;
		}

		prePlatformObj.transform.position = new Vector3(transform.position.x+distFromPrevious, setPosY , transform.position.z);
		prePlatformObj.SetActive(true);
		activePlatformList.RemoveAt(rand);
		transform.position = new Vector3(transform.position.x+distFromPrevious, transform.position.y, transform.position.z);

		int diamondSpawnChard = Random.Range(1,101);

		// The roll is 1–100, so a boostersEffect entry of 5 passes on 5 rolls in 100; a diamond
		// also needs curScore above 100 and none yet this run. Otherwise a coin goes there, so
		// each platform gets one pickup 1 unit above it at the collider's centre x.
		if(GameMananger.boostersEffect[GameMananger.boosters] >= diamondSpawnChard && GameMananger.curScore > 100 && !diamondSpawedThisRun)
		{
			 SpawnDiamond(new Vector3(prePlatformObj.transform.position.x+prePlatformObj.gameObject.GetComponent<BoxCollider>().center.x, setPosY+1.0f, transform.position.z), GameMananger.diamondValue);
		}
		else
		{
			SpawnCoin(new Vector3(prePlatformObj.transform.position.x+prePlatformObj.gameObject.GetComponent<BoxCollider>().center.x, setPosY+1.0f, transform.position.z), GameMananger.coinValue);
		}
		if(!firstPlatformReferenced)
		{
			infoMarkRef.firstPlatformRef = prePlatformObj.gameObject;
			firstPlatformReferenced = true;
		}
		
	}
	
	/// <summary>
	/// Rolls 0–99 against the two thresholds to choose the normal, medium or hard pool, then takes
	/// that pool's next object in turn, so objects of a type are reused in order. The hook is
	/// reset, given the next global id and listed in activeHooks, and counts toward the next coin
	/// ring.
	/// </summary>
	private void SpawnHook()
	{
		curHookSpawnedInRow++;
		lastSpawnWasHook = true;
		int rand = Random.Range(0,100);

		if(rand <= curNormalHookValue)
		{
			preHookObj = hooksNormalList[curNormalHookIndex].gameObject;
			prevHookType = 1;
			curNormalHookIndex++;
			if(curNormalHookIndex >= hooksNormalList.Count)
			{
				curNormalHookIndex = 0;
			}
		}
		else if(rand <= curMediumHookValue)
		{
			preHookObj = hooksMediumList[curMediumHookIndex].gameObject;
			prevHookType = 2;
			curMediumHookIndex++;
			if(curMediumHookIndex >= hooksMediumList.Count)
			{
				curMediumHookIndex = 0;
			}
		}
		else
		{
			preHookObj = hooksHardList[curHardHookIndex].gameObject;
			prevHookType = 3;
			curHardHookIndex++;
			if(curHardHookIndex >= hooksHardList.Count)
			{
				curHardHookIndex = 0;
			}
		}
		prevCoinSpawnIndex++;

		preHookObj.gameObject.SetActive(true);
		preHookObj.transform.position = transform.position;
		Hooks hookRef = preHookObj.gameObject.GetComponent<Hooks>();
		hookRef.ResetHook();
		activeHooks.Add(hookRef);
		hookRef.id = GameMananger.curHookId;
		GameMananger.curHookId++;


		if(!firstHookReferenced)
		{
			firstHookReferenced = true;
			infoMarkRef.firstHookRef = preHookObj.gameObject;
		}
	}

	/// <summary>
	/// Removes the first entry with this id; setting i to Count ends the loop. An unknown id leaves
	/// the list unchanged.
	/// </summary>
	public void DespawnHook(int thisId)
	{
		for (int i = 0; i < activeHooks.Count; i++) 
		{
			if(activeHooks[i].id == thisId)
			{
				activeHooks.RemoveAt(i);
				i = activeHooks.Count;
			}
		}
	}
	/// <summary>
	/// The ring radius is capped by the smaller of the hook's height above y -4 and the gap to the
	/// next spawn point. From the third hook after a ring, a roll decides whether this hook gets
	/// one; the first coin sits straight above or below the hook and each later one is rotated
	/// around it about the z axis.
	/// </summary>
	private void SpawnCircleCoins()
	{
		float distToBottom = preHookObj.transform.position.y - (-4.0f);
		float distToEnd = transform.position.x - preHookObj.transform.position.x;
		if(distToBottom <= distToEnd)
		{
			maxDistFromHook = distToBottom;
		}
		else if(distToEnd < distToBottom)
		{
			maxDistFromHook = distToEnd;
		}

		if(prevCoinSpawnIndex > hooksBetweenCoinSpawns)
		{
			switch(prevHookType)
			{
			case 1:
				curCoinChance = coinChanceNormal;
				curMaxCoins = maxCoinsNormal;
				break;
			case 2:
				curCoinChance = coinChanceMedium;
				curMaxCoins = maxCoinsMedium;
				break;
			case 3:
				curCoinChance = coinChanceHard;
				curMaxCoins = maxCoinsHard;
				break;
			default:
				break;
			}
			
			
			int rand = Random.Range(0,100);
			if(rand <= curCoinChance)
			{
				int coinCount = Random.Range(1,curMaxCoins+1);
				float distFromHook = Random.Range(minDistFromHook, maxDistFromHook);
				int onOff = Random.Range(1,3);
				if(onOff == 1)
				{
					coinPosAssigner.transform.position = new Vector3(preHookObj.transform.position.x, preHookObj.transform.position.y+distFromHook, preHookObj.transform.position.z);
				}
				else if(onOff == 2)
				{
					coinPosAssigner.transform.position = new Vector3(preHookObj.transform.position.x, preHookObj.transform.position.y-distFromHook, preHookObj.transform.position.z);
				}
				// Integer division: 3 coins give 30° steps and 4 give 22°, so a normal ring spans
				// less than a quarter turn; a super ring of 10 coins uses 36° steps and goes all
				// the way round.
				float divValue = 90/coinCount;
				
				
				int superCoinCheck = Random.Range(0,100);
				if(superCoinCheck <= superCoinsChance)
				{
					coinCount = superCoinsAmount;
					divValue = 360/coinCount;
				}
				
				int spawnDir = Random.Range(1,3);
				if(spawnDir == 2)
				{
					divValue = divValue*-1;
				}
				// Reset only when a ring is placed, so after a failed roll the very next hook
				// tries again.
				prevCoinSpawnIndex = 0;
				for (int i = 0; i < coinCount; i++) 
				{
					SpawnCoin(coinPosAssigner.transform.position, GameMananger.coinValue);
					coinPosAssigner.transform.RotateAround(preHookObj.transform.position, Vector3.forward, divValue);
				}					
			}
		}
	}

	/// <summary>
	/// Places a fixed course: platforms taken by index from activePlatformList (index 9 needs at
	/// least ten entries), a copy of the start platform as the end, coins worth 20, five diamonds,
	/// which fill the default diamond pool, five normal hooks and the tutorial boxes.
	/// </summary>
	private IEnumerator SpawnTutorial()
	{
		PlacePlatform(new Vector3(9.0f, -1.2f, 0.0f), 2);
		PlacePlatform(new Vector3(34.0f, -1.75f, 0.0f), 8);
		PlacePlatform(new Vector3(56.0f, -1.35f, 0.0f), 3);
		PlacePlatform(new Vector3(75.6f, 1.15f, 0.0f), 9);
		PlacePlatform(new Vector3(102.72f, 2.15f, 0.0f), 6);
		PlacePlatform(new Vector3(124.650f, 2.79f, 0.0f), 0);
		PlaceStartPlatform(new Vector3(143.0f,-2.21f, 0.0f));

		SpawnCoin(new Vector3(138.0f, -1.5f, 0.0f), 20.0f);
		SpawnCoin(new Vector3(139.0f, -0.5f, 0.0f), 20.0f);
		SpawnCoin(new Vector3(140.0f, -1.5f, 0.0f), 20.0f);
		SpawnCoin(new Vector3(141.0f, -0.5f, 0.0f), 20.0f);
		SpawnCoin(new Vector3(142.0f, -1.5f, 0.0f), 20.0f);

		SpawnDiamond(new Vector3(144.0f, -1.5f, 0.0f), 1.0f);
		SpawnDiamond(new Vector3(145.0f, -0.5f, 0.0f), 1.0f);
		SpawnDiamond(new Vector3(146.0f, -1.5f, 0.0f), 1.0f);
		SpawnDiamond(new Vector3(147.0f, -0.5f, 0.0f), 1.0f);
		SpawnDiamond(new Vector3(148.0f, -1.5f, 0.0f), 1.0f);

		PlaceHook(new Vector3(23.0f, 4.0f, 0.0f), 0);
		PlaceHook(new Vector3(46.42f, 3.17f, 0.0f), 1);
		PlaceHook(new Vector3(65.0f, -1.0f, 0.0f), 2);
		PlaceHook(new Vector3(91.2f, 4.77f, 0.0f), 3);
		PlaceHook(new Vector3(114.23f, 3.1f, 0.0f), 4); 


		PlaceJumpBox(new Vector3(0.22f, -1.0f, 0.0f));
		PlaceJumpBox(new Vector3(11.8f, -0.2f, 0.0f));

		PlaceShootBox(new Vector3(19.5f, 1.45f, 0.0f), 1);
		PlaceReleaseBox(new Vector3(29.13f, 4.0f, 0.0f), 1);

		PlaceJumpBox(new Vector3(36.45f, -0.26f, 0.0f));

		PlaceShootBox(new Vector3(45.0f, -1.49f, 0.0f), 1);
		PlaceReleaseBox(new Vector3(51.16f, 2.9f, 0.0f), 2);

		PlaceJumpBox(new Vector3(58.61f, 0.28f, 0.0f));

		PlaceShootBox(new Vector3(63.46f, 2.36f, 0.0f), 1);
		PlaceReleaseBox(new Vector3(67.6f, 2.32f, 0.0f), 2);

		PlaceJumpBox(new Vector3(78.43f, 2.3f, 0.0f));

		PlaceShootBox(new Vector3(85.3f, 3.55f, 0.0f), 1);	
		PlaceReleaseBox(new Vector3(96.57f, 4.1f, 0.0f), 2);

		PlaceShootBox(new Vector3(110.77f, -1.23f, 0.0f), 1);
		PlaceReleaseBox(new Vector3(120.57f, 2.83f, 0.0f), 1);

		PlaceCompleteTutorialBox(new Vector3(149.0f, -0.5f, 0.0f));

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Unlike SpawnPlatform, it leaves the object in activePlatformList and records the position in
	/// allPlatformsPositions.
	/// </summary>
	private void PlacePlatform(Vector3 myPos, int myId)
	{
		GameObject platformSpawn = activePlatformList[myId].gameObject;
		platformSpawn.SetActive(true);
		platformSpawn.transform.position = myPos;
		allPlatformsPositions.Add(myPos);
	}

	private void PlaceStartPlatform(Vector3 myPos)
	{
		GameObject platformSpawn = Instantiate(startPlatform, myPos, Quaternion.identity)as GameObject;
		platformSpawn.transform.name = "FinalPlatform";
	}

	/// <summary>
	/// Unlike SpawnHook, it does not call ResetHook, but it still takes a fresh global id.
	/// </summary>
	private void PlaceHook(Vector3 myPos, int myId)
	{
		GameObject hookSpawn = hooksNormalList[myId].gameObject;
		hookSpawn.gameObject.SetActive(true);
		hookSpawn.gameObject.transform.position = myPos;
		Hooks hookRef = hookSpawn.gameObject.GetComponent<Hooks>();
		activeHooks.Add(hookRef);
		hookRef.id = GameMananger.curHookId;
		GameMananger.curHookId++;
	}

	/// <summary>
	/// Sets TutorialReleaseBox.maxHits and copies the prefab's name onto the clone, dropping
	/// Unity's "(Clone)" suffix.
	/// </summary>
	private void PlaceReleaseBox(Vector3 myPos, int myHits)
	{
		GameObject releaseBoxSpawn = Instantiate(releaseBoxObj.gameObject, myPos, Quaternion.identity)as GameObject;
		releaseBoxSpawn.gameObject.GetComponent<TutorialReleaseBox>().maxHits = myHits;
		releaseBoxSpawn.transform.name = releaseBoxObj.transform.name;
	}

	private void PlaceJumpBox(Vector3 myPos)
	{
		GameObject jumpBoxSpawn = Instantiate(jumpBoxObj.gameObject, myPos, Quaternion.identity)as GameObject;
		jumpBoxSpawn.transform.name = jumpBoxObj.transform.name;
	}

	/// <summary>
	/// Also configured through TutorialReleaseBox, so the shoot box prefab needs that component, as
	/// do both gravity box prefabs below.
	/// </summary>
	private void PlaceShootBox(Vector3 myPos, int myHits)
	{
		GameObject shootBoxSpawn = Instantiate(shootBoxObj.gameObject, myPos, Quaternion.identity)as GameObject;
		shootBoxSpawn.gameObject.GetComponent<TutorialReleaseBox>().maxHits = myHits;
		shootBoxSpawn.transform.name = shootBoxObj.transform.name;
	}

	private void PlaceGravityIncreaseBox(Vector3 myPos, int myHits)
	{
		GameObject gravityIncreaseBoxSpawn = Instantiate(gravityIncreaseBoxObj.gameObject, myPos, Quaternion.identity)as GameObject;
		gravityIncreaseBoxSpawn.gameObject.GetComponent<TutorialReleaseBox>().maxHits = myHits;
		gravityIncreaseBoxSpawn.transform.name = gravityIncreaseBoxObj.transform.name;
	}
	private void PlaceGravityNormalBox(Vector3 myPos, int myHits)
	{
		GameObject gravityNormalBoxSpawn = Instantiate(gravityNormalBoxObj.gameObject, myPos, Quaternion.identity)as GameObject;
		gravityNormalBoxSpawn.gameObject.GetComponent<TutorialReleaseBox>().maxHits = myHits;
		gravityNormalBoxSpawn.transform.name = gravityNormalBoxObj.transform.name;
	}

	private void PlaceCompleteTutorialBox(Vector3 myPos)
	{
		GameObject tutorialCompleteSpawn = Instantiate(completeTutorialBoxObj.gameObject, myPos, Quaternion.identity)as GameObject;
		tutorialCompleteSpawn.transform.name = completeTutorialBoxObj.transform.name;
	}
}
