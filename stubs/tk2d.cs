// Stand-in for the 2D Toolkit text mesh and sprite. Commit prints the mesh's path and text, as the
// player would see it (a hidden mesh shows nothing); a sprite keeps the name it was set to.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color;

	public void Commit()
	{
		if (gameObject.activeInHierarchy) Engine.Print("text", transform.Path + ": " + text);
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public string spriteName;
	public Color color;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}
