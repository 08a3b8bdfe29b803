using UnityEngine;

public class HighScoreLine : MonoBehaviour {

	// -- REFS -- 
	public GeneralSounds generalSoundsRef;	

	// -- POSITION -- 
	private float playerStartPos = -8.86f;	

	private bool newHighscoreSet = false;

	public Animator anim;

	public float myOpacity = 0.0f;
	public SpriteRenderer highscoreShine;
	
	void Awake () 
	{
		//Set the highscore line based on PlayerPrefs
		anim.SetBool("NewHighscore", false);
		newHighscoreSet = false;
		highscoreShine.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		// The x position is playerStartPos plus the highscore, so a highscore of 10 puts the line
		// at x = 1.14.
		transform.position = new Vector3(playerStartPos + GameMananger.highScore, transform.position.y, transform.position.z);

		//Disable this object if the player has 0 highscore.
		if(GameMananger.highScore == 0)
		{
			gameObject.SetActive(false);
		}
	}

	void Update () 
	{
		// The check uses >=, so only matching the highscore already counts. The flag makes the
		// sound and animation fire only once.
		if(newHighscoreSet == false)
		{
			//If the current score is higher than the highscore
			if(GameMananger.curScore >= GameMananger.highScore)
			{
				newHighscoreSet = true;				

				//Enable the "new highscore"-sound
				generalSoundsRef.PlayNewHighscoreSound();

				//Enable animation
				anim.SetBool("NewHighscore", true);
			}
		}

		//If the new highscore has been reached, enable special visuals.
		else if(newHighscoreSet == true)
		{		
			// myOpacity is reapplied every frame once the highscore is passed, so changes to it
			// show right away.
			highscoreShine.color = new Color(1.0f, 1.0f, 1.0f, myOpacity);
		}
	}
}
