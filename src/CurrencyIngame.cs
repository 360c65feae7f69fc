/*
 * Turns on every currency object and restarts or stops its default animation; Stop leaves the
 * objects active as well.
 */
using UnityEngine;

public class CurrencyIngame : MonoBehaviour
{
		public GameObject[] currency;

		public void Reset ()
		{
				int length = currency.Length;
				for (int i = 0; i < length; i++) {
						currency [i].SetActive (true);
						currency [i].animation.Play ();
				}
		}

		public void Stop ()
		{
				int length = currency.Length;
				for (int i = 0; i < length; i++) {
						currency [i].SetActive (true);
						currency [i].animation.Stop ();
				}
		}
}
