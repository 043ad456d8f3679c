// The start: does the engine's part for one session, as a player and the physics would, and prints what the game shows.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Prints what the named object's SpriteText currently shows, so the name must belong to an object
/// in the loaded scene.
/// </summary>
static class Program
{
	static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }
	static void Tap(string name) { GameObject.Find(name).GetComponent<AutoSpriteControlBase>().Tap(); }

	static void Main()
	{
		// Scene builders and prefabs are registered before any scene is loaded by name.
		Scenes.Register();
		Engine.Load("MainMenu");
		Scenes.Run(1);
		Console.WriteLine("Main menu: mascot at y " + GameObject.Find("Mascot").transform.position.y + ", " + Text("Coins") + " coins, stars " + Text("Percent"));
		Tap("Level1");
		Console.WriteLine("Level " + Text("LevelNumber") + " selected, best " + Text("LevelScore"));
		Tap("PlayButton");
		Scenes.Run(0.2f);
		Console.WriteLine("Playing " + Application.loadedLevelName);

		string shown = "";
		// The ball is kinematic from its Awake on; this steps one frame at a time until it turns
		// dynamic, and prints the visible countdown sprite each time it changes.
		while (BowlingBall.instance.rigidbody.isKinematic)
		{
			Scenes.Run(Engine.frameStep);
			// Once the Countdown is gone its instance tests false, giving an empty name.
			string now = Countdown.instance ? Countdown.instance.countdown.First(s => !s.IsHidden()).name : "";
			if (now != shown) Console.WriteLine("Countdown: " + (shown = now));
		}

		ScoreManager score = ScoreManager.instance;
		// scored[f] keeps each frame from printing twice, while pins and strikes hold the totals
		// at the last print so each line shows only the change.
		bool[] scored = new bool[Scenes.Frames];
		int pins = 0, strikes = 0;
		// Stops at the recap or after 120 seconds of game time, so a ball that never reaches the
		// end cannot loop forever.
		while (!InGameHUD.instance.recapObj.activeSelf && Time.time < 120)
		{
			// The player tilts right before the fifth frame and steers back to the middle after it.
			Vector3 at = BowlingBall.instance.transform.position;
			// At z 84.2 the axis is 1 (full right); past z 92 it steers toward x 0, damped by half
			// the sideways speed: at x 1.5 moving 1 right, -1.5 - 0.5 = -2 clamps to -1; elsewhere
			// 0.
			Input.axes["Horizontal"] = at.z > 84 && at.z < 84.4f ? 1 : at.z > 92 ? Mathf.Clamp(-at.x - BowlingBall.instance.rigidbody.velocity.x / 2, -1, 1) : 0;
			Scenes.Run(Engine.frameStep);
			// A frame that has been scored has removed its trigger.
			for (int f = 0; f < Scenes.Frames; f++)
			{
				if (scored[f] || GameObject.Find("Frame" + f).collider) continue;
				scored[f] = true;
				// scorePins rises by pins times pinPoints, so 300 more points at 30 per pin prints
				// 10 pins.
				Console.WriteLine("Frame " + (f + 1) + ": " + (score.scorePins - pins) / score.pinPoints + " pins" + (PinSet.strikeCount > strikes ? ", strike!" : "") + "  score " + score.GetScore());
				pins = score.scorePins;
				strikes = PinSet.strikeCount;
			}
		}
		// Lets a few more frames run before the recap texts are read.
		Scenes.Run(0.1f);

		Console.WriteLine("Recap: coins " + Text("CoinsNumber") + ", gems " + Text("GemsNumber") + ", pins " + Text("PinNumber") + ", penalty " + Text("PenaltyNumber")
			+ ", total " + Text("TotalNumber") + ", coins earned " + Text("CreditsEarnedNumber") + (InGameHUD.instance.highscoreObj.IsHidden() ? "" : ", new high score!"));
		Console.WriteLine("Saved high score " + PlayerPrefs.GetInt("Level1defaultlhs") + ", coins " + PlayerPrefs.GetInt("coins"));
		Tap("RecapQuitButton");
		Scenes.Run(1);
		Console.WriteLine("Back on the " + Application.loadedLevelName + ": level " + Text("LevelNumber") + " best " + Text("LevelScore") + ", " + Text("Coins") + " coins");
	}
}
