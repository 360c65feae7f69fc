/*
 * Drives rides through the RideTest base, which starts a ride as the player does and can crash and
 * skip to the summary. Cases feed Run lines that swipe, tilt, or fire hit, enter and exit contacts
 * between named objects, and sometimes call Engine.Frame or Engine.Contact directly for exact
 * timing. They then check the rider, GameController, the metrics and pickup counters, the tile
 * list, time scale, saved files and printed lines. Several cases first move the horse or set the
 * high score, so that one frame or one round takes a known branch.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A ride started as the player starts it: Tap to Ride, the camera intro, the first ride's tutorial
/// closed.
/// </summary>
public abstract class RideTest : SceneTest
{
	/// <summary>
	/// The current rider; a new one replaces it after Ride Again.
	/// </summary>
	protected Character Rider { get { return CharacterReference.characterReference; } }

	protected void StartRide()
	{
		Start();
		// The 3 s wait covers the camera intro; the ride stays paused until the first ride's
		// tutorial is closed.
		Run("wait 1", "tap btnTapToStart", "wait 3", "tap btnClose", "wait 0.2");
	}

	protected void CrashAndSkip()
	{
		// A crash is followed by two skips: the first leaves the skip-again prompt and the second
		// ends the round at the summary.
		Run("hit Horse LowObstacle", "wait 0.5", "tap btnSkip", "tap btnSkip", "wait 0.5");
	}
}

public class RideTests : RideTest
{
	[Fact]
	public void TapToRideOpensTheTutorialOnTheFirstRideAndRunsOnceItCloses()
	{
		Start();
		Run("wait 1", "tap btnTapToStart", "wait 3");
		Assert.Null(GameObject.Find("Home(Clone)"));
		Assert.NotNull(GameObject.Find("Ingame(Clone)"));
		Assert.True(Controller.isGameStarted);
		Assert.True(Controller.pause);
		Assert.True(Controller.userInfo.HasTutorial);
		Run("wait 1");
		// While the tutorial holds the ride paused, no distance is counted.
		Assert.Equal(0, InGameMetrics.instance.GetDistance());

		Run("tap btnClose", "wait 1");
		Assert.False(Controller.pause);
		Assert.Null(GameObject.Find("TutorialPopUp(Clone)"));
		// One second of riding after the tutorial closes adds 10 to 25 meters.
		Assert.InRange(InGameMetrics.instance.GetDistance(), 10, 25);
		Assert.Contains("txtCountingMeters: ", Printed());
	}

	[Fact]
	public void TheSpeedStepsUpAtEachDistanceBound()
	{
		StartRide();
		Transform horse = Rider.horseAuto.transform;
		// Setting z to -260 and running one 0.05 s frame lets the difficulty check see the new
		// position: NORMAL, with speed 25. At -60 it becomes HARD.
		horse.position = new Vector3(0, horse.position.y, -260);
		Engine.Frame(0.05f);
		Assert.Equal(DiffController.Difficulty.NORMAL, DiffController.instance.diff);
		Assert.Equal(25, Rider.horseAuto.speed);
		horse.position = new Vector3(0, horse.position.y, -60);
		Engine.Frame(0.05f);
		Assert.Equal(DiffController.Difficulty.HARD, DiffController.instance.diff);
	}

	[Fact]
	public void SwipesChangeOneLaneUpToTheEdgesAndJumpAfterTheCoolDown()
	{
		StartRide();
		Run("swipe left", "wait 0.5", "swipe left", "wait 0.5");
		// The rider reaches x -2 and then 2 with swipes to spare, so a swipe toward an edge the
		// rider is already at does not move it.
		Assert.Equal(-2, Rider.transform.localPosition.x);
		Run("swipe right", "wait 0.5", "swipe right", "wait 0.5", "swipe right", "wait 0.5");
		Assert.Equal(2, Rider.transform.localPosition.x);
		Printed();

		Run("swipe up", "wait 0.2", "swipe up");
		Assert.True(Rider.characterGo.animation.IsPlaying("Jump"));
		// The second swipe up, 0.2 s after the first, falls in the cool-down, so it plays no
		// second swipe sound; after 1 s the next one is accepted.
		Assert.Single(Printed().Split('\n'), l => l == "[sound] swipe");
		Run("wait 1", "swipe up");
		Assert.Contains("[sound] swipe", Printed());
		Run("wait 1", "swipe down");
		Assert.True(Rider.characterGo.animation.IsPlaying("Down"));
	}

	[Fact]
	public void PickupsCountOnTheHudAndDisappear()
	{
		StartRide();
		foreach (string counter in new[] { "txtCoins", "txtCoins2", "txtSherrif", "txtSherrif2" })
			Assert.Equal("0", GameObject.Find(counter).GetComponent<tk2dTextMesh>().text);
		GameObject coin = GameObject.Find("Coin");
		Run("enter Horse Coin", "enter Horse Gold", "enter Horse SheriffStar");
		Assert.False(coin.activeSelf);
		// One Coin and one Gold give 6 coins, so Gold counts 5 where a Coin counts 1; the Coin
		// object is turned off.
		Assert.Equal(6, Recollectable.instance.coins);
		Assert.Equal(1, Recollectable.instance.sheriffStar);
		string printed = Printed();
		Assert.Contains("CoinCounter/txtCoins: 6", printed);
		Assert.Contains("StarCounter/txtSherrif: 1", printed);
	}

	[Fact]
	public void LeavingEachTilesRecycleTriggerInTurnLaysOneTileAhead()
	{
		StartRide();
		// Reads the private list of laid tiles; used[1] is the tile after the one the ride starts
		// on.
		List<SingleTerrainTag> used = (List<SingleTerrainTag>)typeof(WorldFactoryForward)
			.GetField("used", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TileManager.instance);
		for (int i = 0; i < 6; i++)
		{
			GameObject trigger = used[1].transform.Find("RecycleTrigger").gameObject;
			// Waits in 0.1 s steps, at most 60 of them, until the rider passes the trigger.
			for (int w = 0; w < 60 && Rider.transform.position.z < trigger.transform.position.z; w++) Run("wait 0.1");
			float end = TileManager.instance.GetCurTerrainEnd().z;
			Engine.Contact("exit", Rider.characterGo, trigger);
			// The same exit is sent twice, yet the end moves only once by 100, so a repeated exit
			// lays no further tile.
			Engine.Contact("exit", Rider.characterGo, trigger);
			Assert.Equal(end + 100, TileManager.instance.GetCurTerrainEnd().z);
			// Before each new tile is laid, the laid track still reaches more than 100 past the
			// rider.
			Assert.True(end > Rider.transform.position.z + 100);
		}
	}

	[Theory]
	[InlineData("hit Horse LowObstacle")]
	[InlineData("enter Rider UpperObstacle")]
	[InlineData("hit Horse Explosive")]
	public void ACrashThrowsTheRiderInBulletTimeWithTheDeadHud(string crash)
	{
		StartRide();
		Run(crash, "wait 0.5");
		Assert.True(Rider.isDead);
		Assert.True(GameObject.Find("Ingame(Clone)/DeadHud") != null);
		// Bullet time divides the 0.9 time scale by the factor; after a skip it is back to plain
		// 0.9.
		Assert.Equal(0.9f / GameController.BULLET_TIME_FACTOR, Time.timeScale);
		// The rider is detached from the horse.
		Assert.Null(Rider.characterGo.transform.parent);
		Assert.Contains("[sound] stop rideMusic", Printed());
	}

	[Fact]
	public void AFlyingRiderIsTiltedCountsMetersAndCollectsPickups()
	{
		StartRide();
		Run("wait 1");
		int alive = InGameMetrics.instance.GetDistance();
		Run("hit Horse LowObstacle", "tilt 0.5", "wait 2");
		// A tilt pushes the flying rider along x; dead meters grow while the living distance stays
		// where the crash left it.
		Assert.True(Rider.spineBody.velocity.x > 0);
		Assert.True(InGameMetrics.instance.GetDeadDistance() > 0);
		Assert.Equal(alive, InGameMetrics.instance.GetDistance());
		Run("enter Rider Coin");
		// A flying rider still collects, 1 for a Coin.
		Assert.Equal(1, Recollectable.instance.coins);
	}

	[Fact]
	public void TwoSkipsEndTheRoundAtTheSummaryWithoutStars()
	{
		StartRide();
		// The back key acts as a skip.
		Run("hit Horse LowObstacle", "wait 0.5", "key escape", "wait 0.2");
		Assert.True(GameObject.Find("Ingame(Clone)/DeadHud/txtSkipAgain") != null);
		// After the first skip, tilting is off.
		Assert.Equal(0.9f, Time.timeScale);
		Assert.False(Rider.canTilt);
		Run("key escape", "wait 0.2");
		Assert.NotNull(GameObject.Find("Summary(Clone)"));
		Assert.False(Controller.isGameStarted);
	}

	[Fact]
	public void TheSummaryCreditsTheRunRaisesTheHighScoreAndRidesAgain()
	{
		StartRide();
		// A high score of 5 is low enough for the run to beat it.
		Controller.userInfo.HighScore = 5;
		Run("wait 1", "enter Horse Coin");
		int coins = Controller.userInfo.Coins;
		CrashAndSkip();
		int meters = InGameMetrics.instance.GetTotalDistance();
		// The run's one coin is added to the balance at the summary, and the run's meters become
		// the high score.
		Assert.Equal(coins + 1, Controller.userInfo.Coins);
		Assert.Equal(meters, Controller.userInfo.HighScore);
		Assert.True(GameObject.Find("Summary(Clone)/NewRecord") != null);
		string printed = Printed();
		Assert.Contains("Summary(Clone)/txtCoins: 1", printed);
		Assert.Contains("Summary(Clone)/txtTotalMeters: " + meters, printed);
		Assert.Contains("[ad] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID show", printed);

		Character first = Rider;
		Run("tap btnRideAgain", "wait 0.5");
		Assert.NotNull(GameObject.Find("Home(Clone)"));
		// Ride Again destroys the old rider, which then compares equal to null.
		Assert.True(first == null);
		Assert.NotSame(first, Rider);
		Assert.Equal(0, Recollectable.instance.coins);
	}

	[Fact]
	public void ARunUnderTheHighScoreLeavesIt()
	{
		StartRide();
		Controller.userInfo.HighScore = 100000;
		CrashAndSkip();
		Assert.Equal(100000, Controller.userInfo.HighScore);
		Assert.False(GameObject.Find("Summary(Clone)/NewRecord") != null);
	}

	[Fact]
	public void ThePictureIsSavedToTheGalleryAndShownAtTheSummary()
	{
		StartRide();
		Assert.Null(GameObject.Find("btnTakePic"));
		Run("hit Horse LowObstacle", "wait 0.5", "tap btnTakePic");
		Assert.Null(GameObject.Find("DeadHud"));
		// While the picture is taken the record button is hidden; 1.5 s later it is back and the
		// PNG is written both to the save folder and to its Gallery folder.
		Assert.False(GameObject.Find("btnRec").GetComponent<MeshRenderer>().enabled);
		Run("wait 1.5");
		Assert.True(GameObject.Find("btnRec").GetComponent<MeshRenderer>().enabled);
		Assert.True(File.Exists(Path.Combine(save, "HorseRider.png")));
		Assert.True(File.Exists(Path.Combine(save, "Gallery", "HorseRider.png")));
		Run("tap btnSkip", "tap btnSkip", "wait 0.5");
		Texture2D shown = (Texture2D)GameObject.Find("Summary(Clone)/Picture").renderer.material.mainTexture;
		// The summary shows the capture, as wide as the screen.
		Assert.Equal(Screen.width, shown.width);
	}

	[Fact]
	public void APictureStillPendingAtTheRoundsEndGivesOneSummaryThatRidesAgain()
	{
		Directory.CreateDirectory(save);
		// A 4 px wide picture is already in the save folder when the round ends before the new
		// picture is done.
		File.WriteAllBytes(Path.Combine(save, "HorseRider.png"), new Texture2D(4, 4, TextureFormat.RGB24, false).EncodeToPNG());
		StartRide();
		Run("enter Horse Coin", "hit Horse LowObstacle", "wait 0.5");
		int coins = Controller.userInfo.Coins;
		Run("tap btnTakePic", "key escape", "key escape", "wait 2");
		Assert.Equal(coins + 1, Controller.userInfo.Coins);
		// The summary shows the 4 px picture, and after Ride Again no summary is left.
		Assert.Equal(4, ((Texture2D)GameObject.Find("Summary(Clone)/Picture").renderer.material.mainTexture).width);
		Run("tap btnRideAgain", "wait 0.5");
		Assert.NotNull(GameObject.Find("Home(Clone)"));
		Assert.Null(GameObject.Find("Summary(Clone)"));
	}

	[Fact]
	public void TheRecordButtonStartsAndStopsTheRecorderAndTheRoundEndStopsIt()
	{
		StartRide();
		Run("tap btnRec");
		// Each tap on the record button toggles recording, and ending the round stops it.
		Assert.True(Everyplay.SharedInstance.IsRecording());
		Run("tap btnRec");
		Assert.False(Everyplay.SharedInstance.IsRecording());
		Run("tap btnRec");
		CrashAndSkip();
		Assert.False(Everyplay.SharedInstance.IsRecording());
	}
}
