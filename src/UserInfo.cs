/*
 * Holds the player's saved state: coins, high score, sound and language settings, login and
 * purchase flags, the product chosen for each slot, and what is owned. The constructor reads
 * GameController.instance.products, so that must already exist with non-empty char, hat and horse
 * lists. The first product of each of those three becomes both owned and selected, while the mask
 * slot starts null. Ownership is kept three ways at once (per-collection list, allProductsOwned
 * and productsIdsOwned), and BuyItem adds to them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInfo  {

	private int _coins;
	private bool _loggedTwitter;
	private bool _tryToLogFacebook;
	private Product _horse;
	private Product _character;
	private Product _hat;
	private Product _mask;
	private bool _hasAdsPurchase;
	private bool _madeTutorial;
	private int _highScore;


	private bool _hasMusic =true;
	private bool _hasFxs=true;

	private string _lang = "en";

	public List<Product> charProductsOwned = new List<Product>();
	public List<Product> horseProductsOwned = new List<Product>();
	public List<Product> hatProductsOwned = new List<Product>();
	public List<Product> maskProductsOwned = new List<Product>();
	public List<Product> allProductsOwned = new List<Product>();
	public List<string> productsIdsOwned = new List<string>();

	public UserInfo(){
		horseProductsOwned.Add(GameController.instance.products.horseProducts[0]);
		charProductsOwned.Add(GameController.instance.products.charProducts[0]);
		hatProductsOwned.Add(GameController.instance.products.hatProducts[0]);

		SelectedChar = GameController.instance.products.charProducts[0];
		SelectedHat = GameController.instance.products.hatProducts[0];
		SelectedHorse = GameController.instance.products.horseProducts[0];

		allProductsOwned.Add(GameController.instance.products.charProducts[0]);
		allProductsOwned.Add(GameController.instance.products.hatProducts[0]);
		allProductsOwned.Add(GameController.instance.products.horseProducts[0]);
		productsIdsOwned.Add(GameController.instance.products.charProducts[0].id);
		productsIdsOwned.Add(GameController.instance.products.hatProducts[0].id);
		productsIdsOwned.Add(GameController.instance.products.horseProducts[0].id);
	}

	public int HighScore { 
		get { return _highScore; } 
		set { _highScore = value; }
	}

	/// <summary>
	/// Adds qty to the balance rather than replacing it, so a negative qty subtracts.
	/// </summary>
	public void SetCoins(int qty){
		Coins += qty;
	}
	
	public bool TryToLogFacebook { 
		get { return _tryToLogFacebook; } 
		set { _tryToLogFacebook = value; }
	}

	public bool LoggedWithTwitter { 
		get { return _loggedTwitter; } 
		set { _loggedTwitter = value; }
	}

	public int Coins { 
		get { return _coins; } 
		set { _coins = value;}
	}

	public bool HasMusic { 
		get { return _hasMusic; } 
		set { _hasMusic = value;}
	}

	public bool HasFxs { 
		get { return _hasFxs; } 
		set { _hasFxs = value;}
	}

	public string Language {
		get { return _lang; }
		set { _lang = value;}
	}

	public Product SelectedHat { 
		get { return _hat; } 
		set { _hat = value; }
	}
	
	public Product SelectedMask { 
		get { return _mask; } 
		set { _mask = value; }
	}
	
	public Product SelectedHorse { 
		get { return _horse; } 
		set { _horse = value; }
	}
	
	public Product SelectedChar { 
		get { return _character; } 
		set { _character = value; }
	}

	/// <summary>
	/// True when the balance covers the cost, e.g. 100 coins against a cost of 100 gives true.
	/// </summary>
	public bool CanBuy(int cost){
		if(Coins >= cost)
			return true;
		else return false;
	}

	public bool hasAdsPurchase { 
		get { return _hasAdsPurchase; } 
		set { _hasAdsPurchase = value; }
	}

	public bool HasTutorial { 
		get { return _madeTutorial; } 
		set { _madeTutorial = value; }
	}

	//reward, true-->it was free
	public void BuyItem(Product product, bool isReward){
		// The price is taken here without calling CanBuy, so the caller checks affordability
		// first; a reward skips the charge.
		if(!isReward)	Coins -= product.price;

		// A collection other than these four strings is added only to the combined lists. Nothing
		// stops a product being added twice.
		if(product.collection == "char"){
			charProductsOwned.Add(product);
		} else if (product.collection == "hat"){
			hatProductsOwned.Add(product);
		} else if (product.collection == "mask"){
			maskProductsOwned.Add(product);
		} else if (product.collection =="horse")	{
			horseProductsOwned.Add(product);
		}
		allProductsOwned.Add(product);
		productsIdsOwned.Add(product.id);
	}

	/// <summary>
	/// True if prod matches any of the four selected slots; SelectedMask is null until set.
	/// </summary>
	public bool CheckIfIsOneOfSelected(Product prod){
		if(prod == SelectedHat || prod == SelectedChar ||
			prod == SelectedMask || prod == SelectedHorse){
			return true;
		}

		return false;
	}

}
