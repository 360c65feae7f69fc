/*
 * Scene singleton that holds the character and horse textures and the hat, mask and extra prefabs,
 * looked up by matching an asset's name to a product id. Awake publishes the instance, so callers
 * depend on it having run. Outside preview, each lookup first checks the matching owned-products
 * list in the user info. On failure the texture lookups return null, while the hat and mask
 * lookups throw.
 */
using UnityEngine;

public class GlobalPrefabs : MonoBehaviour {

	public static GlobalPrefabs instance;

	public Texture2D[] charTextures;
	public Texture2D[] horseTextures;

	public GameObject[] hats;
	public GameObject[] masks;
	public GameObject[] charExtras;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Outside preview the product must be owned; otherwise this logs and returns null, as it does
	/// when no texture name matches prod.id.
	/// </summary>
	public Texture2D GetCurrentCharTex(Product prod, bool isPreview){
		if(!isPreview){
			if(!GameController.instance.userInfo.charProductsOwned.Contains(prod)){
				Debug.Log("no se contiene en el inv");
				return null;
			}
		}
		
		foreach (Texture2D t in charTextures)
		{
			if(t.name == prod.id) return t;
		}
		
		return null;
	}
	/// <summary>
	/// Same rules as the character lookup, applied to the horse textures and the owned horse
	/// products.
	/// </summary>
	public Texture2D GetCurrentHorseTex(Product prod, bool isPreview){
		if(!isPreview){
			if(!GameController.instance.userInfo.horseProductsOwned.Contains(prod)){
				Debug.Log("no se contiene en el inv");
				return null;
			}
		}
		
		foreach (Texture2D t in horseTextures)
		{
			if(t.name == prod.id) return t;
		}
		
		return null;
	}
	/// <summary>
	/// hatOut is assigned only on the matching path; every other path throws, so callers never
	/// receive it unset.
	/// </summary>
	public void GetCurrentHat(Product prod, out GameObject hatOut, bool isPreview){
		if(!isPreview){
			if(!GameController.instance.userInfo.hatProductsOwned.Contains(prod)){
				throw new UnityException("EL USUARIO NO TIENE ESTE GORRO EN SU INVENTARIO");
			}
		}
		
		foreach (GameObject g in hats)
		{
			if(g.name == prod.id){
				hatOut = g;
				return;
			}
			
		}
		
		throw new UnityException("FIJARSE BIEN EL ID O QUE EL PREFAB ESTE EN EL ARRAY");
	}
	
	
	public void GetCurrentMask(Product prod, out GameObject maskOut, bool isPreview){
		if(!isPreview){
			if(!GameController.instance.userInfo.maskProductsOwned.Contains(prod)){
				throw new UnityException("EL USUARIO NO TIENE ESTE GORRO EN SU INVENTARIO");
			}
		}
		
		foreach (GameObject g in masks)
		{
			if(g.name == prod.id){
				maskOut = g;
				return;
			}
			
		}
		
		throw new UnityException("FIJARSE BIEN EL ID O QUE EL PREFAB ESTE EN EL ARRAY");
	}
}
