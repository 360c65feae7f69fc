/*
 * Runs the wardrobe screen where the player browses, buys and equips characters, hats, masks and
 * horses. Reset sets it up: it subscribes to taps, binds each button's onTapAction and builds the
 * character row. The tab methods rebuild the products list through CreateCharComponents, which
 * lays cards 175 units apart under productPH. index, products and _collection are shared state
 * that Next, Prev, Select, Buy and CheckButton all read, and the row is shifted 175 units for each
 * step of index. GoHome and GoShop unsubscribe the tap handler, so Reset must run again before the
 * screen is used again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyStuff : MonoBehaviour {
	public AudioClip audio;
	public MiscPOsitioner misCharPos;
	public Transform productPH;
	public GameObject pj;
	public GameObject horse;
	public Camera previewCamera;
	public GameObject characterButtons;
	public GameObject horseButtons;
	public GameObject btnSelected;
	public Button btnCharacter;
	public Button btnHorse;
	public Button btnHome;
	public Button btnShop;
	public Button btnCharHat;
	public Button btnCharMask;
	public Button btnCharExtra;
	public Button btnHorseSkin;
	public Button btnHorseExtra;
	Button _btn;
	public GameObject prodComp;
	public Button btnBuy;
	public Button btnSelect;
	public Button btnNext;
	public Button btnPrev;
	public tk2dTextMesh txtMyCoins;
	public tk2dTextMesh txtMyCoinsS;
	public List<Button> buttons = new List<Button>();
	public List<ProductComponent> products = new List<ProductComponent>();
	/// <summary>
	/// Position of the current card in products. Select, Buy, BuyNow and CheckButton all act on
	/// products[index], so it must stay below products.Count.
	/// </summary>
	int index;
	/// <summary>
	/// Holds "char", "hat", "mask" or "horse", set by the tab methods. Select and
	/// CreateCharComponents branch on it, and any other value makes Select store nothing.
	/// </summary>
	string _collection;
	/// <summary>
	/// Position of productPH when card 0 is centred; ResetPHTransform and SetCharTxt measure their
	/// offsets from it.
	/// </summary>
	public Vector3 initialTransform;
	ScreenManager screenManager;
	int bannerTime;

	public tk2dTextMesh[] screenTexts;

	// Use this for initialization
	void Start () {
		screenManager = ScreenManager.instance;
	}


	public void Reset(){
		Language.instance.GetText(screenTexts);
		GameController.instance.LogEvent("MyStuff: [" + GameController.instance.userInfo.Coins + "]");

		GameController.instance.ShowBanner();

		// Paired with UnsuscribeEvents in GoHome and GoShop. Subscribing twice without leaving in
		// between would make OnTap run twice per tap.
		SuscribeEvents();
		index = 0;
		RegisterButtons();
		ResetArticles();
		_collection = "char";
		SelectCharacter();

		// Both labels get the same coin total, and each Commit makes its tk2d text mesh pick up
		// the new text.
		txtMyCoins.text = txtMyCoinsS.text = GameController.instance.userInfo.Coins.ToString();
		txtMyCoins.Commit();
		txtMyCoinsS.Commit();
	}

	void RegisterButtons(){
		btnNext.onTapAction = Next;
		btnPrev.onTapAction = Prev;
		btnSelect.onTapAction = Select;
		btnBuy.onTapAction = Buy;
		btnShop.onTapAction = GoShop;
		btnHome.onTapAction = GoHome;
		btnCharacter.onTapAction = SelectCharacter;
		btnCharHat.onTapAction = SelectCharacterHat;
		btnCharMask.onTapAction = SelectCharacterMask;
		btnCharExtra.onTapAction = SelectCharacterExtra;
		btnHorse.onTapAction = SelectHorse;
		btnHorseSkin.onTapAction = SelectHorseSkin;
		btnHorseExtra.onTapAction = SelectHorseExtra;
		// These are the tab buttons SelectButton highlights among; Next, Prev, Buy, Select, Shop
		// and Home are not in this list.
		buttons.Add(btnCharacter);
		buttons.Add(btnHorse);
		buttons.Add(btnCharHat);
		buttons.Add(btnCharMask);
		buttons.Add(btnCharExtra);
		buttons.Add(btnHorseSkin);
		buttons.Add(btnHorseExtra);
	}

	public void SuscribeEvents(){
		EasyTouch.On_SimpleTap += OnTap;
	}

	public void UnsuscribeEvents(){
		EasyTouch.On_SimpleTap -= OnTap;
	}

	/// <summary>
	/// A tapped object may carry a Button, a ProductComponent or both, and each one found gets the
	/// tap; taps on nothing are dropped. Tapping a card runs its callback, which shows that item on
	/// the preview.
	/// </summary>
	void OnTap(Gesture gesture){
		if(gesture.pickObject == null) return;
		_btn = gesture.pickObject.GetComponent<Button>();
		if(_btn != null) _btn.OnTap();

		ProductComponent prod = gesture.pickObject.GetComponent<ProductComponent>();
		if(prod == null){
			return;
		}
		prod.Tap();
	}

	void ResetArticles(){
		misCharPos.SetCharacter();
		misCharPos.SetHat();
		misCharPos.SetMask();
		misCharPos.SetHorse();
	}

	void SelectCharacter(){
		ResetArticles();
		SelectButton(btnCharacter);
		horse.SetActive(false);
		pj.SetActive(true);
		horseButtons.SetActive(false);
		characterButtons.SetActive(true);
		_collection = "char";
		CreateCharComponents(_collection);
		ResetPHTransform();
	}

	void SelectCharacterHat(){
		ResetArticles();
		SelectButton(btnCharHat);
		_collection = "hat";
		CreateCharComponents(_collection);
		ResetPHTransform();
	}

	void SelectCharacterMask(){
		ResetArticles();
		SelectButton(btnCharMask);
		_collection = "mask";
		CreateCharComponents(_collection);
		ResetPHTransform();
	}

	/// <summary>
	/// Only highlights the tab and recentres the row. products keeps whatever row the last
	/// rebuilding tab made, and SelectHorseSkin and SelectHorseExtra behave the same way.
	/// </summary>
	void SelectCharacterExtra(){
		SelectButton(btnCharExtra);
		ResetPHTransform();
	}

	/// <summary>
	/// Unlike the character tabs, this one does not call ResetArticles before it builds the horse
	/// row.
	/// </summary>
	void SelectHorse(){
		SelectButton(btnHorse);
		horse.SetActive(true);
		pj.SetActive(false);
		_collection = "horse";
		characterButtons.SetActive(false);
		horseButtons.SetActive(true);
		CreateCharComponents(_collection);
		ResetPHTransform();
	}

	void SelectHorseSkin(){
		SelectButton(btnHorseSkin);
		ResetPHTransform();
	}

	void SelectHorseExtra(){
		SelectButton(btnHorseExtra);
		ResetPHTransform();
	}

	/// <summary>
	/// Highlights only the entry equal to btn and deselects every other entry. A btn that is not in
	/// the list leaves all of them deselected.
	/// </summary>
	void SelectButton(Button btn){
		foreach(Button b in buttons){
			if(b == btn){
				b.Select();
			} else {
				b.Deselect();
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// The back key is ignored while a loader or popup is on top, so it cannot leave the screen
		// behind them.
		if(GameController.instance.isLoaderFront || GameController.instance.isPopUpFront) return;
		if(Input.GetKeyDown(KeyCode.Escape)) {
			SoundManager.instance.PlaySound(audio);
			GoHome();
		}
	}

	/// <summary>
	/// Before leaving, calls the plain Set* methods on both the in-game character's miscPos and the
	/// preview's misCharPos, instead of the SetPreview* calls used while browsing.
	/// </summary>
	void GoHome(){
		UnsuscribeEvents();
		ScreenManager.instance.GoHome(gameObject);
		CharacterReference.characterReference.miscPos.SetCharacter();
		CharacterReference.characterReference.miscPos.SetHat();
		CharacterReference.characterReference.miscPos.SetMask();
		misCharPos.SetCharacter();
		misCharPos.SetHorse();
		GameController.instance.Hidebanner(true);
	}

	/// <summary>
	/// Does the same clean-up as GoHome but switches to the shop and turns previewCamera back on,
	/// because GoShop is also a popup callback after Buy has turned the camera off. The banner is
	/// left as it is.
	/// </summary>
	public void GoShop(){
		UnsuscribeEvents();
		previewCamera.enabled = true;
		ScreenManager.instance.GoShop(gameObject);
		CharacterReference.characterReference.miscPos.SetCharacter();
		CharacterReference.characterReference.miscPos.SetHat();
		CharacterReference.characterReference.miscPos.SetMask();
		misCharPos.SetCharacter();
		misCharPos.SetHorse();
	}

	/// <summary>
	/// Writes the current card's product into the user's selected slot for the active collection,
	/// then refreshes the buttons so Select turns into the selected marker.
	/// </summary>
	void Select(){
		if(_collection == "char"){
			GameController.instance.userInfo.SelectedChar = products[index].product;
		} else if(_collection == "hat"){
			GameController.instance.userInfo.SelectedHat = products[index].product;
		} else if(_collection == "mask"){
			GameController.instance.userInfo.SelectedMask = products[index].product;
		} else if(_collection == "horse"){
			GameController.instance.userInfo.SelectedHorse = products[index].product;
		}

		CheckButton(products[index]);
	}

	/// <summary>
	/// previewCamera stays off while the popup is open, and every callback passed here (BuyNow,
	/// NoAction, GoShop) turns it back on. Without enough coins the popup offers the shop instead
	/// and passes 0 as its amount.
	/// </summary>
	void Buy(){
		previewCamera.enabled = false;
		if(GameController.instance.userInfo.CanBuy(products[index].product.price)) {
			ScreenManager.instance.OpenPopUp("txtPurchase", "txtPurchaseDes", products[index].product.price, BuyNow, NoAction);
        } else {
			ScreenManager.instance.OpenPopUp("txtNotEnought", "txtNotEnoughtDes", 0, GoShop, NoAction);
        }
	}

	/// <summary>
	/// The log records the coin total from before BuyItem runs. owned is set on the card by hand
	/// because Fill only worked it out once, and the final Select equips the new item right away.
	/// </summary>
	void BuyNow(){
		GameController.instance.LogEvent("MyStuff@ProductBougth: [" + products[index].product.name + "]|| User Coins: [" + GameController.instance.userInfo.Coins + "]");
		previewCamera.enabled = true;
		GameController.instance.UnlockAchievement("FIRST_PURCHASE_ACHIEVEMENT_ID");
		GameController.instance.userInfo.BuyItem(products[index].product, false);
		products[index].owned = true;
		CheckButton(products[index]);
		txtMyCoins.text = txtMyCoinsS.text = GameController.instance.userInfo.Coins.ToString();
		txtMyCoins.Commit();
		txtMyCoinsS.Commit();
		Select();
	}

	void NoAction(){
		previewCamera.enabled = true;
	}

	/// <summary>
	/// Places the row from index alone. For index 3, x = -525, so productPH.x becomes
	/// initialTransform.x - 525, and the card created 525 units right of the row's origin lands on
	/// initialTransform.x. Next is hidden on the last card and Prev on the first; with an empty
	/// products list, products[index] throws.
	/// </summary>
	void ResetPHTransform(){
		int x = 0;
		if(index != 0){
			x = -index * 175;
		} else {
			index = 0;
		}
		CheckButton(products[index]);
		if(index == products.Count - 1) {
			btnNext.gameObject.SetActive(false);
        } else {
			btnNext.gameObject.SetActive(true);
        }
		if(index > 0) {
			btnPrev.gameObject.SetActive(true);
        } else {
			btnPrev.gameObject.SetActive(false);
        }
		productPH.position = new Vector3(initialTransform.x + x, initialTransform.y, initialTransform.z);
	}

	/// <summary>
	/// Rebuilds products for id. Each branch loops over a GlobalPrefabs array but reads the
	/// matching GameController product list at the same i, so the two must have the same length and
	/// order. Cards are parented to productPH, so moving productPH scrolls them all. index ends on
	/// the card whose prefab name equals the selected item's id, or stays 0 if none matches.
	/// </summary>
	void CreateCharComponents(string id){
		// destroy all
		if(products.Count > 0)	for(int i = 0; i < products.Count; i++){
			// Destroy only takes effect at the end of the frame; the list is cleared right away so
			// nothing here touches the old cards again.
			Destroy(products[i].gameObject);
		}

		products.Clear();
		int distance = 0;

		if(id == "char"){
			int num = GlobalPrefabs.instance.charTextures.Length;
			index = 0;
			for(int i = 0; i < num; i++){
				GameObject prod = (GameObject)Instantiate(prodComp);
				prod.transform.position = new Vector3(productPH.position.x + distance, productPH.position.y, productPH.position.z);
				prod.transform.parent = productPH.transform;
				ProductComponent prodComponent = prod.GetComponent<ProductComponent>();
				prodComponent.Fill(SetCharTxt, i, GameController.instance.products.charProducts[i]);
				products.Add(prodComponent);
				if(GlobalPrefabs.instance.charTextures[i].name == GameController.instance.userInfo.SelectedChar.id){
					index = i;
				}
				distance += 175;
			}
		} else if(id == "hat"){

			int num = GlobalPrefabs.instance.hats.Length;
			index = 0;
			for(int i = 0; i < num; i++){
				GameObject prod = (GameObject)Instantiate(prodComp);
				prod.transform.position = new Vector3(productPH.position.x + distance, productPH.position.y, productPH.position.z);
				prod.transform.parent = productPH.transform;
				ProductComponent prodComponent = prod.GetComponent<ProductComponent>();
				prodComponent.Fill(SetCharHat, i, GameController.instance.products.hatProducts[i]);
				products.Add(prodComponent);
				if(GlobalPrefabs.instance.hats[i].name == GameController.instance.userInfo.SelectedHat.id){
					index = i;
				}
				distance += 175;
			}
		} else if(id == "mask"){
			int num = GlobalPrefabs.instance.masks.Length;
			index = 0;
			for(int i = 0; i < num; i++){
				GameObject prod = (GameObject)Instantiate(prodComp);
				prod.transform.position = new Vector3(productPH.position.x + distance, productPH.position.y, productPH.position.z);
				prod.transform.parent = productPH.transform;
				ProductComponent prodComponent = prod.GetComponent<ProductComponent>();
				prodComponent.Fill(SetCharMask, i, GameController.instance.products.maskProducts[i]);
				products.Add(prodComponent);
				if(GameController.instance.userInfo.SelectedMask != null){
					if(GlobalPrefabs.instance.masks[i].name == GameController.instance.userInfo.SelectedMask.id){
						index = i;
					}
				}
				// Tap runs on every pass with the best match found so far. After the loop, the
				// preview therefore shows the selected mask, or card 0 when no mask is selected.
				products[index].Tap();
				distance += 175;
			}
		} else if(id == "horse"){

			int num = GlobalPrefabs.instance.horseTextures.Length;
			index = 0;
			for(int i = 0; i < num; i++){
				GameObject prod = (GameObject)Instantiate(prodComp);
				prod.transform.position = new Vector3(productPH.position.x + distance, productPH.position.y, productPH.position.z);
				prod.transform.parent = productPH.transform;
				ProductComponent prodComponent = prod.GetComponent<ProductComponent>();
				prodComponent.Fill(SetHorse, i, GameController.instance.products.horseProducts[i]);
				products.Add(prodComponent);
				// The selected horse is only looked up when horseProductsOwned is not null;
				// otherwise index stays 0.
				if(GameController.instance.userInfo.horseProductsOwned != null) if(GlobalPrefabs.instance.horseTextures[i].name == GameController.instance.userInfo.SelectedHorse.id){
					index = i;
				}
				products[index].Tap();
				distance += 175;
			}
		}

	}

	/// <summary>
	/// The bound check stops at the last card. The tween moves productPH 175 units left of where it
	/// is now, and Tap previews the newly centred item.
	/// </summary>
	void Next(){
		if(index + 1 >= products.Count){
			return;
		}
		index++;
		Debug.Log("index: " + index);
		CheckButton(products[index]);
		if(index == products.Count - 1) {
			btnNext.gameObject.SetActive(false);
        }
		if(index > 0) {
			btnPrev.gameObject.SetActive(true);
        }
		products[index].Tap();
		iTween.MoveTo(productPH.gameObject, new Vector3(productPH.position.x - 175, productPH.position.y, productPH.position.z), 0.3f);
	}

	/// <summary>
	/// Mirror of Next: stops at card 0, moves the row 175 units right and previews the new card.
	/// </summary>
	void Prev(){
		if(index - 1 < 0){
			return;
		}
		index--;
		CheckButton(products[index]);
		if(index == 0) {
			btnPrev.gameObject.SetActive(false);
        }
		if(index < products.Count) {
			btnNext.gameObject.SetActive(true);
        }
		products[index].Tap();
		iTween.MoveTo(productPH.gameObject, new Vector3(productPH.position.x + 175, productPH.position.y, productPH.position.z), 0.3f);
	}

	/// <summary>
	/// Exactly one of three states shows. Owned and equipped shows btnSelected, owned but not
	/// equipped shows btnSelect, and not owned shows btnBuy labelled with the price.
	/// </summary>
	void CheckButton(ProductComponent product){
		btnSelected.SetActive(product.owned && GameController.instance.userInfo.CheckIfIsOneOfSelected(product.product));
		btnSelect.gameObject.SetActive(product.owned && !GameController.instance.userInfo.CheckIfIsOneOfSelected(product.product));
		btnBuy.gameObject.SetActive(!product.owned);
		if(!product.owned) {
			btnBuy.SetText(product.product.price.ToString());
        }
	}

	/// <summary>
	/// Moves the row so the product sits at initialTransform, as ResetPHTransform does; e.g. index 2
	/// gives x = -350.
	/// </summary>
	void SetCharTxt(ProductComponent prod){
		int x = prod.index * 175;
		iTween.MoveTo(productPH.gameObject, new Vector3(initialTransform.x - x, productPH.position.y, productPH.position.z), 0.3f);
		misCharPos.SetPreviewCharacter(prod.product);
	}

	/// <summary>
	/// Card callbacks for the horse, hat and mask rows. Unlike SetCharTxt, they only change the
	/// preview and never move the row.
	/// </summary>
	void SetHorse(ProductComponent prod){
		misCharPos.SetPreviewHorse(prod.product);
	}

	void SetCharHat(ProductComponent prod){
		misCharPos.SetPreviewHat(prod.product);
	}

	void SetCharMask(ProductComponent prod){
		misCharPos.SetMaskPreview(prod.product);
	}
}
