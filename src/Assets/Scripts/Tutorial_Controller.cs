/*
 * Drives the tutorial's player: a state machine for grounded, airborne and rope-swinging motion, a
 * sling that flies to a hook and tethers the player, ray-based collision against objects tagged
 * Platform, and a coroutine that paces six scripted runs. Each frame Update calls CheckStates,
 * which changes velocity or swing speed for the current state, advances the sling and resolves
 * collisions, and then MovePlayer applies the motion. LateUpdate then measures how far the player
 * actually moved, and that measured speed seeds the next swing and the release velocity. Public
 * button methods change moveAmount and the sling state directly. StepByStep works in step with
 * static GameMananger flags, the FollowCam positions and the spawner's platform list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Tutorial_Controller : MonoBehaviour
{
	/// <summary>
	/// Clamp in degrees per second for rotationSpeed while orbiting a hook, applied in both
	/// directions in CheckStates.
	/// </summary>
	private float maxRotationSpeed = 400;

	/// <summary>
	/// A fired sling turns back once it is farther than this from this component's own transform,
	/// not from playerObj.
	/// </summary>
	private float maxRopeLength = 10;

	private Spawner_Player spawnerRef;
	public DeathMenu deathMenuRef;

	// Audio

	public AudioSource audioSource;

	public AudioClip jumpSound;
	public AudioClip landingSound;
	public AudioClip shootSound;

	public float jumpSoundVolume;
	public float landingSoundVolume;
	public float shootSoundVolume;

	// Normal

	public enum States
	{
		Grounded,
		InAir,
		Swinging
	}

	/// <summary>
	/// Only the ChangeStateTo methods assign this, so trail, sling recall and animation change
	/// together with the state.
	/// </summary>
	public States curState;
	
	public float slingSpeed;
	public float moveSpeed;
	public float jumpSpeed;
	public float gravity;
	public float gravityMultiplier;
	public float rotationGravity;
	
	/// <summary>
	/// Active accelerations chosen by SetGravity; Awake copies gravity into gravityV, but
	/// rotGravityV stays zero until SetGravity first runs.
	/// </summary>
	private float rotGravityV;
	private float gravityV;
	
	public LineRenderer lineRend;
	public TrailRenderer trailRend;
	
	/// <summary>
	/// Positions sampled in LateUpdate; moveAmount is a velocity in units per second that
	/// MovePlayer scales by deltaTime and GameMananger.timeScale.
	/// </summary>
	private Vector2 curPos;
	private Vector2 prePos;
	private Vector2 moveAmount;
	
	private bool isRunning = false;
	
	/// <summary>
	/// After leaving a swing, degreesLeft of tilt is removed evenly over timeToZero seconds,
	/// counted from timeEnteredAir.
	/// </summary>
	private float degreesLeft;
	private float timeToZeroNormal = 1.5f;
	private float timeToZero;
	private float rotateVelocity;
	private float timeEnteredAir;
	
	/// <summary>
	/// speedXY is last frame's displacement; speedXYNormal is the same displacement per second.
	/// </summary>
	private Vector2 speedXYNormal;
	private Vector2 speedXY;

	/// <summary>
	/// While true, ChangeStateToInAir leaves the Jump animation running instead of playing Falling;
	/// Jump clears it 0.9 s later.
	/// </summary>
	private bool jumpingAnim = false;
	
	// Sling

	public enum SlingStates
	{
		Ready,
		Fired,
		Returning,
		Magnetizing,
		Hooked
	}
	
	public SlingStates curSlingState;

	public enum swingStates
	{
		Swinging,
		Falling
	}

	/// <summary>
	/// Falling means free flight inside the rope radius; Swinging means orbiting curHook at
	/// rotationSpeed.
	/// </summary>
	public swingStates curSwingState;

	private int closestHookIndex;
	private float closestHookDist;
	
	public GameObject weaponSpot;
	private GameObject ropeWeaponPoint;
	private Ray slingRay;
	private Vector3 prevSlingPos;
	private RaycastHit slingHit;
	
	private float magnetizeVelocity;
	private float magnetizeSpeed;
	private float magnetizeTimer;

	private float rotationSpeed;
	
	public GameObject slingObjPrefab;
	private GameObject slingObj;
	public GameObject curHook;
	/// <summary>
	/// Tag of whatever the sling's sweep ray hit this frame, or empty when nothing was hit.
	/// </summary>
	private string curHookHit;
	
	private bool ropeActive;
	
	/// <summary>
	/// The return lerps from returnStartPos with t = returnTimer / returnSpeed.
	/// </summary>
	private float returnSpeed;
	private float returnTimer;
	private Vector3 returnStartPos;
	
	/// <summary>
	/// Player z angle last frame and its change this frame while orbiting; the sign of
	/// fallingRotSpeed picks which way ChangeStateToInAir untilts.
	/// </summary>
	private float preFallingRotSpeed;
	private float fallingRotSpeed;
	
	/// <summary>
	/// ropeLength is the swing radius (at least 2), speedDist the distance moved per second last
	/// frame, and omkrets holds 2π times ropeLength.
	/// </summary>
	private float ropeLength;
	private float speedDist;
	private float omkrets;

	/// <summary>
	/// Shoot reads index 0 even when it finds no candidate, so this list must hold at least one
	/// hook when Shoot runs.
	/// </summary>
	public List<GameObject> activeHookList = new List<GameObject>();

	// Respawn

	private Vector3 targetPlatformPos = new Vector3(50, 0, 0);

	// First screen player
	public GameObject playerObj;
	// Platform below
	public GameObject groundPlatform;
	// Arrow that appears on gravity skill
	public GameObject arrowDownObj;
	// Tutorial wall
	public GameObject tutorialWallObj;
	/// <summary>
	/// While set, Update eases the wall's x toward tutWallTarget.
	/// </summary>
	private bool tutWallMoving = false;
	private float tutWallTarget;

	public GameGUI gameGuiRef;
	public Animator speechBubbleAnim;
	public TextMesh speechBubbleText;

	// Animation

	public Animator playerAnim;

	// CameraRef

	FollowCam followCamRef;

	// Collider

	private BoxCollider boxCol;
	/// <summary>
	/// Half extents and corner inset; a 1×1 box gives 0.5 for both halves and 0.45 for both
	/// offsets.
	/// </summary>
	private float boxColX2;
	private float boxColY2;
	private float boxColOffsetX;
	private float boxColOffsetY;

	/// <summary>
	/// Velocity stored after each phase-1 collision; HitWall and head crashes rebound from it.
	/// </summary>
	private Vector2 speedBeforeCrash;
	
	/// <summary>
	/// For a 1-unit box this is 1 − 0.05 − 0.05 = 0.9, so a ray from a top corner (0.45 above
	/// centre) ends 0.05 inside the bottom edge.
	/// </summary>
	public float rayVerticalLength;
	private float rayHorizontalLength;
	private float rayOffset = 0.05f;
	private float skin = 0.05f;
	// Middle points ... 
	public List<GameObject> rayPosList = new List<GameObject>();

	/// <summary>
	/// Scratch ray and hit shared by every cast in the collision methods.
	/// </summary>
	private Ray myRay = new Ray();
	private RaycastHit myRayHit = new RaycastHit();

	/// <summary>
	/// Per-direction hit flags; a set flag makes CheckCollisions skip that direction until
	/// CollisionDetected clears them all.
	/// </summary>
	private bool collisionDetectedGeneral = false;
	private bool collisionDetectedDown = false;
	private bool collisionDetectedUp = false;
	private bool collisionDetectedLeft = false;
	private bool collisionDetectedRight = false;
	
	void Awake ()
	{
		// Looks scene objects up by exact name, so renaming them in the scene breaks these
		// lookups.
		spawnerRef = GameObject.Find("Spawner").gameObject.GetComponent<Spawner_Player>();
		deathMenuRef = GameObject.Find("Death Menu").GetComponent<DeathMenu>();
		gameGuiRef = GameObject.Find("GameGUI").GetComponent<GameGUI>();

		boxCol = playerObj.GetComponent<BoxCollider>();
		boxColX2 = boxCol.size.x / 2;
		boxColY2 = boxCol.size.y / 2;
		boxColOffsetX = boxColX2 - rayOffset;
		boxColOffsetY = boxColY2 - rayOffset;

		// Ray origins sit at the corners, inset by rayOffset: 0 top-left, 1 top-right, 2
		// bottom-left, 3 bottom-right; both collision methods rely on this order.
		rayPosList[0].transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);
		rayPosList[1].transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);
		rayPosList[2].transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);
		rayPosList[3].transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);
		
		rayVerticalLength = boxCol.size.y - skin - rayOffset;
		rayHorizontalLength = boxCol.size.x - skin - rayOffset;
		
		// One sling is spawned here and reused for every shot; its RopePoint child is the far end
		// of the drawn rope.
		slingObj = Instantiate(slingObjPrefab, weaponSpot.transform.position, Quaternion.identity) as GameObject;
		
		ropeWeaponPoint = slingObj.transform.FindChild("RopePoint").gameObject;
		
		gravityV = gravity;

		followCamRef = GameObject.Find("Main Camera").GetComponent<FollowCam>();
		followCamRef.tutPlayerRef = gameObject.GetComponent<Tutorial_Controller>();

		// The prefab references are replaced by scene instances, which LateUpdate then keeps under
		// the player.
		groundPlatform = Instantiate(groundPlatform.gameObject, playerObj.transform.position, Quaternion.identity) as GameObject;
		arrowDownObj = Instantiate(arrowDownObj.gameObject, playerObj.transform.position, Quaternion.identity) as GameObject;

		// Tutorial Wall object ... 
		tutorialWallObj = Instantiate(tutorialWallObj.gameObject, new Vector3(followCamRef.tutCamPosList[1], 0, 0), Quaternion.identity) as GameObject;

		// Started last so every reference and instance above exists when the intro puts the player
		// in the air.
		StartCoroutine(StepByStep());
	}
	
	// Update is called once per frame
	void Update ()
	{
		// States and collisions are settled before MovePlayer, so this frame's movement uses
		// velocities already corrected by collisions.
		CheckStates();
		MovePlayer();

		// Animation

		if(curState == States.Grounded && moveAmount.x > 0.1f)
		{
			playerAnim.SetBool("Run", true);
		}

		else
		{
			playerAnim.SetBool("Run", false);
		}
		
		// Check if character has died

		if(playerObj.transform.position.y <= -10)
		{
			// Die teleports and stops the player but leaves curState unchanged.
			Die();
		}

		// Tutorial wall ... 

		if(tutWallMoving)
		{
			// Using deltaTime as t closes that fraction of the remaining gap per frame, about 2%
			// at 50 fps, so the wall slows as it nears the target; tutWallMoving clears only when
			// x compares exactly equal.
			float myXPos = Mathf.Lerp(tutorialWallObj.transform.position.x, tutWallTarget, Time.deltaTime);
			tutorialWallObj.transform.position = new Vector3(myXPos, 0, 0);
			
			if(tutorialWallObj.transform.position.x == tutWallTarget)
			{
				tutWallMoving = false;
			}
		}
	}

	void LateUpdate ()
	{
		// Only a Ready sling rides the weapon spot; CheckSlingStates positions it in every other
		// state.
		if(curSlingState == SlingStates.Ready)
		{
			slingObj.transform.position = weaponSpot.transform.position;
			slingObj.transform.eulerAngles = weaponSpot.transform.eulerAngles;
		}

		// Platform below
		groundPlatform.transform.position = new Vector3(playerObj.transform.position.x, -12, 0);
		// The arrow tracks one unit below the player; SetGravity toggles whether it is shown.
		arrowDownObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y -1, 0);
		
		// Calculate forwards and sideways speed
		
		curPos = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y);
		
		// Measured after all movement, so the next Update sees this frame's real motion; moving
		// 0.2 units in a 0.02 s frame gives a speed of 10 per second.
		speedXY = curPos - prePos;
		speedXYNormal = speedXY / Time.deltaTime;
		
		speedDist = Vector3.Distance(curPos, prePos) / Time.deltaTime;
		
		prePos = curPos;
		
		// LineRender
		
		lineRend.SetPosition(0, weaponSpot.transform.position);
		// The rope is drawn from the weapon spot to the sling every frame, but it is visible only
		// while lineRend is enabled, from Fired until Ready.
		lineRend.SetPosition(1, ropeWeaponPoint.transform.position);
	}

	// All states

	void ChangeStateToGrounded ()
	{
		// A sling still out is recalled on landing unless it is already home or heading home.
		if(curSlingState != SlingStates.Ready && curSlingState != SlingStates.Returning)
		{
			ChangeStateToReturning();
		}
		
		// Zeroing velocity stops any run, so the player halts on landing until Run is called
		// again.
		ResetMoveAmount();
		
		curState = States.Grounded;
		
		playerObj.transform.eulerAngles = new Vector3(0, 0, 0);
		
		preFallingRotSpeed = 0;
		fallingRotSpeed = 0;
		
		isRunning = false;
		
		trailRend.gameObject.SetActive(false);
		
		PlayLandingSound();

		playerAnim.Play("Armature|Landing");
	}
	
	void ChangeStateToInAir ()
	{
		curState = States.InAir;
		isRunning = false;

		// Trail on ... 

		trailRend.gameObject.SetActive(true);
		
		// Starts the window in which CheckStates untilts the player.
		timeEnteredAir = Time.time;
		
		if(curSlingState != SlingStates.Ready && curSlingState != SlingStates.Returning)
		{
			ChangeStateToReturning();
		}
		
		// Example: leaving a clockwise swing at z = 300 gives degreesLeft 60, removed over 1.5 s;
		// counter-clockwise at z = 60 gives 60 to subtract. At zero speed, degreesLeft and
		// timeToZero keep their old values.
		if(fallingRotSpeed > 0) // clock-wise
		{
			degreesLeft = 360 - playerObj.transform.eulerAngles.z;
			timeToZero = timeToZeroNormal;
		}
		
		else if(fallingRotSpeed < 0) // counter clock-wise
		{
			degreesLeft = playerObj.transform.eulerAngles.z;
			timeToZero = timeToZeroNormal;
		}

		// Keeps the Jump animation running when a jump caused the takeoff.
		if(!jumpingAnim)
		{
			playerAnim.Play("Armature|Falling");
		}
	}
	
	void ChangeStateToSwinging ()
	{
		curState = States.Swinging;
		
		// Starting in Falling lets the player drop freely until it reaches the rope length
		// measured by SetRotation.
		curSwingState = swingStates.Falling;
		
		SetRotation();
		
		// Trail on ... 
		trailRend.gameObject.SetActive(true);
	}
	
	void ResetMoveAmount ()
	{
		moveAmount = new Vector2(0, 0);
	}
	
	void SetRotation ()
	{
		// Radius is the current player-to-hook distance, floored at 2 to bound the angular speed.
		ropeLength = Vector3.Distance(playerObj.transform.position, curHook.transform.position);
		
		if(ropeLength < 2)
		{
			ropeLength = 2;
		}
		
		omkrets = 2 * Mathf.PI * ropeLength;
		
		// Converts linear speed into the degrees per second needed to cover it along the circle:
		// radius 5 gives circumference 31.42, and speed 10 gives 360 / 3.142 ≈ 114.6. A speed of
		// zero gives an infinite quotient, so rotationSpeed becomes 0.
		rotationSpeed = 360 / (omkrets / speedDist);
		
		// Direction comes from position and velocity; this call only sets the sign or halves the
		// value.
		FindRotationAngle();
	}

	// Ninja Claw / Spawner Controller

	void ShootSling (Vector3 targetPos)
	{
		// Flattening the target to z = 0 and using forward as world up keeps the sling's forward
		// axis in the XY plane, and CheckSlingStates flies along that axis.
		slingObj.transform.LookAt(new Vector3(targetPos.x, targetPos.y, 0), Vector3.forward);

		PlayShootSound();

		ChangeStateToFired();
	}
	
	void ChangeStateToReady ()
	{
		curSlingState = SlingStates.Ready;
		lineRend.enabled = false;
		ropeActive = false;
	}
	
	void ChangeStateToFired ()
	{
		curSlingState = SlingStates.Fired;
		lineRend.enabled = true;
		ropeActive = true;
	}
	
	void ChangeStateToReturning ()
	{
		curSlingState = SlingStates.Returning;
		// Recording where the return starts lets the lerp restart from any sling state.
		returnTimer = 0;
		returnStartPos = slingObj.transform.position;
	}
	
	void ChangeStateToMagnetizing ()
	{
		curSlingState = SlingStates.Magnetizing;
		
		magnetizeVelocity = Vector3.Distance(slingObj.transform.position, curHook.transform.position);
		magnetizeVelocity = magnetizeVelocity / magnetizeSpeed;
		
		magnetizeTimer = Time.time + magnetizeSpeed;
	}
	
	void ChangeStateToHooked ()
	{
		// Snaps the sling onto the hook before ChangeStateToSwinging measures the rope.
		slingObj.transform.position = curHook.transform.position;

		ChangeStateToSwinging();
		
		// Set after ChangeStateToSwinging, since that method does not touch the sling state.
		curSlingState = SlingStates.Hooked;
		
		timeEnteredAir = 0;
	}
	
	void CheckSlingStates ()
	{
		if(curSlingState == SlingStates.Fired)
		{
			// The sweep ray covers exactly the segment moved this frame, so a fast sling cannot
			// pass through a hook between frames.
			prevSlingPos = slingObj.transform.position;
			
			slingObj.transform.Translate(Vector3.forward * slingSpeed * Time.deltaTime);
			
			slingRay = new Ray(prevSlingPos, slingObj.transform.forward);
			
			float slingRayMag = Vector3.Distance(slingObj.transform.position, prevSlingPos);
			
			curHookHit = string.Empty;
			
			if(Physics.Raycast(slingRay, out slingHit, slingRayMag))
			{
				curHookHit = slingHit.transform.tag;
			}
			
			if(curHookHit == "Hook")
			{
				// Step back to the pre-move position; ChangeStateToHooked then places the sling on
				// the hook itself.
				slingObj.transform.position = prevSlingPos;
				
				curHook = slingHit.transform.gameObject;
				
				ChangeStateToHooked();
			}
			
			else if(curHookHit == "Platform")
			{
				ChangeStateToReturning();
			}
			
			// Checked after the hit tests, so a hook or platform hit on the last allowed frame
			// still counts.
			if(Vector3.Distance(slingObj.transform.position, transform.position) > maxRopeLength)
			{
				ChangeStateToReturning();
			}
		}
		
		else if(curSlingState == SlingStates.Returning)
		{
			curHook = null;
			
			returnTimer += Time.deltaTime;
			
			// Lerp clamps t to 1, so the sling lands exactly on the target once returnTimer
			// reaches returnSpeed, which then passes Unity's approximate Vector3 equality below.
			slingObj.transform.position = Vector3.Lerp(returnStartPos, transform.position, returnTimer / returnSpeed);
			
			if(slingObj.transform.position == transform.position)
			{
				ChangeStateToReady();
			}
		}
		
		else if(curSlingState == SlingStates.Magnetizing)
		{
			if(Time.time >= magnetizeTimer)
			{
				ChangeStateToHooked();
			}
			
			else if(Time.time < magnetizeTimer)
			{
				Vector3 targetPosMag = new Vector3(curHook.transform.position.x, curHook.transform.position.y, 0);
				slingObj.transform.position = Vector3.MoveTowards(slingObj.transform.position, targetPosMag, magnetizeVelocity * Time.deltaTime);
			}
		}
		
		else if(curSlingState == SlingStates.Hooked)
		{
			// Points the sling away from the player along the rope.
			slingObj.transform.rotation = Quaternion.LookRotation(slingObj.transform.position - playerObj.transform.position);
		}
	}
	
	// Check states 

	void CheckStates ()
	{
		// Grounded state
		if(curState == States.Grounded)
		{
			// Only the grounded check runs here; gravity is not applied while grounded.
			CheckGroundedCollision ();
		}
		
		// InAir state
		if(curState == States.InAir)
		{
			// Untilting runs at degreesLeft / timeToZero; 60 degrees over 1.5 s is 40 degrees per
			// second.
			if(Time.time <= timeEnteredAir + timeToZero) // Take the player to 0 degrees in z
			{
				if(fallingRotSpeed > 0) // clock-wise
				{
					rotateVelocity = degreesLeft / timeToZero;
					playerObj.transform.eulerAngles += new Vector3(0, 0, rotateVelocity * Time.deltaTime);
				}
				
				else if(fallingRotSpeed < 0) // counter clock-wise
				{
					rotateVelocity = degreesLeft / timeToZero;
					playerObj.transform.eulerAngles -= new Vector3(0, 0, rotateVelocity * Time.deltaTime);
				}
			}
			
			moveAmount = new Vector2
				(
					moveAmount.x,
					moveAmount.y - gravityV * Time.deltaTime * GameMananger.timeScale
					);
			
			// In the air this is the first of two collision passes per frame; the second follows
			// at the end of this method.
			CheckCollisions(1);
		}
		
		// Swinging state
		if(curState == States.Swinging)
		{
			// Falling swingState
			
			if(curSwingState == swingStates.Falling)
			{
				// Uses curPos from the previous LateUpdate; once past the rope length the player
				// starts orbiting with a rotation speed taken from its current speed.
				if(Vector3.Distance(new Vector3(curPos.x, curPos.y, 0), curHook.transform.position) > ropeLength)
				{
					// Start swinging
					curSwingState = swingStates.Swinging;
					SetRotation();
				}
				
				else
				{
					// Do gravity stuff if you are close to ropeLength
					moveAmount = new Vector2(moveAmount.x, moveAmount.y - gravityV * Time.deltaTime * GameMananger.timeScale);
				}
			}
			
			// Swinging swingState
			
			else if(curSwingState == swingStates.Swinging)
			{
				Vector3 targetPos = curHook.transform.position;
				
				// Turns the player's up axis toward the hook, eased by 3·deltaTime per frame.
				Quaternion targetRotation = Quaternion.LookRotation
					(
						Vector3.forward, targetPos - playerObj.transform.position
						);
				
				playerObj.transform.rotation = Quaternion.Slerp(
					playerObj.transform.rotation, 
					targetRotation, 
					3f * Time.deltaTime
					);
				
				// The per-frame change in z angle; ChangeStateToInAir reads its sign.
				fallingRotSpeed = playerObj.transform.eulerAngles.z - preFallingRotSpeed;
				preFallingRotSpeed = playerObj.transform.eulerAngles.z;
				
				// Swap direction on speedXYNormal
				if(playerObj.transform.position.y > curHook.transform.position.y)
				{
					// Above the hook a slow orbit turns back into free flight: radius 5 gives a
					// limit of 90 degrees per second, so at 60 the player leaves the arc with its
					// measured velocity and re-tethers when the rope goes taut again.
					float maxRotationLimit = 450 / ropeLength;
					
					if(rotationSpeed < maxRotationLimit && rotationSpeed > -maxRotationLimit)
					{
						// Set velocity = speedXYNormal
						moveAmount = speedXYNormal;
						curSwingState = swingStates.Falling;
						
						moveAmount = new Vector2(moveAmount.x, moveAmount.y - gravityV * Time.deltaTime * GameMananger.timeScale);
					}
				}
				
				// On the right of the hook the speed is pushed negative, and on the left positive,
				// with 1.2 times the push while rising; for example rotGravityV 300 at 0.02 s per
				// frame changes it by 6, or 7.2 when rising.
				if(playerObj.transform.position.x > curHook.transform.position.x)
				{
					if(speedXY.y <= 0)
					{
						rotationSpeed -= rotGravityV * Time.deltaTime * GameMananger.timeScale;
					}
					
					else if(speedXY.y > 0)
					{
						rotationSpeed -= (rotGravityV * 1.2f) * Time.deltaTime * GameMananger.timeScale;
					}
					
					if(rotationSpeed <= -maxRotationSpeed)
					{
						rotationSpeed = -maxRotationSpeed;
					}
				}
				
				if(playerObj.transform.position.x < curHook.transform.position.x)
				{
					if(speedXY.y <= 0)
					{
						rotationSpeed += rotGravityV * Time.deltaTime * GameMananger.timeScale;
					}
					
					else if(speedXY.y > 0)
					{
						rotationSpeed += (rotGravityV * 1.2f) * Time.deltaTime * GameMananger.timeScale;
					}
					
					if(rotationSpeed >= maxRotationSpeed)
					{
						rotationSpeed = maxRotationSpeed;
					}
				}
			}
		}
		
		// The sling and a collision pass run every frame whatever the movement state.
		CheckSlingStates();
		CheckCollisions(1);
	}

	void MovePlayer ()
	{
		// Move

		if(curState != States.Swinging)
		{
			// Straight-line integration for every state except an active orbit.
			playerObj.transform.position += new Vector3(moveAmount.x, moveAmount.y, 0) * Time.deltaTime * GameMananger.timeScale;
		}
		
		else if(curState == States.Swinging)
		{
			if(curSwingState == swingStates.Falling)
			{
				playerObj.transform.position += new Vector3(moveAmount.x, moveAmount.y, 0) * Time.deltaTime * GameMananger.timeScale;
			}
			
			else if(curSwingState == swingStates.Swinging)
			{
				// While orbiting, the player moves only by rotation around the hook, so moveAmount
				// is ignored until the orbit ends.
				playerObj.transform.RotateAround(
					curHook.transform.position,
					Vector3.forward,
					rotationSpeed * Time.deltaTime * GameMananger.timeScale
					);
			}
		}

		// Running past the current target platform's x snaps the player onto that platform.
		if(playerObj.transform.position.x > targetPlatformPos.x)
		{
			TooFarFix();
		}
	}
	
	// Collision detection

	void CheckGroundedCollision ()
	{
		int countRays = 0;

		myRay = new Ray(rayPosList[0].transform.position, -Vector3.up);
		
		// Both top-corner rays look 20 units straight down; a ray that hits nothing, or hits a
		// non-Platform, does not count.
		if(Physics.Raycast(myRay, out myRayHit, 20))
		{
			// Example for a 1-unit box: the threshold is 1.9 from a corner 0.45 above centre, so
			// the player goes airborne only when its bottom is more than 0.95 above the platform
			// under both corners.
			if(myRayHit.distance > (rayVerticalLength + 1) && myRayHit.transform.tag == "Platform")
			{
				countRays++;
			}
		}

		myRay = new Ray(rayPosList[1].transform.position, -Vector3.up);
		
		if(Physics.Raycast(myRay, out myRayHit, 20))
		{
			if(myRayHit.distance > (rayVerticalLength + 1) && myRayHit.transform.tag == "Platform")
			{
				countRays++;
			}
		}

		if(countRays == 2)
		{
			ChangeStateToInAir();
		}
	}
	
	/// <summary>
	/// Phase 1 only detects. Any hit calls CollisionDetected, which untilts the player, clears the
	/// flags and reruns as phase 2, and phase 2 snaps the box flush and changes state. Flags set in
	/// phase 2 stay set, so the next phase-1 call skips those directions and, with
	/// collisionDetectedGeneral still true, goes straight to another reset and phase-2 pass.
	/// </summary>
	void CheckCollisions (int phase)
	{
		// Normal Down Rays
		
		if(!collisionDetectedDown)
		{
			// Down rays start at the top corners and span almost the full height, so a hit means
			// the bottom edge has sunk to or into a platform.
			myRay = new Ray(rayPosList[0].transform.position, -playerObj.gameObject.transform.up);
			
			if(Physics.Raycast(myRay, out myRayHit, rayVerticalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedDown = true;
				collisionDetectedGeneral = true;
				
				// Where the GameMananger switch is on, any platform contact during a swing drops
				// the rope at once.
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					// Places the centre half a box from the hit along the ray, then shifts back
					// from the corner column; a hit at (x − 0.45, py) ends with the centre at (x,
					// py + 0.5).
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColY2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);
					
					if(curState != States.Grounded)
					{
						ChangeStateToGrounded();
					}
				}
			}
		}
		
		if(!collisionDetectedDown)
		{
			myRay = new Ray(rayPosList[1].transform.position, -playerObj.gameObject.transform.up);
			
			if(Physics.Raycast(myRay, out myRayHit, rayVerticalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedDown = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColY2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);
					
					if(curState != States.Grounded)
					{
						ChangeStateToGrounded();
					}
				}
			}
		}
		
		// Normal Right Rays
		
		if(!collisionDetectedRight)
		{
			// Right-facing rays start at the left corners, so they span the box width.
			myRay = new Ray(rayPosList[0].transform.position, playerObj.gameObject.transform.right);
			
			if(Physics.Raycast(myRay, out myRayHit, rayHorizontalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedRight = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					// Snaps the box flush to the wall, then moves from the corner row to the
					// centre row, which is why the y shift differs in sign between top and bottom
					// origins.
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColX2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);
					
					HitWall();
				}
			}
		}
		
		if(!collisionDetectedRight)
		{
			myRay = new Ray(rayPosList[2].transform.position, playerObj.gameObject.transform.right);
			
			if(Physics.Raycast(myRay, out myRayHit, rayHorizontalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedRight = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColX2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);
					
					HitWall();
				}
			}
		}
		
		// Normal Left Rays
		
		if(!collisionDetectedLeft)
		{
			// Left-facing rays start at the right corners.
			myRay = new Ray(rayPosList[1].transform.position, -playerObj.gameObject.transform.right);
			
			if(Physics.Raycast(myRay, out myRayHit, rayHorizontalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedLeft = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColX2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);
					
					HitWall();
				}
			}
		}
		
		if(!collisionDetectedLeft)
		{
			myRay = new Ray(rayPosList[3].transform.position, -playerObj.gameObject.transform.right);
			
			if(Physics.Raycast(myRay, out myRayHit, rayHorizontalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedLeft = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColX2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);
					
					HitWall();
				}
			}
		}
		
		// Normal Up Rays
		
		if(!collisionDetectedUp)
		{
			// Up rays start at the bottom corners and catch ceilings.
			myRay = new Ray(rayPosList[2].transform.position, playerObj.gameObject.transform.up);
			
			if(Physics.Raycast(myRay, out myRayHit, rayVerticalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedUp = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColY2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);

					playerAnim.Play("Armature|HeadCrash");
					// A head bump keeps half the earlier horizontal speed and cancels vertical
					// speed.
					moveAmount = new Vector2(speedBeforeCrash.x / 2, 0);
					
					if(curState != States.InAir)
					{
						ChangeStateToInAir();
					}
				}
			}
		}
		
		if(!collisionDetectedUp)
		{
			myRay = new Ray(rayPosList[3].transform.position, playerObj.gameObject.transform.up);
			
			if(Physics.Raycast(myRay, out myRayHit, rayVerticalLength) && myRayHit.transform.tag == "Platform")
			{
				collisionDetectedUp = true;
				collisionDetectedGeneral = true;
				
				if(GameMananger.removeRopeOnCrash && curState == States.Swinging)
				{
					HitWall();
				}
				
				if(phase == 2)
				{
					playerObj.transform.position = ((myRay.origin - myRayHit.point).normalized * boxColY2) + myRayHit.point;
					playerObj.transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);

					playerAnim.Play("Armature|HeadCrash");
					moveAmount = new Vector2(speedBeforeCrash.x / 2, 0);
					
					if(curState != States.InAir)
					{
						ChangeStateToInAir();
					}
				}
			}
		}		
		
		// speedBeforeCrash is stored after the phase-2 pass, so that pass rebounds from the value
		// saved at the previous detection.
		if(phase == 1)
		{
			if(collisionDetectedGeneral)
			{
				CollisionDetected();
				speedBeforeCrash = speedXYNormal;
			}
		}
	}
	
	void CollisionDetected ()
	{
		// With rotation at zero, the phase-2 rays run along world axes, so the x and y corner
		// offsets used for snapping fit.
		ResetRotation();
		
		collisionDetectedGeneral = false;
		collisionDetectedDown = false;
		collisionDetectedUp = false;
		collisionDetectedLeft = false;
		collisionDetectedRight = false;
		
		CheckCollisions(2);
	}
	
	void ResetRotation ()
	{
		playerObj.transform.eulerAngles = new Vector3(0, 0, 0);
	}
	
	void HitWall ()
	{
		// Rebounds at half the stored horizontal speed: 8 becomes −4, and vertical speed is kept.
		moveAmount = new Vector2(speedBeforeCrash.x * -0.5f, moveAmount.y);
		
		playerAnim.Play("Armature|WallCrash");
		
		ChangeStateToInAir();
	}
	
	// Rotate 

	void FindRotationAngle ()
	{
		Vector3 posBot = playerObj.transform.position;
		Vector3 posHook = curHook.transform.position;
		
		// Velocity quadrant: 1 down-left, 2 down-right, 3 up-left, 4 up-right.
		int speedDir = FindSpeedDirection();
		
		// Cases not listed below, including exact alignment with the hook, leave the positive
		// magnitude from SetRotation unchanged.
		if(posBot.y < posHook.y) // Xboth under hook
		{
			if(posBot.x > posHook.x) // X2 bigger than hook
			{
				if(speedDir == 1) //4
				{
					// Under the hook on its right while moving down-left: the sign flips, so 114.6
					// becomes −114.6.
					rotationSpeed = -rotationSpeed;
				}
				
				else if(speedDir == 2) // 3
				{
					if(playerObj.transform.position.y < (curHook.transform.position.y - (ropeLength / 2)))
					{
						if(playerObj.transform.position.y < (curHook.transform.position.y - ((ropeLength / 4) * 3)))
						{
							if(Mathf.Abs(speedXYNormal.y) > (speedXYNormal.x * 3))
							{
								rotationSpeed = -rotationSpeed;
								
								print("location 001");
							}
							
							else
							{
								rotationSpeed = rotationSpeed;
								
								print("location 002");
							}
						}
						
						else if(speedXYNormal.x > (Mathf.Abs(speedXYNormal.y) * 1.5f)) // Farily close to hook
						{
							rotationSpeed = rotationSpeed;
							
							print("location 003");
						}
						
						else
						{
							rotationSpeed = -rotationSpeed;
							
							print("location 004");
						}
					}
					
					else if(speedXYNormal.x > (Mathf.Abs(speedXYNormal.y) * 2))
					{
						rotationSpeed = rotationSpeed;
						
						print("location 005");
					}
					
					else
					{
						rotationSpeed = -rotationSpeed;
						
						print("location 006");
					}
				}
				
				else if(speedDir == 4)
				{
					rotationSpeed = rotationSpeed;
				}
			}
			
			else if(posBot.x < posHook.x) // X2 smaller than hook
			{
				if(speedDir == 1)
				{
					rotationSpeed = rotationSpeed;
				}
				
				else if(speedDir == 2) // 3
				{
					rotationSpeed = rotationSpeed;
				}
				
				else if(speedDir == 3)
				{
					// Slow upward motion under the hook on its left halves and flips the speed:
					// 114.6 becomes −57.3.
					if(speedXYNormal.y < 2)
					{
						rotationSpeed = -rotationSpeed / 2;
					}
					
					else if(speedXYNormal.y >= 2)
					{
						rotationSpeed = rotationSpeed;
					}
				}
			}
		}
		
		else if(posBot.y > posHook.y) // Xboth above hook
		{
			if(posBot.x > posHook.x) // X2 bigger than hook
			{
				if(speedDir == 2)
				{
					rotationSpeed = -rotationSpeed;
				}
				
				else if(speedDir == 3)
				{
					rotationSpeed = rotationSpeed;
				}
				
				else if(speedDir == 4)
				{
					// Example: velocity (1, 5) passes both tests and keeps the sign; (2, 5) fails
					// 5 > 6 and flips it.
					if(speedXYNormal.y >= 2 && speedXYNormal.y > (speedXYNormal.x * 3))
					{
						rotationSpeed = rotationSpeed;
					}
					
					else
					{
						rotationSpeed = -rotationSpeed;
					}
				}
			}
			
			else if(posBot.x < posHook.x) // X2 smaller than hook
			{
				if(speedDir == 1)
				{
					rotationSpeed = rotationSpeed;
				}
				
				else if(speedDir == 3)
				{
					if(speedXYNormal.y >= 2 && speedXYNormal.y > Mathf.Abs(speedXYNormal.x))
					{
						rotationSpeed = -rotationSpeed;
					}
					
					else
					{
						rotationSpeed = rotationSpeed;
					}
				}
				
				else if(speedDir == 4)
				{
					rotationSpeed = -rotationSpeed;
				}
			}
		}
	}
	
	int FindSpeedDirection ()
	{
		// Zero components fall into the earlier case, so (0, 0) gives 1; the four cases together
		// cover every velocity, and 0 is never returned.
		int speedDir = 0;
		
		if(speedXYNormal.y <= 0 && speedXYNormal.x <= 0)
		{
			speedDir = 1;
		}
		
		else if(speedXYNormal.y <= 0 && speedXYNormal.x >= 0)
		{
			speedDir = 2;
		}
		
		else if(speedXYNormal.y >= 0 && speedXYNormal.x <= 0)
		{
			speedDir = 3;
		}
		
		else if(speedXYNormal.y >= 0 && speedXYNormal.x >= 0)
		{
			speedDir = 4;
		}
		
		return  speedDir;
	}

	// Animation

	void SetJumpingFalse ()
	{
		jumpingAnim = false;
	}

	// Button controls

	public void GravityIncrease ()
	{
		// Stays in effect until GravityNormal is called, which gives the hold behaviour the
		// tutorial describes.
		SetGravity(true);
	}

	public void GravityNormal ()
	{
		SetGravity(false);
	}

	public void Die ()
	{
		// Respawns at GameMananger's last platform with no velocity.
		ResetMoveAmount();

		playerObj.transform.position = GameMananger.prevPlatformPos;
	}

	public void Run ()
	{
		// Sets horizontal speed only, keeping any vertical speed.
		moveAmount = new Vector2(moveSpeed, moveAmount.y);
		playerAnim.Play("Armature|Run");
	}
	
	public void Jump ()
	{
		// Only velocity changes here; CheckGroundedCollision switches to InAir once the player is
		// high enough.
		moveAmount = new Vector2(moveAmount.x, jumpSpeed);
		playerAnim.Play("Jump");
		jumpingAnim = true;
		
		PlayJumpSound();

		// Keeps the Jump animation from being replaced by Falling for 0.9 s.
		Invoke("SetJumpingFalse", 0.90f);
	}
	
	public void Shoot ()
	{
		float hookDistX = 0;
		// Chooses by horizontal distance only; strict < keeps the earlier hook on ties, and a hook
		// 10000 or more away leaves index 0 chosen.
		closestHookDist = 10000;
		closestHookIndex = 0;
		
		for(int i = 0; i < activeHookList.Count; i++)
		{
			hookDistX = activeHookList[i].transform.position.x - playerObj.transform.position.x;
			
			if(Mathf.Abs(hookDistX) < closestHookDist)
			{
				closestHookDist = Mathf.Abs(hookDistX);
				
				closestHookIndex = i;
			}
		}
		
		ShootSling(activeHookList[closestHookIndex].transform.position);
		
		playerAnim.Play("Armature|Throw");
	}
	
	public void Release ()
	{
		if(curState == Tutorial_Controller.States.Swinging)
		{
			// With the sling Hooked, ChangeStateToInAir already starts the return, and the later
			// call only restarts it from the same spot.
			ChangeStateToInAir();
			// Leaves the swing with last frame's measured velocity.
			moveAmount = speedXYNormal;
			ChangeStateToReturning();
		}
	}

	private IEnumerator StepByStep ()
	{
		// Durign the intro
		ChangeStateToInAir();
		// With gravity at zero the player hangs in the air and the menu flag stays on during the
		// intro.
		gravityV = 0f;
		GameMananger.menuActive = true;
		
		// Polls every 0.5 s; this class only ever sets tutWaitForPlayer to true, so the intro
		// continues once something else clears it.
		while(GameMananger.tutWaitForPlayer)
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		// Drop to normal

		SetGravity(false);
		yield return new WaitForSeconds(2f);

		// Talk and run

		StartCoroutine(Talk("Hey there boy."));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("Let me jump first."));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(RemoveTalk());
		// Each stage: speech, then camera index n, a new wait flag, the wall moved to camera
		// position n + 1, platform n as the snap target, then a run after 0.5 s.
		GameMananger.camOnTutBotIndex = 0;
		GameMananger.camOnTutBot = true;
		GameMananger.tutWaitForPlayer = true;
		SetTutorialWall(1);
		SetTargetPlatformPos(0);
		yield return new WaitForSeconds(0.5f);
		Run();

		// First jump

		while(GameMananger.tutWaitForPlayer)
		{
			// Each stage waits, polling every 0.1 s, for tutWaitForPlayer to turn false again.
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(Talk("Good!"));
		yield return new WaitForSeconds(1f);
		StartCoroutine(ChangeTalkText("Time to get hooked!"));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(RemoveTalk());
		GameMananger.camOnTutBotIndex = 1;
		GameMananger.camOnTutBot = true;
		GameMananger.tutWaitForPlayer = true;
		SetTutorialWall(2);
		SetTargetPlatformPos(1);
		yield return new WaitForSeconds(0.5f);
		Run();

		// Second jump

		while(GameMananger.tutWaitForPlayer)
		{
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(Talk("That was too easy."));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("Check this out!"));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(RemoveTalk());
		GameMananger.camOnTutBotIndex = 2;
		GameMananger.camOnTutBot = true;
		GameMananger.tutWaitForPlayer = true;
		SetTutorialWall(3);
		SetTargetPlatformPos(2);
		yield return new WaitForSeconds(0.5f);
		Run();

		// Third jump

		while(GameMananger.tutWaitForPlayer)
		{
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(Talk("Time for a tricky one."));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("Observe and learn!"));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(RemoveTalk());
		GameMananger.camOnTutBotIndex = 3;
		GameMananger.camOnTutBot = true;
		GameMananger.tutWaitForPlayer = true;
		SetTutorialWall(4);
		SetTargetPlatformPos(3);
		yield return new WaitForSeconds(0.5f);
		Run();
		
		// Fourth jump

		while(GameMananger.tutWaitForPlayer)
		{
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(Talk("You got some skills boy."));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("I want you to have this."));
		yield return new WaitForSeconds(2f);
		StartCoroutine(RemoveTalk());
		// After the fourth run, the gravity button is unlocked before its explanation.
		gameGuiRef.UnlockGravityBtn();
		yield return new WaitForSeconds(2f);
		StartCoroutine(Talk("It controls your gravity!"));
		yield return new WaitForSeconds(2f);
		StartCoroutine(ChangeTalkText("HOLD the button\nto use it."));
		yield return new WaitForSeconds(3f);
		StartCoroutine(ChangeTalkText("This is the key to \nbecoming a master!"));
		yield return new WaitForSeconds(3f);
		StartCoroutine(RemoveTalk());
		GameMananger.camOnTutBotIndex = 4;
		GameMananger.camOnTutBot = true;
		GameMananger.tutWaitForPlayer = true;
		SetTutorialWall(5);
		SetTargetPlatformPos(4);
		yield return new WaitForSeconds(0.5f);
		Run();
		
		// Fifth jump

		while(GameMananger.tutWaitForPlayer)
		{
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(Talk("WOW!"));
		yield return new WaitForSeconds(1f);
		StartCoroutine(ChangeTalkText("You learn fast!"));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("Lets do one more jump."));
		yield return new WaitForSeconds(2f);
		StartCoroutine(RemoveTalk());
		GameMananger.camOnTutBotIndex = 5;
		GameMananger.camOnTutBot = true;
		GameMananger.tutWaitForPlayer = true;
		SetTutorialWall(6);
		SetTargetPlatformPos(5);
		yield return new WaitForSeconds(0.5f);
		Run();
		
		// End of tutorial

		while(GameMananger.tutWaitForPlayer)
		{
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(Talk("Amazing stuff!"));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("Move along now."));
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(ChangeTalkText("I will see you later!"));
		yield return new WaitForSeconds(1.5f);
		// The final wall target is index 7, one past the last stage's wall.
		SetTutorialWall(7);
		StartCoroutine(RemoveTalk());
		// Clearing menuActive ends the tutorial's hold that began in the intro.
		GameMananger.menuActive = false;
	}

	private IEnumerator Talk (string myText)
	{
		// Speech helpers are started rather than awaited, so StepByStep's own waits set the
		// pacing.
		speechBubbleText.text = myText;
		speechBubbleAnim.gameObject.SetActive(true);
		speechBubbleAnim.SetBool("Reveal", true);
		
		yield return new WaitForEndOfFrame();
	}
	
	private IEnumerator ChangeTalkText (string myText)
	{
		// The new text appears 0.3 s after the Change flag is raised, and the flag is lowered in
		// the same step.
		speechBubbleAnim.SetBool("Change", true);
		yield return new WaitForSeconds(0.3f);
		speechBubbleText.text = myText;
		speechBubbleAnim.SetBool("Change", false);
	}
	
	private IEnumerator RemoveTalk ()
	{
		// The bubble is hidden 1 s after Reveal drops.
		speechBubbleAnim.SetBool("Reveal", false);
		yield return new WaitForSeconds(1f);
		speechBubbleAnim.gameObject.SetActive(false);
	}

	private void SetGravity (bool increase)
	{
		if(increase)
		{
			rotGravityV = rotationGravity * gravityMultiplier;
			// Example: gravity 20 and multiplier 10 give 20 × 1.5 + 1 = 31, against 20 at normal
			// gravity.
			gravityV = gravity * (gravityMultiplier * 0.15f) + 1;
			arrowDownObj.gameObject.SetActive(true);
		}

		else if(!increase)
		{
			rotGravityV = rotationGravity;
			gravityV = gravity;
			arrowDownObj.gameObject.SetActive(false);
		}
	}

	private void SetTutorialWall (int myPos)
	{
		tutWallMoving = true;
		// The target also goes to GameMananger.tutWallTargetPos, so any other reader sees the same
		// position.
		tutWallTarget = followCamRef.tutCamPosList[myPos];
		GameMananger.tutWallTargetPos = tutWallTarget;
	}

	private void SetTargetPlatformPos (int id)
	{
		// Index n matches the stage's camera index in StepByStep.
		targetPlatformPos = spawnerRef.allPlatformsPositions[id];
	}
	
	public void TooFarFix ()
	{
		// Moves the player without touching velocity or state.
		playerObj.transform.position = targetPlatformPos;
	}

	// Sounds ----
	
	void PlayJumpSound ()
	{
		// Every sound method plays only while GameMananger.sounds is on, using a one-shot at its
		// own volume.
		if(GameMananger.sounds)
		{
			audioSource.PlayOneShot(jumpSound, jumpSoundVolume);
		}
	}
	
	void PlayLandingSound ()
	{
		if(GameMananger.sounds)
		{
			audioSource.PlayOneShot(landingSound, landingSoundVolume);
		}
	}

	void PlayShootSound ()
	{
		if(GameMananger.sounds)
		{
			audioSource.PlayOneShot(shootSound, shootSoundVolume);
		}
	}
}
