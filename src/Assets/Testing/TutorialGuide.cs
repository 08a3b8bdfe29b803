/*
 * Shows tutorial prompts: each Show method sets a caption and plays an animator state by name, and
 * ResetAnim returns to idle and clears the caption.
 */
using UnityEngine;

public class TutorialGuide : MonoBehaviour {
	public Animator tutorialGuideAnim;
	public TextMesh infoText;

	public void ShowReverse() {
		infoText.text = "TIP: Slide to reverse";
		tutorialGuideAnim.Play ("TutGuide_Slide");
	}

	public void ShowRun() {
		infoText.text = "Tap to run";
		tutorialGuideAnim.Play ("TutGuide_Tap");
	}

	public void ShowJump() {
		infoText.text = "When running: Tap to jump";
		// Jump and shoot reuse the tap animation, so only the caption tells these prompts apart.
		tutorialGuideAnim.Play ("TutGuide_Tap");
	}

	public void ShowShoot() {
		infoText.text = "When jumping: Tap to shoot";
		tutorialGuideAnim.Play ("TutGuide_Tap");
	}

	public void ResetAnim() {
		tutorialGuideAnim.Play ("TutGuide_Idle");
		infoText.text = string.Empty;
	}
}
