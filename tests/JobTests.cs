/*
 * Drives the example's scene through Program.Play with the same command strings and checks the
 * game's rules from the results of each frame. The constructor captures console output so that the
 * Debug.Log lines for sounds, analytics and Facebook can be counted. It then calls Program.Load
 * with seed 1, which resets the engine's objects, timed invokes, PlayerPrefs, time scale and quit
 * flag, and makes random spawns repeatable. Assertions read static game state and Engine.drawn,
 * which holds the names drawn by the latest frame's OnGUI.
 */
using System;
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

/// <summary>The jobs of shared/JOBS.md (by number), played as the example plays, and the rules they rest on.</summary>
public class JobTests {
	
	StringWriter console = new StringWriter();
	GameController gc;
	
	public JobTests () {
		Console.SetOut(console);
		gc = Program.Load(1);
	}
	
	void Play (params string[] commands) => Array.ForEach(commands, Program.Play);
	/// <summary>
	/// Counts occurrences by splitting: a text printed twice splits the output into three pieces,
	/// which gives 2.
	/// </summary>
	int Printed (string text) => console.ToString().Split(text).Length - 1;
	/// <summary>
	/// Single also asserts that there is exactly one active character.
	/// </summary>
	GameObject Character => Program.ObjectsWith<CharacterScript>().Single();
	GameObject[] Fish => Program.ObjectsWith<FishScript>();
	
	/// <summary>
	/// Play on the title gives menu 1, and one held frame then moves to menu 2, as the first test
	/// shows.
	/// </summary>
	void StartRound () => Play("click 160 340", "hold 1");
	
	/// <summary>
	/// A fish clone placed at the character's own position is 0 apart from it, well under the 0.9
	/// contact distance, so the next frame reports the hit.
	/// </summary>
	void FishAtCharacter () => UnityEngine.Object.Instantiate(gc.fish3, Character.transform.position, Quaternion.identity);
	
	void HoldUntilScore () {
		// The loop stops after at most 200 frames, so a round that never scores fails instead of
		// hanging.
		for(int i = 0; i < 200 && GameController.score == 0; i++) Play("hold 1");
	}
	
	[Fact] // 1, 2, 15
	public void PlayOnTheTitleStartsARoundBehindTheReadyScreen () {
		Play("wait 1");
		Assert.Equal(new[] { "studio", "logo", "play" }, Engine.drawn);
		Assert.Equal(1, Printed("analytics screen FapFap"));
		Play("click 160 340");
		Assert.Equal(1, gc.menu);
		Assert.Contains("ready", Engine.drawn);
		Assert.Equal("character1(Clone)", Character.name);
		Assert.Equal(new[] { new Vector3(0, 6, 0), new Vector3(0, 11.5f, 0) }, Fish.Select(f => f.transform.position));
		Play("hold 1");
		Assert.Equal(2, gc.menu);
	}
	
	[Fact] // 3
	public void PressFlapsToTheTopAndGravityPullsBack () {
		StartRound();
		// The released frame comes first so that the following hold is a fresh press.
		Play("wait 1", "hold 30");
		Assert.Equal(1f, Character.transform.position.y);
		Assert.True(gc.moveDown);
		Assert.Equal(1, Printed("sound tap"));
		Play("wait 20");
		// Expects a start of 6 and a loss of 40 per second: 20 frames of 1/60 s give 6 − 13.333 =
		// −7.333.
		Assert.Equal(6 - 40 * 20 / 60f, CharacterScript.velocity.y, 3);
	}
	
	[Fact] // 4
	public void WorldScrollsWithFishAndTilesLoopBackAbove () {
		StartRound();
		Play("hold 30");
		Transform tile = Program.ObjectsWith<BackgroundScript>()[0].transform;
		float distance = Fish[0].transform.position.y - tile.position.y;
		Play("hold 10");
		// An unchanged gap means the fish and the tile scrolled by the same amount.
		Assert.Equal(distance, Fish[0].transform.position.y - tile.position.y, 3);
		for(int i = 0; i < 300 && tile.position.y <= 0; i++) Play("hold 1");
		Assert.Equal(new Vector3(0, 24, 9), tile.position);
	}
	
	[Fact] // 5, 6, 9, and a fish scores once
	public void PassedFishScoresOnceAndSpawnsTheNext () {
		StartRound();
		GameObject first = Fish[0];
		HoldUntilScore();
		Assert.Equal(1, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, Printed("sound fish"));
		Transform next = Fish.Single(f => f.transform.position.y == 12).transform;
		Assert.InRange(next.position.x, -2, 2);
		Assert.Equal(new[] { "pause", "1" }, Engine.drawn);
		Play("hold 1");
		float x = next.position.x;
		Play("hold 1");
		Assert.Equal(Math.Sign(next.position.x - x), -Math.Sign(next.localScale.x));
		Play("hold 40");
		Assert.Equal(1, GameController.score);
		Play("hold 60");
		Assert.DoesNotContain(first, Engine.objects);
	}
	
	[Fact] // 7, 15, 8, and a second hit does nothing
	public void HitStopsTheCharacterOnceThenItFallsOut () {
		StartRound();
		Play("hold 10");
		FishAtCharacter();
		Play("hold 1");
		Assert.True(gc.isDie);
		Assert.Equal(1, Character.GetComponent<Animator>().integers["animation"]);
		Play("hold 10");
		Assert.Equal(CharacterScript.velocity.y * 5, Character.transform.rotation.eulerAngles.z);
		Assert.True(CharacterScript.velocity.y < 0);
		FishAtCharacter();
		Play("hold 1", "wait 100");
		Assert.Equal(3, gc.menu);
		Assert.Equal(1, Printed("sound collision"));
		Assert.Equal(1, Printed("analytics event FapFap 0"));
	}
	
	[Fact] // 8, 11, the character order and the new best badge
	public void FallingOutShowsGameOverAndPlayGoesOnWithTheNextCharacter () {
		StartRound();
		HoldUntilScore();
		Play("wait 100");
		Assert.Equal(new[] { "popup", "logo", "studio", "play", "share", "1", "1", "newBest" }, Engine.drawn);
		Assert.Equal(1, Printed("sound collision"));
		GameObject old = Character;
		Play("click 80 380");
		Assert.Equal(0, GameController.score);
		Assert.DoesNotContain(old, Engine.objects);
		Assert.Equal(2, Fish.Length);
		Assert.Equal("character2(Clone)", Character.name);
		Play("hold 1", "wait 100");
		Assert.Equal(new[] { "popup", "logo", "studio", "play", "share", "0", "1" }, Engine.drawn);
		// Escape returns to the title, and Play there starts again from character1.
		Play("click 80 380", "key escape", "click 160 340");
		Assert.Equal("character1(Clone)", Character.name);
	}
	
	[Fact] // 10
	public void PauseStopsEverythingUntilUnpaused () {
		StartRound();
		Play("click 30 420");
		Assert.Equal(0, Time.timeScale);
		Vector3 position = Character.transform.position;
		Play("wait 30");
		Assert.Equal(position, Character.transform.position);
		Assert.Contains("unpause", Engine.drawn);
		// The scale ends at 0 although the next p, starting from 0, gives 1, so the click unpaused
		// and this p paused again.
		Play("click 30 420", "key p");
		Assert.Equal(0, Time.timeScale);
		Play("key p");
		Assert.Equal(1, Time.timeScale);
	}
	
	[Fact] // 12, 17
	public void ShareSignsInThroughTheLoaderPostsAndHidesTheButton () {
		GameObject facebook = GameObject.Find("Facebook");
		// FBConnect's Awake already ran FB.Init during Load, and FB.Init adds the loader.
		Assert.NotNull(facebook.GetComponent<IOSFacebookLoader>());
		StartRound();
		Play("wait 100");
		Assert.NotNull(facebook.GetComponent<IOSFacebook>());
		Assert.False(FB.IsLoggedIn);
		Play("click 240 380", "wait 1");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(1, Printed("message=My score: 0"));
		Assert.DoesNotContain("share", Engine.drawn);
		Play("click 80 380", "hold 1", "wait 100", "click 240 380");
		// The second share posts without signing in again.
		Assert.Equal(2, Printed("facebook POST me/photos"));
		Assert.Equal(1, Printed("facebook signed in"));
	}
	
	[Fact] // 13
	public void EscapeClearsTheRoundThenQuitsFromTheTitle () {
		Play("click 160 340", "key escape");
		Assert.Equal(0, gc.menu);
		Assert.Empty(Program.ObjectsWith<CharacterScript>());
		Assert.Empty(Fish);
		Play("key escape");
		Assert.True(Application.quitRequested);
	}
	
	[Fact] // 14
	public void BubblesRiseEverySevenSecondsAndGoAtTheTop () {
		// Seven seconds are 420 frames of 1/60 s, so no bubble exists after 415 frames and one
		// exists after 425.
		Play("wait 415");
		Assert.Empty(Program.ObjectsWith<BubbleScript>());
		Play("wait 10");
		Transform bubble = Program.ObjectsWith<BubbleScript>().Single().transform;
		Assert.Equal(-8, bubble.parent.position.y);
		Assert.InRange(Math.Abs(bubble.parent.position.x), 2.5f, 5.5f);
		float y = bubble.position.y;
		Play("wait 1");
		// This is one frame's rise, at 4 to 8 units per second.
		Assert.InRange(bubble.position.y - y, 4 / 60f, 8 / 60f);
		Play("wait 400");
		Assert.DoesNotContain(bubble.gameObject, Engine.objects);
	}
	
	[Fact] // 16
	public void SpawnFishSpawnsOneFishAtZero () {
		Program.ObjectsWith<SpawnFish>().Single().transform.position = new Vector3(0, 0, 9);
		Play("wait 5");
		Assert.Equal(12, Fish.Single().transform.position.y);
	}
	
	[Fact] // 5
	public void BackScriptWrapsPastTwelveToTheOtherSide () {
		// A bare object is active, so BackScript's Update runs on the next frame.
		Transform fish = new GameObject("fish").AddComponent<BackScript>().transform;
		fish.position = new Vector3(12.5f, 3, 0);
		Play("wait 1");
		Assert.Equal(new Vector3(-12, 3, 0), fish.position);
		fish.position = new Vector3(-12.5f, 3, 0);
		Play("wait 1");
		Assert.Equal(12, fish.position.x);
	}
}
