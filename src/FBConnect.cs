using UnityEngine;

using Facebook;

public class FBConnect : MonoBehaviour {
	
	public static FBConnect Instance;
	
	void Awake(){
		Instance = this;
		FB.Init(OnInitComplete);
	}
	
	void OnInitComplete(){
		Debug.Log("FB.Init, logged in: " + FB.IsLoggedIn);
	}
	
	public void FBLogin(){
		FB.Login("publish_actions", LoginCallback);
	}
	
	void LoginCallback(FBResult result){
		// One press signs in and goes on to share.
		if(FB.IsLoggedIn)
			Screenshot();
	}
	
	public void Screenshot(){
		Texture2D screenshot = new Texture2D(Screen.width, Screen.height);
		screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot.EncodeToPNG(), "score.png");
		wwwForm.AddField("message", "My score: " + GameController.score);
		FB.API("me/photos", HttpMethod.POST, PostCallback, wwwForm);
	}
	
	void PostCallback(FBResult result){
		// The Share button stays hidden until the next round once the post has gone.
		if(result.Error == null)
			GameController.Instance.shareFB = true;
	}
}
