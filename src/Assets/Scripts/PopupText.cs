/*
 * Shows a string on two TextMesh objects for three seconds while playing a reveal animation. Both
 * objects start hidden, and RunPopup must be run as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupText : MonoBehaviour {

	//references
	public Animator anim;
	public TextMesh mainText;
	public TextMesh fadeText;

	private void Awake() 
	{
		mainText.gameObject.SetActive (false);
		fadeText.gameObject.SetActive (false);
	}

	public IEnumerator RunPopup (string myText) {

		mainText.gameObject.SetActive (true);
		fadeText.gameObject.SetActive (true);

		mainText.text = myText;
		fadeText.text = myText;
		anim.Play ("PopupText_Reveal_Anim");

		// If a second popup starts within three seconds, the first popup's timer hides the second
		// one's text early.
		yield return new WaitForSeconds (3);

		mainText.gameObject.SetActive (false);
		fadeText.gameObject.SetActive (false);
	}




}
