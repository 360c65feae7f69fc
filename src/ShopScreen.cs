/// <summary>
/// Shop screen: Reset fills localized texts, shows the user's coins, binds each Button's
/// onTapAction and subscribes EasyTouch taps, which are forwarded to Button.OnTap. A purchase opens
/// the loader and subscribes to Google IAB result events. Success swaps to consume events and
/// consumes the product; each failure closes the loader and unsubscribes. Consume success credits
/// the pack through SetCoins (15000, 35000 or 120000) or sets hasAdsPurchase and hides the banner,
/// then refreshes the coin text. Home, Escape or My Stuff unsubscribes taps before leaving.
/// </summary>
public class ShopScreen : UnityEngine.MonoBehaviour {
	public Button btnSmallCoins;
	public Button btnMediumCoins;
	public Button btnLargeCoins;
	public Button btnNoAds;
	public Button btnMyStuff;
	public Button btnHome;
	
	public tk2dTextMesh txtUserCoins;
	public tk2dTextMesh txtUserCoinS;

	
	private Button _btn;

	public UnityEngine.AudioClip audio;

	private int bannerTime;

	public tk2dTextMesh[] screenTexts;


	public void Reset(){
		Language.instance.GetText(screenTexts);
		Suscribe();
		GameController.instance.LogEvent("Shop || User Coins: ["+GameController.instance.userInfo.Coins+"]");
		ShowUserCoins();
		btnSmallCoins.onTapAction=BuySmall;
		btnNoAds.onTapAction=BuyNoAds;
		btnMediumCoins.onTapAction=BuyMedium;
		btnLargeCoins.onTapAction=BuyLarge;
		btnHome.onTapAction=GoHome;
		btnMyStuff.onTapAction=GoMyStuff;
		GameController.instance.ShowBanner();

	}

	private void ShowUserCoins(){
		txtUserCoins.text=GameController.instance.userInfo.Coins.ToString();
		txtUserCoinS.text=GameController.instance.userInfo.Coins.ToString();

		txtUserCoins.Commit();
		txtUserCoinS.Commit();

	}

	private void Suscribe(){
		EasyTouch.On_SimpleTap+=HandleOn_SimpleTapShop;
	}

	private void UnSuscribe(){
		EasyTouch.On_SimpleTap-=HandleOn_SimpleTapShop;
	}

	private void HandleOn_SimpleTapShop(Gesture gesture){
		
		
		if(gesture.pickObject==null){return;}
		
		
		_btn=gesture.pickObject.GetComponent<Button>();
		
		if(_btn==null){return;}
		_btn.OnTap();

	}

	private void Update(){
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)){
			GoHome();
			SoundManager.instance.PlaySound(audio);
		}

	}



	private void GoHome(){
		UnSuscribe();
		ScreenManager.instance.GoHome(gameObject);
		GameController.instance.Hidebanner(true);
	}

	private void GoMyStuff(){
		UnSuscribe();
		ScreenManager.instance.GoToMyStuff(gameObject);
	}

	private void BuySmall(){
		InitPurchase("horserider.smallcoins");
	}

	private void BuyMedium(){
		InitPurchase("horserider.mediumcoins");
	}

	private void BuyLarge(){
		InitPurchase("horserider.largecoins");
	}

	private void BuyNoAds(){
		InitPurchase("horserider.noads");
	}


	private void InitPurchase(string productId){
		GameController.instance.LogEvent("UserInitiPurchase: ["+productId+"]");
		ScreenManager.instance.OpenLoader();

		GoogleIABManager.purchaseFailedEvent+=PurchaseFailed;
		GoogleIABManager.purchaseSucceededEvent+=PurchaseSucces;
		
		UnityEngine.Debug.Log("comprando algo");
		GoogleIAB.purchaseProduct(productId);
	}

	void PurchaseFailed(string error){
		GameController.instance.LogEvent("PurchaseError: ["+error+"]");
		UnityEngine.Debug.Log("error");
		ScreenManager.instance.CloseLoader();

		GoogleIABManager.purchaseFailedEvent-=PurchaseFailed;
		GoogleIABManager.purchaseSucceededEvent-=PurchaseSucces;
		UnityEngine.Debug.Log(error);
	}

	void PurchaseSucces(GooglePurchase gPurchase){
		GameController.instance.LogEvent("PurchaseSuccess: ["+gPurchase.productId+"]");
		GoogleIABManager.purchaseFailedEvent-=PurchaseFailed;
		GoogleIABManager.purchaseSucceededEvent-=PurchaseSucces;

		GoogleIABManager.consumePurchaseFailedEvent+=ConsumeFailed;
		GoogleIABManager.consumePurchaseSucceededEvent+=ConsumeSuccess;
		GoogleIAB.consumeProduct(gPurchase.productId);
	}


	void ConsumeFailed(string error){
		GameController.instance.LogEvent("ConsumeFailed: ["+error+"]");
		ScreenManager.instance.CloseLoader();
		GoogleIABManager.consumePurchaseFailedEvent-=ConsumeFailed;
		GoogleIABManager.consumePurchaseSucceededEvent-=ConsumeSuccess;
		UnityEngine.Debug.Log(error);
	}

	void ConsumeSuccess(GooglePurchase gPurchase){
		GameController.instance.LogEvent("Shop@ConsumeSuccess: ["+gPurchase.productId+"]");
		ScreenManager.instance.CloseLoader();
		GoogleIABManager.consumePurchaseFailedEvent-=ConsumeFailed;
		GoogleIABManager.consumePurchaseSucceededEvent-=ConsumeSuccess;

		if(gPurchase.productId=="horserider.smallcoins"){
			GameController.instance.userInfo.SetCoins(15000);
		}else if(gPurchase.productId=="horserider.mediumcoins"){
			GameController.instance.userInfo.SetCoins(35000);
		}else if(gPurchase.productId=="horserider.largecoins"){
			GameController.instance.userInfo.SetCoins(120000);
		}else if(gPurchase.productId=="horserider.noads"){
			GameController.instance.HideBanner();
			GameController.instance.userInfo.hasAdsPurchase=true;
		}

		GameController.instance.LogEvent("AfterBuy User has: ["+GameController.instance.userInfo.Coins+"]");

		ShowUserCoins();
	}


}
