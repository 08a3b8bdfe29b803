/*
 * Each frame, copies one emission rate to both smoke particle systems, so inspector changes take
 * effect live.
 */
using UnityEngine;

public class TutBot_Particles : MonoBehaviour {
	public ParticleSystem smokeLeft;
	public ParticleSystem smokeRight;
	public float particlesPerSecond;

	void Update () {
		smokeLeft.emissionRate = particlesPerSecond;
		smokeRight.emissionRate = particlesPerSecond;
	}
}
