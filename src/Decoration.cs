/*
 * Whenever this object is enabled and hasAnimation is set, restarts the default animation of each
 * listed object.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {
	public bool hasAnimation;
	public GameObject [] objectsWithAnimation;

	void OnEnable(){
		if (hasAnimation) {
			foreach(GameObject g in objectsWithAnimation)
			{
				g.animation.Play();
			}
		}
	}

	public void SetParticle(GameObject particle)
	{
	}

}
