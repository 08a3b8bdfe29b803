/*
 * Counts hits through SetCurHits; maxHits defaults to one and is only stored here.
 */
using UnityEngine;

public class TutorialReleaseBox : MonoBehaviour {
	public int curHits;
	public int maxHits = 1;

	public void SetCurHits() {
		curHits++;
	}
}
