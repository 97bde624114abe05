// The start: does the engine's part for the scripts in src/. It makes the room, runs the frames, brings
// the finger in from standard input and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// All state is static and lives in GameObject.room, so Main and the tests share one room that
/// Build resets.
/// </summary>
public static class Room {

	/// <summary>
	/// Seconds a frame.
	/// </summary>
	public const float Step = 1 / 60f;

	/// <summary>
	/// Build runs once; each input line is then one Run on that same room.
	/// </summary>
	public static void Main() {
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Run(line));
		}
	}

	/// <summary>
	/// Makes a new room on a screen of 8 by 6 units, (0, 0) at its middle, and runs its first frame.
	/// </summary>
	public static void Build() {
		// Both are static; without this, a focused collider from the last room would get the next
		// moves and release.
		GameObject.room.Clear();
		touchController.FocusObject = null;

		GameObject camera = new GameObject("Main Camera");
		// Half-height 3 over Screen.height 600 is 0.01 units a pixel: world (0, 0) is pixel (400,
		// 300), and the 800 pixels of width span 8 units.
		camera.AddComponent<Camera>().orthographicSize = 3;
		// The camera is made first, so its touchController's Update runs first in every frame.
		camera.AddComponent<touchController>();

		Transform game = new GameObject("GameGroup").transform;
		// BG is twice the screen's width; order 0 puts it under everything.
		GameObject bg = make("BG", game, 0, 0, 16, 6, 0);
		make("floorGroup", game, 0, -1.5f, 8, 3, 1);
		arrow("arrowLeft", game, -3.6f, bg, 0.3f);
		arrow("arrowRight", game, 3.6f, bg, -0.3f);

		Transform shelf = new GameObject("shelf").transform;
		shelf.parent = game;
		shelf.localPosition = new Vector2(-2, 1);
		make("platform", shelf, 0, 0, 2, 0.2f, 100);
		// This puts the boy at world (-2.5, 1.6), pixel (150, 460), with order 102 above the
		// platform's 100.
		character("boy", shelf, -0.5f);
		character("girl", shelf, 0.5f);

		Transform rocketStand = new GameObject("rocketStand").transform;
		rocketStand.parent = game;
		rocketStand.localPosition = new Vector2(0, -1.5f);
		// With rocketStand at (0, -1.5), the machine sits at world (0.17, 0.48).
		make("rocketMachine", rocketStand, 0.17f, 1.98f, 1, 1, 10);
		make("fridgeDoor", game, 3, 1, 1, 1.6f, 5);
		make("chair", game, -3.5f, -1, 0.8f, 0.8f, 10);
		make("chairMusic", game, -2.5f, -1, 0.8f, 0.8f, 10, "songA", "songB");
		make("slide", game, -1.5f, -1, 0.8f, 0.8f, 10);
		make("chairPlank", game, 1.5f, -1, 0.8f, 0.8f, 10);
		make("altalenaSit", game, 2.5f, -1, 0.8f, 0.8f, 10);

		GameObject lamp = make("lamp", game, -3.5f, -2.4f, 0.8f, 0.8f, 10, "click");
		lamp.AddComponent<Animator>();
		activateAnimationOnTouchClass activate = lamp.AddComponent<activateAnimationOnTouchClass>();
		activate.animActivation = "lightOn";
		activate.deactivateOnDone = true;

		GameObject toy = make("toy", game, -2.5f, -2.4f, 0.8f, 0.8f, 10, "squeak");
		toy.AddComponent<Animator>();
		toggleBetweenAnimationsClass toggle = toy.AddComponent<toggleBetweenAnimationsClass>();
		toggle.firstAnim = "open";
		toggle.secondAnim = "close";

		drawOnCanvasClass canvas = make("canvas", game, -1.5f, -2.4f, 0.8f, 0.8f, 10, "brushSound").AddComponent<drawOnCanvasClass>();
		canvas.brush = sprite("brush", 1, 1);
		canvas.scaleBrush = new Vector2(0.1f, 0.1f);

		make("fan", game, -0.5f, -2.4f, 0.8f, 0.8f, 10, "whirr").AddComponent<fanRotateClass>();

		fillCupClass cup = make("cup", game, 0.5f, -2.4f, 0.8f, 0.8f, 10, "pour").AddComponent<fillCupClass>();
		cup.prefab = prefab("cupFill");
		cup.newSprite = sprite("juice", 0.8f, 0.8f);

		gumDispenserClass gum = make("gumDispenser", game, 1.5f, -2.4f, 0.8f, 0.8f, 10, "crank").AddComponent<gumDispenserClass>();
		gum.gumBall = prefab("gumBall");
		gum.gumSprite = new Sprite[] { sprite("gumRed", 0.2f, 0.2f), sprite("gumBlue", 0.2f, 0.2f) };

		make("box", game, 2.5f, -2.4f, 0.8f, 0.8f, 10, "rip").AddComponent<removeBoxAndSpriteClass>().newSprite = sprite("boxOpen", 0.8f, 0.8f);
		make("spawner", game, 3.5f, -2.4f, 0.8f, 0.8f, 10, "pop", "bounce").AddComponent<spawnOnTouchClass>().imageToUse = sprite("ball", 0.4f, 0.4f);

		// Input is static: a button left held by an earlier room would make the next down no new
		// press.
		Input.buttonHeld = false;
		frame();
	}

	/// <summary>
	/// One AudioSource per sound, in the order given, so GetComponent&lt;AudioSource&gt; returns
	/// the first; order is the sortingOrder that picks the topmost object under a point.
	/// </summary>
	private static GameObject make(string name, Transform parent, float x, float y, float width, float height, int order, params string[] sounds) {
		GameObject thing = new GameObject(name);
		// parent is set first so that x and y are local to it.
		thing.transform.parent = parent;
		thing.transform.localPosition = new Vector2(x, y);
		SpriteRenderer rend = thing.AddComponent<SpriteRenderer>();
		rend.sprite = sprite(name, width, height);
		rend.sortingOrder = order;
		thing.AddComponent<BoxCollider2D>();
		foreach (string sound in sounds) {
			thing.AddComponent<AudioSource>().clip = new AudioClip { name = sound };
		}
		return thing;
	}

	private static Sprite sprite(string name, float width, float height) {
		return new Sprite { name = name, size = new Vector2(width, height) };
	}

	private static GameObject prefab(string name) {
		// Taken out of the room, a prefab gets no Start or Update and no point hits it, but
		// Instantiate still copies its components.
		GameObject thing = make(name, null, 0, 0, 0.8f, 0.8f, 11);
		GameObject.room.Remove(thing);
		return thing;
	}

	private static void arrow(string name, Transform parent, float x, GameObject bg, float speed) {
		moveBackgroundArrowsClass arrow = make(name, parent, x, 2.6f, 0.6f, 0.6f, 200, "tick").AddComponent<moveBackgroundArrowsClass>();
		arrow.BG = bg;
		arrow.speed = speed;
	}

	private static void character(string name, Transform shelf, float x) {
		make(name, shelf, x, 0.6f, 0.6f, 1, 102, name + "Voice", name + "Rocket").AddComponent<characterClass>().sittingSprite = sprite(name + "Sitting", 0.6f, 0.8f);
	}

	private static void frame() {
		// Tweens advance after every Update, so a tween begun in an Update takes its first step in
		// the same frame.
		PlayerLoop.Frame(Step);
		LeanTween.update();
	}

	/// <summary>
	/// Runs one command: down, move or up X Y (screen pixels from the bottom left), one frame each;
	/// wait S, frames for S seconds; show. Returns what it prints.
	/// </summary>
	public static string Run(string line) {
		// A blank line leaves command null; a word that is not an invariant-culture number becomes
		// NaN, which keeps the argument count, and the checks below reject it.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
		string command = words.FirstOrDefault();

		if (command == "show" && numbers.Length == 0) {
			return show();
		}
		if (command == "wait" && numbers.Length == 1 && numbers[0] >= 0) {
			// wait 0.6 runs 36 frames, wait 0.0167 rounds 1.002 to one frame, and a NaN fails the
			// >= 0 check.
			for (int i = (int)Math.Round(numbers[0] / Step); i > 0; i--) {
				frame();
			}
			return "";
		}
		if ((command == "down" || command == "move" || command == "up") && numbers.Length == 2 && !numbers.Any(float.IsNaN)) {
			Input.mousePosition = new Vector2(numbers[0], numbers[1]);
			// The single frame lets Input.NextFrame see the edge, so a move after an up, with no
			// down between, also begins a press.
			Input.buttonHeld = command != "up";
			frame();
			return "";
		}
		return "unknown command: " + line + "\n";
	}

	private static string show() {
		// One line per room object in creation order; an object with no SpriteRenderer prints '-'
		// for its sprite, nothing after order, and white. 'anim' and 'sounds' list only true bools
		// and playing clips.
		StringBuilder text = new StringBuilder();
		foreach (GameObject thing in GameObject.room) {
			Transform t = thing.transform;
			Vector3 at = Camera.main.WorldToScreenPoint(t.position);
			SpriteRenderer rend = thing.GetComponent<SpriteRenderer>();
			Color colour = rend != null ? rend.material.color : new Color(1, 1, 1);
			Collider2D collider = thing.GetComponent<Collider2D>();
			Animator animator = thing.GetComponent<Animator>();
			text.AppendLine(FormattableString.Invariant($"{thing.name} in {t.parent?.gameObject.name ?? "-"} at ({at.x:0},{at.y:0}) sprite {rend?.sprite?.name ?? "-"} order {rend?.sortingOrder} scale ({t.localScale.x:0.##},{t.localScale.y:0.##}) z {t.eulerAngles.z:0} colour ({colour.r:0.##},{colour.g:0.##},{colour.b:0.##})")
				+ (collider != null && !collider.enabled ? " collider off" : "")
				+ (animator != null ? " anim " + string.Join(",", animator.bools.Where(b => b.Value).Select(b => b.Key)) : "")
				+ " sounds " + string.Join(",", thing.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name)));
		}
		return text.ToString();
	}
}
