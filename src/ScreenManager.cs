/*
 * Drives screen navigation by loading screen prefabs from Resources and parenting each under this
 * singleton. It then calls the new screen's own setup method. Most moves destroy the screen being
 * left first. The star screen only deactivates the in-game screen, so ReturnToGameplay can
 * reactivate and reuse it. Pop-ups and the loader leave the current screen in place and raise
 * GameController's isPopUpFront or isLoaderFront flags, which the pop-ups are left to clear. The
 * gameplay camera is switched off for the summary screen and back on when entering gameplay or
 * home.
 */
using UnityEngine;
using System;

public class ScreenManager : MonoBehaviour {
	public static ScreenManager instance;
	public Camera gameplayCamera;

	public bool isLoaderFront;
	public bool isPopUpFront;

	public AudioClip 	 loaderAudio;

	public GameObject Loader;




	/// <summary>
	/// Set in Awake so other components can reach the manager through instance from their Start
	/// onward.
	/// </summary>
	private void Awake(){
		instance=this;
	}
	
	/// <summary>
	/// The first screen shown is Home, created here through Init.
	/// </summary>
	private void Start(){	Init(); }
	public void Init(){	GoHomeinit(); }


	private void GoHomeinit(){
		GameObject screen=ReturnScreenPrefab("Screens/Home");
		HomeScreen hs=screen.GetComponent<HomeScreen>();
		hs.Reset();
		
	}

	public void GoToSummaryScreen(bool pictureTaken,int coins,int meters,int deadMeters, GameObject IngameScreen){
		SummaryData summaryData=new SummaryData();
		summaryData.coins=coins;
		summaryData.deadMeters=deadMeters;
		summaryData.meters=meters;
		summaryData.isPictureTaken=pictureTaken;
		// The in-game screen is destroyed here, so a later gameplay start must build a fresh one
		// through GoToGameplay.
		gameplayCamera.enabled=false;
		UnityEngine.Object.Destroy(IngameScreen);
		
		
		GameObject screen=ReturnScreenPrefab("Screens/Summary");
		SummaryScreen sm=screen.GetComponent<SummaryScreen>();
		sm.FillScreen(summaryData);
	}

	public void GoToGameplay(GameObject objToHide){
		UnityEngine.Object.Destroy(objToHide);
		gameplayCamera.enabled=true;

		GameObject screen=ReturnScreenPrefab("Screens/Ingame");
		InGameManager inG=screen.GetComponent<InGameManager>();
		inG.ResetScreen();
	}

	public void ReturnToGameplay(GameObject objectToHide,InGameManager inG){

		UnityEngine.Object.Destroy(objectToHide);
		// Reuses the in-game screen hidden by GoToStarScreen rather than building a new one.
		// ResetVars and slow motion run before the game is marked started again.
		inG.gameObject.SetActive(true);
		inG.ResetVars();
		GameController.instance.EnableSlowMo();
		gameplayCamera.enabled=true;
		GameController.instance.isGameStarted=true;

	}

	public void GoHome(GameObject objToHide){
		// A null objToHide is allowed, and then only the Home screen is created.
		if(objToHide!=null){
			UnityEngine.Object.Destroy(objToHide);
		}

		gameplayCamera.enabled=true;
		
		GameObject screen=ReturnScreenPrefab("Screens/Home");
		HomeScreen hs=screen.GetComponent<HomeScreen>();
		hs.Reset();
	}

	public void GoShop(GameObject screenToHide){

		UnityEngine.Object.Destroy(screenToHide);

		GameObject screen=ReturnScreenPrefab("Screens/Shop");
		ShopScreen ss=screen.GetComponent<ShopScreen>();
		ss.Reset();
	}


	public void OpenSettings(InGameManager inGameManager){
		// Sets the flag on GameController, not the isPopUpFront field of this class.
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/SetingsPopUp");
		SettingsScreen sm=screen.GetComponent<SettingsScreen>();
		sm.ResetScreen(inGameManager);
	}

	public void OpenPopUp(string titleKey,string descriptionKey,int qtyOfProduct, Action yesAction,Action noAction){
		
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/GenericPopUp");
		GenericPopUpScreen sm=screen.GetComponent<GenericPopUpScreen>();
		sm.ResetScreen();
		sm.FillpopUp(titleKey,descriptionKey,qtyOfProduct,yesAction,noAction);

	}
	public void OpenPopUp(string titleKey,string descriptionKey, Action yesAction,Action noAction){
		
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/GenericPopUp");
		GenericPopUpScreen sm=screen.GetComponent<GenericPopUpScreen>();
		sm.ResetScreen();
		sm.FillpopUp(titleKey,descriptionKey,yesAction,noAction);

	}
	public void OpenPopUp(string titleKey,string descriptionKey,Action okAction){
		
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/GenericPopUp");
		GenericPopUpScreen sm=screen.GetComponent<GenericPopUpScreen>();
		sm.ResetScreen();
		sm.FillpopUp(titleKey,descriptionKey,okAction);
	}

	public void OpenMathUpPopUp(string titleKey,string descriptionKey,Action yesAction,Action noAction,Action dontShow){
		
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/MathUpPopUp");
		MathUpPopUp sm=screen.GetComponent<MathUpPopUp>();
		// Unlike the generic pop-up, no ResetScreen call is made before filling.
		sm.FillpopUp(titleKey,descriptionKey,yesAction,noAction);
	}


	public void GoToStarScreen(bool pictureTaken,int coins,int meters,int deadMeters,GameObject IngameScreen){


		InGameData inGameData=new InGameData();
		inGameData.coins=coins;
		inGameData.meters=meters;
		inGameData.deadMeters=deadMeters;
		inGameData.isPictureTaken=pictureTaken;
		
		
		InGameManager inG=IngameScreen.GetComponent<InGameManager>();
		// Hidden, not destroyed, so the star screen can hand it back through ReturnToGameplay.
		inG.gameObject.SetActive(false);

		GameObject screen=ReturnScreenPrefab("Screens/StarScreen");
		StarScreen sm=screen.GetComponent<StarScreen>();
		sm.Reset(inGameData,inG);
	}

	public void OpenGiftPopUp(string giftId,System.Action recollectAction,string productId,bool bla){

		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/GiftPopUp");
		GiftPopUp sm=screen.GetComponent<GiftPopUp>();
		sm.Reset(giftId);
		sm.FillSpecial(recollectAction,productId);
	}

	public void OpenGiftPopUp(string giftId,System.Action recollectAction,string coinReward){
		
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/GiftPopUp");
		GiftPopUp sm=screen.GetComponent<GiftPopUp>();
		sm.Reset(giftId);
		sm.FillCoins(recollectAction,coinReward);
	}
	public void OpenGiftPopUp(string giftId,System.Action recollectAction,bool isDinamite,bool isTnt){
		
		GameController.instance.isPopUpFront=true;
		GameObject screen=ReturnScreenPrefab("Screens/GiftPopUp");
		GiftPopUp sm=screen.GetComponent<GiftPopUp>();
		sm.Reset(giftId);

		// The TNT fill is chosen whenever isDinamite is false.
		if(isDinamite){
			sm.FillDynamite(recollectAction);
		}else{
			sm.FillTnT(recollectAction);
		}
	}

	public void OpenTutorial(bool returnPause){
		GameObject screen=ReturnScreenPrefab("Screens/TutorialPopUp");
		TutorialPopUp sm=screen.GetComponent<TutorialPopUp>();
		sm.Reset(returnPause);

	}

	public void GoToMyStuff(GameObject objToHide){

		UnityEngine.Object.Destroy(objToHide);

		GameObject screen=ReturnScreenPrefab("Screens/MyStuff");
		MyStuff ss=screen.GetComponent<MyStuff>();
		ss.Reset();
	}

	public void OpenLoader(){
		SoundManager.instance.PlaySound(loaderAudio);
		GameController.instance.isLoaderFront=true;
		GameObject lo=ReturnScreenPrefab("Screens/Loader");
		// Kept so CloseLoader can destroy this instance. Opening twice replaces the reference and
		// leaves the earlier loader alive.
		Loader=lo;
	}
	public void CloseLoader(){
		SoundManager.instance.PlaySound(loaderAudio);
		GameController.instance.isLoaderFront=false;
		// With no loader open, closing still plays the sound and clears the flag.
		if(Loader!=null){
			UnityEngine.Object.Destroy(Loader);
		}


	}

	public GameObject ReturnScreenPrefab(string path){
		
		GameObject prefab=(GameObject)Resources.Load(path);
		GameObject screen=(GameObject)Instantiate(prefab);
		// Every screen is parented under this manager's transform.
		screen.transform.parent=this.transform;

		if(screen==null){throw new Exception("Pantalla no encontrada");}
		return screen;
	}



	

}
