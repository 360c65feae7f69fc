/*
 * Sets up one reward offer each time Reset runs, choosing by the isSemiSpecial and isSpecial flags
 * between a random coin amount, an explosive reward and a shop product the user does not own. Coin
 * outcomes write the amount into both text meshes and into coinReward. The other outcomes show
 * option2 and set reward or specialRewardProd instead. Reset clears reward and coinReward first,
 * so the values left afterwards belong only to the chosen outcome.
 */
using UnityEngine;
using System;

public class Reward : MonoBehaviour{
	public bool isSpecial=false;
	public bool isSemiSpecial=false;
	public bool isMediumSpecial=false;

	public GameObject coinOption;
	public GameObject option2;
	public tk2dBaseSprite icon;

	public tk2dTextMesh txt1;
	public tk2dTextMesh txt2;

	public string[] specialItems;
	public Product specialRewardProd;

	public string reward=string.Empty;

	public int coinReward=0;

	public string explosiveType;

	public void Reset(){

		reward=string.Empty;
		coinReward=0;

		if(isSemiSpecial){

			// Integer Range excludes its max, so cases is 0..100. Values 66..100 (35 of 101) give
			// the explosive and the rest give coins. isSemiSpecial is checked first, so it wins if
			// isSpecial is also set.
			int cases=UnityEngine.Random.Range(0,101);
			if(cases>65){
				ExplosiveReward();
			}else{
				SemiCoinReward();
			}
		}
		else if(isSpecial){

			// Values 51..100 give special coins and 0..50 a product. The product path leaves
			// coinReward at 0.
			int caso=UnityEngine.Random.Range(0,101);
			if(caso>50){
				CoinSpecial();
			}else{
				coinOption.SetActive(false);
				option2.SetActive(true);
				FindSpecialReward();
			}

		}
		else{

			SimplerCoinReward();
		}



	}

	public void SimplerCoinReward(){

		coinOption.SetActive(true);

		// The max is excluded, so amounts are 50..199. The other tiers are 200..499 and
		// 1000..1499.
		int coins=UnityEngine.Random.Range(50,200);

		txt1.text=coins.ToString();
		txt2.text=coins.ToString();

		txt1.Commit();
		txt2.Commit();

		coinReward=coins;

	}

	public void SemiCoinReward(){
		coinOption.SetActive(true);
		option2.SetActive(false);

		int coins=UnityEngine.Random.Range(200,500);

		txt1.text=coins.ToString();
		txt2.text=coins.ToString();

		
		txt1.Commit();
		txt2.Commit();
		coinReward=coins;

	}
	
	public void ExplosiveReward(){
		coinOption.SetActive(false);
		option2.SetActive(true);
		reward=explosiveType;
	}
	public void CoinSpecial(){
		coinOption.SetActive(true);
		option2.SetActive(false);
		// Clears any product picked earlier, so a coin outcome carries no leftover product.
		specialRewardProd=null;
		int coins=UnityEngine.Random.Range(1000,1500);
		
		txt1.text=coins.ToString();
		txt2.text=coins.ToString();
		
		txt1.Commit();
		txt2.Commit();
		coinReward=coins;
	}

	public void FindSpecialReward(){
		GameController c=GameController.instance;
		int allProductsCount=c.products.allProducts.Count;
		int ramdonProduct=UnityEngine.Random.Range(0,allProductsCount);
		// An owned pick is retried by recursion while any unowned product exists. When every
		// product is owned, the offer falls back to CoinSpecial.
		if(!c.userInfo.allProductsOwned.Contains(c.products.allProducts[ramdonProduct])){
			specialRewardProd=c.products.allProducts[ramdonProduct];
			icon.SetSprite(specialRewardProd.id);
		}
		else if(c.products.allProducts.Exists(p=>!c.userInfo.allProductsOwned.Contains(p))){
			FindSpecialReward();
		}
		else{
			CoinSpecial();
		}

	}





}
