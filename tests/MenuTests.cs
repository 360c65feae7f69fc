/*
 * Drives the menus as a player would, feeding Run script lines (wait seconds, tap an object by
 * name or path, key escape), then checking GameController state, objects found in the scene and
 * the lines printed. Settings, the shop, My Stuff and the popup forms each get a class; the
 * settings class builds on RideTest so it can start a ride for the pause case. Printed returns
 * only what came since its last call, so a bare Printed() empties the buffer and narrows the next
 * check. Paid purchases are completed by calling GoogleIABManager.PurchaseSucceeded directly
 * between the tap and the wait.
 */
using System;
using UnityEngine;
using Xunit;

public class SettingsTests : RideTest
{
	[Fact]
	public void TheLanguageSwitchReTextsEveryOpenScreenAndClosingLetsTheBackKeyAskAgain()
	{
		Start();
		// The first wait lets the home screen appear before any tap; each later wait lets the
		// popup or language change settle before the printed text is read.
		Run("wait 1", "tap btnOptions", "wait 0.5", "tap btnSpanish", "wait 0.3");
		string printed = Printed();
		Assert.Contains("Home(Clone)/btnShop/txtShop: Tienda", printed);
		Assert.Contains("SetingsPopUp(Clone)/Content/txtSettingsTitle: AJUSTES", printed);
		// The selection marker is moved onto the Spanish placeholder, so both share one position.
		Assert.Equal(GameObject.Find("SpanishPH").transform.position, GameObject.Find("Selection").transform.position);
		Run("tap btnEnglish", "wait 0.3");
		Assert.Contains("Home(Clone)/btnShop/txtShop: Shop", Printed());

		// After the settings popup closes, the back key must open the generic question popup
		// again, which shows that closing cleared the popup-in-front state.
		Run("tap btnClose", "wait 0.3", "key escape", "wait 0.3");
		Assert.NotNull(GameObject.Find("GenericPopUp(Clone)"));
	}

	[Fact]
	public void MusicAndFxTogglesTakeEffect()
	{
		Start();
		Run("wait 1", "tap btnOptions", "wait 0.5", "tap btnMusic", "tap btnFxs");
		// The music check mark can no longer be found once music is toggled off.
		Assert.False(GameObject.Find("MusicCheck") != null);
		// Drops what the toggles printed, so the checks below see only what closing printed.
		Printed();
		Run("tap btnClose", "wait 0.3");
		string printed = Printed();
		// Music off stops the menu music, and with effects off the close tap plays no click sound.
		Assert.Contains("[sound] stop menuMusic", printed);
		Assert.DoesNotContain("[sound] click", printed);

		Run("tap btnOptions", "wait 0.5", "tap btnTutorial", "wait 0.2");
		Assert.Contains("TutorialPopUp(Clone)/txtCharTut: Swipe over the screen to control your rider!", Printed());
		Run("tap TutorialPopUp(Clone)/btnClose", "wait 0.2");
		Assert.Null(GameObject.Find("TutorialPopUp(Clone)"));
		// The settings popup is still open under the closed tutorial, so a popup is still in
		// front.
		Assert.True(Controller.isPopUpFront);
		// The path picks the settings popup's own close button out of the scene.
		Run("tap SetingsPopUp(Clone)/Content/btnClose", "wait 0.3");
		Assert.Null(GameObject.Find("SetingsPopUp(Clone)"));
	}

	[Fact]
	public void ThePauseButtonOpensTheSettingsWhereCloseResumesAndHomeEndsTheRide()
	{
		StartRide();
		Run("tap btnPause", "wait 0.3");
		// The pause button pauses the ride and opens the settings with a Home button; Close then
		// resumes the ride.
		Assert.True(Controller.pause);
		Assert.True(GameObject.Find("btnHome") != null);
		Run("tap btnClose", "wait 0.3");
		Assert.False(Controller.pause);

		// Opening and closing the tutorial from the paused settings leaves the game paused.
		Run("pause", "wait 0.3", "tap btnTutorial", "wait 0.2", "tap TutorialPopUp(Clone)/btnClose", "wait 0.2");
		Assert.True(Controller.pause);
		Run("tap btnHome", "wait 0.3");
		Assert.False(Controller.isGameStarted);
		Assert.Null(GameObject.Find("Ingame(Clone)"));
		Assert.NotNull(GameObject.Find("Home(Clone)"));
	}
}

public class ShopTests : SceneTest
{
	void OpenShop()
	{
		Start();
		Run("wait 1", "tap btnShop", "wait 0.3");
	}

	[Fact]
	public void AnUnpaidPurchaseClosesTheLoaderWithNothingCredited()
	{
		OpenShop();
		// The shop opens with a balance of 0 coins.
		Assert.Contains("Shop(Clone)/txtUserCoins: 0", Printed());
		Run("tap btnLargeCoins", "wait 0.2");
		// The loader is up 0.2 s after the tap and gone by 0.7 s, with no coins added and the
		// failure reported with the product id.
		Assert.True(Controller.isLoaderFront);
		Run("wait 0.5");
		Assert.False(Controller.isLoaderFront);
		Assert.Equal(0, Controller.userInfo.Coins);
		Assert.Contains("[analytics] PurchaseError: [horserider.largecoins", Printed());
	}

	[Theory]
	[InlineData("btnSmallCoins", "horserider.smallcoins", 15000)]
	[InlineData("btnMediumCoins", "horserider.mediumcoins", 35000)]
	[InlineData("btnLargeCoins", "horserider.largecoins", 120000)]
	public void APaidCoinPackIsCredited(string button, string product, int coins)
	{
		OpenShop();
		Run("tap " + button, "wait 0.2");
		// Reports the payment while the loader is still open; the 0.6 s wait lets the coins be
		// credited and the loader close.
		GoogleIABManager.PurchaseSucceeded(product);
		Run("wait 0.6");
		Assert.Equal(coins, Controller.userInfo.Coins);
		Assert.False(Controller.isLoaderFront);
		Assert.Contains("Shop(Clone)/txtUserCoins: " + coins, Printed());
	}

	[Fact]
	public void PaidAdRemovalHidesTheBannerAndStopsTheAds()
	{
		OpenShop();
		Run("tap btnNoAds", "wait 0.2");
		Printed();
		GoogleIABManager.PurchaseSucceeded("horserider.noads");
		// Success sets the ad-removal flag and hides the banner at once, with no wait.
		Assert.True(Controller.userInfo.hasAdsPurchase);
		Assert.Contains("[ad] banner YOUR_BANNER_AD_UNIT_ID hide", Printed());
		// Each ad entry point called directly afterwards prints no ad line at all.
		Controller.ShowBanner();
		Controller.RequestInterstitial();
		Controller.ShowAppNextInterstitial();
		Assert.DoesNotContain("[ad]", Printed());
	}
}

public class MyStuffTests : SceneTest
{
	void OpenMyStuff(int coins)
	{
		Start();
		// The balance is set after Start, so the loaded save cannot change it before My Stuff
		// opens.
		Controller.userInfo.Coins = coins;
		Run("wait 1", "tap btnMyStuff", "wait 0.3");
	}

	[Fact]
	public void AHatAndAHorseAreBoughtAfterTheConfirmAndEquippedOnTheRiderOnLeaving()
	{
		OpenMyStuff(5000);
		Run("tap btnCharHat", "wait 0.3", "tap btnNext", "wait 0.6");
		// One Next slides the product row by 175, from 0 to -175, onto the second hat.
		Assert.Equal(-175, GameObject.Find("ProductPH").transform.position.x);
		Assert.Contains("btnBuy/BuyPrice: 2000", Printed());
		Run("tap btnBuy", "wait 0.3");
		Assert.Contains("txtDescription: Do you want to buy this item for 2000 coins", Printed());
		// The back key cancels the purchase question: My Stuff stays open and the 5000 coins are
		// untouched.
		Run("key escape", "wait 0.3");
		Assert.NotNull(GameObject.Find("MyStuff(Clone)"));
		Assert.Equal(5000, Controller.userInfo.Coins);

		Run("tap btnBuy", "wait 0.3", "tap btnYes", "wait 0.3");
		Product hat = Controller.products.hatProducts[1];
		// 5000 - 2000 = 3000; the bought hat becomes owned and selected at once, and the second
		// horse then costs another 2000, leaving 1000.
		Assert.Equal(3000, Controller.userInfo.Coins);
		Assert.Contains(hat, Controller.userInfo.hatProductsOwned);
		Assert.Same(hat, Controller.userInfo.SelectedHat);
		Assert.True(GameObject.Find("Selected") != null);
		Run("tap btnHorse", "wait 0.3", "tap btnNext", "wait 0.6", "tap btnBuy", "wait 0.3", "tap btnYes", "wait 0.3");
		Assert.Equal(1000, Controller.userInfo.Coins);

		// Leaving for Home puts the selection on the menu rider: a hat02 copy under the head's hat
		// placeholder and the horse02 texture on the horse material.
		Run("tap btnHome", "wait 0.3");
		Assert.NotNull(GameObject.Find("Home(Clone)"));
		Assert.NotNull(GameObject.Find("Rider/Bip001 Head/HatPH/hat02(Clone)"));
		Assert.Equal("horse02", CharacterReference.characterReference.miscPos.horseMat.mainTexture.name);
	}

	[Fact]
	public void AnItemTooDearOffersTheShop()
	{
		OpenMyStuff(100);
		Run("tap btnCharacter", "wait 0.3", "tap btnNext", "wait 0.6", "tap btnBuy", "wait 0.3");
		// 100 coins are too few, so the not-enough question shows; Yes opens the shop and the
		// balance stays 100.
		Assert.Contains("txtTitle: NOT ENOUGHT", Printed());
		Run("tap btnYes", "wait 0.3");
		Assert.NotNull(GameObject.Find("Shop(Clone)"));
		Assert.Equal(100, Controller.userInfo.Coins);
	}

	[Fact]
	public void TabsRebuildTheRowAndNextPrevStopAtItsEnds()
	{
		OpenMyStuff(0);
		Run("tap btnHorse", "wait 0.3");
		Assert.True(GameObject.Find("HorseButtons") != null);
		// Prev is hidden on the first item; after four Next taps Next is hidden on the last, so
		// the horse row holds five items.
		Assert.False(GameObject.Find("btnPrev") != null);
		for (int i = 0; i < 4; i++) Run("tap btnNext", "wait 0.6");
		Assert.False(GameObject.Find("btnNext") != null);
		// 4 × -175 = -700; one Prev gives -525, three steps in, where the preview horse is
		// horse04.
		Assert.Equal(-700, GameObject.Find("ProductPH").transform.position.x);
		Run("tap btnPrev", "wait 0.6");
		Assert.Equal(-525, GameObject.Find("ProductPH").transform.position.x);
		Assert.Equal("horse04", GameObject.Find("MyStuff(Clone)").GetComponent<MyStuff>().misCharPos.horseMat.mainTexture.name);

		// After switching tabs and tapping the first item of the rebuilt row, the row sits at 0.
		Run("tap btnCharacter", "wait 0.3", "tap ProductComponent(Clone)", "wait 0.6");
		Assert.Equal(0, GameObject.Find("ProductPH").transform.position.x);
		Run("tap btnCharMask", "wait 0.3");
		Assert.True(GameObject.Find("CharacterButtons") != null);
		// The mask tab puts the first mask, mask01, on the preview rider.
		Assert.Equal("mask01", GameObject.Find("PreviewRider/MaskPH").transform.Find("mask01(Clone)").name.Replace("(Clone)", ""));
	}
}

public class PopUpTests : SceneTest
{
	[Fact]
	public void TheBackKeyOnHomeAsksAndYesQuits()
	{
		Start();
		// The back key on Home asks before quitting; No leaves the quit flag unset, while Yes sets
		// it.
		Run("wait 1", "key escape", "wait 0.3");
		Assert.Contains("txtTitle: Wanna Go?", Printed());
		Run("tap btnNo", "wait 0.3");
		Assert.False(Engine.quitRequested);
		Run("key escape", "wait 0.3", "tap btnYes", "wait 0.3");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void TheGenericPopUpRunsTheActionOfItsForm()
	{
		Start();
		Run("wait 1");
		string ran = "";
		// The form that takes a number writes it into the description, here 300 coins.
		ScreenManager.instance.OpenPopUp("txtPurchase", "txtPurchaseDes", 300, () => ran += "yes", () => ran += "no");
		Assert.Contains("txtDescription: Do you want to buy this item for 300 coins", Printed());
		Run("tap btnNo", "wait 0.3");
		ScreenManager.instance.OpenPopUp("txtError", "txtErrorDes", () => ran += "yes", () => ran += "no");
		// The form with two actions shows both buttons, while the one-action form hides them and
		// answers through btnOk.
		Assert.True(GameObject.Find("TwoButtons") != null);
		Run("tap btnYes", "wait 0.3");
		ScreenManager.instance.OpenPopUp("txtPost", "txtPostDes", () => ran += "ok");
		Assert.False(GameObject.Find("TwoButtons") != null);
		Run("tap btnOk", "wait 0.3");
		// The actions run in the order tapped: No, then Yes, then Ok.
		Assert.Equal("noyesok", ran);
		// Once the last popup closes, no popup is in front.
		Assert.False(Controller.isPopUpFront);
	}

	[Fact]
	public void TheCrossPromoYesOpensTheStorePage()
	{
		Start();
		Run("wait 1");
		HomeScreen home = GameObject.Find("Home(Clone)").GetComponent<HomeScreen>();
		// Binds the home screen's handler by its name, so Yes runs the same method the home screen
		// uses.
		Action yes = (Action)Delegate.CreateDelegate(typeof(Action), home, "OpenMathUp");
		ScreenManager.instance.OpenMathUpPopUp("txtMathUpTitle", "txtMathUpDes", yes, null, null);
		Run("wait 0.1");
		Assert.Contains("MathUpPopUp(Clone)/txtTitle: MundoHongo", Printed());
		Run("tap btnYes", "wait 0.3");
		// Yes passes the store page address to Application.OpenURL, which prints it, and closes
		// the popup.
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.examplestudio.MundoHongo", Printed());
		Assert.Null(GameObject.Find("MathUpPopUp(Clone)"));
	}

	[Fact]
	public void TheGiftPopUpCollectsOnce()
	{
		Start();
		Run("wait 1");
		int collected = 0;
		ScreenManager.instance.OpenGiftPopUp("coins", () => collected++, "500");
		Assert.Contains("txtCoinDes: You won 500 coins", Printed());
		Run("tap btnCollect", "wait 0.3");
		// A single Collect runs the callback once and closes the gift popup.
		Assert.Equal(1, collected);
		Assert.Null(GameObject.Find("GiftPopUp(Clone)"));
	}
}
