/*
 * Moves a side-scrolling player through three states held in infoRef.curState: running or
 * reversing on the ground, flying under gravity, and swinging on a rope around a hooked point.
 * Each frame, Update reads touches and adjusts moveAmount or rotationSpeed for the current state,
 * runs collision checks, and then moves the collider, either in a straight line or with
 * RotateAround the hook. LateUpdate then samples the collider's new position to get the frame
 * velocity, which the next swing entry and rope release reuse. The ChangeStateTo methods reset
 * touch and sling state on each transition, and Setup fills the gravity values and death-flash
 * references that Update later reads.
 */
using UnityEngine;
using System.Collections;

public class Player_Controller : MonoBehaviour
{
    public Player_Info infoRef;
    public Player_Slinger slingRef;
    public DeathMenu deathMenuRef;
    public Spawner_Player spawnerRef;

    public BoxCollider playerCollider;
    /// <summary>
    /// Collider position captured at the start of Update, before this frame's movement; the
    /// auto-aim hook search and the down-arrow placement both use it.
    /// </summary>
    Vector3 playerColPos;
    public Animator anim;
    public Collisions collisionsRef;
    public InfoMark_Spawner infoMarkRef;
    public Animator gravityBtnAnim;
    public Animator cameraAnim;

    public TrailRenderer trailRend;
    public AudioSource audioSource;

    DeathFlash deathFlashRef;
    GameObject deathFlashObj;
    public GameObject arrowDownObj;
    public GameObject groundPlatformObj;
    /// <summary>
    /// Assigned a prefab in the inspector; Setup replaces this reference with a spawned instance,
    /// so a second Setup call would clone that instance rather than the prefab.
    /// </summary>
    public GameObject pointerOnPlayerObj;
    TextMesh pointerDistanceText;

    /// <summary>
    /// curTouch keeps the gesture that is waiting for its finger to lift: SwipeLeft while
    /// reversing, SwipeRight for a start-run tap, Click for a sling shot whose finger is still
    /// down.
    /// </summary>
    public enum touchInputs { NoTouch, SwipeLeft, SwipeRight, SwipeUp, SwipeDown, Click };
    /// <summary>
    /// Swinging orbits the hook at rotationSpeed; Falling means hooked but still moving freely
    /// under gravity until the rope goes taut or after a slow climb above the hook.
    /// </summary>
    public enum swingStates { Swinging, Falling };
    public swingStates curSwingState;

	public float ropeLength;
	/// <summary>
	/// Swing speed cap, set each swinging frame to maxRotationSpeed / ropeLength and raised to at
	/// least minRotationSpeed; e.g. ropeLength 2 gives 600, ropeLength 5 gives 240, which is lifted
	/// to 400.
	/// </summary>
	float maxRotationSpeedV;
	float maxRotationSpeed = 1200;
	float minRotationSpeed = 400;
    /// <summary>
    /// Degrees per second passed to RotateAround while swinging; on the hook's right side the
    /// gravity step pushes it negative, on the left side positive.
    /// </summary>
    public float rotationSpeed = 1;
	public float rotGravity;
	/// <summary>
	/// Angular acceleration actually used while swinging; SetGravity sets it to rotGravity, or to
	/// rotGravity times the gravity multiplier while the button is held.
	/// </summary>
	public float rotGravityV;
	/// <summary>
	/// Set in SetRotation to 2π times ropeLength.
	/// </summary>
	float omkrets;

	/// <summary>
	/// Change in the collider's z angle over the last swinging frame; its sign picks which way
	/// ChangeStateToInAir unwinds the tilt back to zero.
	/// </summary>
	public float fallingRotSpeed;
	float preFallingRotSpeed;
	float touchAirTimer;
	float touchAirMaxTime = 0.15f;

	/// <summary>
	/// Set when a shot fires and cleared when a finger lifts, so a touch beginning while it is set
	/// cannot release the rope that the shot just hooked.
	/// </summary>
	bool slingJustShot;

	public touchInputs curTouch;
	Ray backdropRay;
    RaycastHit backdropHit = new RaycastHit();

    /// <summary>
    /// Velocity in units per second, applied as straight translation in every state except orbiting
    /// on the rope.
    /// </summary>
    public Vector2 moveAmount;
    /// <summary>
    /// speedXY is last frame's displacement, speedXYNormal the same per second, speedDist its
    /// length per second, and nextPos a one-frame extrapolation used to detect the rope going taut.
    /// </summary>
    public Vector2 speedXY;
    public Vector2 speedXYNormal;
    public float speedDist;
    public Vector2 prePos, curPos, nextPos;
    public float moveSpeedStart;
    float moveSpeedV;

    /// <summary>
    /// Height below which Update starts the fall-death handling.
    /// </summary>
    [HideInInspector]
    public float fallLimit = -10;
    public float moveSpeedReverse = 3.5f;
    float gravity;
    float gravityDouble;
    float gravityDefault;
    bool gravityMultiplierActive;

    /// <summary>
    /// timeToZero is the time the in-air unwind takes, and degreesLeft is the angle still to cover
    /// back to upright.
    /// </summary>
    [HideInInspector]
    public float timeEnteredAir; //The time when the in air state started
    float timeToZero, timeToZeroNormal = 1.5f, timeToZeroFast = 2;
    float degreesLeft;
    float rotateVelocity;

    float runningAnimSpeedV;
    float runningAnimSpeedStart = 0.75f;
    float runningAnimSpeedMax = 1.5f;
    bool isRunning;
    bool isTouchingAir;
    public bool jumpingAnim;
    public float runAccelerationSpeed;

    /// <summary>
    /// Expects the inspector references to be set; it must run before Update relies on the death
    /// flash objects, the pointer text or the stored gravity values.
    /// </summary>
    public void Setup()
    {
        GameMananger.charUsed[GameMananger.curSelectedChar] = true;
        gravityDouble = infoRef.gravity * 2;
        deathFlashObj = deathMenuRef.deathFlashObj;
        deathFlashRef = deathMenuRef.deathFlashRef;

        // The instance spawns at the player's position; LateUpdate moves it to height 9 once the
        // player rises above it.
        pointerOnPlayerObj = Instantiate(pointerOnPlayerObj, transform.position, Quaternion.identity) as GameObject;
        pointerDistanceText = pointerOnPlayerObj.gameObject.GetComponentInChildren<TextMesh>();

        // Fills gravity, gravityDefault, gravityDouble and rotGravityV with the unboosted values
        // and hides the down arrow.
        SetGravity(false);
        
        // The coroutine restarts itself every second, so the tutorial wall check runs for the life
        // of this object.
        if (GameMananger.tutorial) { StartCoroutine(CheckTutWallPos()); }
    }

    /// <summary>
    /// Runs after Update has moved the collider, so curPos minus prePos is the movement produced
    /// this frame. Example: a move from (0,0) to (0.2,0.1) with deltaTime 0.02 gives speedXYNormal
    /// (10,5) and speedDist of about 11.18.
    /// </summary>
    void LateUpdate()
    {
        slingRef.SlingerLateUpdate();

        curPos = new Vector2(playerCollider.transform.position.x, playerCollider.transform.position.y);
        speedXY = (curPos - prePos);
        speedXYNormal = speedXY / Time.deltaTime;

        speedDist = Vector3.Distance(curPos, prePos) / Time.deltaTime;
        // While swinging, nextPos repeats last frame's displacement; otherwise it extrapolates
        // moveAmount over one frame without timeScale.
        if (infoRef.curState == Player_Info.States.Swinging) { nextPos = curPos + speedXY; }
        if (infoRef.curState != Player_Info.States.Swinging) { nextPos = curPos + (moveAmount * Time.deltaTime); }
        prePos = curPos;

        // distValue is the player's height above the pointer at y 9. It shows one decimal below 2
        // units and whole numbers above that; e.g. y 10.4 shows "1.4" and y 14.6 shows "6".
        if (playerCollider.transform.position.y > pointerOnPlayerObj.transform.position.y)
        {
            pointerOnPlayerObj.SetActive(true);
            pointerOnPlayerObj.transform.position = new Vector3(playerCollider.transform.position.x, 9, -7);
            float distValue = playerCollider.transform.position.y - pointerOnPlayerObj.transform.position.y;
            if (distValue < 2) { pointerDistanceText.text = distValue.ToString("F1"); }
            else { pointerDistanceText.text = distValue.ToString("F0"); }
        }
        else { pointerOnPlayerObj.SetActive(false); }
    }

    void Update()
    {
        playerColPos = playerCollider.gameObject.transform.position;
        slingRef.SlingerUpdate();

        // Reset every frame from the values SetGravity stored: above height 13 the current gravity
        // is doubled. E.g. gravity 20 becomes 40, and with a boost that gives 32 it becomes 64.
        if (playerCollider.transform.position.y > 13) { gravity = gravityDouble; }
        else { gravity = gravityDefault; }

        if (infoRef.curState == Player_Info.States.Grounded && moveAmount.x > 0.1f) { anim.SetBool("Run", true); }
        else { anim.SetBool("Run", false); }

        // The run clip speed follows runningAnimSpeedV, which rises from 0.75 toward 1.5 as
        // running accelerates.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Armature|Run")) { anim.speed = runningAnimSpeedV; }
        else { anim.speed = 1; }

        // Runs in every state: a touch that begins on the object named "Gravity Button" turns on
        // the boost and the AddGravity animation.
        foreach (Touch inputFinger in Input.touches) //gravityButton
        {
            backdropRay = Camera.main.ScreenPointToRay(inputFinger.position);
            if (Physics.Raycast(backdropRay, out backdropHit, 20.0f))
            {

                if (backdropHit.transform.name == "Gravity Button")
                {
                    if (inputFinger.phase == TouchPhase.Began)
                    {
                        SetGravity(true);
                        anim.SetBool("AddGravity", true);
                    }
                }
            }

            // Any finger ending anywhere clears the boost, even while another finger still rests
            // on the button.
            if (inputFinger.phase == TouchPhase.Ended || inputFinger.phase == TouchPhase.Canceled)
            {
                anim.SetBool("AddGravity", false);
                SetGravity(false);
            }
        }

        #region Grounded
        // CheckGroundedCollision can move the player out of Grounded, so the state is tested again
        // before any ground input is applied.
        if (infoRef.curState == Player_Info.States.Grounded)
        {
            collisionsRef.CheckGroundedCollision();
            if (infoRef.curState == Player_Info.States.Grounded)
            {
                if (GameMananger.menuActive == false)
                {
                    //Running acceleration
                    if (isRunning)
                    {
                        // Speed grows by moveSpeed·dt/runAccelerationSpeed per frame, so it goes
                        // from zero to full in runAccelerationSpeed seconds. Example: moveSpeed
                        // 10, runAccelerationSpeed 2 and dt 0.02 add 0.1 per frame, so starting
                        // from moveSpeedStart 4 full speed takes 60 frames. Once it overshoots,
                        // speed snaps to moveSpeed and the clip speed to its maximum.
                        if (moveSpeedV < infoRef.moveSpeed)
                        {
                            moveSpeedV += infoRef.moveSpeed * Time.deltaTime / runAccelerationSpeed;
                            runningAnimSpeedV += Time.deltaTime / runAccelerationSpeed;
                            if (moveSpeedV > infoRef.moveSpeed)
                            {
                                moveSpeedV = infoRef.moveSpeed;
                                runningAnimSpeedV = runningAnimSpeedMax;
                            }
                        }
                        moveAmount = new Vector2(moveSpeedV, moveAmount.y);
                    }

                    // Every touch sets playerJustTapped, before the raycast and button filter
                    // below.
                    foreach (Touch inputFinger in Input.touches)
                    {
                        GameMananger.playerJustTapped = true;
                        backdropRay = Camera.main.ScreenPointToRay(inputFinger.position);

                        // Only touches whose ray hits something within 20 units that is not tagged
                        // "Button" count as gameplay input.
                        if (Physics.Raycast(backdropRay, out backdropHit, 20.0f) && backdropHit.transform.tag != "Button")
                        {
                            deathMenuRef.tutGuideRef.ResetAnim();

                            if (inputFinger.phase == TouchPhase.Moved) //Reverse
                            {
                                // A drag of more than 3.5 screen units to the left in one frame
                                // starts reversing, but only while not running; reversing ends
                                // when that finger lifts.
                                if (inputFinger.deltaPosition.x < -3.5f)
                                {
                                    if (!isRunning)
                                    {
                                        moveAmount = new Vector2(moveSpeedReverse * -1, 0);
                                        curTouch = touchInputs.SwipeLeft;
                                        anim.SetBool("Reverse", true);
                                    }
                                }
                            }

                            //Jump
                            else if (inputFinger.phase == TouchPhase.Began)
                            {
                                // A tap while running jumps by setting an upward moveAmount.y.
                                // Character 4 also gains 5 units of forward speed, which is copied
                                // into moveSpeedV so the acceleration step above keeps it rather
                                // than overwriting it.
                                if (isRunning)
                                {
                                    if (GameMananger.curSelectedChar == 4) { //Flying char
                                        moveAmount = new Vector2(moveAmount.x + 5, infoRef.jump);
                                        moveSpeedV = moveAmount.x;
                                    }                                       
                                    else { moveAmount = new Vector2(moveAmount.x, infoRef.jump); }

                                    curTouch = touchInputs.NoTouch;
                                    anim.Play("Jump"); 
                                    if (GameMananger.sounds) { audioSource.PlayOneShot(infoRef.jumpSound, infoRef.jumpSoundVolume); }                                    
                                    jumpingAnim = true;
                                    // jumpingAnim stays true for 0.9 seconds, which stops
                                    // ChangeStateToInAir from cutting the jump clip with the
                                    // falling clip.
                                    Invoke("SetJumpingFalse", 0.9f);
                                }
                                else //Start runnning
                                {
                                    // A tap while standing only marks SwipeRight; running starts
                                    // when that finger lifts in the branch below.
                                    if (!isRunning)
                                    {
                                        curTouch = touchInputs.SwipeRight;
                                        runningAnimSpeedV = runningAnimSpeedStart;
                                    }
                                }
                            }
                            else //Stop runnning or reverse - stop
                            {
                                // Handles the non-Began, non-Moved phases. Lifting the finger
                                // after a reverse stops the player and clears Reverse; lifting
                                // after a start tap begins running at moveSpeedStart.
                                if (curTouch != touchInputs.NoTouch)
                                {
                                    if (inputFinger.phase == TouchPhase.Ended || inputFinger.phase == TouchPhase.Canceled)
                                    {
                                        if (curTouch == touchInputs.SwipeLeft)
                                        {
                                            ResetMoveAmount();
                                            curTouch = touchInputs.NoTouch;
                                            anim.SetBool("Reverse", false);                                            
                                        }
                                        else if (curTouch == touchInputs.SwipeRight)
                                        {
                                            moveSpeedV = moveSpeedStart;
                                            curTouch = touchInputs.NoTouch;
                                            isRunning = true;
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region In Air
        // Only the in-air state is handled here; rope hooking and sling shots are handled below.
        if (infoRef.curState == Player_Info.States.InAir)
        {
            // For timeToZero seconds after leaving the rope, turns the collider at a constant rate
            // back to upright. Example: z 300 with positive fallingRotSpeed gives degreesLeft 60,
            // turned at 40°/s over 1.5 s up to 360; z 45 with a negative value turns down at
            // 30°/s.
            if (Time.time <= timeEnteredAir + timeToZero) {
                if (fallingRotSpeed > 0)
                {
                    rotateVelocity = degreesLeft / timeToZero;
                    playerCollider.transform.eulerAngles += new Vector3(0, 0, rotateVelocity * Time.deltaTime);
                }
                else if (fallingRotSpeed < 0)
                {
                    rotateVelocity = degreesLeft / timeToZero;
                    playerCollider.transform.eulerAngles -= new Vector3(0, 0, rotateVelocity * Time.deltaTime);
                }
            }
            
            //Enter Swing State
            if (slingRef.curSlingState == Player_Slinger.SlingStates.Hooked) { ChangeStateToSwinging(); }

            // A hook caught in the line above has already switched the state to Swinging, so this
            // frame skips gravity here, and the swinging region below processes the player as a
            // Falling swing.
            if (slingRef.curSlingState != Player_Slinger.SlingStates.Hooked)
            {
                // Gravity is integrated into the vertical velocity; e.g. gravity 30, dt 0.02 and
                // timeScale 1 remove 0.6 units/s per frame.
                moveAmount = new Vector2(moveAmount.x, moveAmount.y - gravity * Time.deltaTime * GameMananger.timeScale); //gravity

                if (!GameMananger.menuActive)
                {
                    foreach (Touch inputFinger in Input.touches)
                    {
                        backdropRay = Camera.main.ScreenPointToRay(inputFinger.position);
                        if (Physics.Raycast(backdropRay, out backdropHit, 20.0f) && backdropHit.transform.tag != "Button")
                        {
                            // A shot needs no pending gesture and a Ready sling, so a held finger
                            // fires only once until it lifts.
                            if (curTouch == touchInputs.NoTouch)
                            {
                                if (inputFinger.phase == TouchPhase.Began)
                                {
                                    if (slingRef.curSlingState == Player_Slinger.SlingStates.Ready)
                                    {
                                        if (GameMananger.autoAim == false)
                                        {
                                            // Manual aim fires toward the world point under the
                                            // touch.
                                            Vector3 screenTouchPos = Camera.main.ScreenToWorldPoint(inputFinger.position); //Normal start cast 
                                            slingRef.ShootSling(screenTouchPos);
                                        }
                                        else if (GameMananger.autoAim == true)
                                        {
                                            //Hook Fliter
                                            spawnerRef.closeHookDist1 = 1000;
                                            spawnerRef.closeHookDist2 = 1000;
                                            // Auto aim measures the horizontal offset, player x
                                            // minus hook x, so a negative value means the hook is
                                            // ahead to the right. Both distances are reset to 1000
                                            // before each search; the nearest hook by absolute
                                            // offset goes into slot 1, and a hook that is not
                                            // nearer than slot 1 but nearer than slot 2 goes into
                                            // slot 2.
                                            for (int i = 0; i < spawnerRef.activeHooks.Count; i++)
                                            {
                                                float dist = playerColPos.x - spawnerRef.activeHooks[i].gameObject.transform.position.x;
                                                if (Mathf.Abs( dist) < Mathf.Abs(spawnerRef.closeHookDist1))
                                                {
                                                     spawnerRef.closestHookIndex1 = i;
                                                     spawnerRef.closeHookDist1 = dist;
                                                }
                                                else if (Mathf.Abs( dist) < Mathf.Abs(spawnerRef.closeHookDist2))
                                                {
                                                   spawnerRef.closestHookIndex2 = i;
                                                   spawnerRef.closeHookDist2 = dist;
                                                }
                                            }

                                            //shoot
                                            if (spawnerRef.closeHookDist1 < 0 && spawnerRef.closeHookDist2 < 0)
                                            { slingRef.ShootSling(spawnerRef.activeHooks[spawnerRef.closestHookIndex1].gameObject.transform.position); }

                                            else if (spawnerRef.closeHookDist1 > 0 && spawnerRef.closeHookDist2 < 0)
                                            {
                                                // Reached when the nearest hook is behind and the
                                                // runner-up is ahead; the ahead hook wins when it is
                                                // closer than the behind distance plus 3. Example:
                                                // behind at 2 and ahead at 4 gives 4 < 5, so it
                                                // shoots ahead; ahead at 6 shoots behind. In every
                                                // other case the nearest hook is used.
                                                if (Mathf.Abs(spawnerRef.closeHookDist2) < Mathf.Abs(spawnerRef.closeHookDist1 + 3)) //Wall filter
                                                { slingRef.ShootSling(spawnerRef.activeHooks[spawnerRef.closestHookIndex2].gameObject.transform.position); }
                                                else { slingRef.ShootSling(spawnerRef.activeHooks[spawnerRef.closestHookIndex1].gameObject.transform.position); }
                                            }

                                            else if (spawnerRef.closeHookDist1 > 0 && spawnerRef.closeHookDist2 > 0)
                                            { slingRef.ShootSling(spawnerRef.activeHooks[spawnerRef.closestHookIndex1].gameObject.transform.position); }

                                            else { slingRef.ShootSling(spawnerRef.activeHooks[spawnerRef.closestHookIndex1].gameObject.transform.position); }
                                        }

                                        // Click marks this finger as spent, and slingJustShot
                                        // stops the same press from releasing the rope once it
                                        // hooks.
                                        curTouch = touchInputs.Click;
                                        slingJustShot = true;

                                        anim.Play("Armature|Shoot");
                                        if (GameMananger.sounds) { audioSource.PlayOneShot(infoRef.shootSound, infoRef.shootSoundVolume); }
                                    }
                                }
                            }
                            else if (curTouch != touchInputs.NoTouch)
                            {
                                // Only lifting the finger clears the spent gesture, so the next
                                // shot needs a fresh touch.
                                if (inputFinger.phase == TouchPhase.Ended || inputFinger.phase == TouchPhase.Canceled)
                                {
                                    curTouch = touchInputs.NoTouch;
                                    slingJustShot = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Swinging
        if (infoRef.curState == Player_Info.States.Swinging)
        {
            // Recomputed each frame because ropeLength changes whenever SetRotation measures the
            // rope again.
            maxRotationSpeedV = (maxRotationSpeed / ropeLength);
            if (maxRotationSpeedV < minRotationSpeed) { maxRotationSpeedV = minRotationSpeed; }

            //Check if need to go to swinging state - anim transition
            if (curSwingState == swingStates.Falling)
            {
                //check distance
                if (Vector3.Distance(new Vector3(nextPos.x, nextPos.y, 0), slingRef.curHook.transform.position) > ropeLength)
                {
                    // The rope goes taut once the extrapolated position is farther from the hook
                    // than ropeLength. SetRotation then measures the rope again and converts the
                    // current speed into an orbit.
                    curSwingState = swingStates.Swinging;
                    SetRotation();
                }
                else { moveAmount = new Vector2(moveAmount.x, moveAmount.y - gravity * Time.deltaTime * GameMananger.timeScale); }
            }
            else if (curSwingState == swingStates.Swinging)
            {
                // The player turns toward the hook by a fraction of 3·dt of the remaining angle
                // each frame rather than snapping to it.
                Vector3 hookPos = slingRef.curHook.transform.position;
                Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, hookPos - playerCollider.transform.position);
                playerCollider.transform.rotation = Quaternion.Slerp(playerCollider.transform.rotation, targetRotation, 3.0f * Time.deltaTime);

                // Stores this frame's change in z angle so that a release knows which way to
                // unwind.
                fallingRotSpeed = playerCollider.transform.eulerAngles.z - preFallingRotSpeed;
                preFallingRotSpeed = playerCollider.transform.eulerAngles.z;

                //check if high up
                if (playerCollider.transform.position.y > slingRef.curHook.transform.position.y)
                {
                    // Above the hook and slower than 450/ropeLength degrees per second (90 for a
                    // rope of 5), the player leaves the orbit. It keeps last frame's velocity and
                    // falls under gravity until the rope is taut again.
                    float maxValue = 450 / ropeLength;

                    if ((rotationSpeed < maxValue && rotationSpeed > -maxValue))
                    {
                        moveAmount = speedXYNormal;
                        curSwingState = swingStates.Falling;
                        moveAmount = new Vector2(moveAmount.x, moveAmount.y - gravity * Time.deltaTime * GameMananger.timeScale);
                    }
                }

                //Change Rotation Speed based on side
                if (playerCollider.transform.position.x > slingRef.curHook.transform.position.x)
                {
                    // The pendulum pull makes rotationSpeed more negative on the right of the
                    // hook, 1.2 times as strongly while rising, and caps it at −maxRotationSpeedV;
                    // directly under the hook neither side applies.
                    if (speedXY.y <= 0)
                    {
                        rotationSpeed -= rotGravityV * Time.deltaTime * GameMananger.timeScale;
                    }
                    else if (speedXY.y > 0)
                    {
                        rotationSpeed -= rotGravityV * 1.2f * Time.deltaTime * GameMananger.timeScale;
                    }

                    if (rotationSpeed <= -maxRotationSpeedV) { rotationSpeed = -maxRotationSpeedV; }
                }
                // The mirror step for the left side pushes rotationSpeed up toward
                // +maxRotationSpeedV, again 1.2 times as strongly while rising.
                if (playerCollider.transform.position.x < slingRef.curHook.transform.position.x)
                {
                    if (speedXY.y <= 0)
                    {
                        rotationSpeed += rotGravityV * Time.deltaTime * GameMananger.timeScale;
                    }
                    else if (speedXY.y > 0)
                    {
                        rotationSpeed += rotGravityV * 1.2f * Time.deltaTime * GameMananger.timeScale;
                    }

                    if (rotationSpeed >= maxRotationSpeedV) { rotationSpeed = maxRotationSpeedV; }
                }
            }

            if (!GameMananger.menuActive)
            {
                foreach (Touch inputFinger in Input.touches)
                {
                    backdropRay = Camera.main.ScreenPointToRay(inputFinger.position);
                    if (Physics.Raycast(backdropRay, out backdropHit, 20.0f))
                    {
                        if (inputFinger.phase == TouchPhase.Began)
                        {
                            // Any new gameplay touch lets go of the rope unless it comes from the
                            // shot that hooked it. The release sound falls back to the jump sound
                            // and uses the jump volume.
                            if (!slingJustShot && backdropHit.transform.tag != "Button")
                            {
                                if(GameMananger.sounds)
                                {
                                    if (infoRef.releaseSound != null) { audioSource.PlayOneShot(infoRef.releaseSound, infoRef.jumpSoundVolume); }
                                    else { audioSource.PlayOneShot(infoRef.jumpSound, infoRef.jumpSoundVolume); }
                                }
                               

                                // ChangeStateToInAir reads fallingRotSpeed for the unwind;
                                // moveAmount then takes last frame's per-second velocity, so the
                                // player keeps the swing momentum.
                                ChangeStateToInAir();
                                moveAmount = speedXYNormal;
                                slingRef.ChangeStateToReturning(); //returns sling
                            }
                        }
                        else if (inputFinger.phase == TouchPhase.Ended || inputFinger.phase == TouchPhase.Canceled)
                        {
                            if (slingJustShot) { slingJustShot = false; }
                        }
                    }
                }
            }
        }
        #endregion


        // Collision checks run whenever the player is off the ground.
        if (infoRef.curState != Player_Info.States.Grounded) { collisionsRef.CheckCollisions(1); }

        // Translation uses moveAmount; an orbiting swing instead rotates
        // rotationSpeed·dt·timeScale degrees around the hook, which keeps the rope length fixed.
        if(infoRef.curState != Player_Info.States.Swinging) { playerCollider.transform.position += new Vector3(moveAmount.x, moveAmount.y, 0) * Time.deltaTime * GameMananger.timeScale; }
        else if (infoRef.curState == Player_Info.States.Swinging)
        {
            if (curSwingState == swingStates.Falling) { playerCollider.transform.position += new Vector3(moveAmount.x, moveAmount.y, 0) * Time.deltaTime * GameMananger.timeScale; }
            else if (curSwingState == swingStates.Swinging) { playerCollider.transform.RotateAround(slingRef.curHook.transform.position, Vector3.forward, rotationSpeed * Time.deltaTime * GameMananger.timeScale); }
        }

        // Tests this object's height, not the collider's, and only while the player is alive and
        // not hooked; playerAlive set false in the non-tutorial branches stops this from repeating
        // on later frames.
        if (transform.position.y < fallLimit && GameMananger.playerAlive == true) { //Death Screen Falling
            if (slingRef.curSlingState != Player_Slinger.SlingStates.Hooked)
            {
                trailRend.gameObject.SetActive(false);
                deathFlashObj.SetActive(true);
                deathFlashRef.FlashNow();
                
                // In the tutorial a fall never kills; the player respawns at the last platform and
                // the reverse hint appears.
                if (GameMananger.tutorial)
                {
                    deathMenuRef.generalSoundsRef.PlaySwooshSound();
                    RespawnAtLastPlatform();
                    deathMenuRef.tutGuideRef.ShowReverse();
                }
                else if (!GameMananger.tutorial)
                {
                    // A revive is offered once per run, needing a score of at least 50 and player
                    // level 4 or higher; the sling is pulled back while the popup shows.
                    if (GameMananger.reviveUsed == false && GameMananger.curScore >= 50 && GameMananger.playerLevel >= 4)
                    {
                        deathMenuRef.reviveRef.RunRevivePopup();
                        deathMenuRef.reviveRef.controlRef = gameObject.GetComponent<Player_Controller>();
                        GameMananger.playerAlive = false;
                        slingRef.ChangeStateToReturning();
                    }
                    else 
                    {
                        GameMananger.SetQuestProgressTotal();
                        // playerAlive is cleared before ChangeStateToGrounded, which suppresses
                        // its landing sound. Grounded also stops gravity and collision checks
                        // while the death screen runs.
                        GameMananger.playerAlive = false;
                        deathMenuRef.generalSoundsRef.PlaySwooshSound();
                        StartCoroutine(deathMenuRef.ActivateDeathScreen());
                        moveAmount = new Vector2(0, moveAmount.y);
                        ChangeStateToGrounded();
                    }
                }
                // The camera shakes in every fall branch, tutorial included.
                cameraAnim.Play("Camera_Shake01");
            }
        }

        // The ground platform follows the player's x, and the down arrow sits one unit below the
        // pre-move position.
        if (groundPlatformObj) { groundPlatformObj.transform.position = new Vector3(playerCollider.transform.position.x, groundPlatformObj.transform.position.y, 0); arrowDownObj.transform.position = new Vector3(playerColPos.x, playerColPos.y - 1, playerColPos.z); }
        
    }

    public IEnumerator RevivePlayer()
    {
        //Move to hook
        float targetX = 100;
        // Picks the hook with the nearest x within 100 units; if none is that close, the player is
        // placed at x 100.
        float prevDist = 100;
        for (int i = 0; i < spawnerRef.activeHooks.Count; i++)
        {
            if (Mathf.Abs(playerCollider.transform.position.x - spawnerRef.activeHooks[i].transform.position.x) < prevDist)
            { targetX = spawnerRef.activeHooks[i].transform.position.x; prevDist = Mathf.Abs(playerCollider.transform.position.x - spawnerRef.activeHooks[i].transform.position.x); }
        }

        deathMenuRef.deathWallRef.MoveWallBack();

        playerCollider.transform.position = new Vector3(targetX, playerCollider.transform.position.y, playerCollider.transform.position.z); //Move player to hook
        GameMananger.waitingForReviveCountDown = true;
        // Polls each frame until waitingForReviveCountDown is set false.
        while (GameMananger.waitingForReviveCountDown == true) { yield return new WaitForEndOfFrame(); } //Waits for count down finish

        // Launches the player upward at 35 units/s, and input is enabled again half a second
        // later; deathWallWaiting is then held true for 2 seconds.
        moveAmount = new Vector2(0, 35);
        yield return new WaitForSeconds(0.5f);
        GameMananger.playerAlive = true;
        GameMananger.menuActive = false;

        GameMananger.deathWallWaiting = true;
        yield return new WaitForSeconds(2);
        GameMananger.deathWallWaiting = false;
    }

    //Tutorial instant respawn
    IEnumerator CheckTutWallPos()
    {
        // Each run checks once, then starts a fresh copy of itself after one second.
        if (playerCollider.transform.position.x > GameMananger.tutWallTargetPos) { RespawnAtLastPlatform(); }
        yield return new WaitForSeconds(1);
        StartCoroutine(CheckTutWallPos());
    }

    void RespawnAtLastPlatform()
    {
        ResetMoveAmount();
        ChangeStateToInAir();
        // Places the player 4 units above the stored platform at depth 0 in the in-air state with
        // no velocity, so gravity drops them onto it.
        playerCollider.transform.position = new Vector3(GameMananger.prevPlatformPos.x, GameMananger.prevPlatformPos.y + 4, 0);
        GameMananger.menuActive = false;
    }

    #region Switch States
    public void ChangeStateToGrounded()
    {
        // Pulls the sling back unless it is already Ready or Returning, so the rope is never left
        // attached while grounded.
        if (slingRef.curSlingState != Player_Slinger.SlingStates.Ready)
        {
            if (slingRef.curSlingState != Player_Slinger.SlingStates.Returning)
            { slingRef.ChangeStateToReturning(); }
        }

        ResetMoveAmount();
        infoRef.curState = Player_Info.States.Grounded;
        curTouch = touchInputs.NoTouch;

        // Puts the collider upright and clears the swing-tilt tracking; isRunning is cleared, so
        // running needs a new tap and release.
        playerCollider.transform.eulerAngles = new Vector3(0, 0, 0);
        preFallingRotSpeed = 0;
        fallingRotSpeed = 0;
        isRunning = false;

        trailRend.gameObject.SetActive(false);
        
        anim.Play("Armature|Landing");
        anim.Play("Landing");
        // No landing sound plays during the death sequence because playerAlive is already false.
        if(GameMananger.sounds && GameMananger.playerAlive == true) { audioSource.PlayOneShot(infoRef.landingSound, infoRef.landingSoundVolume); }
    }

    public void ChangeStateToInAir()
    {
        if (slingRef.curSlingState != Player_Slinger.SlingStates.Ready)
        {
            if (slingRef.curSlingState != Player_Slinger.SlingStates.Returning) { slingRef.ChangeStateToReturning(); }
        }

        isRunning = false;
        anim.SetBool("Reverse", false);

        infoRef.curState = Player_Info.States.InAir;
        curTouch = touchInputs.NoTouch;
        trailRend.gameObject.SetActive(true);

        timeEnteredAir = Time.time;
        // Sets the unwind that Update applies: positive tilt motion turns up to 360, negative
        // turns down to 0. A zero fallingRotSpeed leaves the previous degreesLeft and timeToZero
        // as they were, and no unwind turn is applied.
        if (fallingRotSpeed > 0)
        {
            degreesLeft = 360 - playerCollider.transform.eulerAngles.z;
            timeToZero = timeToZeroNormal;
        }
        else if (fallingRotSpeed < 0)
        {
            degreesLeft = playerCollider.transform.eulerAngles.z;
            timeToZero = timeToZeroNormal;
        }

        if (!jumpingAnim) { anim.Play("Armature|Falling"); }
    }

    /// <summary>
    /// Starts as a Falling swing so the player moves freely until the rope is taut;
    /// slingRef.curHook must already be set for SetRotation.
    /// </summary>
    public void ChangeStateToSwinging()
    {
        infoRef.curState = Player_Info.States.Swinging;
        curSwingState = swingStates.Falling;
        curTouch = touchInputs.NoTouch;
        SetRotation();
        trailRend.gameObject.SetActive(true);
    }

    public void PickupTutorialCoin()
    {
        if (infoMarkRef.tutorialProgress == 3)
            StartCoroutine(infoMarkRef.CompleteStage04());
    }

    /// <summary>
    /// Measures the rope as the current distance to the hook, at least 2, and turns the linear
    /// speed into degrees per second: 360·speedDist/(2πr). Example: speed 10 and rope 5 give about
    /// 114.6°/s. Zero speed gives 0, since 360 divided by infinity is 0. FindRotationAngle then
    /// sets the sign.
    /// </summary>
    void SetRotation()
    {
        ropeLength = Vector3.Distance(playerCollider.transform.position, slingRef.curHook.transform.position);
        if (ropeLength < 2) { ropeLength = 2; }
        omkrets = (Mathf.PI * 2) * ropeLength;
        rotationSpeed = (360 / (omkrets / speedDist));
        FindRotationAngle();
    }

    public void ResetMoveAmount()
    {
        moveAmount = new Vector2(0, 0);
    }

    /// <summary>
    /// rotationSpeed arrives non-negative, and this flips or keeps its sign from the player's
    /// quadrant around the hook and the direction of motion. Cases not listed, including being
    /// exactly level with the hook, keep the positive value.
    /// </summary>
    void FindRotationAngle()
    {
        Vector3 playerPos = playerCollider.transform.position;
        Vector3 hookPos = slingRef.curHook.transform.position;
        int speedDir = FindSpeedDirection();

        if (playerPos.y < hookPos.y)
        {
            if (playerPos.x > hookPos.x)
            {
                 if (speedDir == 1) { rotationSpeed = -rotationSpeed; }
                 if (speedDir == 2)
                 {
                    if (playerCollider.transform.position.y < slingRef.curHook.transform.position.y - (ropeLength / 2))
                    {
                        if (playerCollider.transform.position.y < slingRef.curHook.transform.position.y - (ropeLength / 4 * 3))
                        {
                            // Low under the hook, more than three-quarters of the rope down,
                            // mostly vertical motion reverses the direction; higher up, stronger
                            // horizontal motion is needed to keep the positive sign.
                            if (Mathf.Abs(speedXYNormal.y) > speedXYNormal.x * 3) { rotationSpeed = -rotationSpeed; }
                            else { rotationSpeed = rotationSpeed; }
                        }
                        else if (speedXYNormal.x > Mathf.Abs(speedXYNormal.y) * 1.5f) { rotationSpeed = rotationSpeed; }
                        else { rotationSpeed = -rotationSpeed; }
                    }
                    else if (speedXYNormal.x > Mathf.Abs(speedXYNormal.y) * 2) { rotationSpeed = rotationSpeed; }
                    else { rotationSpeed = -rotationSpeed; }
                 }
                 if (speedDir == 4) { rotationSpeed = rotationSpeed; }
            }
            else if (playerPos.x < hookPos.x)
            {
                 if (speedDir == 1) { rotationSpeed = rotationSpeed; }
                 else if (speedDir == 2) { rotationSpeed = rotationSpeed; }
                 else if (speedDir == 3)
                 {
                    // Below-left moving up-left with vertical speed under 2 reverses the direction
                    // and halves the speed.
                    if (speedXYNormal.y < 2) { rotationSpeed = -rotationSpeed / 2; }
                    else if (speedXYNormal.y >= 2) { rotationSpeed = rotationSpeed; }
                 }
            }
        }
        else if (playerPos.y > hookPos.y)
        {
            if (playerPos.x > hookPos.x)
            {
                if (speedDir == 2) { rotationSpeed = -rotationSpeed; }
                else if (speedDir == 3) { rotationSpeed = rotationSpeed; }
                else if (speedDir == 4)
                {
                    if (speedXYNormal.y >= 2 && speedXYNormal.y > speedXYNormal.x * 3) { rotationSpeed = rotationSpeed; }
                    else { rotationSpeed = -rotationSpeed; }
                }
            }
            else if (playerPos.x < hookPos.x)
            {
                if (speedDir == 1) { rotationSpeed = rotationSpeed; }
                else if (speedDir == 3)
                {
                    if (speedXYNormal.y >= 2 && speedXYNormal.y > Mathf.Abs(speedXYNormal.x)) { rotationSpeed = -rotationSpeed; }
                    else { rotationSpeed = rotationSpeed; }
                }
                else if (speedDir == 4) { rotationSpeed = -rotationSpeed; }
            }
        }
    }

    int FindSpeedDirection()
    {
        int speedDir = 0;
        // Maps the velocity to 1 down-left, 2 down-right, 3 up-left and 4 up-right. Zero
        // components take the first matching test, e.g. (0,0) gives 1 and (3,0) gives 2.
        if (speedXYNormal.y <= 0 && speedXYNormal.x <= 0) { speedDir = 1; }
        else if (speedXYNormal.y <= 0 && speedXYNormal.x >= 0) { speedDir = 2; }
        else if (speedXYNormal.y >= 0 && speedXYNormal.x <= 0) { speedDir = 3; }
        else if (speedXYNormal.y >= 0 && speedXYNormal.x >= 0) { speedDir = 4; }

        return speedDir;
    }

    void ResetRotationToZero()
    {
        playerCollider.transform.eulerAngles = new Vector3(0, 0, 0);
    }

    void SetJumpingFalse()
    {
        jumpingAnim = false;
    }

    void SetGravity(bool increase)
    {
        if (increase == true)
        {
            rotGravityV = rotGravity * infoRef.gravityMultiplyer;
            // The boost scales fall gravity by 1 + 0.15 × the multiplier, e.g. a multiplier of 4
            // gives 1.6 times, while the rope's angular gravity is scaled by the full multiplier.
            gravity = infoRef.gravity * ((infoRef.gravityMultiplyer * 0.15f) + 1) ;
            arrowDownObj.SetActive(true);
            gravityMultiplierActive = true;
            cameraAnim.SetBool("Gravity", true);
        }
        else if (increase == false)
        {
            rotGravityV = rotGravity;
            gravity = infoRef.gravity;
            arrowDownObj.SetActive(false);
            gravityMultiplierActive = false;
            cameraAnim.SetBool("Gravity", false);
        }

        // Stores the pair that Update chooses from by height each frame, so the boost also applies
        // above height 13.
        gravityDouble = gravity * 2;
        gravityDefault = gravity;
    }
    #endregion
}
