using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A test a job, on example/'s levels. Spawned paints reach the hero 4 s into level 1 at the soonest.
public class JobTests {
	/// <summary>
	/// Each test starts a fresh engine on example/'s levels with its own high-score file, then
	/// drives it with presses and runs of frames and checks the scripts' state. Play releases the
	/// button on the title level and runs 0.6 s, by which time level 1 is loaded, and keeps the
	/// hero's Character. Copy instantiates a spawner's template, and Hit sets such a copy on the
	/// hero for one frame so that its contact is reported.
	/// </summary>
	readonly string prefs = Path.GetTempPath() + Path.GetRandomFileName();
	Character hero;

	/// <summary>
	/// The path is a new random one per instance, and xUnit makes one instance per test, so every
	/// test starts with no stored high score.
	/// </summary>
	public JobTests() {
		PlayerPrefs.file = prefs;
		Engine.Start(Levels.All);
	}

	static void Click(float seconds) {
		Engine.Press(false);
		Engine.Run(seconds);
	}

	Character Play() {
		Click(0.6f);
		return hero = Engine.Find<Character>();
	}

	static GameObject Copy(string tag, Vector3 at) =>
		Object.Instantiate(Engine.Objects.Select(o => o.GetComponent<Spawns>()).First(s => s?.objects.tag == tag).objects, at, Quaternion.identity);

	// Puts a copy on the hero for a frame.
	GameObject Hit(string tag) {
		var copy = Copy(tag, hero.transform.position);
		Engine.Run(Engine.Dt);
		return copy;
	}

	[Fact]
	public void TapToStart() {
		var anim = Engine.Find<Animator>();
		Engine.Run(0.9f);
		Assert.True(anim.enabled);
		Engine.Run(0.2f);
		Assert.False(anim.enabled);
		// The release 1.1 s in leaves level 0 loaded for another 0.4 s, and level 1 follows within
		// the next 0.2 s, which is why Play runs 0.6 s.
		Click(0.4f);
		Assert.True(anim.enabled && Application.loadedLevel == 0);
		Engine.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PlayCameraIntro() {
		var anim = Play().camAnim;
		Engine.Run(1.6f);
		Assert.True(anim.enabled);
		Engine.Run(0.2f);
		Assert.False(anim.enabled);
	}

	[Fact]
	public void Fly() {
		var body = Play().GetComponent<Rigidbody2D>();
		Engine.Press(true);
		Engine.Run(0.5f);
		// While the button is held, the body's gravity is the hero's gravityScale negated. After a
		// release it is positive again.
		Assert.Equal(-hero.gravityScale, body.gravityScale);
		Click(0.5f);
		Assert.Equal(hero.gravityScale, body.gravityScale);
	}

	[Theory]
	[InlineData("jackPaint", "JACK", "jackSprite")]
	[InlineData("anasPaint", "ANAS", "anasSprite")]
	[InlineData("KennedyPaint", "BALQEES", "kennedySprite")]
	[InlineData("masonPaint", "MASON", "masonSprite")]
	[InlineData("frankPaint", "IBN ALASH3ATH", "frankSprite")]
	public void CatchPaint(string tag, string name, string sprite) {
		Play();
		// An untagged body changes nothing.
		new GameObject("rock").AddComponent<Collider2D>().transform.position = hero.transform.position;
		Engine.Run(Engine.Dt);
		Assert.True(hero.charName.text == "" && hero.pointCount == 0 && !hero.take.played);
		var paint = Hit(tag);
		Assert.Same(typeof(Character).GetField(sprite).GetValue(hero), hero.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(name, hero.charName.text);
		Assert.True(hero.take.played && !hero.take.mute && !Engine.Objects.Contains(paint));
		float points = hero.pointCount;
		Assert.InRange(points, 1, 3);
		Hit(tag);
		// A second catch of the same paint adds as many points again.
		Assert.Equal(2 * points, hero.pointCount);
	}

	[Fact]
	public void HighScoreRisesAndOutlivesTheRun() {
		PlayerPrefs.SetFloat("HighScore", 1);
		Play();
		Hit("jackPaint");
		Hit("anasPaint");
		var high = "" + hero.pointCount;
		Assert.All(new[] { hero.PointCountText, hero.scoreText, hero.highScoreSmall, hero.hightScoreScene }, t => Assert.Equal(high, t.text));
		// The next run starts with it, and its lower round leaves it.
		PlayerPrefs.file = prefs;
		Engine.Start(Levels.All);
		Play();
		Assert.Equal((high, "0"), (hero.highScoreSmall.text, hero.PointCountText.text));
	}

	[Fact]
	public void LoseToTheEnemy() {
		Play();
		Engine.Run(2);
		var enemy = Hit("Enimy");
		Assert.Equal((hero.enimySprite, "LOST!"), (hero.GetComponent<SpriteRenderer>().sprite, hero.charName.text));
		Assert.True(hero.GetComponent<Rigidbody2D>().isKinematic && hero.lose.played && hero.dumb.played && !Engine.Objects.Contains(enemy));
		float y = hero.transform.position.y;
		Engine.Press(true);
		Engine.Run(0.6f);
		// After losing, a held button leaves the kinematic hero where it was, and the camera
		// animator stays off for at least 0.6 s.
		Assert.True(y == hero.transform.position.y && !hero.camAnim.enabled);
		Engine.Run(0.2f);
		Assert.True(hero.camAnim.enabled);
		Engine.Run(1.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SpawnCopies() {
		Play();
		var spawner = Engine.Find<Spawns>();
		int copies() => Engine.Objects.Count(o => o.tag == spawner.objects.tag);
		Engine.Run(0.8f);
		Assert.Equal(0, copies());
		Engine.Run(0.2f);
		var at = Engine.Objects.Single(o => o.tag == spawner.objects.tag).transform.position;
		// The copy appears 0 to 1 units left of the spawner, at a whole-number height from -15 to
		// 14.
		Assert.InRange(spawner.transform.position.x - at.x, 0, 1);
		Assert.True(at.z == spawner.transform.position.z && at.y % 1 == 0 && at.y >= -15 && at.y <= 14);
		Engine.Run(6);
		// Find gives the first spawner, the jackPaint one with startSpawnAfter 1. The bounds 3 to
		// 7 fit the first copy plus one every 1 to 3 s over 6 s.
		Assert.InRange(copies(), 3, 7);
	}

	[Fact]
	public void MoveAndClear() {
		Play();
		// At y 50 the copy is beyond the destroy edge, which reaches up to y 20, so the edge does
		// not remove it while it moves.
		var enemy = Copy("Enimy", new Vector3(0, 50, 0));
		var turn = enemy.GetComponent<TransformCharEnf>();
		var step = enemy.GetComponent<Control>().position + turn.posTranslate;
		Engine.Run(0.2f);
		// 0.2 s is 10 frames of 0.02 s, and each frame moves the copy by step.x and turns it by
		// posRotate.z.
		Assert.Equal(10 * step.x, enemy.transform.position.x, 3);
		Assert.Equal(10 * turn.posRotate.z, enemy.transform.eulerAngles.z, 3);
		// Another trigger leaves it; the one tagged destroy removes it.
		var box = new GameObject("box").AddComponent<Collider2D>();
		box.isTrigger = true;
		box.transform.position = enemy.transform.position;
		Engine.Run(0.1f);
		Assert.Contains(enemy, Engine.Objects);
		enemy.transform.position = Engine.Find<Collider2D>("destroy").transform.position;
		Engine.Run(Engine.Dt);
		Assert.DoesNotContain(enemy, Engine.Objects);
	}

	[Fact]
	public void GameOverBoard() {
		var board = Play().scoreText.gameObject;
		Click(0.5f);
		Assert.False(board.GetComponent<MeshRenderer>().enabled);
		Hit("Enimy");
		Engine.Run(2);
		Assert.True(Application.loadedLevel == 2 && board.GetComponent<MeshRenderer>().enabled);
		Click(0.3f);
		Assert.DoesNotContain(board, Engine.Objects);
		Engine.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
	}
}
