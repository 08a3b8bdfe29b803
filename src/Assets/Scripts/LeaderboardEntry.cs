/*
 * Fills one leaderboard row with a name, score, rank and character icon, and shows a crown for the
 * top three ranks.
 */
using UnityEngine;

public class LeaderboardEntry : MonoBehaviour {

	//Text refs
	public TextMesh entryName;
	public TextMesh entryScore;
	public TextMesh entryRank;

	public Sprite[] charIcons;
	public SpriteRenderer curCharIcon;

	public SpriteRenderer crownRend;
	public Sprite[] crownSprites;

	//PRIVATE VARS
	private int maxNameLength = 25;

	/// <summary>
	/// myChar indexes charIcons and ranks 1 to 3 index crownSprites as rank minus one, so
	/// crownSprites needs three sprites.
	/// </summary>
	public void PopulateEntry(string myName, string myScore, int myChar, int myRank)
	{
		//Shorten name if it's extremely long.
		if(myName.Length > maxNameLength)
		{
			// A 30-character name becomes its first 22 characters plus "...", exactly 25
			// characters.
			myName = myName.Substring(0, maxNameLength-3) + "...";
		}

		Debug.Log("MY CHAR: " + myChar);

		entryName.text = myName;
		entryScore.text = myScore;
		entryRank.text = myRank + ".";
		curCharIcon.sprite = charIcons[myChar];

		if(myRank <= 3)
		{
			crownRend.gameObject.SetActive(true);
			crownRend.sprite = crownSprites[myRank-1];
		}
		else if(myRank > 3)
		{
			crownRend.gameObject.SetActive(false);
		}
	}
}
