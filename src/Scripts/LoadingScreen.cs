/*
 * On load, spawns a random loading icon with a matching hint line, waits 0.1 seconds and then
 * loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public GameObject[] iconObjects;
	public TextMesh infoText;

	void Awake()
	{
		StartCoroutine(LoadGame());
	}

	IEnumerator LoadGame()
	{
		//Spawn load icon
		int rand = Random.Range(0, 5);
		Instantiate(iconObjects[rand], transform.position, Quaternion.identity);

		if(rand == 0)
		{
			infoText.text = "Use this to increase your gravity.";
		}
		else if(rand == 1)
		{
			infoText.text = "Every hero have different traits.";
		}
		else if(rand == 2)
		{
			infoText.text = "Compare your score with the world!";
		}
		else if(rand == 3)
		{
			infoText.text = "Can you collect all the stars?";
		}
		else if(rand == 4)
		{
			infoText.text = "The 'Super Shiny' upgrade gives you diamonds!";
		}

		//WAIT FOR EFFECT
		yield return new WaitForSeconds(0.1f);

		// Loads by build index, so the game scene must stay at index 1 in the build settings.
		Application.LoadLevel(1);
	}
}
