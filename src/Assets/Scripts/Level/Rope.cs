using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the rope with a LineRenderer. ropeState 1 is a straight two-point line. ropeState 2 is a
/// chain of pooled points linked by hinge joints, running from handJoint to ropePosObj.
/// </summary>
public class Rope : MonoBehaviour
{
	//REFS//
	private LineRenderer lineRend;

	//REFS FOUND AND SPAWNED//
	public Player_Slinger slingRef;
	public FixedJoint handJoint;
	public GameObject linePointObj;
	public GameObject preSpawn;

	//REF VEC//
	public Vector3 ropeHandPos;
	public Vector3 ropePos;
	public GameObject ropePosObj;
	
	//ROPE LENGTHS//
	public float ropeLength;
	public int ropePoints;
	public int ropeState;
	public Vector3 testVector;
	public List<GameObject> ropePointInstanciatedList = new List<GameObject>();
	public List<GameObject> ropePointList = new List<GameObject>();
	public int maxRopePoints = 20;

	void Awake()
	{
		lineRend = this.gameObject.GetComponent<LineRenderer>();

		//SPAWN POINTS FOR ROPE//
		for (int i = 0; i < maxRopePoints; i++)
		{
			GameObject newLinePointObj = Instantiate(linePointObj, Vector3.zero, Quaternion.identity) as GameObject;
			ropePointInstanciatedList.Add(newLinePointObj);
			ropePointInstanciatedList[i].transform.parent = this.transform;
			ropePointInstanciatedList[i].SetActive(false);
		}

		//DEFAULTS TO SHOOT ROPE//
		ActivateShootingRope();
	}
	
	void Update()
	{
		if (ropePosObj == null)
		{
			ropePosObj = slingRef.slingObj.transform.FindChild("RopePoint").gameObject;
		}

		//SET VECTOR POS//
		ropeHandPos = slingRef.ropeHandPos.transform.position;
		ropePos = ropePosObj.transform.position;

		//SHOOTING ROPE - POINT TO HOOK//
		if (ropeState == 1)
		{
			lineRend.SetPosition (0, ropeHandPos);
			lineRend.SetPosition (1, ropePos);
		}
		//HOOKED ROPE - POINT TO HOOK WITH LINERENDER POINTS//
		else if (ropeState == 2)
		{
			// ropePointList holds exactly ropePoints entries, one per vertex, so list indices
			// match vertex indices. The two ends are written from the hand and hook positions.
			for (int i = 1; i < ropePointList.Count - 1; i++)
			{
				lineRend.SetPosition(i, ropePointList[i].transform.position);
			}
			lineRend.SetPosition (0, ropeHandPos);
			ropePointList[ropePoints - 1].transform.position = ropePos;
			lineRend.SetPosition (ropePointList.Count - 1, ropePos);
		}
	}

	public void ActivateShootingRope()
	{
		//SET UP ROPE TO FIRE TO HOOK CONTACT = 1
		ropeState = 1;

		//LINE RENDERER RELATED//
		ropePoints = 2;
		lineRend.SetVertexCount (ropePoints);
		if (ropePointList.Count > 0)
		{
			ropePointList.Clear ();
		}

		//ACTIVATE LINERENDER//
		lineRend.enabled = true;
	}

	public void ActivateHookedRope()
	{
		//SET UP ROPE TO STAY STILL HOOK ATTACHED
		ropeState = 2;

		//FORMULAS FOR CORRECT ROPE LENGTH
		ropeLength = Vector3.Distance(ropePos, ropeHandPos);
		// Two points per unit of distance: 3.2 units gives ceil(6.4) = 7 vertices and segments of
		// about 0.46. With 20 pooled objects the distance must stay at or under 10.5, or indexing
		// the pool throws.
		ropePoints = Mathf.CeilToInt(ropeLength * 2);

		//LINE RENDERER RELATED//
		if (ropePoints <= 2)
		{
			ActivateShootingRope();
		}
		else
		{
			float segmentLength = ropeLength / ropePoints;
			lineRend.SetVertexCount (ropePoints);
			if (ropePointList.Count > 0)
			{
				ropePointList.Clear();
			}

			//SPAWNING ROPE//
			for (int i = 0; i < ropePoints-1; i++)
			{
				//SPAWN FIRST ROPE ATTACHED TO HAND//
				if (i == 0)
				{
					ropePointList.Add(handJoint.gameObject);
					preSpawn = handJoint.gameObject;
				}
				
				//SPAWN ROPE CONNECTED TO PREVIOUS ROPE OBJECTS//
				else
				{
					//ADD THIS ROPE POINT TO LIST//
					ropePointList.Add(ropePointInstanciatedList[i].gameObject);
					ropePointList[i].SetActive(true);
					
					//SET TRANSFORM VALUES -> ALIGN + CONNECTED BODY//
					ropePointList[i].transform.localPosition = new Vector3(0, -segmentLength, 0);
					// Each point hangs from the previous body, and the first hangs from the hand
					// joint, so every link needs a Rigidbody.
					ropePointList[i].GetComponent<HingeJoint>().connectedBody = preSpawn.gameObject.GetComponent<Rigidbody>();
					preSpawn = ropePointList[i].gameObject;
				}
			}

			//ADD LAST POINT AT THE HOOK, CONNECTED BODY//
			ropePointList.Add(ropePosObj);
			// The hook's FixedJoint closes the chain at the last pooled point.
			ropePosObj.GetComponent<FixedJoint>().connectedBody = preSpawn.gameObject.GetComponent<Rigidbody>();
			lineRend.enabled = true;
		}
	}

	public void DeactivateRope()
	{
		lineRend.enabled = false;
		ropeLength = 0;
	}
}
