/*
 * Tracks the farthest rightward distance playerObj has moved from playerStartPos, only ever
 * raising curScore, and copies each new best into GameMananger.curScore.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public float curScore;
	public GameObject playerObj;
	public Vector3 playerStartPos;

	public GUIStyle scoreStyle;
	private float native_width = 1920;
	private float native_height = 1080;

	void Start()
	{
		curScore = 0;
	}
			
	void Update()
	{
		if (playerObj)
		{
			if (playerObj.transform.position.x - playerStartPos.x > curScore)
			{
				curScore = playerObj.transform.position.x - playerStartPos.x;
				GameMananger.curScore = curScore;
			}
		}

	}
}
