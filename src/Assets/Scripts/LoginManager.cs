/*
 * Logs the player in through Facebook and then into GameSparks with the Facebook access token,
 * reporting each step in a short-lived loading message. FacebookLogin initializes the SDK if
 * needed, and both of its paths end in FacebookConnect. FacebookConnect either starts a Facebook
 * login with GameSparksLogin as its callback or, when already logged in, switches the death menu
 * to the leaderboards. Every path clears deathMenuRef.btnClickWaiting, so the menu accepts clicks
 * again.
 */
using UnityEngine;
using Facebook;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class LoginManager : MonoBehaviour {

	// -- REFERENCES -- 
	public DeathMenu deathMenuRef;
	public TextMesh loadingText;
	public GameObject loadingObj;

	public void FacebookLogin()
	{
		try {
			if(!FB.IsInitialized)
			{
				// FacebookConnect is passed as the init callback, so the connect step runs only
				// after initialization.
				FB.Init(FacebookConnect, null, null);
			}
			else
			{
				FacebookConnect();
			}
		}
		catch(System.Exception)
		{
			deathMenuRef.btnClickWaiting = false;
			SetInfoText("Internet error");
        	Invoke("SetInfoTextOff", 1.0f);
		}
	}

	void FacebookConnect()
	{
		deathMenuRef.btnClickWaiting = false;

		if(!FB.IsLoggedIn)
		{
			// GameSparksLogin receives the login result whether or not the user accepted.
			FB.Login("", GameSparksLogin);
		}
		else
		{
			GameMananger.facebookLoggedIn = true;
			deathMenuRef.ResetScreens();
			deathMenuRef.leaderboardsScreenActive = true;

			SetInfoText("Loading scores.");
        	Invoke("SetInfoTextOff", 1.0f);
		}
	}

	void GameSparksLogin(FBResult result)
	{
		Debug.Log("FBResult: " + result);

		if(FB.IsLoggedIn)
		{
			GameMananger.facebookLoggedIn = true;

		SetInfoText("Updating scores...");

		// The GameSparks account is linked through the Facebook access token; failure sends the
		// player back to the start screen.
		new FacebookConnectRequest()
			.SetAccessToken(FB.AccessToken)
				.Send((response) =>{

			if(response.HasErrors)
			{
				deathMenuRef.btnClickWaiting = false;

				SetInfoText("Facebook error");
				Invoke("SetInfoTextOff", 1.0f);
				deathMenuRef.ActivateStartScreen();
			}
			else
			{
				GameMananger.facebookLoggedIn = true;
				deathMenuRef.ResetScreens();
				deathMenuRef.leaderboardsScreenActive = true;

				SetInfoText("Success!");
				Invoke("SetInfoTextOff", 1.0f);
			}
		});
	}
		else
		{
			SetInfoText("Internet error.");
			Invoke("SetInfoTextOff", 1.0f);
			deathMenuRef.ActivateStartScreen();
			deathMenuRef.btnClickWaiting = false;
		}
	}

	public void SetInfoText(string myText)
	{
		// Messages stay up until SetInfoTextOff runs, which callers schedule with Invoke by method
		// name one second later, so renaming that method silently breaks the hiding.
		loadingObj.SetActive(true);
		loadingText.text = myText;
	}

	public void SetInfoTextOff()
	{
		loadingObj.SetActive(false);
	}
}
