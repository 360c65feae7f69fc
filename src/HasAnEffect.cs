/*
 * Component with two particle fields and an empty Boom method.
 */
using UnityEngine;

public class HasAnEffect : MonoBehaviour {
	
	public Particle prt1;
	public Particle prt2;

	public void Boom () {
	}
}
