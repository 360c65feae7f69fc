using UnityEngine;

/// <summary>
/// Shows the tutorial texts; closing it destroys it and, when it was opened by the first ride, ends
/// the pause that the ride started with, else hands the input back to the settings that opened it.
/// </summary>
public class TutorialPopUp : MonoBehaviour {

	public Button btnClose;
	public tk2dTextMesh[] screenTexts;

	bool _returnPause;
	Button _btn;

	public void Reset(bool returnPause){
		_returnPause = returnPause;
		GameController.instance.isPopUpFront = true;
		Language.instance.GetText(screenTexts);
		btnClose.onTapAction = Close;
		EasyTouch.On_SimpleTap += OnTap;
	}

	void OnTap(Gesture gesture){
		if(gesture.pickObject == null) return;
		_btn = gesture.pickObject.GetComponent<Button>();
		if(_btn != null) _btn.OnTap();
	}

	void Close(){
		EasyTouch.On_SimpleTap -= OnTap;
		if(_returnPause){
			GameController.instance.isPopUpFront = false;
			GameController.instance.pause = false;
		}else{
			// Opened by the settings, which stay in front and take the input back.
			GameObject.Find("SetingsPopUp(Clone)").GetComponent<SettingsScreen>().ReturnFromTutorial();
		}
		Destroy(gameObject);
	}
}
