// Does the engine's part: builds the scripts' objects, sends them its messages and feeds input.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each method does engine work that the scripts expect: attaching components, sending Start and
/// running frames.
/// </summary>
public static class Host {
	/// <summary>
	/// All the components the controller uses are attached before Start is sent. The controller's
	/// Magic field gets the transform of a separate new object.
	/// </summary>
	public static GameObject Hero() {
		var hero = new GameObject("Saurus");
		hero.AddComponent<Animator>();
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<AudioSource>();
		hero.AddComponent<SaurusController>().Magic = new GameObject("Magic").transform;
		hero.SendMessage("Start");
		return hero;
	}

	/// <summary>
	/// The fruits and distance go into PlayerPrefs before Start, so Start can read them. The five
	/// GUIText components sit on one object and GetComponent would return only the first, so each
	/// one is set on its own field.
	/// </summary>
	public static ScoreScript ScoreScreen(int fruits, int distance) {
		PlayerPrefs.SetInt("Ultim_Fruit", fruits);
		PlayerPrefs.SetInt("Ultim_Dista", distance);
		var screen = new GameObject("ScoreScreen");
		var score = screen.AddComponent<ScoreScript>();
		score.lastfruitsGUI = screen.AddComponent<GUIText>();
		score.lastdistanGUI = screen.AddComponent<GUIText>();
		score.totalScoreGUI = screen.AddComponent<GUIText>();
		score.highdistanGUI = screen.AddComponent<GUIText>();
		score.highScoreGUI = screen.AddComponent<GUIText>();
		score.BTNportada = screen.AddComponent<GUITexture>();
		// The button covers x 0 to 100 and y 0 to 50, so a click at (10, 10) hits it and a click
		// at (500, 10) misses.
		score.BTNportada.pixelInset = new Rect { width = 100, height = 50 };
		screen.SendMessage("Start");
		return score;
	}

	/// <summary>
	/// Once every object has had its Update and FixedUpdate, the one-frame input is cleared, so a
	/// press is seen for one frame only. mousePosition keeps its last value.
	/// </summary>
	public static void Frame(params GameObject[] live) {
		foreach (var obj in live) {
			obj.SendMessage("Update");
			obj.SendMessage("FixedUpdate");
		}
		Input.touches = new Touch[0];
		Input.leftButtonDown = false;
		Input.keyDown = KeyCode.None;
	}

	/// <summary>
	/// Each argument is one event, such as run:30 or click:10,20, split on colons and commas. N
	/// throws on a missing or non-numeric field.
	/// </summary>
	static void Main(string[] events) {
		var hero = Hero();
		var body = hero.GetComponent<Rigidbody2D>();
		var saurus = hero.GetComponent<SaurusController>();
		var live = new List<GameObject> { hero };
		ScoreScript score = null;
		foreach (var e in events) {
			var p = e.Split(':', ',');
			int N(int i) => int.Parse(p[i]);
			int frames = 1;
			switch (p[0]) {
				case "run": frames = N(1); break;
				case "space": Input.keyDown = KeyCode.Space; break;
				case "click": Input.leftButtonDown = true; Input.mousePosition = new Vector3(N(1), N(2), 0); break;
				case "tap": Input.touches = new[] { new Touch { phase = TouchPhase.Ended, tapCount = N(1) } }; break;
				case "land": body.velocity.y = 0; break;
				// power:Fruit sends a collision with an object tagged Fruit, and plain power uses
				// Power.
				case "power": hero.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject { tag = p.Length > 1 ? p[1] : "Power" } }); break;
				case "level2": GameController.vincdelnivell2 = true; break;
				// Destroy only sends OnDestroy, so the hero is also taken out of the live list.
				case "destroy": Object.Destroy(hero); live.Remove(hero); break;
				case "score": score = ScoreScreen(N(1), N(2)); live.Add(score.gameObject); break;
				default: throw new System.ArgumentException("Unknown event " + e);
			}
			for (int i = 0; i < frames; i++) Frame(live.ToArray());
			var at = hero.transform;
			System.Console.WriteLine($"{e}: x {at.position.x:0.###} y {at.position.y} vy {body.velocity.y} scale {at.localScale.x} layer {hero.layer} speed {saurus.speed} "
				+ $"hempassat {saurus.hempassat} hemacabat {SaurusController.hemacabat} theend {SaurusController.theend} jumps {hero.GetComponent<AudioSource>().plays}"
				+ (score == null ? "" : $" | {score.lastfruitsGUI.text} | {score.lastdistanGUI.text} | {score.totalScoreGUI.text} | {score.highdistanGUI.text} | {score.highScoreGUI.text} | NouRecord {ScoreScript.NouRecord} | level {Application.loadedLevel}"));
		}
	}
}
