/*
 * Shows a gift pop-up. Reset plays the sound and the intro animation, shows only the panel that
 * matches the gift id, and starts routing screen taps to Button components. One of the Fill
 * methods is then called to store the reward callback and fill its texts. Close is wired to the
 * collect button: it unsubscribes, clears the pop-up flag, runs the callback and destroys the
 * pop-up.
 */
using UnityEngine;
using System;
public class GiftPopUp : MonoBehaviour {
	public GameObject tntGift;
	public GameObject dinamyteGift;
	public GameObject coinGift;
	public GameObject specialGift;

	public Button btnCollect;

	string _giftId;

	/// <summary>
	/// Set by one of the Fill methods; Close runs it only if it is not null.
	/// </summary>
	public Action recollected = null;

	public GameObject content;

	public tk2dBaseSprite sprite1;
	public tk2dBaseSprite sprite2;


	public tk2dTextMesh txtCoinDes;
	public tk2dTextMesh txtCoinDesS;

	Button _btn;

	public AudioClip audio;

	public tk2dTextMesh[] screenTexts;
	
	public void Reset(string giftId){

		SetLang();
		SoundManager.instance.PlaySound(audio);
		content.animation.Play();

		// All four panels are hidden first, so an id that matches no case leaves none shown.
		coinGift.SetActive(false);
		tntGift.SetActive(false);
		dinamyteGift.SetActive(false);
		specialGift.SetActive(false);

		this._giftId = giftId;

		// Collecting always goes through Close, which releases the tap subscription made at the
		// end of this method.
		btnCollect.onTapAction = Close;
		
		switch(_giftId)
		{
			case "coins":
				coinGift.SetActive(true);
			break;
		case "tnt":
			tntGift.SetActive(true);
			break;
		case "dinamite":
			dinamyteGift.SetActive(true);
			break;
		case "special":
			specialGift.SetActive(true);
			break;

		}

		Suscribe();
	}

	void  SetLang ()
	{
		Language.instance.GetText(screenTexts);
	}

	public void FillSpecial(Action doIt, string productId){
		sprite1.SetSprite(productId);
		sprite2.SetSprite(productId);


		this.recollected = doIt;
	}

	public void FillCoins(Action doIt, string coinsRewards){
		this.recollected = doIt;

		// For a reward of 500 the text is the translated reward prefix, a space, "500", then the
		// translated coins word with no space before it.
		string stringS = Language.instance.GetText("txtCoinReward")+" "+coinsRewards+Language.instance.GetText("txtCoins");
		txtCoinDesS.text = stringS;
		this.txtCoinDes.text = stringS;
		this.txtCoinDes.Commit();
		this.txtCoinDesS.Commit();
	}

	public void FillTnT(Action doIt){
		this.recollected = doIt;
	}

	public void FillDynamite(Action doIt){
		this.recollected = doIt;
	}

	void Suscribe () {
		EasyTouch.On_SimpleTap += HandleOn_SimpleTapScreen;
	}
	void UnSuscribe () {
		EasyTouch.On_SimpleTap -= HandleOn_SimpleTapScreen;
	}
	void HandleOn_SimpleTapScreen (Gesture gesture) {
		// Taps that hit no collider are ignored. A tap on an object with a Button invokes it,
		// which is how btnCollect reaches Close.
		if (gesture.pickObject == null)return;
		
		_btn = gesture.pickObject.GetComponent<Button>();
		if(_btn != null)_btn.OnTap();
	}
	void Close(){
		// Unsubscribing before destruction keeps the static tap event from calling into a
		// destroyed pop-up.
		UnSuscribe();
		GameController.instance.isPopUpFront = false;
		if(recollected != null) recollected();
		Destroy(this.gameObject);
	}
}
