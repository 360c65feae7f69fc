/*
 * Builds the fixed catalogue once, in the constructor. It fills four per-collection lists, joins
 * them into allProducts in char, hat, mask, horse order, and keys all 21 items by id in
 * productsDic. Each Product's collection string must match its list, because ProductComponent.Fill
 * uses it to pick the owned list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Products {

	public List<Product> horseProducts = new List<Product>();
	public List<Product> charProducts = new List<Product>();
	public List<Product> hatProducts = new List<Product>();
	public List<Product> maskProducts = new List<Product>();
	public List<Product> allProducts = new List<Product>();

	public Dictionary<string, Product> productsDic = new Dictionary<string, Product>();

	public Products(){
		// List order sets card order in the store: MyStuff builds card i from entry i, so
		// reordering here changes which prefab each card lines up with.
		horseProducts.Add(new Product("horse01", 0, "txtBrown", "horse"));
		horseProducts.Add(new Product("horse02", 2000, "txtWhite", "horse"));
		horseProducts.Add(new Product("horse03", 5000, "txtHorseZombie", "horse"));
		horseProducts.Add(new Product("horse04", 5000, "txtBlackHorse", "horse"));
		horseProducts.Add(new Product("horse05", 6000, "txtRobot", "horse"));

		charProducts.Add(new Product("char01", 0, "txtBandit", "char"));
		charProducts.Add(new Product("char02", 3000, "txtGirl", "char"));
		charProducts.Add(new Product("char03", 5000, "txtIndian", "char"));
		charProducts.Add(new Product("char04", 5500, "txtBlack", "char"));
		charProducts.Add(new Product("char05", 7000, "txtZombie", "char"));

		hatProducts.Add(new Product("hat01", 0, "txtBrownHat", "hat"));
		hatProducts.Add(new Product("hat02", 2000, "txtOldHat", "hat"));
		hatProducts.Add(new Product("hat03", 3500, "txtMexicanHat", "hat"));
		hatProducts.Add(new Product("hat04", 5500, "txtThieveHat", "hat"));
		hatProducts.Add(new Product("hat05", 6000, "txtRangerHat", "hat"));
		hatProducts.Add(new Product("hat06", 6500, "txtTomahawk", "hat"));

		// Unlike the first entry of every other list, the first mask is not free.
		maskProducts.Add(new Product("mask01", 50, "txtRangerMask", "mask"));
		maskProducts.Add(new Product("mask02", 2000, "txtBanditMask", "mask"));
		maskProducts.Add(new Product("mask03", 3000, "txtMostache", "mask"));
		maskProducts.Add(new Product("mask04", 4000, "txtSkeleton", "mask"));
		maskProducts.Add(new Product("mask05", 4000, "txtClownNose", "mask"));

		allProducts.AddRange(charProducts);
		allProducts.AddRange(hatProducts);
		allProducts.AddRange(maskProducts);
		allProducts.AddRange(horseProducts);

		// Dictionary.Add throws on a repeated key, so every id across the four lists must be
		// unique.
		for(int i = 0; i < allProducts.Count; i++){
			productsDic.Add(allProducts[i].id, allProducts[i]);
		}
	}
}
