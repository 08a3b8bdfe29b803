/*
 * Talks to GameSparks for the high-score leaderboard: it posts the local high score, fetches the
 * player's own rank, and builds a scrollable list of the top entries. Each request answers through
 * a callback, which writes results into GameMananger flags (myEntryRecievd, myScorePosted) and
 * bounds (leaderboardListMinY/MaxY) that other code can poll. GetLeaderboard destroys the previous
 * rows before spawning new LeaderboardEntry objects under parentObj. The T, P and E keys trigger
 * the three requests by hand.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using System.Collections.Generic;

public class LeaderboardScore : MonoBehaviour {

	//Populate Refs
	public List<GameObject> entryList = new List<GameObject>();
	public GameObject parentObj;
	public GameObject entryObj;

	private float curDistCounter;

	public Sprite[] charIcons;
	public SpriteRenderer myCharIcon;
	public TextMesh myRankText;
	public TextMesh myScoreText;

	//PRIVATE VARS
	private List<string> leaderboardCodes = new List<string>();
	private int entryCount = 25;
	private float listDefaultPosY = 3.22f;
	private float distBetweenEntries = 1.6f;

	/// <summary>
	/// Keyboard shortcuts run the same requests the menus use, one per key press.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			GetLeaderboard();
		}

		if(Input.GetKeyDown(KeyCode.P))
		{
			PostScores();
		}

		if(Input.GetKeyDown(KeyCode.E))
		{
			GetMyEntry();
		}
	}
	
	/// <summary>
	/// Both callback paths set myEntryRecievd, so code waiting on it is released even when there is
	/// no entry or the request fails.
	/// </summary>
	public void GetMyEntry()
	{
		leaderboardCodes.Clear();
		leaderboardCodes.Add("highScoreLeaderboard");

		new GetLeaderboardEntriesRequest()
		.SetLeaderboards(leaderboardCodes)
		.Send((response)=>{

			GSData data = response.Results;
			GSData scriptData = response.ScriptData;

			//No entry yet, or the request failed: nothing to show, but the entry is answered.
			GSData myEntry = response.BaseData.GetGSData("highScoreLeaderboard");
			if(response.HasErrors || myEntry == null)
			{
				GameMananger.myEntryRecievd = true;
				return;
			}
			
			// GetValueOrDefault turns a missing field into 0, which is why a score of 0 is treated
			// as not yet posted.
			int myRank = (int)myEntry.GetNumber("rank").GetValueOrDefault();
			int myChosenChar = (int)myEntry.GetNumber("char").GetValueOrDefault();
			int myScore = (int)myEntry.GetNumber("score").GetValueOrDefault();

			//If no score has been posted yet, use "defaultScore" instead, else the score will be empty/old, displaying 0 even if the player has a score.
			if(myScore == 0)
			{
				myScore = (int)GameMananger.highScore;
			}
			
			myRankText.text = myRank.ToString() + ".";
			myScoreText.text = myScore.ToString("F0");

			// The stored character number indexes charIcons directly.
			myCharIcon.sprite = charIcons[myChosenChar];
			
			GameMananger.myEntryRecievd = true;
		});
	}

	/// <summary>
	/// Posts the overall highScore together with the index of the character with the best score.
	/// The strict comparison keeps the lowest index on ties: bestScores {5, 9, 9, 3} sends char 1.
	/// </summary>
	public void PostScores()
	{
		//Logging score
		int sendScore = (int)GameMananger.highScore;
		int sendChar = 0;

		int checkBestScores = 0;
		for(int i = 0; i < GameMananger.bestScores.Length; i++)
		{
			if(GameMananger.bestScores[i] > GameMananger.bestScores[checkBestScores])
			{
				checkBestScores = i;
			}
		}

		// These logs read indices 0 to 3, so bestScores needs at least four entries.
		Debug.Log("Char 0 score: " + GameMananger.bestScores[0]);
		Debug.Log("Char 1 score: " + GameMananger.bestScores[1]);
		Debug.Log("Char 2 score: " + GameMananger.bestScores[2]);
		Debug.Log("Char 3 score: " + GameMananger.bestScores[3]);

		sendChar = checkBestScores;

		new LogEventRequest()
		.SetEventKey("postScore")
			.SetEventAttribute("score", sendScore)
			.SetEventAttribute("char", sendChar)
			.Send((response) => {
			if (!response.HasErrors) {
				Debug.Log("Successful");
				// prePostedScore is updated only on success, while myScorePosted is set either way
				// so waiting code never stalls.
				GameMananger.prePostedScore = GameMananger.highScore;
			} else {
				Debug.Log("Failed");
			}

			GameMananger.myScorePosted = true;
		});
	}

	/// <summary>
	/// Old rows are destroyed and the list is emptied first, so repeated calls never stack
	/// duplicate rows.
	/// </summary>
	public void GetLeaderboard()
	{
		//Reset Y pos.
		parentObj.transform.localPosition = new Vector3(0, listDefaultPosY, 0);

		//Reset dist.
		curDistCounter = 0;
		
		for(int j = 0; j < entryList.Count; j++)
		{
			Destroy (entryList[j]);
		}
		entryList.Clear ();
		
		//Retrieve leaderboard data
		new LeaderboardDataRequest_highScoreLeaderboard()
			.SetEntryCount(entryCount)
				.Send((response) => 
		      { 
			foreach (var entry in response.Data) 
			{
				// Each row sits curDistCounter below the parent's world position, 1.6 units per
				// row: the third row lands 3.2 units down.
				Vector3 entryPos = new Vector3(parentObj.transform.position.x, parentObj.transform.position.y - curDistCounter, parentObj.transform.position.z);
				GameObject newEntry = Instantiate(entryObj.gameObject, entryPos, Quaternion.identity) as GameObject;
				LeaderboardEntry curEntry = newEntry.GetComponent<LeaderboardEntry>();
				
				string myName = entry.UserName;
				string myScore = entry.GetNumberValue("score").ToString();
				int myChar = (int)entry.GetNumberValue("char").Value;
				int myRank = (int)entry.Rank.Value;
				
				curEntry.PopulateEntry(myName, myScore, myChar, myRank);
				
				//Adding object to playerObjs-list.
				entryList.Add(newEntry);
				
				//Setting parent
				newEntry.transform.parent = parentObj.transform;
				
				//Updating dist-position.
				curDistCounter += distBetweenEntries;
			}

			// The scroll limit follows the rows actually returned: 25 rows give 40 + 3.22 - 1 - 5
			// = 37.22.
			GameMananger.leaderboardListMaxY = curDistCounter + listDefaultPosY - 1.0f - 5.0f;
			GameMananger.leaderboardListMinY = listDefaultPosY;
			});
	}
}
