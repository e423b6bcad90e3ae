// The game's jobs, in the scenes that example/ builds, driven by the engine stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Each helper looks its object up again on every use, because Load builds a fresh GameMain and
	/// the old objects are gone.
	/// </summary>
	static MeteoMaker Maker => GameObject.Find("GameMain/MeteoMaker").GetComponent<MeteoMaker>();
	static ScoreManeger Scores => GameObject.Find("GameMain/ScoreManeger").GetComponent<ScoreManeger>();
	static Transform Enemy => GameObject.Find("GameMain/Enemy").transform;
	static Transform Canvas => GameObject.Find("GameMain/Canvas").transform;
	static string Score => GameObject.Find("GameMain/Canvas/Score").GetComponent<Text>().text;
	/// <summary>
	/// Only Canvas children with a HitTextScript, in child order, so the Score and Combo texts are
	/// left out.
	/// </summary>
	static string[] HitTexts => Enumerable.Range(0, Canvas.childCount).Select(Canvas.GetChild)
		.Where(t => t.GetComponent<HitTextScript>() != null).Select(t => t.GetComponent<Text>().text).ToArray();

	// A new GameMain, one step in; held, the spawner drops no rocks of its own.
	static void Load(bool hold = true)
	{
		Program.Register();
		// Any PlayData from an earlier test is destroyed; Engine.Load flushes destroyed objects
		// before building, and a null from Find makes Destroy do nothing.
		UnityEngine.Object.Destroy(GameObject.Find("PlayData"));
		Application.LoadLevel("GameMain");
		Engine.Step();
		Maker.ShotFLGUpdate(!hold);
	}

	static void Steps(int count)
	{
		for (var i = 0; i < count; i++) Engine.Step();
	}

	static int StepsUntil(Func<bool> done)
	{
		var count = 0;
		// Counts the steps run before done holds, 0 if it holds at once, and fails the test at
		// 1000.
		for (; !done(); count++)
		{
			Assert.True(count < 1000, "waited 1000 steps");
			Engine.Step();
		}
		return count;
	}

	static GameObject Spawn(GameObject prefab, float x, float y, float vx = 0, float vy = 0)
	{
		// The copy's Rigidbody2D is its own, so setting its velocity leaves the prefab untouched.
		var g = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		g.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
		return g;
	}

	static Meteo Rock(float x, float y, float vx = 0, float vy = 0) => Spawn(Maker.Meteo, x, y, vx, vy).GetComponent<Meteo>();

	static void Mouse(float x, float y, bool held) => Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), held);

	// Press below the batter at x, drag to (toX, toY) and release, a step each; the batter stands at y -3.8.
	static void Swing(float x, float toX, float toY)
	{
		Mouse(x, -3.5f, true);
		Engine.Step();
		Mouse(toX, toY, true);
		Engine.Step();
		Mouse(toX, toY, false);
		Engine.Step();
	}

	[Fact]
	public void MakerDropsARockAfter81StepsUntilHeld()
	{
		// The 81st step brings a rock just under the spawner's y 4.2, already falling; once held,
		// another 81 steps bring no second rock.
		Load(hold: false);
		Steps(80);
		Assert.Equal(0, Enemy.childCount);
		Engine.Step();
		var rock = Enemy.GetChild(0);
		Assert.InRange(rock.position.y, 4.1f, 4.2f);
		Assert.True(rock.GetComponent<Rigidbody2D>().velocity.y < 0);
		Maker.ShotFLGUpdate(false);
		Steps(81);
		Assert.Equal(1, Enemy.childCount);
	}

	[Fact]
	public void LevelUpsQuickenRocksBringBombsAndRaisePoints()
	{
		Load(hold: false);
		// With the floor off, falling rocks cost no lives during the 700 steps.
		GameObject.Find("GameMain/Floor").SetActive(false);
		Steps(700);
		Assert.Null(GameObject.Find("GameMain/Canvas/Bom"));
		Maker.LevelUp();
		StepsUntil(() => Enemy.childCount > 9);
		// After one LevelUp, rocks come 61 steps apart instead of 81.
		Assert.Equal(61, StepsUntil(() => Enemy.childCount > 10));
		Maker.LevelUp();
		Engine.Step();
		Assert.NotNull(GameObject.Find("GameMain/Canvas/Bom"));

		Scores.LevelUp();
		Scores.AddScore(1);
		Assert.Equal("Score 220", Score);
		Scores.AddUFOScore();
		Assert.Equal("Score 5220", Score);
	}

	[Fact]
	public void DragFromBelowTheLineSwingsTheBatter()
	{
		Load();
		var player = GameObject.Find("GameMain/Player").GetComponent<Player>();
		var sprite = player.PlayerSprite1.GetComponent<SpriteRenderer>();
		Mouse(1, 0, true);
		Engine.Step();
		Mouse(1, 0, false);
		Engine.Step();
		Assert.Equal(0, player.transform.position.x);
		Assert.False(player.StrikeZone.activeSelf);

		Mouse(1, -3.5f, true);
		Engine.Step();
		Assert.Equal(1, player.transform.position.x);
		Assert.Same(player.KamaeSprite, sprite.sprite);
		Mouse(1, -3, false);
		Engine.Step();
		Assert.False(player.StrikeZone.activeSelf);

		Swing(1, 1, 0);
		Assert.True(player.StrikeZone.activeSelf);
		Assert.Same(player.SwingSprite, sprite.sprite);
		Steps(21);
		Assert.True(player.StrikeZone.activeSelf);
		Engine.Step();
		Assert.False(player.StrikeZone.activeSelf);
	}

	[Fact]
	public void StrikeZoneStrikesRocksAndCriticalsOverTheLimit()
	{
		Load();
		// A falling rock at the strike zone's height, struck by a drag from x 0 to 0.5, leaves at
		// velocity (1, 7.6).
		var rock = Rock(0.5f, -2.9f, 0, -1).GetComponent<Rigidbody2D>();
		Swing(0, 0.5f, 0);
		Engine.Step();
		Assert.Equal(1, rock.velocity.x, 3);
		Assert.Equal(7.6, rock.velocity.y, 3);
		// These steps let the strike zone switch off before the next swing.
		Steps(22);

		var critical = Rock(0, -2.9f);
		// A longer drag, up to (1, 1.5), turns on the rock's MeteoCounter, and a rock placed a
		// unit above it brings the text 0 Hit within a step.
		Swing(0, 1, 1.5f);
		Engine.Step();
		Assert.True(critical.MeteoCounter.activeSelf);
		Rock(critical.transform.position.x, critical.transform.position.y + 1);
		Engine.Step();
		Assert.Equal(new[] { "0 Hit" }, HitTexts);
	}

	[Fact]
	public void StruckRocksScoreOnRocksTheCeilingAndTheThirdWall()
	{
		Load();
		var combo = GameObject.Find("GameMain/Canvas/Combo");
		// The struck rock at vy 14 catches the rock ahead at vy 8; that contact gives the first
		// text and 110 points, and one Meteo is left.
		var struck = Rock(1, -2, 0, 14);
		Rock(1, 0, 0, 8);
		Engine.Step();
		struck.Hit();
		StepsUntil(() => HitTexts.Length == 1);
		Assert.Equal("Score 110", Score);
		Assert.NotNull(GameObject.Find("Meteo"));
		StepsUntil(() => HitTexts.Length == 2);
		Assert.Equal("2 Hit", HitTexts[1]);
		// 110 + ceil(100 x 2 x (1 + 2 x 0.1)), where 0.1 as a float makes 240.00001: 241.
		Assert.Equal("Score 351", Score);
		// The combo stays up 50 more steps and goes on the 51st.
		Steps(50);
		Assert.True(combo.activeSelf);
		Engine.Step();
		Assert.False(combo.activeSelf);

		// At 0.2 units a step, the walls are touched once the centre is 2.35 out (3 - (0.8 + 0.5)
		// / 2), about 12, 36 and 60 steps in, so the third contact scores between 45 and 65 steps.
		var side = Rock(0, 0, 10, 0);
		Engine.Step();
		side.Hit();
		Steps(45);
		Assert.Equal(2, HitTexts.Length);
		Steps(20);
		Assert.Equal(3, HitTexts.Length);
	}

	[Fact]
	public void ThreeRocksOnTheFloorEndTheGameWithItsScore()
	{
		Load();
		Scores.AddScore(2);
		var combo = GameObject.Find("GameMain/Canvas/Combo");
		// Canvas is kept before the loop, since Find no longer sees GameMain after Result loads.
		var canvas = Canvas;
		var playData = GameObject.Find("PlayData").GetComponent<PlayData>();
		for (var lives = 2; lives >= 0; lives--)
		{
			// Each rock starts with its bottom at -4.55, below the floor's top at -4.5, so it
			// touches in its first step; the third loads Result at that step's end.
			Rock(0, -4.3f, 0, -1);
			Engine.Step();
			Assert.Equal(lives > 0 ? "GameMain" : "Result", Application.loadedLevelName);
		}
		var miss = canvas.GetChild(canvas.childCount - 1).GetComponent<Text>();
		Assert.Equal("Miss", miss.text);
		Assert.Equal(Color.red, miss.color);
		Assert.False(combo.activeSelf);
		Assert.Equal(220, playData.Score);
	}

	[Fact]
	public void BattedBallDestroysTheRocksItTouchesUntilTheFloor()
	{
		Load();
		// The ball at (-2, -2.9) is batted up through rocks at y 0 and 2, giving 1 Hit and 2 Hit.
		var ball = GameObject.Find("GameMain/Tekyu");
		Rock(-2, 0);
		Rock(-2, 2);
		Swing(-2, -2, 0);
		Steps(35);
		Assert.Equal(new[] { "1 Hit", "2 Hit" }, HitTexts);

		// The ball touches the floor, turns upward, and reaches the rock at -3.5 within 30 steps
		// without a third text.
		ball.transform.position = new Vector3(0, -4.35f, 0);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
		Rock(0, -3.5f);
		Steps(30);
		Assert.Equal(2, HitTexts.Length);
	}

	[Fact]
	public void StruckBombDestroysTheRocksItTouches()
	{
		Load();
		// The bomb in the strike zone is struck into rocks at y 0 and 2; the other bomb is never
		// struck, and the rock falling onto it brings no text.
		Spawn(Maker.Bom, 1, -2.9f);
		Spawn(Maker.Bom, -1, 0);
		Rock(1, 0);
		Rock(1, 2);
		Rock(-1, 1, 0, -3);
		Swing(1, 1, 0);
		Steps(35);
		Assert.Equal(new[] { "1 Hit", "2 Hit" }, HitTexts);
	}

	[Fact]
	public void ParticleHitDestroysARock()
	{
		Load();
		// A particle collision from an object named HitEffect destroys the rock and shows 0 Hit.
		Rock(0, 0).gameObject.SendMessage("OnParticleCollision", new GameObject("HitEffect"));
		Engine.Step();
		Assert.Null(GameObject.Find("Meteo"));
		Assert.Equal(new[] { "0 Hit" }, HitTexts);
	}

	[Fact]
	public void ResultShowsSharesAndLeavesTheScore()
	{
		Load();
		var playData = GameObject.Find("PlayData");
		playData.GetComponent<PlayData>().Score = 350;
		Application.LoadLevel("Result");
		Engine.Step();
		var result = GameObject.Find("Result").GetComponent<Result>();
		var ads = GameObject.Find("Ads").GetComponent<Ads>();
		Assert.Equal("350", result.ScoreText.text);
		Assert.True(ads.bannerUp);

		// Deleting the file first makes (there) prove that TocheShare wrote it.
		File.Delete(Application.persistentDataPath + "/screenShot.png");
		var stdout = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		result.TocheShare();
		Engine.Step();
		result.TocheUnityAds();
		Console.SetOut(stdout);
		Assert.Matches(@"\[share\] Score:350 #.* https://play\.google\.com/store/apps/details\?id=\S+ image "
			+ Application.persistentDataPath + "/screenShot.png \\(there\\)", output.ToString());
		Assert.Contains("[ad] video ad shown", output.ToString());

		// Retry runs outside a step, so GameMain loads at once with a new PlayData; Title has no
		// builder, which leaves no PlayData.
		result.Retry();
		Assert.False(ads.bannerUp);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.NotSame(playData, GameObject.Find("PlayData"));
		Application.LoadLevel("Result");
		Engine.Step();
		GameObject.Find("Result").GetComponent<Result>().Title();
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Null(GameObject.Find("PlayData"));
	}
}
