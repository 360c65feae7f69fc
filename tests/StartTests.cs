/*
 * Checks start-up in the scene test harness. The loader shows until sign-in, and then the home
 * screen, the menu music and an ad banner load. A second GameController leaves the first one and
 * the fixed time step unchanged. A language saved before a quit is used after a restart. A saved
 * open Facebook session leads to a login while the loader stays in front.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void StartOpensTheLoaderUntilSignInThenShowsHome()
	{
		Start();
		Assert.NotNull(ScreenManager.instance.Loader);
		Run("wait 1");
		string printed = Printed();
		Assert.Contains("[ad] banner YOUR_BANNER_AD_UNIT_ID load", printed);
		Assert.Contains("Loader(Clone)/txtLoader: Loading...", printed);
		Assert.Contains("Home(Clone)/btnTapToStart/txtTapToRide: Tap to Ride!", printed);
		Assert.Contains("[sound] menuMusic", printed);
		Assert.True(ScreenManager.instance.Loader == null);
		Assert.False(Controller.isLoaderFront);
		Assert.NotNull(CharacterReference.characterReference);
		// After start-up the terrain end sits at z -270.
		Assert.Equal(-270, TileManager.instance.GetCurTerrainEnd().z);
	}

	[Fact]
	public void ASecondControllerLeavesTheFirstAndTheTimeStepAsTheyAre()
	{
		Start();
		Run("wait 1");
		GameController first = Controller;
		float step = Time.fixedDeltaTime;
		Printed();
		new GameObject("GameController").AddComponent<GameController>();
		Run("wait 0.1");
		Assert.Same(first, Controller);
		Assert.Equal(step, Time.fixedDeltaTime);
		Assert.DoesNotContain("[ad]", Printed());
	}

	[Fact]
	public void ASavedLanguageTextsTheHomeScreen()
	{
		Start();
		Controller.userInfo.Language = "es";
		// The quit and restart show that the language set before the quit is still used.
		Engine.ApplicationQuit();
		Start();
		Run("wait 1");
		Assert.Contains("txtTapToRide: Tap para Montar!", Printed());
	}

	[Fact]
	public void AnOpenSessionLogsInAgainAtStart()
	{
		Directory.CreateDirectory(save);
		File.WriteAllText(Path.Combine(save, "facebook.session"), "open");
		Start();
		Run("wait 0.6");
		Assert.Contains("[facebook] login", Printed());
		// With the session file present, the loader is still in front 0.6 s in and is gone by 1.2
		// s.
		Assert.True(Controller.isLoaderFront);
		Run("wait 0.6");
		Assert.False(Controller.isLoaderFront);
	}
}
