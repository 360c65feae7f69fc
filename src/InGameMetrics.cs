/*
 * Scene singleton that measures run distance along the Z axis and writes it to two text meshes.
 * SetTargets and SetMeterstxt supply the transforms and text meshes. While the game is started,
 * FixedUpdate measures the alive distance until the character dies, then adds the dead target's
 * distance to it.
 */
using UnityEngine;

public class InGameMetrics : MonoBehaviour {

	public static InGameMetrics instance;

	public Transform target;
	public Transform targetDead;

	int distance = 0;
	int distanceDead = 0;

	Vector3 targetV = new Vector3();
	Vector3 thisV = new Vector3();

	Vector3 targetDeadv = new Vector3();

	public  tk2dTextMesh txtCountingMeters;
	public  tk2dTextMesh txtCountingMetersS;

	public GameController gController;

	void Awake () {
		instance = this;
		Reset();
	}

	public void SetTargets (Transform target1, Transform targetDead1) {
		target = target1;
		targetDead = targetDead1;
		gController = GameController.instance;
	}

	public void Reset () {
		distance = 0;
		distanceDead = 0;
		// Reset runs from Awake, possibly before SetMeterstxt, so without text meshes it only
		// zeroes the counters.
		if(txtCountingMeters == null) return;
		txtCountingMeters.text = distance.ToString();
		txtCountingMetersS.text = distance.ToString();
		txtCountingMeters.Commit();
		txtCountingMetersS.Commit();

	}

	void FixedUpdate () {
	
		if(!GameController.instance.isGameStarted) return;

		if(!CharacterReference.characterReference.isDead){
			CheckDistance();
		}else{
			CheckDistanceDead();
		}

	}

	void CheckDistance () {
		targetV = target.position;
		targetV.x = 0;
		targetV.y = 0;

		thisV = transform.position;
		thisV.x = 0;
		thisV.y = 0;
		
		
		
		// X and Y are zeroed, so only the Z gap counts. With the target at z=12.7 and this object
		// at z=0, the result is 12 after truncation.
		distance = (int)Vector3.Distance(targetV, thisV);
		txtCountingMeters.text = distance.ToString();
		txtCountingMetersS.text = distance.ToString();
		txtCountingMeters.Commit();
		txtCountingMetersS.Commit();
	}

	void CheckDistanceDead () {

		targetDeadv = targetDead.position;
		targetDeadv.x = 0;
		targetDeadv.y = 0;
		
		// targetV still holds the target position from the last alive measurement, so this
		// measures how far the dead target has moved from that point.
		distanceDead = (int)Vector3.Distance(targetV, targetDeadv);

		int totalMeters = distance + distanceDead;

		txtCountingMeters.text = totalMeters.ToString();
		txtCountingMetersS.text = totalMeters.ToString();
		txtCountingMeters.Commit();
		txtCountingMetersS.Commit();

	}

	public void SetMeterstxt (tk2dTextMesh t1, tk2dTextMesh t2){
		txtCountingMeters = t1;
		txtCountingMetersS = t2;
	}


	public int GetDistance () {
		return distance;
	}

	public int GetDeadDistance () {
		return distanceDead;
	}

	public int GetTotalDistance () {
		return distance+distanceDead;
	}
}
