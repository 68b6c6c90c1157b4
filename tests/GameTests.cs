/*
 * Checks the hero and the score screen by driving them through Host one frame at a time. xUnit
 * builds a fresh class instance, and so a fresh hero, for each test. The controller's static
 * flags, Input, PlayerPrefs, GameController's flag and the AdColony zones are shared between
 * tests, so parallel runs are turned off and each test resets what it relies on. Collisions are
 * faked by sending OnCollisionEnter2D with a new object that carries the wanted tag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	GameObject hero = Host.Hero();
	SaurusController saurus => hero.GetComponent<SaurusController>();

	public GameTests() {
		// x_player is static, so it is reset here in case another test left it changed.
		SaurusController.x_player = 0;
	}

	void Run(int frames) { for (int i = 0; i < frames; i++) Host.Frame(hero); }
	void Collide(string tag) => hero.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject { tag = tag } });

	[Fact]
	public void RunningMovesTheHeroAndPassesTheMarks() {
		Run(2);
		Assert.Equal(0.2f, hero.transform.position.x, 4);
		// The hero is moved straight past the mark at x 660 instead of running there.
		hero.transform.position = new Vector3(660, 0, 0);
		Run(2);
		Assert.True(saurus.hempassat);
		Assert.Equal(1.5f, hero.GetComponent<Animator>().speed);
		Collide("Power");
		Run(1);
		Assert.NotEqual(5, saurus.speed);
		hero.transform.position = new Vector3(1650, 0, 0);
		Run(2);
		Assert.True(SaurusController.hemacabat);
		// Sending Start again is expected to clear both flags.
		hero.SendMessage("Start");
		Assert.False(saurus.hempassat || SaurusController.hemacabat);
	}

	[Fact]
	public void JumpsOnlyWhenGrounded() {
		var body = hero.GetComponent<Rigidbody2D>();
		Action<int> tap = count => Input.touches = new[] { new Touch { phase = TouchPhase.Ended, tapCount = count } };
		var presses = new Action[] { () => Input.keyDown = KeyCode.Space, () => Input.leftButtonDown = true, () => tap(1), () => tap(2) };
		// Each kind of press is given twice, one frame apart, after vertical velocity is zeroed.
		// Each of the first three should play one jump sound and leave vy at 8, so the second
		// press must not jump again. Sounds add up across presses, so the expected count is min(i
		// + 1, 3). A double tap (i = 3) neither plays nor lifts the hero.
		for (int i = 0; i < presses.Length; i++) {
			body.velocity.y = 0;
			Run(1);
			presses[i]();
			Run(1);
			presses[i]();
			Run(1);
			Assert.Equal(Math.Min(i + 1, 3), hero.GetComponent<AudioSource>().plays);
			Assert.Equal(i < 3 ? 8 : 0, body.velocity.y, 3);
		}
	}

	[Fact]
	public void PowersLastFiveSeconds() {
		var seen = new HashSet<(float, float, int)>();
		// The first collision, with Fruit, should leave scale 1, speed 5 and layer 0. After that,
		// each Power should give one of three sets, and 59 tries make it very likely that all
		// three appear. In the stub's layer table, layer 9 is tiles.
		for (int i = 0; i < 60; i++) {
			Collide(i == 0 ? "Fruit" : "Power");
			seen.Add((hero.transform.localScale.x, saurus.speed, hero.layer));
		}
		Assert.Equal(new HashSet<(float, float, int)> { (1, 5, 0), (0.1f, 2, 9), (0.45f, 7, 9), (0.2f, 7, 9) }, seen);
		// 260 frames at 0.02 s is 5.2 s, just past the five seconds, after which the hero should
		// be on layer 8, player.
		Run(260);
		Assert.Equal((0.2f, 3.8f, 8), (hero.transform.localScale.x, saurus.speed, hero.layer));
		saurus.hempassat = true;
		for (int i = 0; i < 30; i++) {
			Collide("Power");
			Assert.Contains(hero.GetComponent<Animator>().speed, new[] { 2.2f, 0.6f, 2.3f });
		}
	}

	[Fact]
	public void ComingBackFromLevel2PutsTheHeroAtItsMark() {
		GameController.vincdelnivell2 = true;
		Run(1);
		Assert.Equal((332.1f, 2f), (hero.transform.position.x, hero.transform.position.y));
		Assert.False(GameController.vincdelnivell2);
	}

	[Fact]
	public void DestroyingTheHeroEndsTheGame() {
		Assert.False(SaurusController.theend);
		UnityEngine.Object.Destroy(hero);
		Assert.True(SaurusController.theend);
	}

	[Fact]
	public void ScoreScreenShowsTheScoreAndKeepsTheRecords() {
		// PlayerPrefs and NouRecord are static, so the records and the flag are zeroed first.
		PlayerPrefs.SetInt("High_Distan", 0);
		PlayerPrefs.SetInt("High_Score", 0);
		ScoreScript.NouRecord = false;
		var score = Host.ScoreScreen(12, 340);
		// 12 + 340 gives a total of 352, and this first run sets both records.
		Assert.Equal("Last Fruits: 12,Last Distance: 340,Total Score: 352,High Distance: 340,High Score: 352",
			string.Join(",", score.lastfruitsGUI.text, score.lastdistanGUI.text, score.totalScoreGUI.text, score.highdistanGUI.text, score.highScoreGUI.text));
		Assert.True(ScoreScript.NouRecord);
		ScoreScript.NouRecord = false;
		// Distance 350 beats 340, but the total of 352 only equals the stored high score, so
		// NouRecord should stay false.
		score = Host.ScoreScreen(2, 350);
		Assert.Equal("High Distance: 350", score.highdistanGUI.text);
		Assert.False(ScoreScript.NouRecord);
	}

	[Fact]
	public void CoverButtonPlaysTheAdThenLoadsLevel5() {
		var score = Host.ScoreScreen(0, 0);
		// A click at x 500 misses the button, so no level loads and the video stays. A click at x
		// 10 should play the video and load level 5. A third click, with no video left, still
		// loads level 5.
		foreach (var (x, level, video) in new[] { (500, 0, true), (10, 5, false), (10, 5, false) }) {
			Application.loadedLevel = 0;
			Input.leftButtonDown = true;
			Input.mousePosition = new Vector3(x, 10, 0);
			Host.Frame(score.gameObject);
			Assert.Equal((level, video), (Application.loadedLevel, AdColony.IsVideoAvailable(score.zoneString)));
		}
	}
}
