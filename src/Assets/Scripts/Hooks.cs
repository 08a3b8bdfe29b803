using UnityEngine;

/// <summary>
/// A hook counts down lifeTime while active. When the time runs out it explodes, stays dead for
/// deadTime and then resets.
/// </summary>
public class Hooks : MonoBehaviour {

	public int id;
	public int hookType;

	//Life time
	public float lifeTime;
	public float curTimeLeft;
	public bool isActive;  //When activated, the hook can be dragged and opens for grabbing.
	public bool isDead;

	//Colliders
	public BoxCollider hookCol;	

	//Game Objects
	public GameObject hookObj;

	//Animations
	public Animator lineAnim;
	public Animator anim;
	public Animator hookTargetAnim;

	//Sounds
	public AudioSource audioSource;
	public AudioClip hookExplodeSound;
	public AudioClip hookShrinkSound;

	//Death
	public float curDeadTimer;
	private float deadTime = 2.0f;

	//Blinking
	private float curBlinkFreq = 0.0f;
	private float nextBlink = 0.0f;

	//Statistics
	private bool hasBeenHooked = false;
	
	void Update () 
	{
		// The countdown is scaled by GameMananger.timeScale, so a paused game (timeScale 0)
		// freezes it. The dead timer further down uses unscaled time.
		if(isActive)
		{
			//Count down time
			curTimeLeft -= Time.deltaTime * GameMananger.timeScale;

			//Blinking frequency/intensity
			if(curTimeLeft < 2.0f)
				curBlinkFreq = 0.3f;
			else if(curTimeLeft < 4.0f)
				curBlinkFreq = 0.5f;
			else if(curTimeLeft < 6.0f)
				curBlinkFreq = 0.85f;
			else if(curTimeLeft < 8.0f)
				curBlinkFreq = 1.2f;

			//Blinking animation
			if(curTimeLeft > 0)
			{
				//Blink
				if(nextBlink >= curBlinkFreq)
				{
					// nextBlink counts up to curBlinkFreq seconds. With under 2 seconds left the
					// hook blinks every 0.3 seconds. Above 8 seconds the interval keeps the value
					// ActivateHook set, which is lifeTime.
					anim.Play("HookBlink_Anim");
					if(GameMananger.sounds == true)
						audioSource.PlayOneShot(hookShrinkSound);
					nextBlink = 0.0f;
					// Starting from this frame's delta rather than zero keeps this frame counted
					// toward the next interval.
					nextBlink += Time.deltaTime;
				}
				//Count blink frequency down
				else if(nextBlink < curBlinkFreq)
				{
					nextBlink += Time.deltaTime;
				}
			}

			//Death animation
			//The hook has been idle for too long => Destroy the hook and start respawn routine.
			else if(curTimeLeft <= 0)
			{
				// Hiding the hook and disabling its collider stops it from being grabbed while
				// dead.
				hookObj.SetActive(false);
				hookCol.enabled = false;
				hookTargetAnim.gameObject.SetActive(false);
				lineAnim.gameObject.SetActive(true);
				lineAnim.SetTrigger("Explode");
				if(GameMananger.sounds == true)
					audioSource.PlayOneShot(hookExplodeSound);

				isActive = false;
				isDead = true;

				curDeadTimer = deadTime;
			}
		}

		if(isDead)
		{
			// This uses unscaled time, so the 2 second respawn delay also passes while the game is
			// paused.
			curDeadTimer -= 1.0f * Time.deltaTime;

			if(curDeadTimer <= 0)
			{
				// After the reset the hook stays inactive until ActivateHook is called again.
				ResetHook();
			}
		}
	}

	public void ResetHook()
	{		
		isDead = false;

		curTimeLeft = lifeTime;
		isActive = false;
		
		// Clearing this lets the next activation count toward the hook statistics again.
		hasBeenHooked = false;
		hookObj.SetActive(true);
		hookCol.enabled = true;
		hookTargetAnim.SetBool("Hooking", false);
		hookTargetAnim.gameObject.SetActive(true);

		lineAnim.gameObject.SetActive(false);
	}

	public void ActivateHook()
	{
		curTimeLeft = lifeTime;
		isActive = true;
		curBlinkFreq = lifeTime;

		anim.gameObject.SetActive(true);
		hookTargetAnim.SetBool("Hooking", true);
		lineAnim.gameObject.SetActive(false);

		//Register that the hook has been hit for the first time.
		if(hasBeenHooked == false)
		{
			// hookType 0, 1 and 2 count as green, blue and red. Any other value counts nothing.
			if(hookType == 0)
				GameMananger.curGreenHooks++;
			else if(hookType == 1)
				GameMananger.curBlueHooks++;
			else if(hookType == 2)
				GameMananger.curRedHooks++;

			hasBeenHooked = true;
		}
	}

	public void DeactivateHook()
	{
		curTimeLeft = lifeTime;
		isActive = false;
		hookTargetAnim.SetBool("Hooking", false);
	}
}
