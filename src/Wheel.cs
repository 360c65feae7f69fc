/*
 * Rotates the wheel about its forward axis; after StopWheel it slows to zero, notifies aCollision
 * once, and latches callArrow until ResetWheel restores speed 250.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {

	public float rotationSpeed ;
	public bool stopWheel ;

	public bool callArrow ;

	private float _stopSpeed;

	public ArrowCollision aCollision;

	private float rotationTemp = 250;

	// Update is called once per frame
	void Update () {

		if(!callArrow){
			if(stopWheel)
				rotationSpeed -= Time.deltaTime * _stopSpeed;
			
			if(rotationSpeed > 0 ){
				transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
			} else {
				rotationSpeed = 0;
				aCollision.WheelHasStopped();
				callArrow = true; 
			}
		}


	}

	public void StopWheel(){
		// Integer Random.Range gives 20 to 79, the slowdown per second.
		_stopSpeed = Random.Range(20, 80);
		stopWheel = true;
	}

	public void ResetWheel(){
		rotationSpeed = rotationTemp;
		stopWheel = false;
		callArrow = false;
	}

}
