/*
 * Checks services beyond the menus. SaveTests sets the full user state, lets a pause write
 * usr.txt, then starts again on the same save folder and compares every field. ServicesTests
 * covers the one-time social bonus, the ad calls printed as the screens change, and pending
 * rewards. SceneComponentTests build a friend tile, a user display, the frame counter and a moving
 * object by hand on a started scene and check what they fill in.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
	[Fact]
	public void ProgressSurvivesARestartInAnEncryptedFile()
	{
		Start();
		UserInfo user = Controller.userInfo;
		Product hat = Controller.products.hatProducts[2];
		Product mask = Controller.products.maskProducts[1];
		user.Coins = 4321;
		user.BuyItem(hat, true);
		user.BuyItem(mask, true);
		user.SelectedHat = hat;
		user.SelectedMask = mask;
		user.Language = "es";
		user.HasMusic = false;
		user.HasFxs = false;
		user.HasTutorial = true;
		user.HighScore = 777;
		user.hasAdsPurchase = true;
		user.LoggedWithTwitter = true;
		// A pause writes usr.txt; the file never holds the coin count or the hat name as plain
		// text.
		Run("pause");
		string file = File.ReadAllText(Path.Combine(save, "usr.txt"));
		Assert.DoesNotContain("4321", file);
		Assert.DoesNotContain("hat03", file);

		// A second Start reloads from the same folder. The hat and mask are fetched again from the
		// new controller, and Same shows the loaded selection points at those instances.
		Start();
		user = Controller.userInfo;
		hat = Controller.products.hatProducts[2];
		mask = Controller.products.maskProducts[1];
		Assert.Equal(4321, user.Coins);
		Assert.Contains(hat, user.hatProductsOwned);
		Assert.Same(hat, user.SelectedHat);
		Assert.Same(mask, user.SelectedMask);
		Assert.Equal("es", user.Language);
		Assert.False(user.HasMusic);
		Assert.False(user.HasFxs);
		Assert.True(user.HasTutorial);
		Assert.Equal(777, user.HighScore);
		Assert.True(user.hasAdsPurchase);
		Assert.True(user.LoggedWithTwitter);
		Run("wait 1");
		// Once Home is up, the menu rider wears the loaded mask, mask02.
		Assert.NotNull(GameObject.Find("Rider/Bip001 Head/MaskPH/mask02(Clone)"));
	}
}

public class ServicesTests : RideTest
{
	[Fact]
	public void TheFacebookButtonPaysTheBonusOnceAndHides()
	{
		Start();
		Run("wait 1", "tap btnTwitter", "wait 0.2");
		// The loader shows first; after 0.6 s 5000 coins are paid, the button is hidden and the
		// loader is closed.
		Assert.True(Controller.isLoaderFront);
		Run("wait 0.6");
		Assert.Equal(5000, Controller.userInfo.Coins);
		Assert.False(GameObject.Find("btnTwitter") != null);
		Assert.False(Controller.isLoaderFront);

		HomeScreen home = GameObject.Find("Home(Clone)").GetComponent<HomeScreen>();
		// Showing the button again and tapping it pays nothing more.
		home.btnTwitter.gameObject.SetActive(true);
		Run("tap btnTwitter", "wait 1");
		Assert.Equal(5000, Controller.userInfo.Coins);
	}

	[Fact]
	public void TheBannerFollowsTheScreensAndInterstitialsFollowTheRide()
	{
		StartRide();
		string printed = Printed();
		// A ride hides the banner and loads an interstitial; the round's end shows the banner
		// again and shows the interstitial.
		Assert.Contains("[ad] banner YOUR_BANNER_AD_UNIT_ID hide", printed);
		Assert.Contains("[ad] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID load", printed);
		CrashAndSkip();
		printed = Printed();
		Assert.Contains("[ad] banner YOUR_BANNER_AD_UNIT_ID show", printed);
		Assert.Contains("[ad] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID show", printed);
		Run("tap btnRideAgain", "wait 0.5", "tap btnClickTag", "wait 0.3");
		// After Ride Again, btnClickTag plays a video ad.
		Assert.Contains("[ad] video YOUR_UNITY_ADS_ZONE_ID show", Printed());
		Controller.ShowAppNextInterstitial();
		Controller.ShowHRRInterstitial();
		Controller.ShowAppNextInterstitial2();
		// Of the three direct calls, only the third placement's show is checked.
		Assert.Contains("[ad] AppNext interstitial APPNEXT_PLACEMENT_ID_3 show", Printed());
	}

	[Fact]
	public void AfterAdRemovalNoAdRuns()
	{
		Start();
		Controller.userInfo.hasAdsPurchase = true;
		// Quitting saves the ad-removal flag, so the next Start loads it.
		Engine.ApplicationQuit();
		Printed();
		Start();
		Run("wait 1", "tap btnTapToStart", "wait 3", "tap btnClose");
		CrashAndSkip();
		Controller.ShowAppNextInterstitial();
		// A full round after the restart prints no banner line.
		Assert.DoesNotContain("[ad] banner", Printed());
	}

	[Fact]
	public void DestroyingTheInterstitialReachesTheAdNetwork()
	{
		Start();
		// A bare instance, separate from the controller's, still reaches the network on destroy.
		AdmobAdvertising ads = new AdmobAdvertising();
		ads.RequestInterstitial();
		ads.DestroyInterstitial();
		Assert.Contains("[ad] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID destroy", Printed());
	}

	[Fact]
	public void APendingRewardIsCreditedOnceWithTheCoinsGift()
	{
		Start();
		// Resuming on Home, and again after a visit to the shop, finds no pending reward.
		Run("wait 1", "resume", "tap btnShop", "wait 0.5", "tap btnHome", "wait 0.5", "resume");
		Assert.Contains("[rewards] no pending rewards", Printed());
		AppEngagePluginManager.Reward(300, "token");
		AppEngagePluginManager.Reward(300, "token");
		// The same reward sent twice is credited once, 300 coins, and shown in the gift popup.
		Assert.Equal(300, Controller.userInfo.Coins);
		Assert.Contains("GiftPopUp(Clone)/Content/CoinGift/txtCoinDes: You won 300 coins", Printed());
	}
}

public class SceneComponentTests : SceneTest
{
	static tk2dTextMesh Text(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<tk2dTextMesh>();
	}

	static GameObject Picture(Transform parent)
	{
		GameObject picture = new GameObject("Picture");
		picture.transform.parent = parent;
		picture.AddComponent<MeshRenderer>();
		return picture;
	}

	[Fact]
	public void AFriendTileShowsTheFriendOrTheInvite()
	{
		Start();
		FriendTile tile = new GameObject("FriendTile").AddComponent<FriendTile>();
		tile.friendPart = new GameObject("Friend");
		tile.invitePart = new GameObject("Invite");
		tile.picture = Picture(tile.transform);
		tile.txtName = Text("Name", tile.transform);
		tile.txtScore = Text("Score", tile.transform);
		tile.FillTile(new FBFriend { id = "7", name = "Bartholomew Jones", score = 250 });
		Run("wait 0.2");
		// For this two-word name the tile shows the first word with its trailing space; after the
		// wait a picture texture is set and the invite part is hidden.
		Assert.Equal("Bartholomew ", tile.txtName.text);
		Assert.Equal("250", tile.txtScore.text);
		Assert.NotNull(tile.picture.renderer.material.mainTexture);
		Assert.False(tile.invitePart.activeSelf);

		// With no friend, the tile shows the invite part and hides the friend part.
		tile.FillTile(null);
		Assert.True(tile.invitePart.activeSelf);
		Assert.False(tile.friendPart.activeSelf);
	}

	[Fact]
	public void TheUserDisplayShowsIdNameAndPhoto()
	{
		Start();
		UserDisplay display = new GameObject("UserDisplay").AddComponent<UserDisplay>();
		display.idText = new GameObject("Id").AddComponent<TextMesh>();
		display.name = new GameObject("Name").AddComponent<TextMesh>();
		display.userPicture = Picture(display.transform);
		display.FillUserInfo("42", "Ann");
		Run("wait 0.2");
		// The display prefixes its fields with "ID: " and "Name: ", and fills in a photo texture
		// after the wait.
		Assert.Equal("ID: 42", display.idText.text);
		Assert.Equal("Name: Ann", display.name.text);
		Assert.NotNull(display.userPicture.renderer.material.mainTexture);
	}

	[Fact]
	public void TheFpsDisplayCountsTheFramesOfEachSecondAndDrawsThem()
	{
		Start();
		FPSDisplayScript fps = new GameObject("FPS").AddComponent<FPSDisplayScript>();
		Run("wait 1.5");
		// After 1.5 s the last full second counted 60 to 70 frames, and the count is drawn at
		// 380,5.
		Assert.InRange(fps.lastFPS, 60, 70);
		Assert.Contains("[gui] 380,5: " + fps.lastFPS, Printed());
	}

	[Fact]
	public void AMovingObjectAsksForTerrainPastTheEndAndAPieceGoesBack()
	{
		Start();
		float end = TileManager.instance.GetCurTerrainEnd().z;
		GameObject runner = new GameObject("Runner");
		// An object 21 past the end of the track asks for a new 100-long tile within 0.1 s and
		// keeps moving forward.
		runner.transform.position = new Vector3(0, 0, end + 21);
		runner.AddComponent<MoveForward>();
		Run("wait 0.1");
		Assert.Equal(end + 100, TileManager.instance.GetCurTerrainEnd().z);
		Assert.True(runner.transform.position.z > end + 21);

		Transform first = GameObject.Find("RecycleTrigger").transform.parent;
		// Taking the first tile out of the used list turns that tile off.
		first.GetComponent<SingleTerrainTag>().DeleteFromUsed();
		Assert.False(first.gameObject.activeSelf);
	}
}
