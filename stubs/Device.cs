// Stand-ins for the device plug-ins: EtceteraAndroid (saving to the gallery copies the file into a
// Gallery folder under Application.persistentDataPath), Everyplay (the recorder keeps its state) and
// AppEngage (the reward network has nothing pending; its reward event can be raised by a test).
using System;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
	public static bool saveImageToGallery(string imagePath, string title)
	{
		string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(gallery);
		File.Copy(imagePath, Path.Combine(gallery, Path.GetFileName(imagePath)), true);
		Engine.Print("gallery", title + ": " + Path.GetFileName(imagePath));
		return true;
	}
}

public class Everyplay
{
	public static Everyplay SharedInstance = new Everyplay();
	bool recording;

	public bool IsRecordingSupported() { return true; }
	public bool IsRecording() { return recording; }

	public void StartRecording()
	{
		recording = true;
		Engine.Print("recorder", "start");
	}

	public void StopRecording()
	{
		if (recording) Engine.Print("recorder", "stop");
		recording = false;
	}
}

public static class AppEngagePlugin
{
	public static void getPendingRewards()
	{
		Engine.Print("rewards", "no pending rewards");
	}
}

public static class AppEngagePluginManager
{
	public static event Action<int, string> nGageRewardEvent;

	/// <summary>
	/// A reward the network grants; only tests call this.
	/// </summary>
	public static void Reward(int amount, string token)
	{
		if (nGageRewardEvent != null) nGageRewardEvent(amount, token);
	}

	internal static void Clear()
	{
		nGageRewardEvent = null;
	}
}
