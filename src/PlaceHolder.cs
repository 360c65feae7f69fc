/*
 * Follows target's y and z every frame while keeping its own x, and stops once the character is
 * dead.
 */
using UnityEngine;

public class PlaceHolder : MonoBehaviour {
	public Transform target;
	void Update () {
		if(CharacterReference.characterReference.isDead) return;
		transform.position = new Vector3(transform.position.x, target.position.y, target.position.z);
	}

}
