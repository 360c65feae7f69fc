// Stand-in for the Unity player loop. The host (the console program or a test) builds the scene,
// then runs frames and hands in what the device would: taps, swipes, keys, tilt, drags, contacts,
// pause and quit. Messages are found by name on each script, private ones too, and an exception in
// one is printed and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int suspended;
		internal static int buildingAssets;
		internal static GameObject pointer;
		public static bool quitRequested;

		class Timer { public float due; public bool scaled; public Component owner; public Action action; }

		static List<Timer> timers = new List<Timer>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTime, scaledTime, unscaledTime;

		public static void Print(string kind, string text)
		{
			Console.WriteLine("[" + kind + "] " + text);
		}

		/// <summary>
		/// Objects made inside build are wired first and woken together afterwards, as a scene loads.
		/// </summary>
		public static void BuildScene(Action build)
		{
			suspended++;
			try { build(); }
			finally { suspended--; }
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null) Wake(go);
			Flush();
		}

		/// <summary>
		/// Destroys every object and clears the stand-ins' state, so the next scene starts fresh.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) toDestroy.Add(go);
			Flush();
			objects.Clear();
			timers.Clear();
			Time.Reset();
			fixedTime = scaledTime = unscaledTime = 0;
			Input.acceleration = Vector3.zero;
			ClearInput();
			pointer = null;
			quitRequested = false;
			GUI.Clear();
			Prefabs.Clear();
			EasyTouch.Clear();
			iTween.Clear();
			GoogleIABManager.Clear();
			AppEngagePluginManager.Clear();
			Everyplay.SharedInstance = new Everyplay();
		}

		internal static void Wake(GameObject root)
		{
			if (root.isAsset || suspended > 0 || root.destroyed || !root.activeInHierarchy) return;
			foreach (Component c in root.components.ToList()) WakeComponent(c);
			foreach (Transform child in root.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled) Send(mb, "OnEnable");
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		/// <summary>
		/// Calls a message on one script when it has a method of that name; the argument is passed
		/// only to a method that takes one.
		/// </summary>
		internal static void Send(Component target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : args.Take(1).ToArray());
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Print("exception", inner.GetType().Name + ": " + inner.Message + " in " + target.GetType().Name + "." + name
					+ "\n" + inner.StackTrace);
			}
		}

		internal static void SendAll(GameObject go, string name, bool children, params object[] args)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && mb.awoken) Send(mb, name, args);
			if (children)
				foreach (Transform child in go.transform.children.ToList())
					if (child.gameObject.activeSelf) SendAll(child.gameObject, name, true, args);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.ToList().Where(go => !go.destroyed && go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>().ToList())
				.Where(mb => mb.enabled && mb.awoken && !mb.destroyed).ToList();
		}

		static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in Running())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, name, args);
		}

		internal static void Later(float delay, bool scaled, Component owner, Action action)
		{
			timers.Add(new Timer { due = (scaled ? scaledTime : unscaledTime) + delay, scaled = scaled, owner = owner, action = action });
		}

		/// <summary>
		/// A callback of a plug-in stand-in, run after a delay of real time.
		/// </summary>
		public static void Later(float delay, Action action) { Later(delay, false, null, action); }

		internal static void Destroy(Object o)
		{
			if (!ReferenceEquals(o, null) && !o.destroyed && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		/// <summary>
		/// A script destroyed before its first frame never gets Start.
		/// </summary>
		static bool DestroyPending(MonoBehaviour mb)
		{
			if (toDestroy.Contains(mb)) return true;
			for (Transform t = mb.transform; t != null; t = t.parent) if (toDestroy.Contains(t.gameObject)) return true;
			return false;
		}

		static void Flush()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (o.destroyed) continue;
				if (o is GameObject go)
				{
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					DestroyTree(go);
				}
				else if (o is Component c)
				{
					c.gameObject.components.Remove(c);
					DestroyComponent(c);
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToList())
			{
				if (active && c is MonoBehaviour mb && mb.awoken && mb.enabled) Send(mb, "OnDisable");
				DestroyComponent(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
			c.destroyed = true;
		}

		/// <summary>
		/// One frame of dt seconds of real time: Start for new scripts, fixed steps of scaled time,
		/// Update, due Invokes and callbacks, animations, tweens, OnGUI, then the destroyed objects go.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.frameDelta = dt;
			foreach (MonoBehaviour mb in Running())
			{
				if (mb.started || mb.destroyed || DestroyPending(mb)) continue;
				mb.started = true;
				Send(mb, "Start");
			}
			fixedTime += dt * Time.timeScale;
			Time.inFixedStep = true;
			for (int steps = 0; fixedTime >= Time.fixedDeltaTime && steps < 50; steps++)
			{
				fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				foreach (GameObject go in objects.ToList())
					if (!go.destroyed && go.activeInHierarchy && go.rigidbody != null) go.rigidbody.Step(Time.fixedDeltaTime);
			}
			Time.inFixedStep = false;
			foreach (MonoBehaviour mb in Running()) if (mb.started) Send(mb, "Update");
			float scaledDelta = Time.deltaTime;
			scaledTime += scaledDelta;
			unscaledTime += dt;
			Time.time = Time.timeSinceLevelLoad = scaledTime;
			foreach (Timer t in timers.Where(t => t.due <= (t.scaled ? scaledTime : unscaledTime)).ToList())
			{
				timers.Remove(t);
				if (ReferenceEquals(t.owner, null) || !t.owner.destroyed) t.action();
			}
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Animation a in go.components.OfType<Animation>().ToList()) a.Advance(scaledDelta);
			iTween.Advance(scaledDelta);
			Broadcast("OnGUI");
			Flush();
			ClearInput();
		}

		static void ClearInput()
		{
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
			Input.axisX = Input.axisY = 0;
		}

		/// <summary>
		/// A touch on go: EasyTouch reports the tap, and during the next frame the mouse button is
		/// down with go under the pointer.
		/// </summary>
		public static void Tap(GameObject go)
		{
			pointer = go;
			Input.mouseDown = true;
			EasyTouch.Tap(go);
			Flush();
		}

		public static void Swipe(EasyTouch.SwipeType direction)
		{
			EasyTouch.Swipe(direction);
			Flush();
		}

		public static void Key(KeyCode key) { Input.keyDown = key; }

		public static void Drag(float dx, float dy)
		{
			Input.axisX = dx;
			Input.axisY = dy;
		}

		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

		/// <summary>
		/// A contact between a and b, delivered to both as Unity does: "enter" and "exit" for
		/// triggers, "hit" for a collision. A disabled collider takes part in no contact.
		/// </summary>
		public static void Contact(string kind, GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if ((ca != null && !ca.enabled) || (cb != null && !cb.enabled)) return;
			Deliver(kind, a, cb);
			Deliver(kind, b, ca);
			Flush();
		}

		static void Deliver(string kind, GameObject to, Collider c)
		{
			if (kind == "hit") SendAll(to, "OnCollisionEnter", false, new Collision { collider = c });
			else SendAll(to, kind == "enter" ? "OnTriggerEnter" : "OnTriggerExit", false, c);
		}

		public static void ApplicationPause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
			Flush();
		}

		public static void ApplicationQuit()
		{
			Broadcast("OnApplicationQuit");
			Flush();
		}
	}
}
