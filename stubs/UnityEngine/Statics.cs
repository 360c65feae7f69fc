// Stand-in for UnityEngine's static services: Time, Input, KeyCode, Application, Screen, Random,
// Debug, Physics, Resources and UnityException. The host (Engine) sets the input, the pointer and
// the save folder.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3;
		internal static float frameDelta;
		internal static bool inFixedStep;
		public static float time;
		public static float timeSinceLevelLoad;

		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : Math.Min(frameDelta * timeScale, maximumDeltaTime); } }

		internal static void Reset()
		{
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 1f / 3;
			time = timeSinceLevelLoad = 0;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode keyDown;
		internal static float axisX, axisY;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyDown == key; }
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string persistentDataPath = "save";

		public static void OpenURL(string url) { Engine.Print("url", url); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log", message == null ? "Null" : message.ToString()); }
	}

	/// <summary>
	/// No physics engine: a ray hits the collider of the object the host has under the pointer.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			GameObject under = Engine.pointer;
			if (under == null || !under.activeInHierarchy) return false;
			Collider c = under.GetComponent<Collider>();
			if (c == null || !c.enabled) return false;
			// Only the collider is set. Point, normal and distance stay zero, unlike Unity, which
			// fills them from the hit.
			hitInfo.collider = c;
			return true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Prefabs.Load(path); }
	}
}
