/*
 * Moves its object forward along local Z at speed units per second while the game is started.
 */
using UnityEngine;

public class HorseAuto : MonoBehaviour {
	
	public float rayOffset = .4f;
	public float speed = 3;

	RaycastHit hit;

	public GameObject pj = null;

	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameController.instance.isGameStarted)return;

		this.transform.localPosition += Vector3.forward*speed*Time.deltaTime;


	}

	
}
