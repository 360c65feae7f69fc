/*
 * Keeps coin and sheriff star counts on one static instance and shows each count on two text
 * meshes. Awake publishes the instance; SetObjects must wire the meshes and animated objects
 * before AddCoin or AddSheriffStar, which use them without null checks.
 */
using UnityEngine;

public class Recollectable : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this, so the last awakened component wins.
	/// </summary>
	public static Recollectable instance;
	public int coins;
	public int sheriffStar;

	public GameObject CoinObject;
	public GameObject StarObject;
	public tk2dTextMesh txtCoins;
	public tk2dTextMesh txtCoinsS;
	public tk2dTextMesh txtSheriff;
	public tk2dTextMesh txtSheriffS;

	public AudioClip coinSound;
	public AudioClip starSound;

	void Awake() {
		instance = this;
	}

	public void Reset(){
		coins = 0;
		sheriffStar = 0;
		// Only txtCoins is checked; the other meshes are assumed assigned with it, as SetObjects
		// does.
		if(txtCoins != null){
			txtCoins.text = coins.ToString();
			txtCoinsS.text = coins.ToString();
			txtCoins.Commit();
			txtCoinsS.Commit();
			txtSheriff.text = sheriffStar.ToString();
			txtSheriffS.text = sheriffStar.ToString();
			txtSheriff.Commit();
			txtSheriffS.Commit();
		}
	}

	public void AddCoin(int qty){
		SoundManager.instance.PlaySound(coinSound);
		// With coins at 3 and qty 2, both labels show 5.
		coins+=qty;
		CoinObject.animation.Play();
		txtCoins.text = coins.ToString();
		txtCoinsS.text = coins.ToString();
		txtCoins.Commit();
		txtCoinsS.Commit();
	}

	public void AddSheriffStar(){
		sheriffStar++;
		SoundManager.instance.PlaySound(starSound);
		StarObject.animation.Play();
		txtSheriff.text = sheriffStar.ToString();
		txtSheriffS.text = sheriffStar.ToString();
		txtSheriff.Commit();
		txtSheriffS.Commit();
	}

	public void SetObjects(tk2dTextMesh txtCoins1, tk2dTextMesh txtCoins2, tk2dTextMesh txtSherrif1, tk2dTextMesh txtSherrif2, GameObject coinObject,GameObject starObject){
		txtCoins = txtCoins1;
		txtCoinsS = txtCoins2;
		txtSheriff = txtSherrif1;
		txtSheriffS = txtSherrif2;
		CoinObject = coinObject;
		StarObject = starObject;
	}

	public void UseSherrifStar(){
		// The count can drop below zero, and the labels are not refreshed until the next
		// AddSheriffStar or Reset.
		sheriffStar--;
	}
}
