/*
 * Keeps a list of short player tips, each wrapped in a serializable Tips_Constructor, so the list
 * can be shown and edited in Unity's Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Tips_Constructor
{
	public string tips;

	public Tips_Constructor(string myTips)
	{
		tips = myTips;
	}
}

public class Tips_Database : MonoBehaviour
{
	public List<Tips_Constructor> tipsList = new List<Tips_Constructor>();

	/// <summary>
	/// Appends eleven tips on Awake after any entries the list already holds, such as ones set in
	/// the Inspector; most use an embedded newline to split over two lines.
	/// </summary>
	void Awake ()
	{
		tipsList.Add(new Tips_Constructor("When swinging, click and hold \nscreen to increase your gravity."));
		tipsList.Add(new Tips_Constructor("When grounded, swipe left \nto move backwards."));
		tipsList.Add(new Tips_Constructor("Try to use your momentum \nto get farther."));
		tipsList.Add(new Tips_Constructor("All character have unique \nstats and maps!"));
		tipsList.Add(new Tips_Constructor("Tarzan is nothing \ncompared to you!"));

		tipsList.Add(new Tips_Constructor("If a hook is destroyed \nit will never come back!"));
		tipsList.Add(new Tips_Constructor("If you release from a hook \nthe destruction timer is reset."));
		tipsList.Add(new Tips_Constructor("Both difficulty and gold amount \nincrease as you advance."));
		tipsList.Add(new Tips_Constructor("You can turn off Auto Aim \nin the options menu. Click to aim!"));
		tipsList.Add(new Tips_Constructor("The lenght of your rope is set \nwhen the slinger hits the hook."));
		tipsList.Add(new Tips_Constructor("Don't try this at home!"));
	}
}
