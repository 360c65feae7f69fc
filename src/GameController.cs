/*
 * Central singleton controller for a horse-riding game. Awake sets a slowed baseline time scale,
 * restores the player's saved state and prepares ads. Start begins social login and calls
 * ResetGame, which tears down the previous run and builds a fresh character and first tile.
 * PrepareGame then plays the intro, and StartGame begins the ride. BulletTime switches between the
 * 0.9 baseline and a slow-motion scale, and player data in UserInfo is written tag by tag to one
 * encrypted save file on pause or quit and read back in Awake.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameController : MonoBehaviour 
{
	/// <summary>
	/// Divisor for slow motion: time scale, fixed step and maximum step are all divided by it, so
	/// with the 0.9 baseline the slow scale is 0.9 / 7, about 0.129.
	/// </summary>
	public const int BULLET_TIME_FACTOR = 7;
	public static GameController instance;
	/// <summary>
	/// Slow-motion time scale, computed once in Awake after the baseline is set; BulletTime
	/// compares Time.timeScale against it to tell which mode is active.
	/// </summary>
	private float newTimeScale;
	
	public ScreenShot screenShot;
	public LayerManager lManager;
	
	public Transform initialCharacterPos;
	
	public GameObject BanditCharacter;
	public GameObject riderHead;
	public TouchOrbitLite orbit;
	public GameObject tntPrefab;
	public GameObject dynamitePrefab;
	private bool gameIsStarted;
	/// <summary>
	/// Baseline fixed step cached after the 0.9 scaling, so DisableSlowMo can restore it exactly
	/// instead of multiplying back by the factor.
	/// </summary>
	private float fixedDelta;
	public float maximumDelta;
	private Transform initCameraTrans;
	
	/// <summary>
	/// Raised at the start of every ResetGame, before the old run's objects are removed.
	/// </summary>
	public static event Action ResetGameEvent;
	public static event Action ChangeLang;
	
	public UserInfo userInfo;
	
	public Products products;
	
	public AudioClip audioIntroHorse;
	
	public bool isGameStarted
	{
		set
		{
			gameIsStarted = value;
		}
		get
		{
			return gameIsStarted;
		}
	}
	
	/// <summary>
	/// Dynamite and TNT spawned during a run; ResetGame destroys all of them and empties the list.
	/// </summary>
	private List<GameObject> objtoDestroy = new List<GameObject>();
	
	public FacebookPlugin FbPlugin = new FacebookPlugin();
	
	public bool isLoaderFront;
	
	public bool isPopUpFront;
	
	public bool pause;
	
	public int countForReview;
	
	public int countForAd;

	public int adTurn;
	
	public int cpPop;

	public int toFacebookPost;

	public GameObject mtrl;

	/// <summary>
	/// A second instance destroys its own GameObject and returns before touching any time settings,
	/// so the scaling below is applied once. The fixed and maximum steps are scaled by the same 0.9
	/// as the time scale, keeping physics steps in proportion to game time. For example, a 0.02
	/// fixed step becomes 0.018.
	/// </summary>
	public void Awake()
	{
	    if(instance == null)
	    {
	    	instance = this;
	    }
	    else
	    {
	    	GameObject.Destroy(this.gameObject);
	    	return;
	    }
		Application.targetFrameRate = 60;
		Time.timeScale = 0.9f;
		Time.fixedDeltaTime *= 0.9f;
		Time.maximumDeltaTime *= 0.9f;
	    
	    fixedDelta = Time.fixedDeltaTime;
	    maximumDelta = Time.maximumDeltaTime;
	    
	    screenShot = new ScreenShot();
	    lManager = new LayerManager();
	    
	    // UserInfo and Products must exist before LoadData, which writes into the first and looks
	    // up ids in the second.
	    products = new Products();
	    userInfo = new UserInfo();
		
		LoadData();
		
	    AppLift.AppBrain.Init();
		VungleAndroid.init("VUNGLE_APP_ID");
		initCameraTrans = orbit.gameObject.transform;
		newTimeScale = Time.timeScale / BULLET_TIME_FACTOR;
		// The banner is requested after LoadData, so a restored ad purchase already suppresses it.
		AdMobAdvertising = new AdmobAdvertising();
		CreateBanner();
	}
	
	/// <summary>
	/// Runs when the social plugin finishes initialising: it closes the loader opened in Start,
	/// then continues with GoFB.
	/// </summary>
	private void initCallback(bool cool)
	{
		ScreenManager.instance.CloseLoader();
		GoFB();
	}
	
	/// <summary>
	/// Only an already logged-in session triggers the permission request. The loader stays open
	/// until LoginCallback, which closes it whether or not the login succeeded.
	/// </summary>
	void GoFB()
	{
		
		if(FbPlugin.IsLoggedIn())
		{
			ScreenManager.instance.OpenLoader();
			instance.FbPlugin.LoginWithBothPermissions(LoginCallback);
		}
		
	}
	
	void LoginCallback(bool isSucceed)
	{
		ScreenManager.instance.CloseLoader();
	}
	
	private Advertising AdMobAdvertising;
	
	public void ChangeLanguage()
	{
		ChangeLang();
	}
	
	void Start()
	{
		// The loader opened here is closed by initCallback once plugin initialisation completes.
		ScreenManager.instance.OpenLoader();
		FbPlugin.Init(initCallback);
		ResetGame();	
	}
	
	public void LogEvent(string eventName)
	{
		GoogleAnalytics.instance.LogScreen(eventName);
	}

	public Texture2D DisplayPic()
	{
		Texture2D texture = screenShot.GetPic();
		if(texture == null)
		{
			Debug.Log("No Pic Founded");
			return null;
		}
		return texture;
		
	}
	
	/// <summary>
	/// Intro phase before the ride: it plays the camera, rider and horse intro animations and swaps
	/// menu music for in-game music. StartGame is the follow-up step.
	/// </summary>
	public void PrepareGame()
	{
		LogEvent("Start a Ride");
		orbit.gameObject.animation.Play("CameraInit");
		SoundManager.instance.PlaySound(audioIntroHorse);
		CharacterReference.characterReference.characterGo.animation.CrossFade("Intro");
		CharacterReference.characterReference.horseGo.animation.Play("Intro");
		SoundManager.instance.musicAudioSource.Stop();
		SoundManager.instance.PlayInGameMusic();
	}
	
	public void StartGame()
	{
		// The character's events are subscribed here and unsubscribed in ResetGame, so each run
		// pairs one subscribe with one unsubscribe.
		CharacterReference.characterReference.SuscribeEvents();
		pause = false;
		CharacterReference.characterReference.characterGo.animation.CrossFade("Ride");
		CharacterReference.characterReference.horseGo.animation.CrossFade("Ride");
		instance.orbit.RePos();
		TileManager.instance.Init();
		isGameStarted = true;
		RequestInterstitial();
		// HasTutorial is set before the tutorial opens, so the tutorial appears only once per save
		// data. The game stays paused while it is shown, even though pause was just cleared above.
		if(!userInfo.HasTutorial)
		{
			userInfo.HasTutorial = true;
			ScreenManager.instance.OpenTutorial(true);
			pause = true;
		}
	}
	
	public void ResetStatistics()
	{
		Recollectable.instance.Reset();
		InGameMetrics.instance.Reset();
	}
	
	public void ResetGame()
	{
		isGameStarted = false;
	
		if(ResetGameEvent!=null)
		{
			ResetGameEvent();
		}
		
		// Spawned explosives are removed first, so none survive into the new run.
		if(objtoDestroy.Count > 0)
		{
			foreach (GameObject item in objtoDestroy) 
			{
				GameObject.Destroy(item);
			}
			objtoDestroy.Clear();
		}
		
		// The old character unsubscribes before being destroyed. The parent of its transform is
		// destroyed as well, which removes the whole instantiated rig.
		if(CharacterReference.characterReference != null)
		{
			CharacterReference.characterReference.UnsuscribeEevents();
			GameObject.Destroy(CharacterReference.characterReference.characterGo);
			GameObject.Destroy(CharacterReference.characterReference.transform.parent.gameObject);
		}
		
		// Fixed starting pose of the orbit camera for every new run.
		orbit.gameObject.transform.position = new Vector3(-1.730994f, -2.940014f, -368.2174f);
		Vector3 orbitRot = new Vector3(12.47705f, 345.7765f, 0);
		orbit.gameObject.transform.eulerAngles = orbitRot;
		
		// Leaves slow motion and disables the camera orbit in case the previous run ended inside
		// bullet time.
		BulletTime(false);
		ParticleManager.instance.SendToPool();
		Probability.instance.SetInitCurrency();
		// GetCharacter already registers the new character in CharacterReference; the assignment
		// stores the same object. Metrics are reset after GetCharacter has set their new targets.
		CharacterReference.characterReference = GetCharacter();
		Recollectable.instance.Reset();
		InGameMetrics.instance.Reset();
		DiffController.instance.SetCharacter(CharacterReference.characterReference);
		// All tiles go back to the pool before the first tile of the new run is created.
		TileManager.instance.SendAllToPool();
		TileManager.instance.CreateTile();
	}
	
	/// <summary>
	/// Instantiates the character prefab and finds its Character component in the children. It then
	/// points the orbit camera and metrics at the new rig and caches the head that SetDynamite and
	/// SetTnt use for placement.
	/// </summary>
	public Character GetCharacter()
	{
		GameObject char_ = (GameObject)GameObject.Instantiate(BanditCharacter);
		
		Character characterRef = char_.GetComponentInChildren<Character>();
		CharacterReference.SetCharacter(characterRef);
		orbit.SetTarget(CharacterReference.characterReference.cameraGo.transform);
		InGameMetrics.instance.SetTargets(CharacterReference.characterReference.cameraGo.transform, CharacterReference.characterReference.pjShadowPos.transform);
		riderHead = CharacterReference.characterReference.characterHead;
		return characterRef;
	}
	
	
	public void SetDynamite()
	{
		GameObject dyna = (GameObject)GameObject.Instantiate(dynamitePrefab);
		// Placed at the rider's current x and z at a fixed height of -1, and tracked so ResetGame
		// can destroy it.
		dyna.transform.position = new Vector3(riderHead.transform.position.x,-1,riderHead.transform.position.z);
		objtoDestroy.Add(dyna);
	}
	
	public void SetTnt()
	{
		GameObject dyna = (GameObject)GameObject.Instantiate(tntPrefab);
		dyna.transform.position = new Vector3(riderHead.transform.position.x,-1,riderHead.transform.position.z);
		objtoDestroy.Add(dyna);
	}
	
	/// <summary>
	/// The equality checks make repeated calls harmless. Enabling divides time values only while
	/// the scale is exactly the 0.9 baseline, and disabling restores only while it equals the slow
	/// scale, so the steps are never divided twice.
	/// </summary>
	public void BulletTime(bool enabled)
	{
		if(enabled)
			CameraBehaviour.instance.EnableOrbit();
		else
			CameraBehaviour.instance.DisableOrbit();
		
		if(enabled && Time.timeScale == 0.9f)
			EnableSlowMo();
		else if(enabled== false && Time.timeScale == newTimeScale)
			DisableSlowMo();
	}
	
	public void AddCoinsToUser(int qty)
	{
		userInfo.SetCoins(qty);
	}
	
	public void EnableSlowMo()
	{
		Time.timeScale = newTimeScale;
		// The steps are divided rather than set, so they start from the 0.9 baseline: for example,
		// 0.018 / 7 is about 0.0026.
		Time.fixedDeltaTime /= BULLET_TIME_FACTOR;
		Time.maximumDeltaTime /= BULLET_TIME_FACTOR;
	}
	
	public void DisableSlowMo()
	{
		// Restores the cached baseline values instead of multiplying by the factor, which keeps
		// them exact after any number of toggles.
		Time.timeScale = 0.9f;
		Time.fixedDeltaTime = fixedDelta;
		Time.maximumDeltaTime = maximumDelta;
	}
	
	/// <summary>
	/// Every ad method below returns early once the player has bought ad removal.
	/// </summary>
	public void CreateBanner()
	{
		if(userInfo.hasAdsPurchase)
			return;
		AdMobAdvertising.RequestABanner();
	}

	public void ShowBanner()
	{
		if(userInfo.hasAdsPurchase)
			return;
		AdMobAdvertising.ShowBanner();
	}

	public void HideBanner()
	{
		if(userInfo.hasAdsPurchase)
			return;
		AdMobAdvertising.HideBanner();
	}

	public void RequestInterstitial()
	{
		if(userInfo.hasAdsPurchase)
			return;
		AdMobAdvertising.RequestInterstitial();
	}

	public void ShowInterstitial()
	{
		if(userInfo.hasAdsPurchase)
			return;
		AdMobAdvertising.DisplayInterstitial();
	}

	public void ShowAppNextInterstitial()
	{
		if(userInfo.hasAdsPurchase)
			return;
		LogEvent("Interstitial");
		appnextAndroid.showPopupInActivity("APPNEXT_PLACEMENT_ID_1");
	}
	
	public void ShowHRRInterstitial()
	{
		if(userInfo.hasAdsPurchase)
			return;
		LogEvent("Interstitial");
		appnextAndroid.showPopupInActivity("APPNEXT_PLACEMENT_ID_2");
	}
	
	public void ShowAppNextInterstitial2()
	{
		if(userInfo.hasAdsPurchase)
			return;
		LogEvent("Interstitial");
		appnextAndroid.showPopupInActivity("APPNEXT_PLACEMENT_ID_3");
	}
	
	/// <summary>
	/// True hides the banner and false shows it; both paths still respect the ad purchase check.
	/// </summary>
	public void Hidebanner(bool shouldHide)
	{
		if(shouldHide)
			HideBanner();
		else
			ShowBanner();
	}
	
	/// <summary>
	/// Each value is saved under its own tag in the same encrypted file, and LoadData reads it back
	/// with the same tag. The mask is saved only when one is selected, so with no mask any earlier
	/// mask tag stays in the file.
	/// </summary>
	public void SaveData()
	{
		
		ES2.Save(userInfo.Coins, "usr.txt?tag=coins&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.SelectedChar.id, "usr.txt?tag=SelectedChar&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.SelectedHorse.id, "usr.txt?tag=SelectedHorse&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.SelectedHat.id, "usr.txt?tag=SelectedHat&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.TryToLogFacebook, "usr.txt?tag=TryToLogFacebook&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		if(userInfo.SelectedMask != null)
		ES2.Save(userInfo.SelectedMask.id, "usr.txt?tag=SelectedMask&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.productsIdsOwned, "usr.txt?tag=productsOwned&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		ES2.Save(userInfo.hasAdsPurchase, "usr.txt?tag=adsPurchased2&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.LoggedWithTwitter, "usr.txt?tag=loggedTwitter&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.HasFxs, "usr.txt?tag=fxs&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.HasMusic, "usr.txt?tag=music&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.Language, "usr.txt?tag=Language&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.HasTutorial, "usr.txt?tag=Tutorial&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		ES2.Save(userInfo.HighScore, "usr.txt?tag=HighScore&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
	}
	
	public void LoadData()
	{
		// Without a save file every UserInfo field keeps its default.
		if(!ES2.Exists("usr.txt"))
		{
			return;
		}
		
		if(ES2.Exists("usr.txt?tag=Language&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.Language = ES2.Load<string>("usr.txt?tag=Language&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		// The owned product list and coins are read without an existence check, unlike the
		// optional tags below.
		List<string> idsTemp = ES2.LoadList<string>("usr.txt?tag=productsOwned&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		userInfo.Coins = ES2.Load<int>("usr.txt?tag=coins&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		if(ES2.Exists("usr.txt?tag=TryToLogFacebook&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.TryToLogFacebook = ES2.Load<bool>("usr.txt?tag=TryToLogFacebook&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		
		if(ES2.Exists("usr.txt?tag=HighScore&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.HighScore = ES2.Load<int>("usr.txt?tag=HighScore&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		if(ES2.Exists("usr.txt?tag=Tutorial&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.HasTutorial = ES2.Load<bool>("usr.txt?tag=Tutorial&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		if(ES2.Exists("usr.txt?tag=adsPurchased2&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.hasAdsPurchase = ES2.Load<bool>("usr.txt?tag=adsPurchased2&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		if(ES2.Exists("usr.txt?tag=loggedTwitter&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.LoggedWithTwitter = ES2.Load<bool>("usr.txt?tag=loggedTwitter&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		if(ES2.Exists("usr.txt?tag=fxs&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.HasFxs = ES2.Load<bool>("usr.txt?tag=fxs&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		if(ES2.Exists("usr.txt?tag=music&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
			userInfo.HasMusic = ES2.Load<bool>("usr.txt?tag=music&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER");
		
		Product tempP;
		// Each owned id is replayed through BuyItem with true as its second argument. This runs
		// before the selections below are applied.
		foreach (string id in idsTemp) 
		{
			tempP = products.productsDic[id];
			userInfo.BuyItem(tempP, true);
		}
		if(ES2.Exists("usr.txt?tag=SelectedChar&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
		{
			tempP = products.productsDic[ES2.Load<string>("usr.txt?tag=SelectedChar&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER")];
			userInfo.SelectedChar = tempP;
		}
		
		if(ES2.Exists("usr.txt?tag=SelectedHorse&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
		{
			tempP = products.productsDic[ES2.Load<string>("usr.txt?tag=SelectedHorse&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER")];
			userInfo.SelectedHorse = tempP;
		}
	
		if(ES2.Exists("usr.txt?tag=SelectedHat&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
		{
			tempP = products.productsDic[ES2.Load<string>("usr.txt?tag=SelectedHat&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER")];
			userInfo.SelectedHat = tempP;
		}
		
		if(ES2.Exists("usr.txt?tag=SelectedMask&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER"))
		{
			tempP = products.productsDic[ES2.Load<string>("usr.txt?tag=SelectedMask&encrypt=true&password=SAVE_PASSWORD_PLACEHOLDER")];
			userInfo.SelectedMask = tempP;
		}
	}
	
	/// <summary>
	/// Saves when the app goes to the background; OnApplicationQuit covers a normal exit.
	/// </summary>
	void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SaveData();
        }
    }
    
    void OnApplicationQuit()
    {
        SaveData();
    }
	
	public void UnlockAchievement(string id)
	{
	}
}
