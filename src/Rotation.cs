/// <summary>
/// Spins the object about its local up axis by rotationSpeed degrees per second.
/// </summary>
public class Rotation : UnityEngine.MonoBehaviour {
	public float rotationSpeed;
	private void FixedUpdate(){
		transform.Rotate(UnityEngine.Vector3.up*rotationSpeed*UnityEngine.Time.deltaTime);
	}
}
