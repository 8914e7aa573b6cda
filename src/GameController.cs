/*
 * Runs the menus and rounds through the menu field: 0 is the title, 1 waits for a tap, 2 is play,
 * and 3 is the results screen set by EndGame. Awake sets Instance before any Start reads it.
 * GameStart clears the old character and every enemy-tagged object, then places a new character
 * and two fish. Further fish come from SpawnFish as earlier ones pass downward. OnGUI draws every
 * screen scaled from a 480-pixel-high layout.
 */
using UnityEngine;

using Facebook;

public class GameController : MonoBehaviour {
	
	public GameObject fish1;
	public GameObject fish2;
	public GameObject fish3;
	public GameObject fish4;
	public GameObject fish5;
	public GameObject bubble;
	public GameObject character1;
	public GameObject character2;
	public GameObject character3;
	public GUIStyle buttonPlay, buttonShare ,scorePopup, buttonPause ,buttonUnpause;
	public Texture2D readyTextue, logoTexture, newBestScoreTexture, velnovanGameStudioTexture;
	public Texture2D[] numberArray;
	public int menu = 0;
	
	Vector3 spawnPosition = new Vector3(0,12f,0);
	float standardResolutionY = 480f;
	float spawnBubbleTime = 7f;
	
	int char_id = 1;
	
	public bool gameOver = true, moveDown, shareFB ,isDie;
	public static GameController Instance;
	
	public static int score = 0;
	int bestScore;
	GameObject character;
	float randX;
	int fishNumber;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("SpawnBubble", spawnBubbleTime ,spawnBubbleTime);
		GoogleAnalytics.instance.LogScreen("FapFap");
	}
	
	void Awake(){
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape quits from the title; elsewhere it clears the round and returns to the title,
		// also undoing any pause.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(menu == 0)
				Application.Quit();
			else{
				OnButtonBack();
				menu = 0;
				moveDown = false;
				Time.timeScale = 1;
			}
		}
		
		// The P key toggles pause by freezing or restoring the time scale.
		if(Input.GetKeyDown("p")){
			if(Time.timeScale > 0) Time.timeScale = 0;
			else Time.timeScale = 1;
		}
	}
	
	public void EndGame (){
		gameOver = true;
		menu = 3;
	}
	
	void GameStart (){
		gameOver = false;
		isDie = false;
		score = 0;
		bestScore = PlayerPrefs.GetInt("score");
		shareFB = false;
		Destroy(character);
		GameObject[] gameObjs = GameObject.FindGameObjectsWithTag("enemy") ;
		foreach (GameObject obj in gameObjs){ 
			Destroy(obj);
		}
		// Characters are chosen in turn.
		character = Instantiate(nextCharacter() , Vector3.zero,Quaternion.identity)as GameObject;
		Instantiate(fish1, new Vector3(0,6f,0),Quaternion.identity);
		Instantiate(fish2, new Vector3(0,11.5f,0),Quaternion.identity);
		
	}
	
	public void SpawnFish(){
		
		// Each fish spawns at y 12 with x between -2 and 2.
		spawnPosition.x = Random.Range(-2f,2f);
		
		Instantiate(randomFish() , spawnPosition,Quaternion.identity);
	}
	
	/// <summary>
	/// Cycles 1, 2, 3. After character3, char_id is 4, so the next call returns character1 and sets
	/// char_id to 2, keeping the order.
	/// </summary>
	GameObject nextCharacter(){
		int current = char_id;
		char_id++;
		if(current == 1) return character1;
		else if(current == 2) return character2;
		else if(current == 3) return character3;
		else{
			char_id = 2;
			return character1;
		}
	}
	
	
	GameObject randomFish(){
		// Integer Random.Range excludes the top value, so fishNumber runs from 1 to 5.
		fishNumber = Random.Range(1,6);
		if(fishNumber == 1) return fish1;
		else if(fishNumber == 2) return fish2;
		else if(fishNumber == 3) return fish3;
		else if(fishNumber == 4) return fish4;
		else if(fishNumber == 5) return fish5;
		else return fish1;
	}
	
	void OnButtonBack(){
		Destroy(character);
		GameObject[] gameObjs = GameObject.FindGameObjectsWithTag("enemy") ;
		foreach (GameObject obj in gameObjs){ 
			Destroy(obj);
		}
	}
	
	void SpawnBubble(){
		// Picks x in -5.5 to -2.5 and mirrors it half the time, so bubbles never start between
		// -2.5 and 2.5.
		randX = Random.Range(-5.5f,-2.5f);
		if(Random.Range(0,2) == 1)
			randX *= -1;
		Instantiate(bubble , new Vector3(randX,-8f,0), Quaternion.identity);
	}
	
	void OnGUI(){
		// On a 960-pixel-high screen f is 2, doubling every size and offset given for the 480
		// layout.
		float f = Screen.height / standardResolutionY;
		if(menu == 0){
			GUI.DrawTexture(new Rect(Screen.width / 2 - 126.8f * f / 2,400f * f,126.8f * f,10.8f * f), velnovanGameStudioTexture);
			GUI.DrawTexture(new Rect(Screen.width / 2 - 257.5f * f / 2,50f * f,257.5f * f,169f * f), logoTexture);
			if(GUI.Button(new Rect(Screen.width / 2 - 131.6f * f / 2,310f * f,131.6f * f,73.6f * f) , string.Empty , buttonPlay)){
				menu = 1;
				GameStart();
			}
		}
		
		if(menu == 1){
			GUI.Label(new Rect(Screen.width / 2 - 101.7f * f / 2,280f * f,101.7f * f,105.9f * f) , readyTextue);
			// Holding the mouse on the ready screen starts play; the character moves only while
			// menu is 2.
			if(Input.GetMouseButton(0)){
				menu = 2;
			}
		}
		
		if(menu == 2){
			
			if(Time.timeScale > 0){
				if(GUI.Button(new Rect(10f,400f *f,51f *f,56f*f), string.Empty, buttonPause)){
					Time.timeScale = 0;
				}
			}else{
				
				if(GUI.Button(new Rect(10f,400f *f,51f *f,56f*f), string.Empty, buttonUnpause)){
					Time.timeScale = 1;
				}
			}
			string scoreString = score.ToString();
			for (int i = 0; i < scoreString.Length; i++){
				// Each digit is parsed to index numberArray, so it needs textures for 0 to 9. For
				// score 42, the digits start 50*f/2 left of centre and step 24*f apart.
				GUI.DrawTexture(new Rect(i * 24 * f + Screen.width / 2 - scoreString.Length * 25 * f / 2,Screen.height / 10,25 * f,30 * f) , numberArray[int.Parse(scoreString[i].ToString())]);
			}
		}
		
		if(menu == 3){
			GUI.Label(new Rect(Screen.width / 2 - 242.4f * f / 2,140f * f,242.4f * f,198.8f * f) , string.Empty,scorePopup);
			GUI.DrawTexture(new Rect(Screen.width / 2 - 154.5f * f / 2,30f * f,154.5f * f, 101.4f * f) , logoTexture);
			GUI.DrawTexture(new Rect(Screen.width / 2 - 253.6f * f / 2,5f * f,253.6f*f, 21.6f * f), velnovanGameStudioTexture);
			if(GUI.Button(new Rect(Screen.width / 4 - 131.6f * f / 2,350f * f,131.6f * f,73.6f * f) , string.Empty , buttonPlay)){
				menu = 1;
				GameStart();
			}
			
			// Shown only while shareFB is false; a logged-in user shares a screenshot, otherwise a
			// login starts.
			if (!shareFB && GUI.Button(new Rect(Screen.width /4 * 3 - 131.6f * f / 2,350f * f,131.6f * f,73.6f * f) , string.Empty , buttonShare)){
				FBConnect fb = FBConnect.Instance;
				Debug.Log(FB.IsLoggedIn);
				if (FB.IsLoggedIn){
					Debug.Log("login");
					fb.Screenshot();
				}else{
					Debug.Log("xx");
					fb.FBLogin();
				}
			}
			string scoreString = score.ToString();
			for (int i = 0; i < scoreString.Length; i++){
				GUI.DrawTexture(new Rect(i * 17 * f + Screen.width / 2 + 20f * f,236f * f , 18f * f, 20f * f) , numberArray[int.Parse(scoreString[i].ToString())]);
			}
			
			// The best is read back from PlayerPrefs, which the fish update during play.
			string bestScoreString = PlayerPrefs.GetInt("score").ToString();
			for (int i = 0; i < bestScoreString.Length; i++){
				GUI.DrawTexture(new Rect(i * 17 * f + Screen.width / 2 + 20f*f, 272f * f, 18 * f, 20 * f) , numberArray[int.Parse(bestScoreString[i].ToString())]);
			}
			
			// The best is saved during play; a record beats the best from the round's start.
			if(score > bestScore){
				GUI.DrawTexture(new Rect(Screen.width / 2 - 90f * f, 272f * f ,39.6f * f, 16 * f),newBestScoreTexture);
			}
		}
	}
}
