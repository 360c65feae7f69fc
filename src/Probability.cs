/*
 * At start, hides every collectible group and specialObject, then enables one of them along with
 * its currency children; curTmp keeps the one chosen.
 */
using UnityEngine;

public class Probability : MonoBehaviour {

	public static Probability instance;
	public CurrencyIngame[] objects;
	public CurrencyIngame specialObject;
	public CurrencyIngame curTmp;
	void Awake() {
		instance = this;
	}

	void Start () {
		SetInitCurrency();
	}

	public void SetInitCurrency(){
		specialObject.gameObject.SetActive(false);
		foreach(CurrencyIngame obj in objects){
			obj.gameObject.SetActive(false);
		}

		// Random.Range with ints excludes its upper bound, so value runs from 0 to 100. The 8
		// values 0 to 7 pick specialObject, about 8 runs in 101.
		int value = Random.Range(0, 101);
		if(value > 7){
			value = Random.Range(0, objects.Length);
			objects[value].gameObject.SetActive(true);
			objects[value].Reset();
			foreach(GameObject go in objects[value].currency){
				go.SetActive(true);
			}
			curTmp = objects[value];
		} else {
			specialObject.gameObject.SetActive(true);
			specialObject.Reset();
			curTmp = specialObject;
		}
	}
}
