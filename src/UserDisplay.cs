/*
 * Shows a user's id and name as labelled text and loads their photo through the game controller's
 * plugin.
 */
using UnityEngine;

public class UserDisplay : MonoBehaviour
{
    public string id;
    public TextMesh idText;
    public TextMesh name;
    public GameObject userPicture;

    public void FillUserInfo(string _id, string _name)
    {
        id = _id;
        idText.text = "ID: " + id;
        name.text = "Name: " + _name;

        GetUserPhoto();
    }

    /// <summary>
    /// Uses the id stored by FillUserInfo, so calling it first sends a null id.
    /// </summary>
    public void GetUserPhoto()
    { 
        GameController.instance.FbPlugin.GetPhoto(id, PhotoCallback);
    }

    private void PhotoCallback(Texture2D texture)
    {
        // The texture is ignored if empty or the picture object is gone.
        if (texture == null || userPicture== null)
            return;

        userPicture.renderer.material.mainTexture = texture;
    }
}
