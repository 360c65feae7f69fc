/*
 * Plain holder for a run's coins, meters, dead meters and picture flag.
 */
using UnityEngine;

public class InGameData {
	public bool isPictureTaken = false;
	public int coins = 0;
	public int meters = 0;
	public int deadMeters = 0;
}
