/*
 * Remembers the Reward on the last collider the arrow entered and hands it to the star screen when
 * the wheel stops; a collider without a Reward leaves actualReward null.
 */
using UnityEngine;

public class ArrowCollision : MonoBehaviour {

	public StarScreen sScreen;

	public Reward actualReward;


	void OnTriggerEnter(Collider c)
	{
		actualReward = c.GetComponent<Reward>();

	}

	public void WheelHasStopped()
	{
		sScreen.GetReward(actualReward);

	}
	
}
