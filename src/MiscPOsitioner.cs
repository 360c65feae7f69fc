/*
 * Dresses a character preview. Body and horse textures are set on materials, while hat and mask
 * are prefab instances placed on placeholder transforms. Each setter uses either the user's saved
 * selection or a given Product, both resolved through GlobalPrefabs, and Start applies the saved
 * selections. The hat and mask setters destroy the previous instance first, so at most one of each
 * is kept per placeholder.
 */
using UnityEngine;

public class MiscPOsitioner : MonoBehaviour
{
	public Transform hatPH;
	public Transform maskPH;
	/// <summary>
	/// Assigning mainTexture changes this material asset itself, so every renderer that shares it
	/// shows the new texture.
	/// </summary>
	public Material pjBodyMat;
	public Material horseMat;

	
	GameObject _currentHatObj;
	GameObject _currentMaskObj;

	void Start()
	{
		SetHat();
		SetCharacter();
		SetMask();
		SetHorse();
	}

	public void SetCharacter()
	{
		pjBodyMat.mainTexture = GlobalPrefabs.instance.GetCurrentCharTex(GameController.instance.userInfo.SelectedChar,false);
	}

	public void SetHorse()
	{
		horseMat.mainTexture = GlobalPrefabs.instance.GetCurrentHorseTex(GameController.instance.userInfo.SelectedHorse,false);
	}
	
	public void SetPreviewHorse(Product prod)
	{
		horseMat.mainTexture =GlobalPrefabs.instance.GetCurrentHorseTex(prod,true);
	}

	public void SetPreviewCharacter(Product prod)
	{
		pjBodyMat.mainTexture = GlobalPrefabs.instance.GetCurrentCharTex(prod,true);
	}

	public void SetHat()
	{

		GameObject o = null;
		if(_currentHatObj!=null)
			Destroy(_currentHatObj);

		GlobalPrefabs.instance.GetCurrentHat(GameController.instance.userInfo.SelectedHat,out o,false);

		// Posed at the placeholder before parenting, so its world pose matches the placeholder and
		// then follows hatPH as it moves.
		_currentHatObj = (GameObject)GameObject.Instantiate(o);
		_currentHatObj.transform.position = hatPH.position;
		_currentHatObj.transform.rotation = hatPH.rotation;

		_currentHatObj.transform.parent = hatPH.transform;
	}

	public void SetPreviewHat(Product prod)
	{


		GameObject o = null;
		if(_currentHatObj!=null)
			Destroy(_currentHatObj);
		
		GlobalPrefabs.instance.GetCurrentHat(prod,out o,true);
		
		_currentHatObj = (GameObject)GameObject.Instantiate(o);
		_currentHatObj.transform.position = hatPH.position;
		_currentHatObj.transform.rotation = hatPH.rotation;
		
		_currentHatObj.transform.parent = hatPH.transform;
	}

	public void SetMask()
	{
		if(_currentMaskObj!=null)
			Destroy(_currentMaskObj);
		
		// Returns after the old mask has been destroyed, so with no masks owned or none selected
		// the character ends up with no mask.
		if(GameController.instance.userInfo.maskProductsOwned.Count==0)return;
		
		if(GameController.instance.userInfo.SelectedMask==null)return;
		
		GameObject o = null;
		
		GlobalPrefabs.instance.GetCurrentMask(GameController.instance.userInfo.SelectedMask,out o,false);
		
		_currentMaskObj = (GameObject)GameObject.Instantiate(o);
		_currentMaskObj.transform.position = maskPH.position;
		_currentMaskObj.transform.rotation = maskPH.rotation;
		
		_currentMaskObj.transform.parent = maskPH.transform;
	}

	public void SetMaskPreview(Product prod)
	{		
		GameObject o = null;
		if(_currentMaskObj!=null)
			Destroy(_currentMaskObj);
		
		GlobalPrefabs.instance.GetCurrentMask(prod,out o,true);
		
		_currentMaskObj = (GameObject)GameObject.Instantiate(o);
		_currentMaskObj.transform.position = maskPH.position;
		_currentMaskObj.transform.rotation = maskPH.rotation;
		
		_currentMaskObj.transform.parent = maskPH.transform;
	}
}
