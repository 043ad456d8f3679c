using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine with the start's scenes and prefabs registered.
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		EmailSubscribe.subscribers.Clear();
		MobclixFacade.adShowing = false;
		Scenes.Register();
	}

	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	protected static void Tap(string name) { Find<AutoSpriteControlBase>(name).Tap(); }
	protected static string Text(string name) { return Find<SpriteText>(name).Text; }
	protected static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }
	// What the physics sends when the ball enters or leaves c's trigger.
	protected static void Send(Component c, string message) { c.SendMessage(message, BowlingBall.instance.collider); }

	// Loads the level and runs it past the countdown, so the ball is live and up to speed.
	protected static void StartLevel()
	{
		Engine.Load("Level1");
		Scenes.Run(5);
	}
}
