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

	// Loads the level and runs it past the countdown, so the ball is live.
	protected static void StartLevel()
	{
		Engine.Load("Level1");
		Scenes.Run(4.5f);
	}
}
