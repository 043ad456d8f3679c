/*
 * Tests the bowling-track level by driving scenes directly: each test starts with Load or
 * StartLevel, then builds or finds objects, sends trigger and collision messages by hand, advances
 * simulated time and checks scores, ball motion, saved preferences and UI. The helpers build on
 * each other. Tip lays pins over, Score adds the ball leaving the set, Finish ends the level on a
 * last strike, and Rail builds a three-node rail. Shared state such as PinSet.strikeCount, the
 * ball instance and PlayerPrefs is read between steps, so the order of sends and runs in each test
 * matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : GameTest
{
	/// <summary>
	/// The getter runs on every access, so it always returns the ball of the level currently
	/// loaded.
	/// </summary>
	static BowlingBall Ball { get { return BowlingBall.instance; } }

	// The level past its countdown without the host physics: nothing is hit unless a test sends it.
	static void Load()
	{
		Engine.Load("Level1");
		Engine.Run(4.5f);
	}

	// Tips the first `down` pins of a frame as the physics would, then the ball leaves its trigger.
	static PinSet Tip(int frame, int down)
	{
		PinSet set = Find<PinSet>("Frame" + frame);
		// Turning a child 90 degrees about x lays it on its side. Children are taken in index
		// order, so a down of 7 tips children 0 to 6.
		for (int n = 0; n < down; n++) set.transform.GetChild(n).Rotate(90, 0, 0);
		return set;
	}

	/// <summary>
	/// Tipping comes before the exit message, so the set already sees its fallen pins when the ball
	/// leaves.
	/// </summary>
	static void Score(int frame, int down) { Send(Tip(frame, down), "OnTriggerExit"); }

	// The ball reaches EndOfTrack and the last frame is a strike.
	static void Finish()
	{
		Send(Find<EndOfTrack>("EndOfTrack"), "OnTriggerEnter");
		// The strike on frame 9 and the six seconds that follow let the end-of-level sequence
		// finish before a test checks anything.
		Score(9, 10);
		Engine.Run(6);
	}

	static void Collect<T>(int count) where T : Component
	{
		// Take(count) limits how many objects of type T get OnTriggerEnter, so a test can collect
		// fewer than all of them.
		foreach (T pickup in Object.FindObjectsOfType(typeof(T)).Take(count)) Send(pickup, "OnTriggerEnter");
	}

	static RailSpline Rail()
	{
		RailSpline rail = null;
		Engine.Build(() =>
		{
			rail = Scenes.Make<RailSpline>("Rail");
			// Nodes are at height 1 and z 34, 39 and 44, so the rail is 10 units long and its
			// middle node is at 39.
			for (int n = 0; n < 3; n++) Scenes.Obj("Node" + n, rail, 0, 1, 34 + 5 * n);
			rail.railEnter = Scenes.Trigger<RailEnter>("RailEnter", 33.5f, new Vector3(4, 2, 1), 0.5f);
			rail.railEnter.spline = rail;
			rail.bumpOffDirection = Scenes.Obj("BumpOff").transform;
			// Turning 90 degrees about y points the bump-off forward along +x, the direction the
			// ball leaves the rail in.
			rail.bumpOffDirection.Rotate(0, 90, 0);
		});
		// One step after building, so the new objects are live before a test sends anything.
		Engine.Step();
		return rail;
	}

	[Fact]
	public void TheBallKnockingAllPinsScoresAStrike()
	{
		StartLevel();
		Assert.Equal(1, PinSet.strikeCount);
		// 300 is ten pins at 30 each, the same rate that gives 210 for seven pins below.
		Assert.Equal(300, ScoreManager.instance.scorePins);
		Assert.False(Find<SpriteBase>("StrikeMessage").IsHidden());
		Assert.NotNull(GameObject.Find("StrikeSound"));
		Assert.Equal(1, Ball.strikeEffect1.emitted);
		Assert.Equal(1, SectionManager.currentSection);
	}

	[Fact]
	public void SevenPinsDownCountSevenAfterTheWait()
	{
		Load();
		Score(3, 7);
		// The section moves to 4 at once, but the pin points wait: none at 2.9 s, 210 by 3.1 s.
		Assert.Equal(4, SectionManager.currentSection);
		Engine.Run(2.9f);
		Assert.Equal(0, ScoreManager.instance.scorePins);
		Engine.Run(0.2f);
		Assert.Equal(210, ScoreManager.instance.scorePins);
		Assert.Equal(0, PinSet.strikeCount);
		Assert.True(Find<SpriteBase>("StrikeMessage").IsHidden());
		Assert.False(ScoreManager.instance.lastPinSetScored);
	}

	[Fact]
	public void PinsFallingDuringTheWaitStillMakeAStrike()
	{
		Load();
		Score(3, 7);
		Engine.Run(1);
		// Tipping all ten during the wait, with no second OnTriggerExit, is enough to turn the
		// frame into a strike on the next step.
		Tip(3, 10);
		Engine.Step();
		Assert.Equal(300, ScoreManager.instance.scorePins);
		Assert.Equal(1, PinSet.strikeCount);
	}

	[Fact]
	public void CoinsAlongTheSplineAndTheGemAreCollected()
	{
		StartLevel();
		Scenes.Run(1);
		// One second of play after the opening strike passes five coins worth 50 in all and the
		// gem worth 100.
		Assert.Equal(50, ScoreManager.instance.scoreCoins);
		Assert.Equal(100, ScoreManager.instance.scoreGems);
		Assert.Null(GameObject.Find("Coin"));
		Assert.Null(GameObject.Find("Gem"));
	}

	[Fact]
	public void SplineDistributeSpacesItemsEquallyFromEndToEnd()
	{
		Load();
		GameObject row = null;
		Engine.Build(() =>
		{
			row = Scenes.Obj("Row");
			SplineDistribute spline = Scenes.Make<SplineDistribute>("Spline", row.transform);
			spline.prefab = Engine.Prefab(Scenes.Obj("Item"));
			// Four items between z 40 and 46 spaced by distance give z 40, 42, 44 and 46, the
			// positions checked below.
			spline.itemCount = 4;
			// Nodes 2 then 4 apart: equal times along the curve are not equal distances.
			foreach (float z in new[] { 40f, 42, 46 }) Scenes.Obj("Node", spline, 0, 0.5f, z);
		});
		Engine.Step();
		// The distributed items are read from the first child of Row, which must hold exactly
		// four.
		Transform items = row.transform.GetChild(0);
		Assert.Equal(4, items.childCount);
		for (int i = 0; i < 4; i++) Assert.True(Vector3.Distance(new Vector3(0, 0.5f, 40 + 2 * i), items.GetChild(i).position) < 0.05f);
	}

	[Fact]
	public void TNTTopLaunchesTheBallAndTheBarrelComesBackOnRespawn()
	{
		Load();
		GameObject barrel = null;
		Engine.Build(() =>
		{
			TNTBarrel prefab = Scenes.Make<TNTBarrel>("Barrel");
			prefab.tntTop = Scenes.Make<TNTBarrelTop>("Top", prefab, 0, 1).gameObject;
			prefab.tntTop.GetComponent<TNTBarrelTop>().barrel = prefab;
			RespawnObject respawn = Scenes.Make<RespawnObject>("BarrelRespawn");
			respawn.respawnPrefab = Engine.Prefab(prefab.gameObject);
			prefab.respawnObect = Engine.Prefab(respawn.gameObject);
			barrel = (GameObject)Object.Instantiate(prefab.gameObject, new Vector3(0, 0, 40), Quaternion.identity);
			// Turning the top 90 degrees about y points its forward along +x, the axis checked in
			// the launch velocity and on the respawned barrel.
			barrel.transform.GetChild(0).Rotate(0, 90, 0);
		});
		Send(barrel.transform.GetChild(0), "OnTriggerEnter");
		// 5000 up and 5000 along the top's forward (+x), as forces on a mass of 50 for one frame.
		Near(new Vector3(100f / 30, 100f / 30, 0), Ball.rigidbody.velocity);
		Assert.False(Find<SpriteBase>("TNTMessage").IsHidden());
		Engine.Step();
		// Unity's overloaded == makes a destroyed object compare equal to null, so this checks the
		// barrel is gone one step after the launch.
		Assert.True(barrel == null);
		// The respawn object waits under RespawnManager until OnRespawn is broadcast.
		Assert.Equal(RespawnManager.instance.transform, GameObject.Find("BarrelRespawn").transform.parent);
		RespawnManager.instance.BroadcastMessage("OnRespawn");
		Engine.Step();
		Assert.Null(GameObject.Find("BarrelRespawn"));
		// The new barrel appears at the original position (0, 0, 40).
		Near(new Vector3(0, 0, 40), GameObject.Find("Barrel").transform.position);
		// The rotation carries over as well: the new top still faces +x.
		Near(Vector3.right, Find<TNTBarrel>("Barrel").tntTop.transform.forward);
	}

	[Fact]
	public void LilyPadHoldsTheBallThenLaunchesIt()
	{
		Load();
		LilyPad pad = null;
		Engine.Build(() =>
		{
			// The pond is at z 40 and the lock point is 1 above the pad, so the ball is held at
			// (0, 1, 40).
			pad = Scenes.Make<LilyPad>("LilyPad", Scenes.Obj("Pond", null, 0, 0, 40).transform);
			pad.lockPosition = Scenes.Obj("Lock", pad, 0, 1).transform;
			pad.moveAnim = pad.gameObject.AddComponent<Animation>();
			pad.moveAnim.AddState("hop", 1);
		});
		Engine.Step();
		pad.SendMessage("OnCollisionEnter", new Collision(Ball.gameObject));
		Engine.Run(0.9f);
		Near(new Vector3(0, 1, 40), Ball.transform.position);
		Assert.True(Ball.rigidbody.isKinematic);
		Engine.Run(0.2f);
		Assert.False(Ball.rigidbody.isKinematic);
		// 3500 upward on a mass of 50 for one frame at 30 per second gives 3500 / 50 / 30, about
		// 2.333, checked to three places.
		Assert.Equal(3500f / 50 / 30, Ball.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void CopterPickupCarriesTheBallOnAHoverPlaneUnderTheAttachmentRoot()
	{
		StartLevel();
		PickupCopter copter = null;
		Engine.Build(() =>
		{
			copter = Scenes.Make<PickupCopter>("Copter", null, 0, 0.5f, 40);
			copter.copterCeiling = Scenes.Obj("Ceiling", null, 0, 6, 40);
			copter.hoverPlanePrefab = Engine.Prefab(Scenes.Make<BallHoverPlane>("HoverPlane").gameObject);
			copter.respawnObject = Engine.Prefab(Scenes.Make<RespawnObject>("CopterRespawn").gameObject);
		});
		Send(copter, "OnTriggerEnter");
		Scenes.Run(1.5f);
		Assert.True(copter == null);
		// The respawn object keeps the ceiling in param1.
		Assert.Equal(GameObject.Find("Ceiling"), Find<RespawnObject>("CopterRespawn").param1);
		BallHoverPlane plane = AttachmentRoot.instance.GetComponentInChildren<BallHoverPlane>();
		// Risen to the ceiling (6) less the ball's diameter over the ground at 0.
		Assert.Equal(5, plane.transform.position.y, 3);
		// The ball rests half its diameter above the plane: 5 + 0.5 = 5.5.
		Assert.Equal(5.5f, Ball.transform.position.y, 3);
		// the plane is gone after its hover time of 5 s and the ball falls back to the track
		Scenes.Run(4.5f);
		Assert.Equal(0, AttachmentRoot.instance.transform.childCount);
		// After 1.5 + 4.5 = 6 s, AttachmentRoot has no children left and the ball is back at 0.5,
		// its radius above the ground at 0.
		Assert.Equal(0.5f, Ball.transform.position.y, 3);
	}

	[Fact]
	public void ASidewaysPushCarriesTheBallAndSlowdownHalvesSpeedOnlyInside()
	{
		StartLevel();
		OnPathSpeedUp push = null;
		SectionSlowdown slow = null;
		Engine.Build(() =>
		{
			push = Scenes.Make<OnPathSpeedUp>("SpeedUp");
			slow = Scenes.Make<SectionSlowdown>("Slowdown");
		});
		Send(push, "OnTriggerEnter");
		Scenes.Run(0.5f);
		// pushed 15 to the side for half a second
		Assert.Equal(7.5f, Ball.transform.position.x, 3);
		Send(slow, "OnTriggerEnter");
		Scenes.Run(1);
		// Forward speed is 12 outside the slowdown, as the exit check shows, and 6 inside it.
		Assert.Equal(6, Ball.rigidbody.velocity.z, 3);
		Send(slow, "OnTriggerExit");
		Scenes.Run(1);
		Assert.Equal(12, Ball.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void TheBallRidesARailToItsEnd()
	{
		StartLevel();
		Rail();
		Scenes.Run(1.8f);
		Assert.True(Ball.rigidbody.isKinematic);
		// 1.8 s in, the ball is on the rail: kinematic, 0.5 above the nodes at height 1, and
		// between the first node at 34 and the last at 44.
		Assert.Equal(1.5f, Ball.transform.position.y, 3);
		Assert.InRange(Ball.transform.position.z, 34, 44);
		Scenes.Run(1);
		Assert.False(Ball.rigidbody.isKinematic);
		// A second later it has been released past the last node.
		Assert.True(Ball.transform.position.z > 44);
	}

	[Fact]
	public void RailStartsAtTheNearestPointAndMutesReentryAfterTheEnd()
	{
		Load();
		RailSpline rail = Rail();
		// Putting the ball at z 39, the middle node, sets the starting point that the existing
		// comment checks.
		Ball.transform.position = new Vector3(0, 1, 39);
		Send(rail.railEnter, "OnTriggerEnter");
		Engine.Step();
		// Half way along a 10-unit rail at 10 a second, one frame on.
		Near(new Vector3(0, 1.5f, 39 + 10f / 30), Ball.transform.position);
		// Steps up to 30 frames and stops as soon as the ball is released.
		for (int i = 0; i < 30 && Ball.rigidbody.isKinematic; i++) Engine.Step();
		// On release the ball gets speed 10 along the bump-off forward, +x.
		Near(new Vector3(10, 0, 0), Ball.rigidbody.velocity);
		Engine.Run(1.4f);
		Send(rail.railEnter, "OnTriggerEnter");
		// Sending the trigger again 1.4 s after the release does not put the ball back on the
		// rail, but after another 0.2 s it does.
		Assert.False(Ball.rigidbody.isKinematic);
		Engine.Run(0.2f);
		Send(rail.railEnter, "OnTriggerEnter");
		Assert.True(Ball.rigidbody.isKinematic);
	}

	[Fact]
	public void RailBreakTriggerKnocksTheBallOff()
	{
		Load();
		RailSpline rail = Rail();
		RailBreakTrigger knock = null;
		Engine.Build(() => { knock = Scenes.Make<RailBreakTrigger>("RailBreak"); knock.bumpDirection = new Vector3(0, 5, 5); });
		// The ball starts at z 34, the first node, so it is still on the rail when the knock
		// arrives 0.2 s later.
		Ball.transform.position = new Vector3(0, 1, 34);
		Send(rail.railEnter, "OnTriggerEnter");
		Engine.Run(0.2f);
		Send(knock, "OnTriggerEnter");
		// The knock sets bumpDirection directly as the ball's velocity.
		Near(new Vector3(0, 5, 5), Ball.rigidbody.velocity);
		float y = Ball.transform.position.y;
		Engine.Step();
		Assert.False(Ball.rigidbody.isKinematic);
		// One frame at an upward speed of 5 moves the ball up 5 / 30, which shows it now moves
		// freely.
		Assert.Equal(y + 5f / 30, Ball.transform.position.y, 3);
		Assert.True(knock == null);
	}

	[Fact]
	public void EndOfTrackShowsTheRecapAndSavesTheBest()
	{
		StartLevel();
		Scenes.Run(30);
		// Ten strikes (3000), five coins (50) and the gem (100).
		Assert.Equal("3150", Text("TotalNumber"));
		// Both 31 for 3150 here and 5 for 510 in the next test equal the total divided by 100,
		// rounded down.
		Assert.Equal("31", Text("CreditsEarnedNumber"));
		Assert.False(Find<SpriteBase>("HighScore").IsHidden());
		Assert.NotNull(GameObject.Find("PandaParty"));
		// The saved coins match the credits earned in this run.
		Assert.Equal(31, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1strikestar"));
		Tap("RecapQuitButton");
		Scenes.Run(1);
		Assert.Equal("3150/5500", Text("LevelScore"));
	}

	[Fact]
	public void EndOfTrackWaitsAtTheGameOverPointForTheLastFrame()
	{
		Load();
		Send(Find<EndOfTrack>("EndOfTrack"), "OnTriggerEnter");
		// The strike on frame 8 sends the camera to the game-over point, but the recap stays
		// hidden until frame 9 is scored.
		Score(8, 10);
		Engine.Run(6);
		Near(GameObject.Find("GameOverPosition").transform.position, Camera.main.transform.position);
		Assert.Equal(40, Camera.main.fieldOfView);
		Assert.False(InGameHUD.instance.recapObj.activeSelf);
		Score(9, 7);
		Engine.Run(4.5f);
		Assert.True(ScoreManager.instance.lastPinSetScored);
		// 510 is frame 8's strike (300) plus seven pins on frame 9 (210).
		Assert.Equal("510", Text("TotalNumber"));
		Assert.Equal("5", Text("CreditsEarnedNumber"));
	}

	[Fact]
	public void TheWildWestCharacterAnimatesBeforeTheRiseIsPlayedBack()
	{
		Load();
		Engine.Build(() =>
		{
			WildWestEndLevelCharacter character = Scenes.Make<WildWestEndLevelCharacter>("WildWest");
			character.animatedObject = Scenes.Obj("Model", character);
			character.animatedObject.AddComponent<Animation>().AddState("Take 0", 2);
			// The high-score animation uses the character prefab as its special object.
			Find<EndOfTrack>("EndOfTrack").highScoreAnim.specialObject = Engine.Prefab(character.gameObject);
		});
		Finish();
		AnimationState rise = Find<Animation>("HighScoreAnim")["rise"];
		Assert.True(Find<Animation>("Model").isPlaying);
		Assert.Equal(1, rise.speed);
		Engine.Run(1);
		Assert.False(Find<Animation>("Model").isPlaying);
		// A second later the model has stopped and rise plays backwards at speed -1.
		Assert.Equal(-1, rise.speed);
		Assert.True(Find<Animation>("HighScoreAnim").isPlaying);
	}

	[Fact]
	public void AScoreNotAboveTheBestIsNoHighScore()
	{
		// A stored best of 300 equals what Finish's single strike scores, so tying the best is
		// checked not to count as a new high score.
		PlayerPrefs.SetInt("Level1defaultlhs", 300);
		Load();
		Finish();
		Assert.Equal("300", Text("TotalNumber"));
		Assert.True(Find<SpriteBase>("HighScore").IsHidden());
		Assert.Null(GameObject.Find("PandaParty"));
		Assert.Equal(300, PlayerPrefs.GetInt("Level1defaultlhs"));
	}

	[Fact]
	public void StarsNeedEveryCoinAndThreeGems()
	{
		Load();
		// Adds two gems to the level's one, making three.
		Engine.Build(() => { Scenes.Make<PickupGem>("Gem2"); Scenes.Make<PickupGem>("Gem3"); });
		Collect<PickupCoin>(5);
		Collect<PickupGem>(2);
		Finish();
		// Five coins with two gems earns the coin star only, and one strike is not enough for the
		// strike star.
		Assert.Equal(1, PlayerPrefs.GetInt("Level1coinstar"));
		Assert.False(PlayerPrefs.HasKey("Level1gemstar"));
		Assert.False(PlayerPrefs.HasKey("Level1strikestar"));
		// Clears the first run's stars so that only the second run's keys are checked.
		PlayerPrefs.DeleteAll();
		Load();
		Engine.Build(() => { Scenes.Make<PickupGem>("Gem2"); Scenes.Make<PickupGem>("Gem3"); });
		Collect<PickupCoin>(4);
		Collect<PickupGem>(3);
		Finish();
		Assert.False(PlayerPrefs.HasKey("Level1coinstar"));
		// Four coins with three gems earns the gem star but not the coin star.
		Assert.Equal(1, PlayerPrefs.GetInt("Level1gemstar"));
	}
}
