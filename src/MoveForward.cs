using UnityEngine;

/// <summary>
/// Element should always move forward
/// </summary>
public class MoveForward : Abstract {

	private WorldFactoryForward worldFactoryScript;
	
	void Start () {
		
		//get call to basic variables
		if(!worldFactoryScript){
			GameObject	obj = GameObject.Find("/WorldFactory");
			// The leading slash matches only a root-level object. If it is missing, Update throws
			// on worldFactoryScript.
			if(obj)			worldFactoryScript = obj.GetComponent<WorldFactoryForward>();
		}
		
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		//every frame increment its z value
		singleTransform.position = singleTransform.position + new Vector3(0,0,Time.deltaTime * 20);

	
		// The object moves 20 units per second along +z. While it is more than 20 past the current
		// terrain end, more terrain is requested every frame.
		if(singleTransform.position.z > worldFactoryScript.GetCurTerrainEnd().z + 20){
				worldFactoryScript.TryAddTerrrain();
		}
	}
}
