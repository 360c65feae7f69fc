/*
 * Singleton camera controller that keeps orbiting off until EnableOrbit points it at the current
 * character's spine body. It can also subscribe a pinch handler, which only prints.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {
	public Transform headTransform;

	public static CameraBehaviour instance;
	public Quaternion initialTransform;

	public TouchOrbitLite orbit;

	GameController gController;

	public float xOrbit = 100;
	public float yOrbit = 100;

	// Use this for initialization
	void Awake () {
	
		// The first instance becomes instance. A later one destroys its GameObject, though the
		// rest of Awake still runs for it.
		if(instance == null)
		{
			instance = this;	
		}
		else
		{
			Destroy(this.gameObject);
		}


		// Only stored; nothing here applies this rotation.
		initialTransform = Quaternion.Euler(20,360,0);

		DisableOrbit();
	}

	void Start()
	{
		gController = GameController.instance;
	}

	public void SuscribeEvents()
	{
		EasyTouch.On_PinchIn += ZoomIn;
	}

	public void UnsuscribeEevents()
	{
		EasyTouch.On_PinchIn -=  ZoomIn;
	}

	void ZoomIn(Gesture gesture)
	{
		print("aa");
	}

	public void EnableOrbit()
	{
		// Needs CharacterReference.characterReference to be set, otherwise this throws a
		// NullReferenceException.
		orbit.Target = CharacterReference.characterReference.spineBody.transform;
		orbit.EnableX = true;
		orbit.EnableY = true;
	}

	public void DisableOrbit()
	{
		orbit.EnableX = false;
		orbit.EnableY = false;
	}
}
