/*
 * Sinks this object ropeGravity units per second in LateUpdate, snapping it to local (0,
 * maxRopeLength, 0) whenever its local y drops below that.
 */
using UnityEngine;

public class RopePoint_Clamper : MonoBehaviour
{
	public float ropeGravity = 0.5f;
	public float maxRopeLength = 0.5f;

	void LateUpdate ()
	{
		transform.position -= new Vector3(0, ropeGravity, 0) * Time.deltaTime;
		if (transform.localPosition.y < maxRopeLength)
		{
			transform.localPosition = new Vector3(0, maxRopeLength, 0);
		}
	}
}
