/*
 * Spawns the currently selected character prefab a little left of and above this object, then
 * wires the spawned player's components to each other and to the scene objects held in this
 * component's fields. Awake starts SpawnCharacter, which waits for the end of the frame,
 * instantiates the prefab, collects components from the new hierarchy and starts SetStats.
 * SetStats assigns all cross-references, waits another end of frame, calls Setup on the info and
 * controller components, and then applies the player level.
 */
using UnityEngine;
using System.Collections;

public class SpawnCharacters : MonoBehaviour {

	public GameObject[] allCharacters;
	public Player_Controller controlRef;
	public Spawner_Player spawnerRef;
	public Player_Info infoRef;
	public Player_Slinger slingerRef;
	public InfoMark_Spawner infoMarkRef;
	public Player_Buttons buttonsRef;
	public DeathMenu deathMenuRef;
	public Character_Database databaseRef;
	public BackgroundRender bgRef;
	public GameObject camObj;
	public Animator gravityBtnAnim;

	void Awake () {
		StartCoroutine(SpawnCharacter());
	}
	
	IEnumerator SpawnCharacter(){

		yield return new WaitForEndOfFrame();
		// The index comes from GameMananger.curSelectedChar, so it must lie within allCharacters;
		// the spawn point is offset by -2 on x and +5 on y from this object.
		GameObject spawn = Instantiate(allCharacters[GameMananger.curSelectedChar].gameObject, new Vector3(transform.position.x-2, transform.position.y+5, transform.position.z), Quaternion.identity) as GameObject;
		GameMananger.playerAlive = true;

		controlRef = spawn.gameObject.GetComponentInChildren<Player_Controller>();
		// The spawner is taken from this object, not from the spawned character.
		spawnerRef = gameObject.GetComponent<Spawner_Player>();
		infoRef = spawn.gameObject.GetComponentInChildren<Player_Info>();
		slingerRef = spawn.gameObject.GetComponentInChildren<Player_Slinger>();
		buttonsRef = spawn.gameObject.GetComponentInChildren<Player_Buttons>();

		StartCoroutine(SetStats());
	}

	IEnumerator SetStats(){

		controlRef.infoRef = infoRef;
		controlRef.spawnerRef = spawnerRef;
		controlRef.slingRef = slingerRef;
		controlRef.deathMenuRef = deathMenuRef;
		controlRef.infoMarkRef = infoMarkRef;
		controlRef.gravityBtnAnim = gravityBtnAnim;

		infoRef.controlRef = controlRef;
		infoRef.spawnerRef = spawnerRef;
		infoRef.slingRef = slingerRef;
		infoRef.databaseRef = databaseRef;
		infoRef.bgRef = bgRef;
		infoRef.camObj = camObj;

		slingerRef.controlRef = controlRef;
		slingerRef.infoRef = infoRef;
		slingerRef.slingObj = infoRef.weaponObj.gameObject;

		spawnerRef.controlRef = controlRef;

		buttonsRef.gravityBtn = gravityBtnAnim;

		// Every reference is assigned before this wait, so both Setup calls below run with all
		// cross-references already in place.
		yield return new WaitForEndOfFrame();
		infoRef.Setup();
		controlRef.Setup();

		GameMananger.SetLevel(GameMananger.playerLevel);
	}
}
