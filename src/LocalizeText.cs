/*
 * Sets each listed mesh's text through Language, keyed by its GameObject name, then commits it.
 */
using UnityEngine;

public class LocalizeText : MonoBehaviour
{
	public string key;
	public tk2dTextMesh[] texts;

	public void SetTexts()
	{
		foreach(tk2dTextMesh mesh in texts)
		{
			mesh.text = Language.instance.GetText(mesh.name);
			mesh.Commit();
		}
	}
}
