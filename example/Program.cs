// The start of the game on the engine stand-in. Unity's scene files are not in this project:
// Register builds the scenes "GameMain" and "Result" in their place, and Main plays one scripted
// session, printing what a player would see.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Binds each scene name to the method that builds it; Engine.Load looks the name up in
	/// Engine.Scenes, and the tests call this before every load.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["GameMain"] = GameMain;
		Engine.Scenes["Result"] = ResultScene;
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps world position, so x and
	/// y are world coordinates: StrikeZone below lands at y -2.9, not -3.8 - 2.9.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// The engine's physics compares these boxes by centre and size only; a trigger box gets
	/// OnTriggerEnter2D and is never bounced.
	/// </summary>
	static GameObject Box(GameObject g, float width, float height, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Takes the object and all its children out of the live list, so Instantiate can copy it while
	/// it gets no messages and no physics.
	/// </summary>
	static GameObject Prefab(GameObject g)
	{
		Engine.Prefab(g);
		return g;
	}

	// The camera shows x from -2.8 to 2.8 and y from -5 to 5; the walls stand at x -3 and 3.
	static void GameMain()
	{
		var main = Make("GameMain");
		Make("ScoreManeger", main).AddComponent<ScoreManeger>();
		Make("Life", main).AddComponent<Life>();
		var canvas = Make("Canvas", main);
		Make("Score", canvas).AddComponent<Text>();
		var combo = Make("Combo", canvas);
		combo.AddComponent<Text>().text = "Combo";
		Make("ComboCount", combo).AddComponent<Text>();
		Make("Enemy", main);

		var hitEffect = Prefab(Make("HitEffect"));
		var hitText = Make("HitText");
		hitText.AddComponent<Text>();
		hitText.AddComponent<HitTextScript>();
		var meteo = Box(Make("Meteo", tag: "Meteo"), 0.5f, 0.5f);
		// The counter is a trigger child three times the rock's width and starts inactive;
		// Prefab(meteo) later takes it out with its parent, and every copy carries one.
		var counter = Box(Make("MeteoCounter", meteo), 1.5f, 1.5f, true);
		counter.AddComponent<MeteoCounter>();
		counter.SetActive(false);
		var rock = meteo.AddComponent<Meteo>();
		rock.HitEffect = hitEffect;
		rock.Doon = Prefab(Make("Doon"));
		rock.HitText = Prefab(hitText);
		rock.MeteoCounter = counter;
		rock.BounceSE = new AudioClip();
		rock.HitBounceSE = new AudioClip();
		meteo.AddComponent<TrailRenderer>();
		meteo.AddComponent<AudioSource>();
		meteo.AddComponent<Rigidbody2D>();
		var bom = Box(Make("Bom", tag: "Bom"), 0.5f, 0.5f);
		bom.AddComponent<Bom>();
		bom.AddComponent<Rigidbody2D>();
		var maker = Make("MeteoMaker", main, 0, 4.2f).AddComponent<MeteoMaker>();
		maker.MeteoRange = 2;
		maker.Meteo = Prefab(meteo);
		maker.Bom = Prefab(bom);

		var player = Make("Player", main, 0, -3.8f);
		var zone = Box(Make("StrikeZone", player, 0, -2.9f), 1.6f, 1, true);
		var controler = zone.AddComponent<StrikeZoneControler>();
		controler.HitEffect = hitEffect;
		controler.HitSE = new AudioClip();
		zone.AddComponent<AudioSource>();
		zone.SetActive(false);
		var batter = player.AddComponent<Player>();
		batter.PlayerSprite1 = Make("PlayerSprite1", player, 0, -3.8f);
		batter.PlayerSprite1.AddComponent<SpriteRenderer>();
		batter.StrikeZone = zone;
		batter.PowerLine = Make("PowerLine", player, 0, -3.8f).AddComponent<LineRenderer>();
		batter.PowerLine.material = new Material();
		batter.StandSprite = new Sprite();
		batter.KamaeSprite = new Sprite();
		batter.SwingSprite = new Sprite();
		batter.SwingSE = new AudioClip();
		player.AddComponent<AudioSource>();

		var ball = Box(Make("Tekyu", main, -2, -2.9f, "Tekyu"), 0.4f, 0.4f);
		ball.AddComponent<Tekyu>();
		ball.AddComponent<TrailRenderer>();
		ball.AddComponent<Rigidbody2D>();
		Box(Make("Floor", main, 0, -5, "Floor"), 8, 1);
		Box(Make("WallLeft", main, -3, 0, "Wall"), 0.8f, 12);
		Box(Make("WallRight", main, 3, 0, "Wall"), 0.8f, 12);
		Box(Make("Tenzyo", main, 0, 5.5f, "Tenzyo"), 8, 1, true);
		// Camera.main finds this object by its MainCamera tag; at z -10 it maps world (0, 0) to
		// the screen centre (360, 640).
		var camera = Make("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		Make("PlayData").AddComponent<PlayData>();
	}

	static void ResultScene()
	{
		var result = Make("Result").AddComponent<Result>();
		result.ScoreText = Make("ScoreText", result.gameObject).AddComponent<Text>();
		Make("Ads").AddComponent<Ads>();
	}

	static int step, shown;
	static string screen;
	static Transform canvas;
	static Text score, comboCount;
	static GameObject combo;

	public static void Main()
	{
		Register();
		// Outside a step LoadLevel builds the scene at once, so the Finds below see it; Start
		// still waits for the first Engine.Step.
		Application.LoadLevel("GameMain");
		Console.WriteLine("level: " + Application.loadedLevelName);
		canvas = GameObject.Find("GameMain/Canvas").transform;
		score = GameObject.Find("GameMain/Canvas/Score").GetComponent<Text>();
		combo = GameObject.Find("GameMain/Canvas/Combo");
		comboCount = GameObject.Find("GameMain/Canvas/Combo/ComboCount").GetComponent<Text>();
		var enemy = GameObject.Find("GameMain/Enemy").transform;

		while (enemy.childCount == 0 || enemy.GetChild(0).position.y > -2) Step();
		var x = enemy.GetChild(0).position.x;
		Console.WriteLine($"step {step}: the first rock comes down at x {x:0.00}: press below the batter, drag up, release");
		// Press, drag and release go in separate steps, because Input raises a down or up flag
		// only when the held state changes and clears both after every step.
		Mouse(x, -3.5f, true);
		Step();
		Mouse(x, 1, true);
		Step();
		Mouse(x, 1, false);
		Step();
		while (Application.loadedLevelName == "GameMain") Step();

		Console.WriteLine("level: " + Application.loadedLevelName);
		// Result was loaded at the end of the last step; this step runs its scripts' Start before
		// ScoreText is read.
		Engine.Step();
		var result = GameObject.Find("Result").GetComponent<Result>();
		Console.WriteLine("Result shows: " + result.ScoreText.text);
		Console.WriteLine("press Share");
		result.TocheShare();
		Engine.Step();
		Console.WriteLine("press the video ad");
		result.TocheUnityAds();
		Console.WriteLine("press Retry");
		result.Retry();
		Console.WriteLine("level: " + Application.loadedLevelName);
	}

	/// <summary>
	/// For example (1, -3.5) becomes screen (488, 192): (1 × 128 + 360, -3.5 × 128 + 640).
	/// </summary>
	static void Mouse(float x, float y, bool held)
		=> Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), held);

	// One step, then what changed on the screen.
	static void Step()
	{
		Engine.Step();
		// A session that never reaches Result ends with an exception instead of a hang.
		if (++step > 5000) throw new Exception("the session did not end in 5000 steps");
		// Each Canvas child is looked at once, in order; shown counts those already seen.
		for (; shown < canvas.childCount; shown++)
		{
			var text = canvas.GetChild(shown).GetComponent<Text>();
			if (text.GetComponent<HitTextScript>() != null)
				Console.WriteLine($"step {step}: hit text \"{text.text}\"" + (text.color.Equals(Color.red) ? " in red" : ""));
		}
		// The combo part reads - while Combo is inactive or its count is empty.
		var now = score.text + ", combo " + (combo.activeSelf && comboCount.text != "" ? comboCount.text : "-");
		// The assignment inside the string updates screen, so a line is printed only when the
		// status changes.
		if (now != screen) Console.WriteLine($"step {step}: {screen = now}");
	}
}
