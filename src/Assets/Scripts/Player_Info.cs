/*
 * Holds the player's prefab references, sounds and tuning values, and Setup wires them into the
 * rest of the scene at spawn. It copies the stats of the character chosen in
 * GameMananger.curSelectedChar from the database, hands the player object and its components to
 * the camera and score objects found by name, and gives the platform prefabs to the spawner before
 * starting its SpawnPlayer coroutine. It then attaches the instantiated weapon to the slinger and
 * creates inactive background and foreground copies for bgRef. bgRef.Setup is called last, so it
 * sees the filled lists and offsets.
 */
using UnityEngine;

public class Player_Info : MonoBehaviour {

	//references
	[HideInInspector]
	public enum States { Grounded, InAir, Swinging }
	public Player_Info infoRef;
	public Player_Slinger slingRef; 
	public Player_Controller controlRef;
	public Collisions collisionsRef;
	public GameObject camObj;
	public BackgroundRender bgRef;
	public GameObject weaponObj;
	public AudioClip jumpSound;
	public AudioClip releaseSound;
	public AudioClip crashSound;
	public AudioClip landingSound;
	public AudioClip shootSound;
	public AudioClip atmosphereSound;
	public float jumpSoundVolume;
	public float crashSoundVolume;
	public float landingSoundVolume;
	public float shootSoundVolume;
	public float atmosphereSoundVolume;
	public GameObject startPlatform;
	public GameObject[] platforms;
	public GameObject[] backgroundsObjs;
	public GameObject backgroundTexture;
	public GameObject[] foregroundObjs;
	public GameObject bgFog;
	public GameObject frontFog;
	public float frontSpeedOffset;
	public float bgSpeedOffset;
	public float frontSpawnMinY;
	public float frontSpawnMaxY;
	public Character_Database databaseRef;
	public Spawner_Player spawnerRef;

	private int curChar;

	[HideInInspector] public string charName;
	[HideInInspector] public int id;
	[HideInInspector] public float moveSpeed;
	[HideInInspector] public float jump;
	[HideInInspector] public float gravity;
	[HideInInspector] public float gravityMultiplyer;
	[HideInInspector] public float slingSpeed;
	[HideInInspector] public float rotationGravity;
	[HideInInspector] public States curState;

	public void Setup () {

		//instantiate background and weapon
		GameObject background = Instantiate (backgroundTexture.gameObject, new Vector3 (0.5f, 0.5f, 9), Quaternion.identity) as GameObject;
		// weaponObj is replaced by its instance here, so the slinger wiring below points at the
		// clone rather than the prefab; a second Setup call would clone that clone.
		weaponObj = Instantiate (weaponObj.gameObject, transform.position, Quaternion.identity) as GameObject;		
		weaponObj.name = "Weapon";

		//reset character values
		curChar = GameMananger.curSelectedChar;
		// curChar indexes charList directly, so it has to be a valid index into the database list.
		charName = databaseRef.charList [curChar].charName;
		id = databaseRef.charList [curChar].charId;
		moveSpeed = databaseRef.charList [curChar].charMoveSpeed;
		jump = databaseRef.charList [curChar].charJump;
		gravity = databaseRef.charList [curChar].charGravity;
		gravityMultiplyer = databaseRef.charList [curChar].charGravityMultiplyer;
		slingSpeed = databaseRef.charList [curChar].charSlingSpeed;

		//setup camera
		FollowCam camFollow = GameObject.Find ("Main Camera").GetComponent<FollowCam> ();
		camFollow.playerObj = gameObject;
		camFollow.playerControllerRef = controlRef;
		camFollow.playerInfoRef = infoRef;
		camFollow.slingerRef = slingRef;

		//score
		Score score = GameObject.Find ("Score").gameObject.GetComponent<Score> ();
		score.playerObj = gameObject;
		score.playerStartPos = transform.position;

		//setup platform spawner
		spawnerRef.startPlatform = startPlatform;
		// Entries are appended to the spawner's existing list, so running Setup again would add
		// each platform prefab a second time.
		for (int i = 0; i < platforms.Length; i++) {
			spawnerRef.platformObjects.Add(platforms [i].gameObject);		
		}
		spawnerRef.backgroundTexture = backgroundTexture;
		spawnerRef.playerObj = gameObject;
		// The coroutine is started on this component, so it stops if this player object is
		// disabled or destroyed.
		StartCoroutine (spawnerRef.SpawnPlayer ());

		//setup weapon gameobject for collisions
		slingRef.slingObj = weaponObj.gameObject;
		slingRef.slingCol = weaponObj.gameObject.GetComponent<BoxCollider> ();
		// The weapon prefab needs a direct child named "RopePoint"; otherwise FindChild returns
		// null and reading gameObject throws.
		slingRef.ropeWeaponPoint = weaponObj.gameObject.transform.FindChild ("RopePoint").gameObject;

		//setup background
		for (int i = 0; i < backgroundsObjs.Length; i++) {
			// Each copy is placed at the player's position and then deactivated, so every
			// background and foreground element starts hidden.
			GameObject backgroundObj = Instantiate(backgroundsObjs[i].gameObject, transform.position, Quaternion.identity) as GameObject;
			bgRef.bgElementsList.Add(backgroundObj);
			backgroundObj.gameObject.SetActive(false);
		}

		//setup foreground
		for (int i = 0; i < foregroundObjs.Length; i++) {
			GameObject foregroundObj = Instantiate(foregroundObjs[i].gameObject, transform.position, Quaternion.identity) as GameObject;
			bgRef.frontElementList.Add(foregroundObj.gameObject);
			foregroundObj.gameObject.SetActive(false);
		}
		bgRef.frontSpeedOffset = frontSpeedOffset;
		bgRef.bgSpeedOffset = bgSpeedOffset;
		bgRef.frontSpawnOffsetMinY = frontSpawnMinY;
		bgRef.frontSpawnOffsetMaxY = frontSpawnMaxY;

		bgRef.bgFog = bgFog.gameObject;
		bgRef.frontFog = frontFog.gameObject;

		bgRef.Setup();


	}
}
