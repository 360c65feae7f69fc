/*
 * Localizes screenTexts once, by mesh name, through Language in Start.
 */
using UnityEngine;
public class Loader : MonoBehaviour
{
	public tk2dTextMesh[] screenTexts;

	void Start()
	{
		Language.instance.GetText(screenTexts);
	}
}
