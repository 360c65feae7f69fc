/*
 * Runs the in-game HUD: on each left mouse press it raycasts from the main camera and hands hits
 * on the pause, skip, picture and record buttons to their handlers. A death event from
 * RagdollSystem shows the dead HUD; the first skip turns off slow motion and shows a prompt, and
 * the second ends the round. Ending the round, or a picture taken after it ended, stops recording
 * and opens the summary or star screen with coins and distances. Static events are subscribed in
 * Start and removed in OnDestroy.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour {

	public static InGameManager instance;

	GameController gController;

	public GameObject deadHud;
	public GameObject btnPause;
	public GameObject btnTakePic;
	public tk2dBaseSprite btnRec;
	public GameObject btnSkip;

	// For Pic
	public MeshRenderer[] objToHideOnPic;

	bool _isDead = false;


	bool pictureTaken = false;

	bool skiped = false;

	bool enableRay = false;

	RaycastHit hit;

	public AudioClip auidoOhMy;

	bool finished = false;

	public Color redColor;

	/// <summary>
	/// False means the next skip only arms a second skip; true means the next skip ends the round.
	/// </summary>
	public bool isGoingToSkipTwice = false;

	public GameObject txtSkipAgain;

	/// <summary>
	/// Set by EndRoundListener so that TakePic goes on to the result screen instead of restoring
	/// the HUD.
	/// </summary>
	bool finishRound = false;
	
	public tk2dTextMesh txtCountingMeters;
	public tk2dTextMesh txtCountingMeters2;
	
	public tk2dTextMesh txtCoins;
	public tk2dTextMesh txtCoins2;
	
	public tk2dTextMesh txtSherrif;
	public tk2dTextMesh txtSherrif2;

	public GameObject CoinObejct;
	public GameObject StarObject;

	public tk2dTextMesh[] screenTexts;

	/// <summary>
	/// Awake hands the score text meshes and pickup objects to the metrics and collectable
	/// singletons, which must already exist, before any Start runs.
	/// </summary>
	void Awake(){
		InGameMetrics.instance.SetMeterstxt(txtCountingMeters,txtCountingMeters2);
		Recollectable.instance.SetObjects(txtCoins,txtCoins2,txtSherrif,txtSherrif2,CoinObejct,StarObject);
	}

	void Start () {
		GameController.ChangeLang += SetLang;
		SetLang ();

		instance = this;
		RagdollSystem.characterDead += DeadCharacter;

		gController = GameController.instance;

		if(!Everyplay.SharedInstance.IsRecordingSupported()){
			btnRec.gameObject.SetActive(false);
		}
	}

	void SetLang(){
		Language.instance.GetText(screenTexts);
	}

	void OnDestroy(){
		GameController.ChangeLang -= SetLang;
		RagdollSystem.characterDead -= DeadCharacter;
	}

	public void ResetScreen(){
		ResetVars ();
		_isDead = false;
		// Assigned with =, so ResetVars replaces whatever explosion callback was set before.
		CharacterReference.characterReference.rSystem.characterExplosion = ResetVars; 
		txtSkipAgain.SetActive(false);
		Hide(deadHud);
		isGoingToSkipTwice = false;
		
		skiped = false;

		btnPause.SetActive(true);

		animation.Play("InGameIn");

		finished = false;
	}

	public void ResetVars(){
		_isDead = false;
		finishRound = false;
		txtSkipAgain.SetActive(false);
		skiped = false;
		isGoingToSkipTwice=false;
	}

	void Update () {
		// Buttons are found by physics raycast, so each needs a collider; the first matching
		// button handles the tap and returns.
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				if(hit.collider == null)
					return;
				
				GameObject b = hit.collider.gameObject;
				
				if (b == btnPause) {
					if (gController.pause) {
						ResumeGame();
					} else {
						PauseGame();
					}
					return;
				} else if (b == btnSkip) {			
					SkipDead();
					enableRay = false;
					return;
				} else if (b == btnTakePic) {
					TakePicture();
					return;
				} else if (b == btnRec.gameObject) {
					RecordGameplay();
					return;
				}
			}
		}
		
		// While dead, Escape works like the skip button.
		if (_isDead) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				SkipDead ();
			}
		}	
	}

	void RecordGameplay(){
		if(!Everyplay.SharedInstance.IsRecording()){

			GameController.instance.LogEvent("RECORDING GAMEPLAY");

			Everyplay.SharedInstance.StartRecording();
			btnRec.color = redColor;
		}else{
			btnRec.color = new Color(255,255,255,255);
			StopRecording();
		}
	}
	void StopRecording(){
		Everyplay.SharedInstance.StopRecording();
	}

	public void Hide(GameObject go){
		go.SetActive(false);
	}

	public void Show(GameObject go){
		go.SetActive (true);
	}

	void SkipDead(){
		// First call: slow motion off, tilt off, prompt shown, flag set. Second call: dead HUD
		// hidden and the round ends.
		if (!isGoingToSkipTwice) {
			DisableSlowMo();		
			txtSkipAgain.SetActive (true);
			CharacterReference.characterReference.canTilt = false;
			skiped = true;
			isGoingToSkipTwice = true;
		} else {
			Hide (deadHud);	
			EndRoundListener();		
		}
	}

	void OnApplicationPause(bool paused){
		if (paused) {
			PauseGame ();
		}
	}

	void TakePicture(){
		pictureTaken = true;
		HideObjectsForPic ();
		GameController.instance.LogEvent("PictureTaken");
		// The 0.15 s delay lets frames render without the hidden objects before the screenshot.
		Invoke ("TakePic", 0.15f);
	}

	void HideObjectsForPic(){
		Hide (deadHud);
		foreach (MeshRenderer go in objToHideOnPic) {
			go.enabled = false;
		}
	}

	void ShowObjectsFromPic(){
		Show (deadHud);
		foreach (MeshRenderer go in objToHideOnPic) {
			go.enabled = true;
		}
	}

	void TakePic(){
		GameController.instance.screenShot.TakeScreenShot();
		// Mid-round the HUD comes back; after the round ended the capture goes on to the result
		// screen.
		if (!finishRound) {
			ShowObjectsFromPic ();
		} else {
			CheckScreenToGo();
		}
	}

	void EndRoundListener(){
		SoundManager.instance.PlaySound (auidoOhMy);
		DisableSlowMo ();
		finishRound = true;
		CheckScreenToGo ();
	}

	void CheckScreenToGo(){
		ShowObjectsFromPic ();
		GameController.instance.isGameStarted=false;
		StopRecording();
		// With zero or fewer sheriff stars the summary screen opens, otherwise the star screen;
		// both get the picture flag, coins and both distances.
		if (Recollectable.instance.sheriffStar <= 0) {
			ScreenManager.instance.GoToSummaryScreen (pictureTaken, Recollectable.instance.coins, InGameMetrics.instance.GetTotalDistance (), InGameMetrics.instance.GetDeadDistance (), gameObject);
		} else {
			ScreenManager.instance.GoToStarScreen (pictureTaken, Recollectable.instance.coins, InGameMetrics.instance.GetTotalDistance (), InGameMetrics.instance.GetDeadDistance (), gameObject);
		}
		// Cleared so the next round starts with no picture recorded.
		pictureTaken = false;
	}

	/// <summary>
	/// Turning off the pause button also removes it from raycast hits until ResetScreen turns it
	/// back on.
	/// </summary>
	void DeadCharacter(){
		_isDead = true;
		Show (deadHud);
		SoundManager.instance.ingameAudioSource.Stop ();
		enableRay = true;
		btnPause.SetActive(false);
	}

	/// <summary>
	/// Also called from OnApplicationPause when the app is paused.
	/// </summary>
	public void PauseGame(){
		SoundManager.instance.ingameAudioSource.Stop ();
		ScreenManager.instance.OpenSettings (this);
		gController.pause = true;
	}

	/// <summary>
	/// Only clears the flag; audio and the settings screen are left as they are.
	/// </summary>
	public void ResumeGame(){
		gController.pause = false;
	}

	void DisableSlowMo(){
		GameController.instance.DisableSlowMo ();
	}
}
