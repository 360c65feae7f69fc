// Stand-in for UnityEngine's built-in components and assets: Renderer, Material, Texture2D,
// Rigidbody, Collider, Collision, Camera, AudioSource, AudioClip, ParticleSystem, TextMesh,
// Animation and AnimationClip, GUI. Art is a blank placeholder; sounds are printed when played.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public enum TextureFormat { RGB24, RGBA32 }

	/// <summary>
	/// A blank image of its size; EncodeToPNG writes it as a real PNG and LoadImage reads a PNG's size.
	/// </summary>
	public class Texture2D : Object
	{
		public int width = 1;
		public int height = 1;

		Texture2D() { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Does nothing here, so the texture stays blank; Unity copies the given screen rectangle
		/// into the texture at destX, destY.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int i = 0; i < height; i++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24) return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[4];
			BigEndian(b, 0, data.Length);
			s.Write(b);
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte x in body)
			{
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 0, (int)~crc);
			s.Write(b);
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	/// <summary>
	/// No physics engine: a body keeps what AddForce gives it as velocity, moves by it each fixed
	/// step while not kinematic, and slows by its drag.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		/// <summary>
		/// Step never reads this, so bodies here don't fall; in Unity, a body with gravity on is
		/// pulled down at each step.
		/// </summary>
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
		public float sleepVelocity;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
		}

		internal void Step(float dt)
		{
			if (isKinematic) return;
			transform.position += velocity * dt;
			velocity *= Math.Max(0, 1 - drag * dt);
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The position is ignored: every ray starts at the camera and points along world forward,
		/// while Unity casts it through that screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Vector3.forward); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[NonSerialized] bool playing;

		public void Play()
		{
			playing = clip != null;
			if (playing) Engine.Print("sound", clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (playing) Engine.Print("sound", "stop " + clip.name);
			playing = false;
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot != null) Engine.Print("sound", oneShot.name);
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public struct Particle { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIStyle { }

	public static class GUI
	{
		static Dictionary<string, string> shown = new Dictionary<string, string>();

		/// <summary>
		/// Prints a label when the text drawn at its place changes.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			string at = position.x + "," + position.y;
			if (shown.TryGetValue(at, out string old) && old == text) return;
			shown[at] = text;
			Engine.Print("gui", at + ": " + text);
		}

		internal static void Clear() { shown.Clear(); }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	/// <summary>
	/// Plays one clip at a time in scaled time and sends each event's function to the object's
	/// scripts when its time is reached. A clip name it doesn't hold does nothing.
	/// </summary>
	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] AnimationClip playing;
		[NonSerialized] List<AnimationEvent> events;
		[NonSerialized] float time;
		[NonSerialized] int nextEvent;

		public AnimationClip clip { get { return clips.FirstOrDefault(); } }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			AnimationClip found = clips.FirstOrDefault(c => c.name == animation);
			if (found == null) return false;
			playing = found;
			events = found.events.OrderBy(e => e.time).ToList();
			time = 0;
			nextEvent = 0;
			return true;
		}

		/// <summary>
		/// Both cross-fades switch at once here and ignore fadeLength; Unity blends from the
		/// current clip into the new one over that time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { playing = null; }
		public bool IsPlaying(string animation) { return playing != null && playing.name == animation; }

		internal void Advance(float dt)
		{
			if (playing == null || !enabled) return;
			AnimationClip current = playing;
			time += dt;
			while (playing == current)
			{
				if (nextEvent < events.Count && events[nextEvent].time <= time)
				{
					Engine.SendAll(gameObject, events[nextEvent++].functionName, false);
					continue;
				}
				if (time < current.length) return;
				if (!current.loop) { playing = null; return; }
				time -= current.length;
				nextEvent = 0;
				if (current.length <= 0) return;
			}
		}
	}
}
