/*
 * Plays music and one-shot effects through a single shared AudioSource. Start chooses menu or
 * action music from GameMananger.menuActive. Switching tracks stops any running fade and starts
 * FadeMusicInOut, which fades the current clip out, swaps the clip and fades up to the target
 * volume. Effects and music fades play only when GameMananger.sounds is on.
 */
using UnityEngine;
using System.Collections;

public class GeneralSounds : MonoBehaviour {

	public AudioSource myAudioSource;

	public AudioClip menuMusic;
	public AudioClip actionMusic;
	public AudioClip levelUpSound;
	public AudioClip unlockSound;
	public AudioClip swooshSound;
	public AudioClip coinCountSound;
	public AudioClip newHighscoreSound;

	public float menuMusicVolume;
	public float actionMusicVolume;
	public float levelUpSoundVolume;
	public float unlockSoundVolume;
	public float swooshSoundVolume;
	public float coinCountSoundVolume;
	public float newHighscoreSoundVolume;

	public float fadeTime;
	public float fadeInTime;
	public float fadeOutTime;

	/// <summary>
	/// Holds the running crossfade, so a new track or TurnOffMusic can stop it first and only one
	/// crossfade runs at a time.
	/// </summary>
	private Coroutine fade;

	void Start () {
		PlayMusic ();
	}

	public IEnumerator FadeMusicOut () {

		float startVolume = myAudioSource.volume;
		
		while (myAudioSource.volume > 0f) {
			
			// Volume falls by startVolume times fadeOutTime each second, so a fadeOutTime of 2
			// empties it in about half a second. AudioSource clamps volume at 0, which ends the
			// loop.
			myAudioSource.volume -= startVolume * Time.deltaTime * fadeOutTime;
			
			//Waits for next frame
			yield return new WaitForEndOfFrame ();
			
		}
	}

	public void TurnOffMusic () {
		if (fade != null) StopCoroutine (fade);
		myAudioSource.Stop ();
	}

	private IEnumerator FadeMusicInOut (AudioClip myClip, float myVolume) {

		if (GameMananger.sounds) {

			// The deadline is counted from the start of the fade-out. Once three seconds pass, the
			// fade-in snaps straight to the target volume.
			float endTime = Time.time + 3f;
			float startVolume = myAudioSource.volume;

			while (myAudioSource.volume > 0f) {

					myAudioSource.volume -= startVolume * Time.deltaTime * fadeOutTime;

					//Waits for next frame
					yield return new WaitForEndOfFrame ();
			}
			
			myAudioSource.clip = myClip;
			myAudioSource.Play ();
			
			while (myAudioSource.volume < myVolume) {

					myAudioSource.volume += myVolume * Time.deltaTime * fadeInTime;

					if (myAudioSource.volume >= myVolume || Time.time > endTime) {
						myAudioSource.volume = myVolume;
					}
					//Waits for next frame
					yield return new WaitForEndOfFrame ();
			}
		}
	}

	public void StartActionMusic () {
		// No sounds check is needed here: with sounds off, FadeMusicInOut does nothing, so this
		// only stops the previous fade.
		if (fade != null) StopCoroutine (fade);
		fade = StartCoroutine (FadeMusicInOut (actionMusic, actionMusicVolume));
	}

	public void StartMenuMusic () {
		if (GameMananger.sounds) {
			if (fade != null) StopCoroutine (fade);
			fade = StartCoroutine (FadeMusicInOut (menuMusic, menuMusicVolume));
		}
	}

	public void PlayLevelUpSound () {
		if (GameMananger.sounds) {
			myAudioSource.PlayOneShot (levelUpSound, levelUpSoundVolume);
		}
	}

	public void PlayUnlockSound () {
		if (GameMananger.sounds) {
			myAudioSource.PlayOneShot (unlockSound, unlockSoundVolume);
		}
	}

	public void PlaySwooshSound() {
		if (GameMananger.sounds) {
			myAudioSource.PlayOneShot (swooshSound, swooshSoundVolume);
		}
	}

	public void PlayCoinCountSound () {
		if (GameMananger.sounds) {
			myAudioSource.PlayOneShot (coinCountSound, coinCountSoundVolume);
		}
	}

    public void PlayMusic()
    {
        if (GameMananger.menuActive)
        {
            StartMenuMusic();
        }
        else if (!GameMananger.menuActive)
        {
            StartActionMusic();
        }
    }

	public void PlayNewHighscoreSound () {
		if (GameMananger.sounds) {
			myAudioSource.PlayOneShot (newHighscoreSound, newHighscoreSoundVolume);
		}
	}
}
