/*
 * Shows every object in currency, hides every object in currencies, then reactivates one random
 * entry of currencies.
 */
using UnityEngine;

public class CurrencyRandom : MonoBehaviour {

	public GameObject [] currencies;
	public GameObject [] currency;

	public void ChooseRandomCurrency()
	{

		foreach (GameObject g in currency) {
			g.SetActive (true);
		}
		foreach (GameObject c in currencies) {
			c.SetActive (false);
		}

		// The upper bound is excluded, so r is a valid index as long as currencies is not empty.
		int r = Random.Range (0,currencies.Length);
		currencies [r].SetActive (true);

	}
}
