using UnityEngine;
using System.Collections;

/// <summary>
/// Moves right at curSpeed, stays at most maxOffset behind the camera, and fades in the red overlay
/// as it nears the red marker.
/// </summary>
public class DeathWall : MonoBehaviour {

	public FollowCam followCamRef;
	public SpriteRenderer deathWallRedRend;
	public GameObject deathWallRedObj;

	public float redOpacity;


	private float redPosX;


	private float width;
	private float height;
	private Vector3 worldPoint;

	//Instance variables for the current speed of the wall
	//and its base speed
	public float curSpeed;
	public float startSpeed;
	//maxOffset is the offset from the back of
	//the camera frame that the wall will jump to
	public float maxOffset;

	//The time when the wall stops to wait for player's jump when
	//the jump is small
	public float shortStopTime;
	//Amount that the short stop will slow the wall
	public float hitPower;

	public float redDistance;
	public float distBetweenRedAndWall;

	public float nextSpeedIncrease;
	public float speedIncreaseInterval;
	private int speedIncreaseIndex;
	/// <summary>
	/// Each entry replaces curSpeed when the camera passes the next threshold. After the eighth,
	/// the speed stays at 8.
	/// </summary>
	private float[] speedIncreaseAmounts = new float[] {2f, 3f, 4f, 5f, 6.25f, 7f, 7.5f, 8f};

	void Awake () {

		//Sets the Death Wall to start behind the Camera
		transform.position = new Vector3 (followCamRef.transform.position.x - maxOffset, 1.5f, 0);

		//Sets the current speed
		curSpeed = startSpeed;
		// The first speed step comes one interval past the value set in the inspector.
		nextSpeedIncrease += speedIncreaseInterval;

		width = Screen.width;
		height = Screen.height;

		worldPoint = Camera.main.ScreenToWorldPoint (new Vector3 (width, height, Camera.main.nearClipPlane));

		//Sets the position of the Death Wall Red
		redPosX = -worldPoint.x + 4;
		// redPosX is 4 units in from -worldPoint.x, the right screen edge mirrored, which is the
		// left edge only when the camera sits at x 0.
		deathWallRedObj.transform.localPosition = new Vector3 
			(redPosX, deathWallRedObj.transform.localPosition.y, deathWallRedObj.transform.localPosition.z);

		redDistance = 10f;
	}

	void Update () {

		if (!GameMananger.tutorial) {

			if (GameMananger.playerAlive && !GameMananger.menuActive && !GameMananger.deathWallWaiting) {

				//Sets the current Dealth Wall speed reguarless of framerate and adds it
				//to the current position
				transform.position += new Vector3 (curSpeed * Time.deltaTime, 0, 0);

				//If the Death Wall is too far behind the camera set it back to the
				//max offset behind
				if (transform.position.x <= followCamRef.transform.position.x - maxOffset) {
					transform.position = 
						new Vector3 (followCamRef.transform.position.x - maxOffset, 1.5f, 0);
				}


				// Once all eight steps are used, this guard stops indexing past the array.
				if (speedIncreaseIndex < speedIncreaseAmounts.Length) {
					if (followCamRef.transform.position.x >= nextSpeedIncrease) {
						curSpeed = speedIncreaseAmounts [speedIncreaseIndex];
						speedIncreaseIndex += 1;
						nextSpeedIncrease += speedIncreaseInterval;
					}
				}


				// Opacity rises linearly from 0, when the wall is redDistance behind the red
				// object, to 1 when it reaches it. With redDistance 10 and the wall 5 behind, it
				// is 0.5.
				float redWallDist = deathWallRedObj.transform.position.x - redDistance;

				if (transform.position.x > redWallDist) {
					distBetweenRedAndWall = transform.position.x - redWallDist;
					redOpacity = distBetweenRedAndWall / redDistance;
				} else {
					redOpacity = 0f;
				}

				deathWallRedRend.color = new Color (1, 1, 1, redOpacity);
			}
		}
	}

	/// <summary>
	/// Stops the wall for shortStopTime, then restores the saved speed.
	/// </summary>
	public IEnumerator ShortStop () {

		float tempSpeed = curSpeed;

		curSpeed = 0;

		yield return new WaitForSeconds (shortStopTime);

		// Max keeps any higher speed set during the pause, such as a speed step.
		curSpeed = Mathf.Max (curSpeed, tempSpeed);

		yield return new WaitForSeconds (1);

		// A second restore one second later covers speed lowered during that second.
		if (curSpeed < tempSpeed) {
			curSpeed = tempSpeed;
		}
	}

	/// <summary>
	/// Moves the wall to world x 0 and keeps its y and z.
	/// </summary>
	public void MoveWallBack () {
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
	}
}
