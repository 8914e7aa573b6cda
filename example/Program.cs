// Does the Unity player's part: loads the scene and plays it from commands on standard input (see README).
using System;
using System.Linq;
using UnityEngine;

public class Program {
	
	/// <summary>
	/// Runs until standard input ends or the game calls Application.Quit, and prints one status
	/// line after each command.
	/// </summary>
	static void Main () {
		// A clock seed makes spawn positions differ between runs, while the tests pass a fixed
		// seed.
		Load(Environment.TickCount);
		string line;
		while(!Application.quitRequested && (line = Console.ReadLine()) != null){
			Play(line);
			// This is null while no character is active, as on the title, and the y field then
			// prints empty.
			GameObject character = ObjectsWith<CharacterScript>().FirstOrDefault();
			Console.WriteLine("menu " + GameController.Instance.menu + ", score " + GameController.score + ", best " + PlayerPrefs.GetInt("score")
				+ ", y " + character?.transform.position.y.ToString("0.00") + ", fish " + ObjectsWith<FishScript>().Length
				+ ", bubbles " + ObjectsWith<BubbleScript>().Length + ", drawn: " + string.Join(" ", Engine.drawn));
		}
	}
	
	/// <summary>A fresh scene, as the editor held it.</summary>
	public static GameController Load (int seed) {
		// Reset must come first: it empties Engine.objects and the timed invokes, and each
		// GameObject built below registers itself in Engine.objects.
		Engine.Reset(seed);
		GameController gc = new GameObject("GameController").AddComponent<GameController>();
		gc.fish1 = Fish("fish1");
		gc.fish2 = Fish("fish2");
		gc.fish3 = Fish("fish3");
		gc.fish4 = Fish("fish4");
		gc.fish5 = Fish("fish5");
		gc.character1 = Character("character1");
		gc.character2 = Character("character2");
		gc.character3 = Character("character3");
		gc.bubble = new GameObject("bubble") { active = false };
		GameObject bubble = new GameObject("bubbleChild") { active = false };
		// As a child, the script object is found by Engine.Children, so Instantiate copies it and
		// Destroy on the copy removes it too.
		bubble.transform.parent = gc.bubble.transform;
		bubble.AddComponent<BubbleScript>();
		gc.buttonPlay = Style("play");
		gc.buttonShare = Style("share");
		gc.scorePopup = Style("popup");
		gc.buttonPause = Style("pause");
		gc.buttonUnpause = Style("unpause");
		gc.readyTextue = Texture("ready");
		gc.logoTexture = Texture("logo");
		gc.newBestScoreTexture = Texture("newBest");
		gc.velnovanGameStudioTexture = Texture("studio");
		gc.numberArray = Enumerable.Range(0, 10).Select(i => Texture(i.ToString())).ToArray();
		new GameObject("background1").AddComponent<BackgroundScript>().transform.position = new Vector3(0, 0, 9);
		GameObject upper = new GameObject("background2");
		upper.transform.position = new Vector3(0, 20, 9);
		upper.AddComponent<BackgroundScript>();
		upper.AddComponent<SpawnFish>();
		// FBConnect's Awake runs here because the object is active, so FB.Init builds the Facebook
		// object during Load.
		new GameObject("FBConnect").AddComponent<FBConnect>();
		return gc;
	}
	
	static GameObject Fish (string name) {
		GameObject fish = Prefab(name, .5f);
		fish.tag = "enemy";
		fish.AddComponent<FishScript>().sound = new AudioClip { name = "fish" };
		fish.AddComponent<BackScript>();
		return fish;
	}
	
	static GameObject Character (string name) {
		GameObject character = Prefab(name, .4f);
		character.AddComponent<Animator>();
		CharacterScript script = character.AddComponent<CharacterScript>();
		script.tabSound = new AudioClip { name = "tap" };
		script.collisionSound = new AudioClip { name = "collision" };
		return character;
	}
	
	static GameObject Prefab (string name, float radius) {
		// Prefabs start inactive, so frames, Find and ObjectsWith skip them, and Instantiate gives
		// active copies. A fish (0.5) and a character (0.4) touch when their centres are under 0.9
		// apart.
		GameObject prefab = new GameObject(name) { active = false };
		prefab.AddComponent<AudioSource>();
		prefab.AddComponent<CircleCollider2D>().radius = radius;
		return prefab;
	}
	
	static Texture2D Texture (string name) => new Texture2D(1, 1) { name = name };
	static GUIStyle Style (string name) => new GUIStyle { name = name };
	
	/// <summary>
	/// "click x y" runs one held frame and then one released frame. "key name" runs one released
	/// frame. Any other word plus a count runs that many frames, held only for "hold", so "wait 20"
	/// is 20 released frames.
	/// </summary>
	public static void Play (string command) {
		string[] words = command.Split(' ');
		if(words[0] == "click"){
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			// The held frame makes GetMouseButtonDown true, and GUI.Button reports the press on
			// the release frame.
			Frames(1, true);
			Frames(1, false);
		}else if(words[0] == "key"){
			Input.key = words[1];
			Frames(1, false);
		}else Frames(int.Parse(words[1]), words[0] == "hold");
	}
	
	static void Frames (int count, bool held) {
		Input.mouseHeld = held;
		for(int i = 0; i < count && !Application.quitRequested; i++) Engine.Frame();
	}
	
	public static GameObject[] ObjectsWith<T> () where T : Component => Engine.objects.Where(o => o.active && o.GetComponent<T>() != null).ToArray();
}
