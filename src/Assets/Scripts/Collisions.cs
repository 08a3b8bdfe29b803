/*
 * Detects and resolves the player's contact with objects tagged Platform by casting short rays
 * across its box collider from four corner markers, then snaps the player flush against what it
 * hit and applies crash reactions. A caller runs CheckCollisions(1) as a detection pass, and any
 * hit stores the current speed, zeroes rotation, clears the per-direction flags and reruns the
 * rays as pass 2. Pass 2 moves the player and calls HitWall, HitHead or the controller's grounded
 * state change. CheckGroundedCollision separately puts the player in the air when neither top
 * corner sees floor nearby. The crash handlers rewrite the controller's moveAmount, play
 * animations and sound, and set the in-air state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Collisions : MonoBehaviour
{
    public GameObject playerObj;
    public Player_Controller playerControllerRef;
    public Player_Info infoRef;

    private Animator playerAnim;
    private Animator cameraAnim;

    private BoxCollider boxCol;
    /// <summary>
    /// Half extents of the collider measured from the player's pivot, then the same values pulled
    /// in by rayOffset; with size (1,2) and center (0,0) they are 0.5, 1, 0.45 and 0.95.
    /// </summary>
    float boxColX2;
    float boxColY2;
    float boxColOffsetX;
    float boxColOffsetY;

    /// <summary>
    /// Base for every crash rebound; it is refreshed only when a pass-1 call finds a hit.
    /// </summary>
    Vector2 speedBeforeCrash;

    /// <summary>
    /// Recomputed in Awake, so a value set in the inspector is overwritten.
    /// </summary>
    public float rayVerticalLength;
    float rayHorizontalLength;

    private float rayOffset = 0.05f;
    private float skin = 0.05f;
    /// <summary>
    /// Hit flags per direction: once a direction is flagged, its second ray is skipped, and flags
    /// stay set across calls until CollisionDetected clears them.
    /// </summary>
    bool collisionDetectedGeneral;
    bool collisionDetectedDown;
    bool collisionDetectedUp;
    bool collisionDetectedLeft;
    bool collisionDetectedRight;

    Ray myRay = new Ray();
    RaycastHit myRayHit;

    /// <summary>
    /// Awake appends the four markers, so this index mapping holds only if the list is empty when
    /// Awake runs.
    /// </summary>
    public List<GameObject> rayPosList = new List<GameObject>();    //0 = up/left, 1 = up/right, 2 = down/left, 3 = down/right


    void Awake()
    { 
        // Sizes are in the collider's local units but are applied below as world offsets, so the
        // markers line up with the collider edges at unit scale.
        boxCol = playerObj.GetComponent<BoxCollider>();
        boxColX2 = (boxCol.size.x / 2) - boxCol.center.x;
        boxColY2 = (boxCol.size.y / 2) - boxCol.center.y;
        boxColOffsetX = boxColX2 - rayOffset;
        boxColOffsetY = boxColY2 - rayOffset;

        rayPosList.Add(playerObj.transform.FindChild("RaySpot_UpLeft").gameObject);
        rayPosList.Add(playerObj.transform.FindChild("RaySpot_UpRight").gameObject);
        rayPosList.Add(playerObj.transform.FindChild("RaySpot_DownLeft").gameObject);
        rayPosList.Add(playerObj.transform.FindChild("RaySpot_DownRight").gameObject);

        // Each marker goes to its corner, inset by rayOffset, and is then shifted by the collider
        // center; the markers are children of the player, so they keep this placement as it moves
        // and rotates.
        rayPosList[0].transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);
        rayPosList[1].transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);
        rayPosList[2].transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);
        rayPosList[3].transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);

        rayPosList[0].transform.position = new Vector3(rayPosList[0].transform.position.x + boxCol.center.x, rayPosList[0].transform.position.y + boxCol.center.y, rayPosList[0].transform.position.z);
        rayPosList[1].transform.position = new Vector3(rayPosList[1].transform.position.x + boxCol.center.x, rayPosList[1].transform.position.y + boxCol.center.y, rayPosList[1].transform.position.z);
        rayPosList[2].transform.position = new Vector3(rayPosList[2].transform.position.x + boxCol.center.x, rayPosList[2].transform.position.y + boxCol.center.y, rayPosList[2].transform.position.z);
        rayPosList[3].transform.position = new Vector3(rayPosList[3].transform.position.x + boxCol.center.x, rayPosList[3].transform.position.y + boxCol.center.y, rayPosList[3].transform.position.z);

        // In the (1,2) example the rays are 1.9 and 0.9 long: a ray from one inset corner ends
        // 0.05 short of the opposite edge, so only objects reaching into the box are hit.
        rayVerticalLength = (boxCol.size.y - skin) - rayOffset;
        rayHorizontalLength = (boxCol.size.x - skin) - rayOffset;

        // The camera animator is found by object name and handed to the controller, so both
        // scripts drive the same camera.
        playerAnim = playerControllerRef.anim;
        cameraAnim = GameObject.Find("CameraMan").gameObject.GetComponent<Animator>();
        playerControllerRef.cameraAnim = cameraAnim;
        
    }

    /// <summary>
    /// Casts 30-unit rays straight down in world space from the two top corners and counts a corner
    /// as unsupported when nothing is hit or the hit is farther than rayVerticalLength + 1. In the
    /// (1,2) example that is beyond 2.9, about 1.95 below the collider's bottom edge. The player
    /// switches to the in-air state only when both corners are unsupported. Any collider counts
    /// here, not only Platform.
    /// </summary>
    public void CheckGroundedCollision()
    {
        int numHit = 0;

        myRay = new Ray(rayPosList[0].transform.position, Vector3.down);
        if (Physics.Raycast(myRay, out myRayHit, 30))
        {
            if (myRayHit.distance > rayVerticalLength + 1)
            {
                numHit++;
            }
        }
        else
        {
            numHit++;
        }

        myRay = new Ray(rayPosList[1].transform.position, Vector3.down);
        if (Physics.Raycast(myRay, out myRayHit, 30))
        {
            if (myRayHit.distance > rayVerticalLength + 1)
            {
                numHit++;
            }
        }
        else
        {
            numHit++;
        }

        if (numHit == 2)
        {
            playerControllerRef.ChangeStateToInAir();
        }
    }

    /// <summary>
    /// Casts two rays per direction across the collider, each starting from a corner on the
    /// opposite side: down rays from the top corners, up rays from the bottom corners, rightward
    /// rays from the left corners and leftward rays from the right corners. Only hits tagged
    /// Platform count. Phase 1 only records hits and, if there are any, starts pass 2 through
    /// CollisionDetected; phase 2 also moves the player and fires the crash response. Other phase
    /// values set flags only.
    /// </summary>
    public void CheckCollisions(int phase)
    {

        if (collisionDetectedDown == false)
        {
            myRay = new Ray(rayPosList[0].transform.position, -playerObj.gameObject.transform.up);
            if (Physics.Raycast(myRay, out myRayHit, rayVerticalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedDown = true;
                    collisionDetectedGeneral = true;

                    // With rope removal on, a swinging player crashes on contact from any side in
                    // either pass, using whatever speedBeforeCrash holds at that moment.
                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        // Places the pivot boxColY2 back from the hit along the ray, then moves x
                        // from the corner to the pivot. Example: a floor hit at (10, 0) from the
                        // up-left corner puts the pivot at (10, 1), then (10.45, 1), half a height
                        // above the floor.
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColY2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);

                        if (infoRef.curState != Player_Info.States.Grounded)
                        {
                            // Only a downward hit leads to the grounded state, and the call is
                            // skipped when the player is already grounded.
                            playerControllerRef.ChangeStateToGrounded();
                        }
                    }
                }
            }
        }

        if (collisionDetectedDown == false)
        {
            myRay = new Ray(rayPosList[1].transform.position, -playerObj.gameObject.transform.up);
            if (Physics.Raycast(myRay, out myRayHit, rayVerticalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedDown = true;
                    collisionDetectedGeneral = true;

                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColY2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);

                        if (infoRef.curState != Player_Info.States.Grounded)
                        {
                            playerControllerRef.ChangeStateToGrounded();
                        }
                    }
                }
            }
        }

        if (collisionDetectedRight == false)
        {
            myRay = new Ray(rayPosList[0].transform.position, playerObj.gameObject.transform.right);
            if (Physics.Raycast(myRay, out myRayHit, rayHorizontalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedRight = true;
                    collisionDetectedGeneral = true;

                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        // Places the pivot half a width left of the wall, then subtracts offsetY
                        // because this ray came from the upper corner; the down-left ray below
                        // adds it instead.
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColX2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);

                        // In pass 2, side hits end in the wall crash response.
                        HitWall();
                    }
                }
            }
        }

        if (collisionDetectedRight == false)
        {
            myRay = new Ray(rayPosList[2].transform.position, playerObj.gameObject.transform.right);
            if (Physics.Raycast(myRay, out myRayHit, rayHorizontalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedRight = true;
                    collisionDetectedGeneral = true;

                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColX2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);

                        HitWall();
                    }
                }
            }
        }

        if (collisionDetectedLeft == false)
        {
            // Leftward rays start from the right-hand corners, so the hit lies to the left and the
            // pivot is placed half a width to its right.
            myRay = new Ray(rayPosList[1].transform.position, -playerObj.gameObject.transform.right);
            if (Physics.Raycast(myRay, out myRayHit, rayHorizontalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedLeft = true;
                    collisionDetectedGeneral = true;


                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColX2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y - boxColOffsetY, playerObj.transform.position.z);

                        HitWall();
                    }
                }
            }
        }


        if (collisionDetectedLeft == false)
        {
            myRay = new Ray(rayPosList[3].transform.position, -playerObj.gameObject.transform.right);
            if (Physics.Raycast(myRay, out myRayHit, rayHorizontalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedLeft = true;
                    collisionDetectedGeneral = true;


                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColX2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x, playerObj.transform.position.y + boxColOffsetY, playerObj.transform.position.z);

                        HitWall();
                    }
                }
            }
        }

        if (collisionDetectedUp == false)
        {
            myRay = new Ray(rayPosList[2].transform.position, playerObj.gameObject.transform.up);
            if (Physics.Raycast(myRay, out myRayHit, rayVerticalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedUp = true;
                    collisionDetectedGeneral = true;


                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        // The pivot goes boxColY2 below the ceiling hit, with x corrected from the
                        // down-left corner.
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColY2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x + boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);

                        // Head contact cancels vertical speed through HitHead instead of bouncing
                        // the player back.
                        HitHead();
                    }
                }
            }
        }

        if (collisionDetectedUp == false)
        {
            myRay = new Ray(rayPosList[3].transform.position, playerObj.gameObject.transform.up);
            if (Physics.Raycast(myRay, out myRayHit, rayVerticalLength))
            {

                if (myRayHit.transform.tag == "Platform")
                {
                    collisionDetectedUp = true;
                    collisionDetectedGeneral = true;

                    if (GameMananger.removeRopeOnCrash == true && infoRef.curState == Player_Info.States.Swinging)
                    {
                        HitWall();
                    }

                    if (phase == 2)
                    {
                        playerObj.transform.position = (((myRay.origin - myRayHit.point)).normalized * boxColY2) + myRayHit.point;
                        playerObj.transform.position = new Vector3(playerObj.transform.position.x - boxColOffsetX, playerObj.transform.position.y, playerObj.transform.position.z);

                        HitHead();
                    }
                }
            }
        }


        // Only pass 1 can start a resolve pass, so the recursion through CollisionDetected is at
        // most one level deep.
        if (phase == 1)
        {
            if (collisionDetectedGeneral)
            {
                speedBeforeCrash = playerControllerRef.speedXYNormal;

                CollisionDetected();
            }
        }

    }

    /// <summary>
    /// Zeroing rotation first turns transform.up and right into world axes and swings the child
    /// markers back to an upright box, so pass 2 casts and snaps along world axes. The flags must
    /// be cleared, or pass 2 would skip every direction found in pass 1. Flags set during pass 2
    /// remain set afterwards.
    /// </summary>
    void CollisionDetected()
    {
        ResetRotation();
        collisionDetectedGeneral = false;

        collisionDetectedDown = false;
        collisionDetectedUp = false;
        collisionDetectedLeft = false;
        collisionDetectedRight = false;

        CheckCollisions(2);
    }

    void ResetRotation()
    {
        playerObj.transform.eulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Rebounds off a wall at half the saved horizontal speed, in the opposite direction, after
    /// raising that speed to a magnitude of at least 2 (a speed of 0 becomes 1, giving -0.5).
    /// Example: saved (0.5, -3) becomes (2, -3), newY is -5, and a swinging player gets moveAmount
    /// (-1, -5); otherwise the vertical part of moveAmount is kept. A saved y of exactly 0 gives
    /// newY 0.
    /// </summary>
    void HitWall()
    {
        if (Mathf.Abs(speedBeforeCrash.x) < 2)
        {
            if (speedBeforeCrash.x < 0)
            {
                speedBeforeCrash = new Vector2(-2, speedBeforeCrash.y);
            }
            else if (speedBeforeCrash.x > 0)
            {
                speedBeforeCrash = new Vector2(2, speedBeforeCrash.y);
            }
            else if (speedBeforeCrash.x == 0)
            {
                speedBeforeCrash = new Vector2(1, speedBeforeCrash.y);
            }
        }

        float newY = 0;

        if (speedBeforeCrash.y > 0)
        {
            newY = 5;
        }
        else if (speedBeforeCrash.y < 0)
        {
            newY = -5;
        }


        if (infoRef.curState == Player_Info.States.Swinging)
        {
            playerControllerRef.moveAmount = new Vector2(speedBeforeCrash.x * -0.5f, newY);
        }
        else
        {
            playerControllerRef.moveAmount = new Vector2(speedBeforeCrash.x * -0.5f, playerControllerRef.moveAmount.y);
        }



        playerAnim.Play("Armature|WallCrash");
        cameraAnim.Play("Camera_Shake02");
        if (GameMananger.sounds == true)
        {
            playerControllerRef.audioSource.PlayOneShot(infoRef.crashSound, infoRef.crashSoundVolume);
        }

        playerControllerRef.ChangeStateToInAir();


    }

    /// <summary>
    /// Keeps the saved horizontal speed and zeroes vertical movement.
    /// </summary>
    void HitHead()
    {
        playerControllerRef.moveAmount = new Vector2(speedBeforeCrash.x, 0);
        playerAnim.Play("Armature|HeadCrash");
        cameraAnim.Play("Camera_Shake02");
        if (GameMananger.sounds == true)
        {
            playerControllerRef.audioSource.PlayOneShot(infoRef.crashSound, infoRef.crashSoundVolume);
        }

        playerControllerRef.ChangeStateToInAir();
    }

    /// <summary>
    /// Unlike HitWall, the horizontal push is the caller's myPower unchanged and the vertical push
    /// is a random float from 0 to 5 inclusive, independent of the saved speed.
    /// </summary>
    public void HitDeathWall(float myPower)
    {

        float newY = Random.Range(0f, 5f);


        playerControllerRef.moveAmount = new Vector2(myPower, newY);
        playerAnim.Play("Armature|WallCrash");
        cameraAnim.Play("Camera_Shake02");

        playerControllerRef.ChangeStateToInAir();

        if (GameMananger.sounds == true)
        {
            playerControllerRef.audioSource.PlayOneShot(infoRef.crashSound, infoRef.crashSoundVolume);
        }

    }
}
