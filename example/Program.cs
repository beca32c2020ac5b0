// Plays the Unity player's part: builds the levels from src/'s scripts and feeds the mouse.
using System;
using System.Linq;
using UnityEngine;

// Loads Levels.All[0] at once. After that, each input line is either a button press or a number of
// seconds to run.
Engine.Start(Levels.All);
for (string line; (line = Console.ReadLine()) != null;) {
	// A press only sets a flag that the next frame reads and clears, so it takes effect with the
	// next number. "0.5" then runs 25 frames of 0.02 s, while "0" rounds to no frame at all.
	if (line == "down" || line == "up") Engine.Press(line == "down");
	else Engine.Run(float.Parse(line));
	// What the screen shows, and the sounds heard since the last line.
	Console.Write($"level {Application.loadedLevel}");
	foreach (var o in Engine.Objects) {
		var sound = o.GetComponent<AudioSource>();
		if (o.name == "hero") Console.Write($" | hero y {o.transform.position.y:0.0}");
		// In these levels only Text adds a MeshRenderer, always next to a TextMesh, so a visible
		// renderer means there is a text to print.
		if (o.GetComponent<MeshRenderer>()?.enabled == true) Console.Write($" | {o.name} {o.GetComponent<TextMesh>().text}");
		if (sound?.played == true) {
			Console.Write($" | heard {o.name}");
			// Clearing the flag makes each Play be reported once, on the first line after it.
			sound.played = false;
		}
	}
	Console.WriteLine();
}

// The levels' objects, with the fields set as in the Inspector.
public static class Levels {
	/// <summary>
	/// The index is the level number in build order, so Start builds both level 0 and level 2.
	/// </summary>
	public static readonly Action[] All = { Start, Play, Start };

	static GameObject Camera() {
		var cam = new GameObject("camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<Animator>();
		return cam;
	}

	static void Start() => Camera().AddComponent<Cam2>();

	static void Play() {
		var cam = Camera();
		cam.AddComponent<CameraControl>();
		var hero = new GameObject("hero");
		hero.AddComponent<SpriteRenderer>();
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<Collider2D>();
		var c = hero.AddComponent<Character>();
		// Every public Sprite field of Character gets its own new Sprite, so a test can tell by
		// reference which one the hero shows.
		foreach (var f in typeof(Character).GetFields().Where(f => f.FieldType == typeof(Sprite))) f.SetValue(c, new Sprite());
		c.gravityScale = 0.5f;
		c.camAnim = cam.GetComponent<Animator>();
		c.take = Sound("take");
		c.lose = Sound("lose");
		c.dumb = Sound("dumb");
		c.charName = Text("charName", false);
		c.PointCountText = Text("PointCountText", false);
		c.highScoreSmall = Text("highScoreSmall", false);
		c.scoreText = Text("scoreText", true);
		c.hightScoreScene = Text("hightScoreScene", true);
		foreach (var tag in new[] { "jackPaint", "anasPaint", "KennedyPaint", "masonPaint", "frankPaint", "Enimy" }) {
			// Made as assets, the paints stay out of the level and serve only as the spawners'
			// templates.
			var paint = new GameObject(tag, true) { tag = tag };
			paint.AddComponent<SpriteRenderer>();
			paint.AddComponent<Collider2D>().size = new Vector3(4, 4, 0);
			paint.AddComponent<Control>().position = new Vector3(-0.1f, 0, 0);
			if (tag == "Enimy") paint.AddComponent<TransformCharEnf>().posRotate = new Vector3(0, 0, 5);
			var spawner = new GameObject("spawner").AddComponent<Spawns>();
			spawner.transform.position = new Vector3(20, 0, 0);
			spawner.objects = paint;
			spawner.startSpawnAfter = tag == "Enimy" ? 4 : 1;
			spawner.firstRange = 1;
			spawner.secondRange = 3;
		}
		var edge = new GameObject("edge") { tag = "destroy" }.AddComponent<Collider2D>();
		edge.transform.position = new Vector3(-22, 0, 0);
		edge.isTrigger = true;
		edge.size = new Vector3(2, 40, 0);
	}

	static AudioSource Sound(string name) {
		var sound = new GameObject(name).AddComponent<AudioSource>();
		sound.mute = true;
		return sound;
	}

	// A board text lives on into level 2, hidden until then.
	static TextMesh Text(string name, bool board) {
		var text = new GameObject(name);
		// Only non-board texts start visible.
		text.AddComponent<MeshRenderer>().enabled = !board;
		if (board) text.AddComponent<TextMeshCont>();
		return text.AddComponent<TextMesh>();
	}
}
