using UnityEngine;

public class FollowCam : MonoBehaviour {

	public BackgroundRender bgRendRef;

	//Determines if player's variable has been referenced
	public bool playerReferenced;

	//The GameObject of the player for referencing
	public GameObject playerObj;

	//References
	public Tutorial_Controller tutPlayerRef;
	public Player_Controller playerControllerRef;
	public Player_Info playerInfoRef;
	public Player_Slinger slingerRef;


	//The X-offset adjustment while following the player in the level
	public float camOffsetX;


	//Camera values
	public float camSpeed;
	private float camSpeedV;
	private float camMultiplier;
	private float targetX;
	private Vector3 targetPos;
	public float distToTarget;
	
	private float curCamPos;
	private float preCamPos;
	
	public float camSpeedRead;

	private GameObject curTargetPlayer;
	private GameObject curTargetHook;

	/// <summary>
	/// The camera moves to these x positions while camOnTutBot is set. camOnTutBotIndex must stay
	/// below 8.
	/// </summary>
	public float[] tutCamPosList = {5.58f, 22, 44.6f, 65.5f, 91, 114.23f, 133, 175};

	void Update () {

		//Is there a Player prefab
		if (playerObj && !GameMananger.camOnTutBot) {

			// While hooked, the camera aims past the hook rather than the player.
			if (slingerRef.curHook) {
				ChangeOffset (6f);
				targetX = slingerRef.curHook.transform.position.x + camOffsetX;
				camSpeedV = 0.1f;

				distToTarget = Mathf.Abs(targetX - transform.position.x);

			} else if (!slingerRef.curHook) {
				// States other than InAir and Grounded keep the previous speed and offset.
				if (playerInfoRef.curState == Player_Info.States.InAir) {
					camSpeedV = 0.16f;
					ChangeOffset (6f);
				}

				if (playerInfoRef.curState == Player_Info.States.Grounded) {
					camSpeedV = 0.2f;
					ChangeOffset (8f);
				}

				//Set the targetX by adding the player's current position to the offset
				targetX = playerObj.transform.position.x + camOffsetX;

				distToTarget = Mathf.Abs(targetX - transform.position.x);

			}


			// Speed grows with distance, so the camera eases in. At 0.2 and 10 units away it is 2,
			// moving about 2 × deltaTime of the gap each frame.
			camSpeed = (camSpeedV * distToTarget);

			//Set the target position
			targetPos = new Vector3 (targetX, transform.position.y, transform.position.z);
		} else if (GameMananger.camOnTutBot) {
			targetPos = new Vector3 (tutCamPosList [GameMananger.camOnTutBotIndex], transform.position.y, transform.position.z);
			camSpeed = 0.5f;
		}
	}

	/// <summary>
	/// A Lerp fraction above 1 is clamped, so a large speed times deltaTime snaps the camera onto
	/// the target.
	/// </summary>
	void LateUpdate () {
		
		//Save the previous position
		preCamPos = transform.position.x;

		//Lerp the camera to the target position based on target and
		//the camera speed
		transform.position = Vector3.Lerp (transform.position, targetPos, camSpeed * Time.deltaTime);

		//Find the difference between the previous and current to get the
		//camera traveled distance
		curCamPos = transform.position.x;
		// Camera x velocity in units per second, taken from this frame's movement.
		camSpeedRead = (curCamPos - preCamPos) / Time.deltaTime;

		// Called after the camera moves so the background uses this frame's position.
		bgRendRef.moveEnvironment ();
	}

	/// <summary>
	/// Moves the offset toward newOffset at newOffset units per second. The ±0.1 band keeps it from
	/// overshooting back and forth; going from 6 to 8 takes about a quarter second.
	/// </summary>
	private void ChangeOffset(float newOffset) {
		if (camOffsetX < newOffset - 0.1f) {
			//Move the camOffset towards the new offset
			camOffsetX += (newOffset * Time.deltaTime);
		} else if (camOffsetX > newOffset + 0.1f) {
			camOffsetX -= (newOffset * Time.deltaTime);
		}
	}
}
