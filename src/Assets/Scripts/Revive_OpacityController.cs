using UnityEngine;

public class Revive_OpacityController : MonoBehaviour
{
	// The alpha that the "Subtract" animation drives; Revive.cs reads it to fade the price icons.
	public float myOpacity = 1;
}
