/*
 * Represents one card in the store row. Fill binds it to a Product, works out whether the user
 * owns it from the owned list for its collection, and stores the callback that Tap later runs with
 * this card.
 */
using UnityEngine;
using System;

public class ProductComponent : MonoBehaviour {
	public string id;
	public string productName;
	public tk2dBaseSprite sprite;
	public Action<ProductComponent> callback;
	public tk2dTextMesh txts;
	public bool owned;
	public int index;
	public Product product;

	public void Fill(Action<ProductComponent> callback, int index, Product producto){
		this.index = index;
		product = producto;
		sprite.SetSprite(product.name);
		// A collection other than these four leaves owned as it was. Product does not override
		// Equals, so if these lists hold Product objects, Contains matches only the very same
		// instances.
		if(product.collection == "char"){
			owned = GameController.instance.userInfo.charProductsOwned.Contains(product);
		} else if(product.collection == "hat"){
			owned = GameController.instance.userInfo.hatProductsOwned.Contains(product);
		} else if(product.collection == "mask"){
			owned = GameController.instance.userInfo.maskProductsOwned.Contains(product);
		} else if(product.collection == "horse"){
			owned = GameController.instance.userInfo.horseProductsOwned.Contains(product);
		}
		id = product.id;
		this.callback = callback;
		productName = product.name;
		sprite.SetSprite(product.id);
	}

	/// <summary>
	/// Fill must run first, or callback is null.
	/// </summary>
	public void Tap(){
		callback(this);
	}
}
