/*
 * Builds the main scene in code and drives it with text commands. Start resets the engine, points
 * Application.persistentDataPath at the save folder and hands BuildScene to Engine.BuildScene,
 * which creates the camera and the managers and wires them with assets from Prefabs. Run turns one
 * command into an Engine input call and then advances one frame of FrameTime, while a wait command
 * advances frames for a span of time through Wait. Commands that name objects look them up in the
 * scene that Start built.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Unity's part: the main scene's objects as the scene holds them, the frames, and the player's
/// commands.
/// </summary>
public static class Game
{
	public const float FrameTime = 1f / 60;

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static AudioSource Source(string name, Transform parent, string clip, bool loop)
	{
		AudioSource source = Add<AudioSource>(name, parent);
		source.clip = clip == null ? null : Prefabs.Asset<AudioClip>(clip);
		source.loop = loop;
		return source;
	}

	static GameObject Place(string prefab, string name, Transform parent)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Prefabs.Load(prefab));
		// Renamed so that later lookups by this exact name find the copy; a null parent leaves it
		// at the scene root.
		go.name = name;
		go.transform.parent = parent;
		return go;
	}

	static T[] Assets<T>(string prefix, int count) where T : UnityEngine.Object
	{
		// Numbers run from 1 in two digits: prefix "char" with count 5 asks for char01 through
		// char05.
		return Enumerable.Range(1, count).Select(i => Prefabs.Asset<T>(prefix + i.ToString("00"))).ToArray();
	}

	static GameObject[] Cosmetics(string prefix, int count)
	{
		Transform all = Prefabs.Load("Cosmetics").transform;
		// Reads children of the loaded Cosmetics prefab itself, not copies; a missing child makes
		// Find give null, and .gameObject then throws.
		return Enumerable.Range(1, count).Select(i => all.Find(prefix + i.ToString("00")).gameObject).ToArray();
	}

	/// <summary>
	/// Builds and wakes the main scene; the save folder is where progress is kept.
	/// </summary>
	public static void Start(string saveFolder)
	{
		Engine.Reset();
		Application.persistentDataPath = saveFolder;
		// The folder is set and created before the scene is built, so any save written from then
		// on has a place to go.
		System.IO.Directory.CreateDirectory(saveFolder);
		Engine.BuildScene(BuildScene);
	}

	static void BuildScene()
	{
		GameObject cameraGo = new GameObject("Main Camera");
		cameraGo.tag = "MainCamera";
		Camera camera = cameraGo.AddComponent<Camera>();
		TouchOrbitLite orbit = cameraGo.AddComponent<TouchOrbitLite>();
		Animation cameraAnimation = cameraGo.AddComponent<Animation>();
		// A two-second clip whose one event sends LaunchRide to the camera's scripts as the clip
		// ends; it doesn't loop, so the event fires once per play.
		AnimationClip cameraInit = new AnimationClip { name = "CameraInit", length = 2 };
		cameraInit.events.Add(new AnimationEvent { time = 2, functionName = "LaunchRide" });
		cameraAnimation.clips.Add(cameraInit);
		AnimationEventListener launcher = cameraGo.AddComponent<AnimationEventListener>();
		launcher.audio = Prefabs.Asset<AudioClip>("explosion");
		launcher.explo1 = Place("Particles/Explosion", "Explosion", cameraGo.transform).GetComponent<ParticleSystem>();
		launcher.explo2 = Place("Particles/Explosion", "Explosion", cameraGo.transform).GetComponent<ParticleSystem>();
		launcher.particles = new ParticleSystem[0];
		CameraBehaviour cameraBehaviour = Add<CameraBehaviour>("CameraBehaviour");
		cameraBehaviour.orbit = orbit;

		GameController gController = Add<GameController>("GameController");
		gController.orbit = orbit;
		gController.BanditCharacter = Prefabs.Load("Rig/BanditCharacter");
		gController.tntPrefab = Prefabs.Load("Explosives/TNT");
		gController.dynamitePrefab = Prefabs.Load("Explosives/Dynamite");
		gController.audioIntroHorse = Prefabs.Asset<AudioClip>("horseIntro");

		ScreenManager screens = Add<ScreenManager>("ScreenManager");
		screens.gameplayCamera = camera;
		screens.loaderAudio = Prefabs.Asset<AudioClip>("loader");

		SoundManager sounds = Add<SoundManager>("SoundManager");
		// Music starts without a clip, which PlayMusic sets later; the ride music loops; Fx has no
		// clip because it plays one-shots.
		sounds.musicAudioSource = Source("Music", sounds.transform, null, true);
		sounds.ingameAudioSource = Source("InGameMusic", sounds.transform, "rideMusic", true);
		sounds.fxAudioSource = Source("Fx", sounds.transform, null, false);

		Add<Language>("Language");

		GlobalPrefabs prefabs = Add<GlobalPrefabs>("GlobalPrefabs");
		prefabs.charTextures = Assets<Texture2D>("char", 5);
		prefabs.horseTextures = Assets<Texture2D>("horse", 5);
		prefabs.hats = Cosmetics("hat", 6);
		prefabs.masks = Cosmetics("mask", 5);
		prefabs.charExtras = new GameObject[0];

		InGameMetrics metrics = Add<InGameMetrics>("InGameMetrics");
		metrics.transform.position = new Vector3(0, 0, -360);

		Recollectable recollectable = Add<Recollectable>("Recollectable");
		recollectable.coinSound = Prefabs.Asset<AudioClip>("coin");
		recollectable.starSound = Prefabs.Asset<AudioClip>("star");

		Probability probability = Add<Probability>("Probability");
		GameObject coinSets = Place("Track/CoinSets", "CoinSets", null);
		// Every CurrencyIngame under CoinSets, inactive ones included, except the one named
		// SpecialSet, which goes to specialObject alone.
		probability.objects = coinSets.GetComponentsInChildren<CurrencyIngame>(true).Where(c => c.name != "SpecialSet").ToArray();
		probability.specialObject = coinSets.transform.Find("SpecialSet").GetComponent<CurrencyIngame>();

		DiffController diff = Add<DiffController>("DiffController");
		diff.maxEasyDistance = 100;
		diff.maxNormalDistance = 300;
		diff.maxHardDistance = 600;
		diff.velEasyMode = 20;
		diff.velNormalMode = 25;
		diff.velHardMode = 30;
		diff.velExtremeMode = 35;
		diff.velPowerUpSpeed = 40;

		ParticleManager particles = Add<ParticleManager>("ParticleManager");
		particles.coinParticle = Place("Particles/Coin", "CoinParticle", particles.transform);
		particles.goldParticle = Place("Particles/Gold", "GoldParticle", particles.transform);
		particles.explosionParticle = Prefabs.Load("Particles/Explosion");

		TileManager tiles = Add<TileManager>("WorldFactory");
		tiles.transform.position = new Vector3(0, -5, -370);
		// The SingleTerrainTag of each of the two loaded tile prefabs; the factory copies a random
		// one when its pool is empty.
		tiles.terrainPrefabs = new[] { "Track/Tile01", "Track/Tile02" }.Select(p => Prefabs.Load(p).GetComponent<SingleTerrainTag>()).ToArray();
	}

	public static void Wait(float seconds)
	{
		// Half a frame of slack keeps float rounding from adding a frame: Wait(1) runs 60 frames,
		// Wait(0) none and Wait(0.01) one.
		for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Engine.Frame(FrameTime);
	}

	static GameObject Named(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("nothing named " + name);
	}

	static float Number(string s)
	{
		// Invariant culture makes "0.5" parse the same on every system; text that isn't a number
		// throws FormatException.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One command of the player, then a frame: tap NAME, swipe left|right|up|down, key escape,
	/// tilt X, drag DX DY, wait SECONDS, enter A B, exit A B, hit A B, pause, resume, quit.
	/// Returns false once the game has quit.
	/// </summary>
	public static bool Run(string line)
	{
		// Empty entries are dropped so that repeated spaces make no empty words; a blank line or a
		// # line advances no frame.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		switch (words[0])
		{
			// The rest of the line is joined back together, so "tap Main Camera" finds the object
			// named Main Camera.
			case "tap": Engine.Tap(Named(string.Join(" ", words.Skip(1)))); break;
			// Case is ignored, so "left" gives SwipeType.Left; a name that isn't in the enum
			// throws ArgumentException.
			case "swipe": Engine.Swipe(Enum.Parse<EasyTouch.SwipeType>(words[1], true)); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(words[1], true)); break;
			case "tilt": Engine.Tilt(Number(words[1])); break;
			case "drag": Engine.Drag(Number(words[1]), Number(words[2])); break;
			// Returns straight after Wait's frames, without the extra frame that the other
			// commands get.
			case "wait": Wait(Number(words[1])); return !Engine.quitRequested;
			case "enter":
			case "exit":
			// The command word itself is passed as the kind of contact, with A and B found by
			// name.
			case "hit": Engine.Contact(words[0], Named(words[1]), Named(words[2])); break;
			case "pause": Engine.ApplicationPause(true); break;
			case "resume": Engine.ApplicationPause(false); break;
			case "quit": Application.Quit(); break;
			// An ArgumentException, so Program prints it and goes on with the next line.
			default: throw new ArgumentException("unknown command " + words[0]);
		}
		Engine.Frame(FrameTime);
		return !Engine.quitRequested;
	}
}
