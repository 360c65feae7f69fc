/*
 * Static holder for the active Character: SetCharacter sets it, and CameraBehaviour and
 * AnimationEventListener read it through characterReference.
 */
using UnityEngine;

public class CharacterReference : MonoBehaviour {

	public static Character characterReference;

	public static void SetCharacter(Character char1)
	{
		characterReference = char1;
	}


	

}
