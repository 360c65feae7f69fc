/*
 * Plain container for a run's picture flag, coins, meters and dead meters.
 */
using UnityEngine;

public class SummaryData {
	public bool isPictureTaken;
	public int coins;
	public int meters;
	public int deadMeters;
}
