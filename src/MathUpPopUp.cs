/*
 * Runs a two-button popup. FillpopUp writes localized title and description text into two meshes
 * each and stores optional callbacks, and taps reported by EasyTouch are forwarded to the Button
 * under the finger. Yes or No runs its stored callback, if any, and then Close unhooks the tap
 * handler and destroys the popup.
 */
using UnityEngine;

public class MathUpPopUp : MonoBehaviour
{
	public Button btnYes;
	public Button btnNo;
	public tk2dTextMesh[] screenTexts;

	private System.Action _yesAction;
	private System.Action _noAction;

	public tk2dTextMesh titles;
	public tk2dTextMesh titleS;
	public tk2dTextMesh descriptions;
	public tk2dTextMesh descriptionS;

	private Button _btn;

	void Start()
	{
		SuscribeEvents();
		btnYes.onTapAction=YesAction;
		btnNo.onTapAction=NoAction;
		Language.instance.GetText(screenTexts);
	}

	public void SuscribeEvents()
	{
		EasyTouch.On_SimpleTap+=OnTap;
	}

	public void UnsuscribeEvents()
	{
		EasyTouch.On_SimpleTap-=OnTap;
	}

	public void FillpopUp(string titleKey,string descriptionKey,System.Action okAction=null,System.Action noAction=null)
	{
		string txt = Language.instance.GetText(titleKey);
		titles.text = txt;
		titleS.text = txt;
		titles.Commit();
		titleS.Commit();

		txt = Language.instance.GetText(descriptionKey);
		descriptions.text = txt;
		descriptionS.text = txt;
		descriptions.Commit();
		descriptionS.Commit();

		_yesAction = okAction;
		_noAction = noAction;
	}

	void OnTap(Gesture gesture)
	{
		if(gesture.pickObject==null)return;
		_btn = gesture.pickObject.GetComponent<Button>();
		if(_btn==null)return;
		_btn.OnTap();
	}

	void YesAction()
	{
		if(_yesAction!=null)
			_yesAction();

		Close();
	}

	void NoAction()
	{
		if(_noAction!=null)
			_noAction();

		Close();
	}

	void Close()
	{
		GameController.instance.isPopUpFront=false;

		// Unhooking before Destroy matters, because otherwise the static EasyTouch event would
		// keep calling OnTap on a destroyed component.
		UnsuscribeEvents();
		Destroy(this.gameObject);

	}
}
