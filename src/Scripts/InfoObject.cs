/*
 * Shows a hint made of an arrow, a dark background and two text lines, and fades all four
 * together. SetOpacity scales each part's own default alpha by a percentage while keeping its
 * colour.
 */
using UnityEngine;

public class InfoObject : MonoBehaviour {

	public SpriteRenderer arrowSprite;
	public SpriteRenderer blackBgSprite;
	public TextMesh infoTextMesh;
	public TextMesh commandTextMesh;

	private float defaultBlackBgOpacity = 0.2f;
	private float defaultArrowOpacity = 0.5f;
	private float defaultInfoTextOpacity = 1.0f;
	private float defaultCommandTextOpacity = 1.0f;

	public void SetInfoText(string myText)
	{
		infoTextMesh.text = myText;
	}

	public void SetCommandText(string myText)
	{
		commandTextMesh.text = myText;
	}

	/// <summary>
	/// The argument is a percentage, not an alpha: 20 gives factor 0.2, so arrow 0.1, background
	/// 0.04 and both texts 0.2; 0 hides everything.
	/// </summary>
	public void SetOpacity(float opacity)
	{
		float opacityFactor = opacity / 100;

		float newOpacity = defaultArrowOpacity * opacityFactor;
		arrowSprite.color = new Color(arrowSprite.color.r, arrowSprite.color.g, arrowSprite.color.b, newOpacity);

		newOpacity = defaultBlackBgOpacity * opacityFactor;
		blackBgSprite.color = new Color(blackBgSprite.color.r, blackBgSprite.color.g, blackBgSprite.color.b, newOpacity);

		newOpacity = defaultInfoTextOpacity * opacityFactor;
		infoTextMesh.color = new Color(infoTextMesh.color.r, infoTextMesh.color.g, infoTextMesh.color.b, newOpacity);

		newOpacity = defaultCommandTextOpacity * opacityFactor;
		commandTextMesh.color = new Color(commandTextMesh.color.r, commandTextMesh.color.g, commandTextMesh.color.b, newOpacity);
	}
}
