/*
 * Shows one friend entry or, when given null, an invite placeholder by toggling two child objects.
 * For a friend it writes a shortened name and score, then requests the photo by id; the callback
 * applies the returned texture to the picture's material.
 */
using UnityEngine;

public class FriendTile : MonoBehaviour
{
    public GameObject friendPart;
    public GameObject invitePart;
    FBFriend fbFriend;
    public GameObject picture;

    public tk2dTextMesh txtName;
    public tk2dTextMesh txtScore;

    public void FillTile(FBFriend friend)
    {
        // Only one part is active at a time; a null friend keeps the previous friend's stored data
        // and texts.
        friendPart.SetActive(friend != null);
        invitePart.SetActive(friend == null);
        if (friend == null)
            return;

        fbFriend = friend;

        txtName.text = Util.GetTextCut(friend.name, 12);
        // Commit rebuilds the text mesh so the new text appears.
        txtName.Commit();

        txtScore.text = friend.score.ToString();
        txtScore.Commit();

        GameController.instance.FbPlugin.GetPhoto(fbFriend.id, PictureCallback);
    }


    private void PictureCallback(Texture2D txt)
    {
        // Skips a missing texture or a destroyed picture.
        if (txt == null || picture == null) return;

        picture.renderer.material.mainTexture = txt;
    }
}
