/*
 * A tappable button that plays its animation or runs onTapAction, plays a sound, swaps sprites on
 * selection and shows the same text on two text meshes.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public string id;
	public AudioClip audio;
	public System.Action onTapAction;
	public tk2dBaseSprite sprite;
	public tk2dTextMesh textT;
	public tk2dTextMesh textT2;

	public string normalSprite;
	public string selectedSprite;
	public bool animateButton = true;

	public void OnTap()
	{
	
			// With animateButton set, onTapAction is not run here; it runs only when TapAction is
			// called, so something else, such as the animation, must call TapAction or the tap
			// does nothing.
			if(animateButton)
			{
					animation.Play();	
			}
			else
			{
				if(onTapAction != null)
				{
					onTapAction();
				}
			}
			

		if(audio != null)
			SoundManager.instance.PlaySound(audio);
	}

	public void TapAction()
	{
		if(onTapAction != null)
		{
			onTapAction();
		}
	}

	public void Select()
	{
		sprite.SetSprite(selectedSprite);
	}

	public void Deselect()
	{

		sprite.SetSprite(normalSprite);
	}

	public void SetText(string text)
	{
		// Both meshes get the same text, and Commit applies the change to each mesh.
		textT2.text = textT.text = text;
		textT2.Commit();
		textT.Commit();
	}
}
