/*
 * Runs the player's thrown weapon and its rope as a state machine: Ready, Fired, then Magnetizing
 * and Hooked on a hook hit, Returning, then Ready again. Update is empty, so SlingerUpdate and
 * SlingerLateUpdate only run when another component calls them each frame. ShootSling aims the
 * weapon and fires it. While Fired, the weapon flies forward and raycasts for hooks, and going
 * past maxRopeLength sends it back. While Hooked, it watches the hook's isActive flag and returns
 * when that clears, putting the player in the air.
 */
using UnityEngine;

public class Player_Slinger : MonoBehaviour {

	//references
	public enum SlingStates { Ready, Fired, Returning, Magnetizing, Hooked }
	public Player_Info infoRef;
	public Player_Controller controlRef;
	private LineRenderer lineRend;
	public AudioClip hookHitSound;
	public float hookHitSoundVolume = 1;
	public SlingStates curSlingState;
	public GameObject handPos;
	public GameObject ropeHandPos;
	public GameObject ropeWeaponPoint;
	private RaycastHit slingHitInfo = new RaycastHit ();
	private Ray slingRay;
	private Ray slingRayB;
	private Vector3 prevSlingPos;
	private float rayDist = 15;
	private float skin = 0.5f;
	private string curHookHit;
	public BoxCollider slingCol;
	public GameObject slingObj;
	private float maxRopeLength = 10f;
	public GameObject curHook;
	private bool ropeActive;
	private Hooks curHookRef;
	/// <summary>
	/// This value is a duration in seconds, not a speed: for example, a hook 2 units away gives a
	/// velocity of 2 / 0.05 = 40 units per second, and Hooked is reached after 0.05 s.
	/// </summary>
	private float magnetizeSpeed = 0.05f;
	private float curSlingSpeed;
	/// <summary>
	/// This value is the return duration: returnTimer / 0.25 reaches 1 after a quarter of a second,
	/// and the Lerp then sits on the player.
	/// </summary>
	private float returnSpeed = 0.25f;
	private float distToTargetHook = 10f;
	private Vector3 curPos;
	private Vector3 prePos;
	private float speedDist;
	private float magnetizeVelocity;
	private float magnetizeTimer;
	private float returnTimer;
	private Vector3 returnStartPos;
	private bool readyToRelease;


	private void Awake() 
	{
		lineRend = gameObject.GetComponent<LineRenderer> ();
	}

	private void Update() 
	{
	}

	public void SlingerLateUpdate () 
	{
		if (curSlingState == SlingStates.Ready) {
			slingObj.transform.position = handPos.transform.position;
			slingObj.transform.eulerAngles = handPos.transform.eulerAngles;
		} 
		if (ropeActive) {
			lineRend.SetPosition(0, ropeHandPos.transform.position);
			lineRend.SetPosition(1, ropeWeaponPoint.transform.position);
		}
	}

	public void SlingerUpdate()
	{
		if (curSlingState == SlingStates.Fired) {
			prevSlingPos = slingObj.transform.position;
			slingObj.transform.Translate (Vector3.forward * curSlingSpeed * Time.deltaTime);
			// The rays start at the position before this frame's move. One checks 1 unit ahead and
			// the other 2 units behind. Because of the ||, the backward ray is only cast when the
			// forward one misses.
			slingRay = new Ray(prevSlingPos, slingObj.transform.forward);
			slingRayB = new Ray(prevSlingPos, -slingObj.transform.forward);
			rayDist = 1;
			curHookHit = string.Empty;

			if (Physics.Raycast(slingRay, out slingHitInfo, rayDist) || Physics.Raycast(slingRayB, out slingHitInfo, (rayDist * 2))) {
				if (slingHitInfo.transform.tag == "Hook") {
					curHookHit = "Hook";
				} else if (slingHitInfo.transform.tag == "Platform") {
					curHookHit = "Platform";
				}
			}

			if (curHookHit == "Hook") {
				// The weapon is moved back to its position before the move, and magnetizing pulls
				// it in from there.
				slingObj.transform.position = prevSlingPos;
				curHook = slingHitInfo.transform.gameObject;
				curHookRef = curHook.GetComponent<Hooks>();				
				curHookRef.ActivateHook ();
				ChangeStateToMagnetizing();
			}

			// This check also runs on the frame a hook was hit, so a hook beyond maxRopeLength
			// turns the state into Returning. The Returning branch then deactivates that hook.
			if (Vector3.Distance (slingObj.transform.position, transform.position) > maxRopeLength) {
				ChangeStateToReturning();
			} 
		} else if (curSlingState == SlingStates.Returning) {

			if (curHook) {
				curHookRef.DeactivateHook ();
				curHookRef = null;
				curHook = null;
			}

			returnTimer += Time.deltaTime;
			slingObj.transform.position = Vector3.Lerp(returnStartPos, transform.position, returnTimer / returnSpeed);

			// Lerp clamps t to 1 and returns the end point exactly, so this equality holds once
			// returnTimer reaches returnSpeed.
			if (slingObj.transform.position == transform.position) {
				ChangeStateToReady();
			}
		} else if (curSlingState == SlingStates.Magnetizing) {
			if (Time.time >= magnetizeTimer) {
				slingObj.transform.position = curHook.transform.position;
				ChangeStateToHooked();
			} else if (Time.time < magnetizeTimer) {
				// The weapon is pulled toward the hook with z set to 0. When the timer ends, it
				// snaps to the hook's full position.
				Vector3 newPos = new Vector3 (curHook.transform.position.x, curHook.transform.position.y, 0);
				slingObj.transform.position = Vector3.MoveTowards (slingObj.transform.position, newPos, magnetizeVelocity * Time.deltaTime);
			}
		} else if (curSlingState == SlingStates.Hooked) {
			if (!curHookRef.isActive) {
				ChangeStateToReturning();
				// When the hook turns inactive, the player takes the normal XY speed into the
				// InAir state while the weapon returns.
				controlRef.moveAmount = controlRef.speedXYNormal;
				controlRef.ChangeStateToInAir();
			}
			slingObj.transform.rotation = Quaternion.LookRotation (slingObj.transform.position - controlRef.playerCollider.transform.position);
		} 

		// speedDist is the distance the weapon moved since the last call, measured in the XY plane
		// only.
		curPos = new Vector3 (slingObj.transform.position.x, slingObj.transform.position.y, 0);
		speedDist = Vector3.Distance (curPos, prePos);
		prePos = curPos;
	}

	public void ShootSling (Vector3 targetPos) 
	{
		// The target is flattened to z = 0, and Vector3.forward is the up vector for LookAt.
		slingObj.transform.LookAt (new Vector3 (targetPos.x, targetPos.y, 0), Vector3.forward);
		curSlingSpeed = infoRef.slingSpeed;
		distToTargetHook = Mathf.Abs(Vector3.Distance (controlRef.transform.position, targetPos));
		ChangeStateToFired ();
	}

	private void ChangeStateToReady () 
	{
		curSlingState = SlingStates.Ready;
		lineRend.enabled = false;
		ropeActive = false;
	}

	private void ChangeStateToFired () 
	{
		curSlingState = SlingStates.Fired;
		lineRend.enabled = true;
		ropeActive = true;
		readyToRelease = false;
	}

	public void ChangeStateToReturning () 
	{
		curSlingState = SlingStates.Returning;
		returnTimer = 0;
		// The start point is captured so the return Lerp begins where the weapon actually was.
		returnStartPos = slingObj.transform.position;
	}

	private void ChangeStateToMagnetizing () 
	{
		curSlingState = SlingStates.Magnetizing;
		magnetizeVelocity = Vector3.Distance (slingObj.transform.position, curHook.transform.position);
		magnetizeVelocity = magnetizeVelocity / (magnetizeSpeed);
		magnetizeTimer = Time.time + magnetizeSpeed;

		//sound
		if (GameMananger.sounds) {
			controlRef.audioSource.PlayOneShot (hookHitSound, hookHitSoundVolume);
		}
	}

	private void ChangeStateToHooked () 
	{
		curSlingState = SlingStates.Hooked;
		controlRef.timeEnteredAir = 0;
		// readyToRelease turns true 0.15 s after hooking. Invoke finds the method by its name
		// string, so renaming SetReadyToRelease stops this without any error.
		Invoke ("SetReadyToRelease", 0.15f);
	}

	private void SetReadyToRelease () 
	{
		readyToRelease = true;
	}
}
