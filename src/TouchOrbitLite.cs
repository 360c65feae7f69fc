using UnityEngine;

/// <summary>
/// Keeps the camera at its start offset from Target and orbits it on a drag along each enabled
/// axis; RePos puts it back at the start offset.
/// </summary>
public class TouchOrbitLite : MonoBehaviour {

	public Transform Target;
	public bool EnableX;
	public bool EnableY;
	public float xSpeed = 5;
	public float ySpeed = 5;

	Vector3 offset;
	float x;
	float y;

	public void SetTarget(Transform target){
		Target = target;
		offset = transform.position - target.position;
		x = 0;
		y = 0;
	}

	public void RePos(){
		x = 0;
		y = 0;
		Follow();
	}

	void Update(){
		if(Target == null) return;
		if(EnableX) x += Input.GetAxis("Mouse X") * xSpeed;
		if(EnableY) y -= Input.GetAxis("Mouse Y") * ySpeed;
		Follow();
	}

	void Follow(){
		if(Target == null) return;
		transform.position = Target.position + Quaternion.Euler(y, x, 0) * offset;
	}
}
