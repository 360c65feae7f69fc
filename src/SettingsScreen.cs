/*
 * Runs the settings pop-up: a language choice between English and Spanish, music and effects
 * toggles, tutorial, home and close. ResetScreen must run first. It sets _isVisible, subscribes to
 * language changes and EasyTouch taps, and syncs the check marks and language marker with
 * userInfo. Clicks are handled twice: Update raycasts mouse presses against each button's
 * collider, and EasyTouch taps go to Button.OnTap. CloseScreen undoes the subscriptions, restores
 * time scale and sound, and deactivates the object.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour {

	public Button btnEnglish;
	public Button btnSpanish;
	public GameObject selection;
	public Button btnClose;
	public Button btnHome;
	public Button btnMusic;
	public Button btnFxs;

	public GameObject content;

	public tk2dTextMesh title;
	public tk2dTextMesh titleS;

	public tk2dTextMesh txtMusic;
	public tk2dTextMesh txtMusicS;

	public tk2dTextMesh txtFxs;
	public tk2dTextMesh txtFxsS;
	

	public GameObject btnTutorial;

	public GameObject musicCheck;
	public GameObject fxsCheck;

	public Transform englishPH;
	public Transform spanishPH;

	private Button _btn;



	public HomeScreen homeS;
	public InGameManager inGameM;

	public AudioClip audio;

	private RaycastHit hit;

	/// <summary>
	/// Gates Update's click handling. It is false while the tutorial is open until
	/// ReturnFromTutorial sets it again.
	/// </summary>
	private bool _isVisible=false;

	public tk2dTextMesh[] screenTexts;

	public void ResetScreen(InGameManager inGamem){

		inGameM=inGamem;

		SetLang();
		GameController.ChangeLang+=SetLang;

		_isVisible=true;

		// The Home button appears only during a running game. The horse sound is stopped while the
		// pop-up is open and resumed in CloseScreen.
		if(GameController.instance.isGameStarted){
			btnHome.gameObject.SetActive(true); 
			CharacterReference.characterReference.horseSource.Stop();
		}else{
			btnHome.gameObject.SetActive(false);	
		}

		SuscribeEvents();


		Checks();
	}

	private void SetLang(){
		Language.instance.GetText(screenTexts);
	}

	private void OnDestroy(){
		GameController.ChangeLang-=SetLang;
	}

	private void Checks(){

		// Any language code other than en or es leaves the selection marker where it is.
		if(GameController.instance.userInfo.Language=="en"){
			selection.transform.position=englishPH.position;
		}else if(GameController.instance.userInfo.Language=="es"){
			selection.transform.position=spanishPH.position;
		}

		musicCheck.SetActive(GameController.instance.userInfo.HasMusic);
		fxsCheck.SetActive(GameController.instance.userInfo.HasFxs);
	}

	public void SuscribeEvents(){
		EasyTouch.On_SimpleTap+=OnTap;
	}

	public void UnsuscribeEvents(){
		EasyTouch.On_SimpleTap-=OnTap;
	}

	private void Update(){

		// Escape is also ignored while not visible, because this return comes first.
		if(_isVisible==false){return;}

		if(Input.GetMouseButtonDown(0)){

			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray,out hit)){

				if(hit.collider==null){return;}

				GameObject hitObj=hit.collider.gameObject;


				// Each branch handles one button, plays the click sound and returns, so a single
				// click triggers at most one action.
				if(hitObj==btnEnglish.gameObject){
					English();
					SoundManager.instance.PlaySound(audio);
					return;
				}else if(hitObj==btnTutorial){
					Tutorial();
					SoundManager.instance.PlaySound(audio);
					return;
				}else if(hitObj==btnSpanish.gameObject){
					Spanish();
					SoundManager.instance.PlaySound(audio);
					return;
				}else if(hitObj==btnHome.gameObject){
					GoHome();
					SoundManager.instance.PlaySound(audio);
					return;
				}else if(hitObj==btnFxs.gameObject){
					Fxs();
					SoundManager.instance.PlaySound(audio);
					return;
				}else if(hitObj==btnMusic.gameObject){
					Music();
					SoundManager.instance.PlaySound(audio);
					return;
				}else if(hitObj==btnClose.gameObject){
					CloseScreen();
					SoundManager.instance.PlaySound(audio);
					return;
				}
			}
		}
		// Escape closes without the click sound.
		if(Input.GetKeyDown(KeyCode.Escape)){CloseScreen();}
	}

	public void Tutorial(){
		_isVisible=false;
		ScreenManager.instance.OpenTutorial(false);
	}

	public void ReturnFromTutorial(){
		_isVisible=true;
	}

	private void Music(){
		GameController.instance.userInfo.HasMusic=!GameController.instance.userInfo.HasMusic;
		musicCheck.SetActive(GameController.instance.userInfo.HasMusic);
	}

	private void Fxs(){
		GameController.instance.userInfo.HasFxs=!GameController.instance.userInfo.HasFxs;
		fxsCheck.SetActive(GameController.instance.userInfo.HasFxs);
	}

	private void Spanish(){
		// The code is stored before ChangeLanguage runs, so the language system sees the new
		// value.
		GameController.instance.userInfo.Language="es";
		Language.instance.ChangeLanguage();
		selection.transform.position=spanishPH.position;

	}

	private void English(){
		GameController.instance.userInfo.Language="en";
		Language.instance.ChangeLanguage();
		selection.transform.position=englishPH.position;

	}


	private void OnTap(Gesture gesture){

		if(gesture.pickObject==null){return;}


		_btn=gesture.pickObject.GetComponent<Button>();

		if(_btn!=null){
			_btn.OnTap();
		}
	}




	private void GoHome(){
		// The game is reset and the in-game screen destroyed before CloseScreen restores sound and
		// hides this pop-up.
		GameController.instance.ResetGame();
		Time.timeScale=.85f;
		ScreenManager.instance.GoHome(inGameM.gameObject);
		CloseScreen();
	}
	private void CloseScreen(){
		UnsuscribeEvents();
		GameController.ChangeLang-=SetLang;
		// Both exits set the time scale to 0.85 rather than 1.
		Time.timeScale=.85f;

		GameController.instance.isPopUpFront=false;
		// Outside a game, only the menu music is restored per HasMusic. In a game, pause is
		// cleared, the horse sound resumes if HasFxs is set, and in-game music starts.
		if(!GameController.instance.isGameStarted){
			if(GameController.instance.userInfo.HasMusic){
				SoundManager.instance.musicAudioSource.Play();
			}else{
				SoundManager.instance.musicAudioSource.Stop();
			}
			
		}else{
			GameController.instance.pause=false;
			if(GameController.instance.userInfo.HasFxs){
				CharacterReference.characterReference.horseSource.Play();
			}
			SoundManager.instance.PlayInGameMusic();
		}

		gameObject.SetActive(false);
	}
}
