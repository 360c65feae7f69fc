// Stand-in for the Facebook plug-in: a plain sign-in service. Init calls back once ready; login
// succeeds and opens a session, kept in a file under Application.persistentDataPath as the SDK keeps
// its token; GetPhoto calls back with a blank texture.
using System;
using System.IO;
using UnityEngine;

public class FacebookPlugin
{
	static string Session { get { return Path.Combine(Application.persistentDataPath, "facebook.session"); } }

	public void Init(Action<bool> callback)
	{
		Engine.Print("facebook", "init");
		Engine.Later(0.5f, () => callback(true));
	}

	public bool IsLoggedIn()
	{
		return File.Exists(Session);
	}

	public void LoginWithBothPermissions(Action<bool> callback)
	{
		Engine.Print("facebook", "login");
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Session, "open");
		Engine.Later(0.5f, () => callback(true));
	}

	public void GetPhoto(string id, Action<Texture2D> callback)
	{
		Engine.Later(0.1f, () => callback(new Texture2D(50, 50, TextureFormat.RGB24, false)));
	}
}

public class FBFriend
{
	public string id;
	public string name;
	public int score;
}
