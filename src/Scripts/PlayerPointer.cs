/*
 * Holds references to a player, a camera and an animator, but its Awake and Update are empty, so
 * it does nothing at runtime.
 */
using UnityEngine;

public class PlayerPointer : MonoBehaviour {

	public GameObject playerObj;
	public GameObject camObj;
	public Animator anim;

	void Awake()
	{

	}

	void Update()
	{

	}
}
