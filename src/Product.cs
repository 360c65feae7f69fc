/*
 * Holds one store item's id, price, name and collection, all set once by the constructor.
 */
using UnityEngine;

public class Product {
	public string id;
	public int price;
	public string name;
	public string collection;

	public Product(string id, int price, string name, string collection){
		this.id = id;
		this.price = price;
		this.name = name;
		this.collection = collection;
	}
}
