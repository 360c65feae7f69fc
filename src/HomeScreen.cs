/*
 * Drives the home screen. Start translates its texts, hooks language changes and binds each
 * button's tap action. Reset, run on each return home, subscribes to screen taps, plays the intro
 * music and animation, and shows the login bonus marker only until the user has logged in. Taps
 * reach Button components through OnTap, and leaving for the game, shop or my-stuff screens
 * unsubscribes first. On resume it asks the engagement plugin for pending rewards and turns a
 * reward into coins plus a gift pop-up.
 */
using UnityEngine;

public class HomeScreen : MonoBehaviour {

	private Button _btn;

	private ScreenManager screenManager;

	public AudioClip audio;
	public AudioClip audioIntro;

	public Button btnTapToStart;
	public Button btnShop;
	public Button btnMyStuff;
	public Button btnOptions;
	public Button btnTwitter;
	public Button btnClickTag;

	public GameObject twitterCash;

	public tk2dTextMesh[] screenTexts;


	void Start() {
		GameController.instance.Hidebanner(true);
		SetLang();
		// Unhooked in OnDestroy, so the static event does not keep calling a destroyed screen.
		GameController.ChangeLang += SetLang;

		GoogleAnalytics.instance.LogScreen("HorseRiderSarted");

		screenManager = ScreenManager.instance;


		btnTapToStart.onTapAction = StartGame;
		btnShop.onTapAction = GoShop;
		btnOptions.onTapAction = GoOptions;
		btnTwitter.onTapAction = GoTwitter;
		btnMyStuff.onTapAction = GoToMyStuff;
		btnClickTag.onTapAction = ClickTag;
	}

	void OpenMathUp(){

		GoogleAnalytics.instance.LogScreen("YesMundoHongo!");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.MundoHongo");
	}

	void NoMathUp(){
		GoogleAnalytics.instance.LogScreen("NoMundoHongo!");
	}

	void  SetLang ()
	{
		Language.instance.GetText(screenTexts);
	}

	void  OnDestroy ()
	{
		GameController.ChangeLang -= SetLang;
		AppEngagePluginManager.nGageRewardEvent -= HandlenGageRewardEvent;
	}

	public void Reset () {
		SuscribeEvents();
		GameController.instance.LogEvent("UserWentHome");

		SoundManager.instance.PlayMusic(audioIntro);

		animation.Play("HomeIn");
		
		// twitterCash stays shown only while LoggedWithTwitter is false, that is, until
		// LoginCallback sets it.
		twitterCash.SetActive(!GameController.instance.userInfo.LoggedWithTwitter);
	} 

	public void SuscribeEvents(){
		EasyTouch.On_SimpleTap += OnTap;
	}
	public void UnsuscribeEvents(){
		EasyTouch.On_SimpleTap -= OnTap;
	}

	void OnTap(Gesture gesture){
		if(gesture.pickObject == null) return;

			_btn = gesture.pickObject.GetComponent<Button>();
		if(_btn == null) return;
			_btn.OnTap();
	}

	
	void StartGame(){
		UnsuscribeEvents();
		animation.Play("HomeOut");
		// The switch to gameplay is not made here; it waits for AnimationEnded.
		GameController.instance.PrepareGame();
	}

	public void AnimationEnded () {
		ScreenManager.instance.GoToGameplay(this.gameObject);
	} 

	void GoOptions () {
		ScreenManager.instance.OpenSettings( null);
	} 

	void OnApplicationPause(bool pauseStatus) // called when the game is paused/resumed
	{
		if (!pauseStatus) // resume
		{
			// Removed first so repeated resumes keep one subscription.
			AppEngagePluginManager.nGageRewardEvent -= HandlenGageRewardEvent;
			AppEngagePluginManager.nGageRewardEvent += HandlenGageRewardEvent;
			AppEngagePlugin.getPendingRewards();
			Debug.Log("OnApplicationPause");
		}
	}

	void HandlenGageRewardEvent(int reward, string token){
		Debug.Log("ALALALALAL : " +reward);
		// The handler removes itself, so each resume leads to at most one reward being handled.
		AppEngagePluginManager.nGageRewardEvent -= HandlenGageRewardEvent;
		GameController.instance.userInfo.SetCoins(reward);
		// The amount goes through SetCoins before the pop-up shows it, and the pop-up gets no
		// callback.
		ScreenManager.instance.OpenGiftPopUp("coins", null, reward.ToString());
	}

	void ClickTag () {
		if(UnityAds.canShow()){
			GameController.instance.LogEvent("Click Video AppLifier");
			UnityAds.show("YOUR_UNITY_ADS_ZONE_ID");
		}
	} 

	void GoTwitter () {
		GameController.instance.LogEvent("Loggin on FB Homescreen");
		ScreenManager.instance.OpenLoader();
		GameController.instance.FbPlugin.LoginWithBothPermissions(LoginCallback);

	} 

	void LoginCallback(bool isSucceed){
		GameController.instance.LogEvent("Logged: ["+isSucceed+"]");
		ScreenManager.instance.CloseLoader();
		 if(isSucceed){
			// The 5000-coin bonus is granted only on the first successful login; later logins only
			// hide the button.
			if(!GameController.instance.userInfo.LoggedWithTwitter){
				GameController.instance.AddCoinsToUser(5000);
				GameController.instance.userInfo.LoggedWithTwitter = true;

			}
			this.btnTwitter.gameObject.SetActive(false);
		}
	}

	void Update () {
		// The back key is ignored while a loader or pop-up is in front. Otherwise it opens the
		// exit confirmation with Application.Quit as its accept action.
		if(GameController.instance.isLoaderFront || GameController.instance.isPopUpFront) return;
		if (Input.GetKeyDown(KeyCode.Escape)){
			screenManager.OpenPopUp("txtExit", "txtExitDes", 0, Application.Quit, null);
		}
	} 



	void GoShop () {
		UnsuscribeEvents();
		GameController.instance.Hidebanner(false);
		ScreenManager.instance.GoShop(this.gameObject);

	} 

	void GoToMyStuff () {
		UnsuscribeEvents();
		GameController.instance.Hidebanner(false);
		ScreenManager.instance.GoToMyStuff(this.gameObject);
	} 


}
