/*
 * Posts a screenshot of the game to the player's Facebook photos through the Facebook SDK. Start
 * registers the component as the static instance and calls FB.Init, and ShareScreen does nothing
 * until OnInitComplete has run. prepareToShare blocks overlapping shares: ShareScreen sets it, a
 * failed or cancelled login clears it, and Callback clears it when a request finishes. When the
 * player is not logged in, LoginCallback starts the capture after login.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Facebook;
public class FacebookManager: MonoBehaviour
{
	public static FacebookManager instance = null;
	
	private bool isInit = false;

	public bool prepareToShare = false;
	string lastResponse = string.Empty;
	public string ApiQuery = string.Empty;
	
	// Use this for initialization
	void Start () {
		instance = this;
		CallFBInit ();
	}	
	void CallFBInit()
		{
			FB.Init(OnInitComplete);	
		}
	
	void CallFBAPI()
	{
		FB.API(ApiQuery, HttpMethod.GET, Callback);
	}
	void OnInitComplete()
	{
		isInit = true;
	}
	void CallFBLogin()
	{
		// Requests email and publish_actions permissions; LoginCallback continues the share if one
		// is pending.
		FB.Login("email,publish_actions", LoginCallback);
	} 
	void LoginCallback(FBResult result)
	{
		if (result.Error != null) {
			lastResponse = "Error Response:\n" + result.Error;
			prepareToShare = false;
		}
			else if (!FB.IsLoggedIn)
			{
				lastResponse = result.Text; 
				prepareToShare = false;
			}
			else if(prepareToShare)
			{
				StartCoroutine (TakeScreenshot ());
			}
	} 
		
	void CallFBLogout()
	{
		FB.Logout();
	}
	public void ShareScreen()
	{
		if(!isInit)
			return;
		if(prepareToShare)
			return;
		prepareToShare = true;
		if(!FB.IsLoggedIn)
		{
		   CallFBLogin();
		}
		else
			StartCoroutine(TakeScreenshot());
	}
	
	
	void Callback(FBResult result)
	{
		prepareToShare = false;
		if (result.Error != null)
		{	
			lastResponse = "Error Response:\n" + result.Error;
		}	
		else if (!ApiQuery.Contains ("/picture")) {	
			lastResponse = "Success Response:\n" + result.Text;
		} else {
			lastResponse = "Success Response:\n";	
			Player.instance.Notice("[00ff00]Sharing is ok!");
		}
		
	}
	
	/// <summary>
	/// Waits for the end of the frame so ReadPixels copies the fully rendered screen, encodes it as
	/// PNG and frees the texture. It then posts the image with a fixed message to me/photos, and
	/// Callback handles the reply.
	/// </summary>
	IEnumerator TakeScreenshot ()
	{
		Player.instance.Notice("[00ff00]Sharing...");
		
			yield return new WaitForEndOfFrame ();
			
			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
			// Read screen contents into the texture
			tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
			tex.Apply ();
			byte[] screenshot = tex.EncodeToPNG();
			Object.Destroy(tex);
	
			var wwwForm = new WWWForm();
			
			wwwForm.AddBinaryData("image", screenshot , "InteractiveConsole.png");
			wwwForm.AddField("message", "I'm awake,i'm awake.I'm playing Stickman Pi's boring trip.https://stickman-game.example/posts");
			
			FB.API ("me/photos", HttpMethod.POST, Callback, wwwForm);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
