using UnityEngine;

/// <summary>
/// id serves as sprite name and dictionary key, price is in coins, name is a text key, and
/// collection is char, hat, mask or horse.
/// </summary>
public class Product {
	public string ida;
	public int pricea;
	public string namea;
	public string collection;

	public Product(string id, int price, string name, string collectiona){
		ida = id;
		pricea = price;
		namea = name;
		collection = collectiona;
	}
}
