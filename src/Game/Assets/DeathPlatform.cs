/*
 * Keeps this platform under the player in x and z, and reloads scene 0 once the player drops to or
 * below its kill height.
 */
using UnityEngine;

public class DeathPlatform : MonoBehaviour {

	public GameObject playerObj;
	public BoxCollider playerCollider;

	//True once the player has been found
	public bool playerFound;

	void Update () {

		if (!playerFound) {
			playerObj = GameObject.FindGameObjectWithTag ("Player");
			playerCollider = playerObj.GetComponent <BoxCollider> ();
			playerFound = true;
		}
	}

	void LateUpdate () {

		if (playerFound) {

			transform.position = new Vector3 (playerObj.transform.position.x, transform.position.y, playerObj.transform.position.z);

			// The kill height is the platform's y plus the player's collider height, not the
			// platform's own size.
			if (playerObj.transform.position.y <= transform.position.y + playerCollider.size.y) {
				Application.LoadLevel (0);
			}
		}
	}
}
