/*
 * xUnit tests that rebuild the example room, drive it only through Room.Run command lines, and
 * then read the room's objects directly. at turns an object's world position into the pixel text
 * that Run parses, and tap and carry chain whole commands through run. run fails a test on any
 * printed text, such as an unknown command.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's room, time and input are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's room and drives it with the example's commands. The screen is 8 by
/// 6 units, 100 pixels a unit, (0, 0) at its middle.
/// </summary>
public class JobTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts on a fresh room.
	/// </summary>
	public JobTests() {
		Room.Build();
	}

	private static GameObject find(string name) {
		return GameObject.Find(name);
	}

	/// <summary>
	/// The screen pixels of an object's position, moved by dx, dy world units.
	/// </summary>
	private static string at(string name, float dx = 0, float dy = 0) {
		// For example, the fan at world (-0.5, -2.4) gives "350 60", since the camera maps world
		// (0, 0) to pixel (400, 300).
		Vector3 p = Camera.main.WorldToScreenPoint(find(name).transform.position);
		return FormattableString.Invariant($"{p.x + dx * 100} {p.y + dy * 100}");
	}

	private static void run(params string[] lines) {
		foreach (string line in lines) {
			Assert.Equal("", Room.Run(line));
		}
	}

	private static void tap(string name) {
		run("down " + at(name), "up " + at(name));
	}

	/// <summary>
	/// Drags a character by its middle and drops it with its feet (half a unit lower) on the target.
	/// </summary>
	private static void carry(string name, string target) {
		string drop = at(target, 0, 0.5f);
		// wait 0.6 gives 36 more frames after the release before the next check.
		run("down " + at(name), "move " + drop, "up " + drop, "wait 0.6");
	}

	private static SpriteRenderer rend(string name) {
		return find(name).GetComponent<SpriteRenderer>();
	}

	private static bool playing(string name, string clip) {
		return find(name).GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
	}

	private static void assertAt(float x, float y, Vector3 position) {
		Assert.Equal(x, position.x, 3);
		Assert.Equal(y, position.y, 3);
	}

	[Fact]
	public void PressWhereNoTouchableIsChangesNothingAndTheTopmostTouchableGetsThePress() {
		string before = Room.Run("show");
		// Pixel (400, 60) is world (0, -2.4), in the gap between fan and cup. Only BG and
		// floorGroup lie there, and neither is touchable, so the whole show text must stay the
		// same.
		run("down 400 60", "up 400 60", "wait 1");
		Assert.Equal(before, Room.Run("show"));

		run("down " + at("spawner"), "move " + at("fan"), "up " + at("fan"));
		// The item dropped on the fan has order 150, above the fan's 10, so this press moves the
		// item one unit up and leaves the fan unturned.
		run("down " + at("fan"), "move " + at("fan", 0, 1), "up " + at("fan", 0, 1));
		assertAt(-0.5f, -1.4f, GameObject.room.Single(g => g.GetComponent<randomObjectClass>() != null).transform.position);
		Assert.Equal(0, find("fan").transform.eulerAngles.z);
	}

	[Fact]
	public void CharacterLandsOnTheFloorGlidesHomeFromTheFridgeAndGoesBackToThePlatform() {
		run("down " + at("boy"));
		Assert.Equal(120, rend("boy").sortingOrder);
		// Pixel (350, 200) is world (-0.5, -1); the boy is expected to leave the shelf and settle
		// at y -1.1 with order 75.
		run("move 350 200", "up 350 200", "wait 0.6");
		Assert.Null(find("boy").transform.parent);
		assertAt(-0.5f, -1.1f, find("boy").transform.position);
		Assert.Equal(75, rend("boy").sortingOrder);

		carry("boy", "fridgeDoor");
		assertAt(-0.5f, -1.1f, find("boy").transform.position);
		Assert.Equal(75, rend("boy").sortingOrder);

		carry("boy", "platform");
		Assert.Equal("shelf", find("boy").transform.parent.gameObject.name);
		assertAt(-0.5f, 0.6f, find("boy").transform.localPosition);
		Assert.Equal(102, rend("boy").sortingOrder);

		// Pixel (550, 500) is world (1.5, 2), over nothing but BG, and the boy is expected back in
		// his shelf slot.
		run("down " + at("boy"), "move 550 500", "up 550 500", "wait 0.6");
		assertAt(-0.5f, 0.6f, find("boy").transform.localPosition);
		Assert.Equal(102, rend("boy").sortingOrder);
	}

	[Fact]
	public void CharacterSitsOnChairAndChairMusicAndSlidesDownTheSlide() {
		carry("boy", "chair");
		Assert.Equal("boySitting", rend("boy").sprite.name);

		carry("girl", "chairMusic");
		Assert.Equal("girlSitting", rend("girl").sprite.name);
		Assert.True(playing("chairMusic", "songA") ^ playing("chairMusic", "songB"));
		run("down " + at("girl"));
		Assert.False(playing("chairMusic", "songA") || playing("chairMusic", "songB"));
		Assert.Equal("girl", rend("girl").sprite.name);
		run("up " + at("girl"));

		carry("boy", "slide");
		Assert.Equal("boySitting", rend("boy").sprite.name);
		// wait 2 is 120 frames, after which the boy stands at the slide's own position.
		run("wait 2");
		assertAt(-1.5f, -1f, find("boy").transform.position);
		Assert.Equal("boy", rend("boy").sprite.name);
	}

	[Fact]
	public void RidesTakeOneCharacterAtATimeUntilItIsPickedUp() {
		GameObject rocket = find("rocketMachine");
		carry("boy", "rocketMachine");
		Assert.Same(rocket.transform, find("boy").transform.parent);
		Assert.Equal(rend("boy").sortingOrder + 1, rend("rocketMachine").sortingOrder);
		Assert.True(playing("boy", "boyRocket"));
		Vector3 before = rocket.transform.localPosition;
		run("wait 0.3");
		Assert.NotEqual(before.x, rocket.transform.localPosition.x);

		// While the boy rides, the girl is refused and sent back to her shelf slot.
		carry("girl", "rocketMachine");
		Assert.Equal("shelf", find("girl").transform.parent.gameObject.name);
		assertAt(0.5f, 0.6f, find("girl").transform.localPosition);

		// Dropping the boy on the floor frees the machine for the girl.
		run("down " + at("boy"), "move 350 200", "up 350 200");
		carry("girl", "rocketMachine");
		Assert.Same(rocket.transform, find("girl").transform.parent);

		foreach (string seat in new[] { "chairPlank", "altalenaSit" }) {
			carry("boy", seat);
			Assert.Equal(seat, find("boy").transform.parent.gameObject.name);
			carry("girl", seat);
			Assert.NotEqual(seat, find("girl").transform.parent.gameObject.name);
		}
		Assert.Equal(11, rend("boy").sortingOrder);
	}

	[Fact]
	public void AnimationPlaysOnceAndTheObjectClosesToTaps() {
		tap("lamp");
		Animator animator = find("lamp").GetComponent<Animator>();
		Assert.True(animator.GetBool("lightOn"));
		animator.SetBool("lightOn", false);
		tap("lamp");
		Assert.False(animator.GetBool("lightOn"));
	}

	[Fact]
	public void ToggleSwitchesBetweenTheTwoAnimations() {
		Animator animator = find("toy").GetComponent<Animator>();
		tap("toy");
		Assert.True(animator.GetBool("open") && !animator.GetBool("close"));
		tap("toy");
		Assert.True(!animator.GetBool("open") && animator.GetBool("close"));
	}

	[Fact]
	public void CanvasPaintsAlongTheFingerUntilItLeavesTheCanvas() {
		// The canvas spans 0.4 units each side of its middle, so +0.2 and +0.1 are inside and +1
		// is outside. The second child lies at the +0.2 point, world (-1.3, -2.4).
		run("down " + at("canvas"), "move " + at("canvas", 0.2f, 0), "move " + at("canvas", 1, 0), "move " + at("canvas", 0.1f, 0), "up " + at("canvas"));
		Transform canvas = find("canvas").transform;
		Assert.Equal(2, canvas.childCount);
		assertAt(-1.3f, -2.4f, canvas.GetChild(1).position);
		Assert.Equal(11, canvas.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder);
	}

	[Fact]
	public void FanSpinsAndItsSoundStopsWithTheSpin() {
		tap("fan");
		// Half a second after the tap the fan has turned and whirrs; 0.6 seconds later the sound
		// has stopped.
		run("wait 0.5");
		Assert.NotEqual(0, find("fan").transform.eulerAngles.z);
		Assert.True(playing("fan", "whirr"));
		run("wait 0.6");
		Assert.False(playing("fan", "whirr"));
	}

	[Fact]
	public void EachTapOnTheCupLaysAnOverlay() {
		tap("cup");
		tap("cup");
		GameObject[] overlays = GameObject.room.Where(g => g.name == "cupFill(Clone)").ToArray();
		Assert.Equal(2, overlays.Length);
		Assert.All(overlays, o => Assert.Equal("juice", o.GetComponent<SpriteRenderer>().sprite.name));
		assertAt(0.5f, -2.4f, overlays[1].transform.position);
	}

	[Fact]
	public void GumDispenserDropsOneGumballWhenTheSpinCompletes() {
		tap("gumDispenser");
		// The second tap comes mid-spin. About a second after the first tap no ball exists; 72
		// frames later there is exactly one, half a unit below the dispenser.
		run("wait 0.5");
		tap("gumDispenser");
		run("wait 0.5");
		Assert.DoesNotContain(GameObject.room, g => g.name == "gumBall(Clone)");
		run("wait 0.6", "wait 0.6");
		GameObject ball = GameObject.room.Single(g => g.name == "gumBall(Clone)");
		Assert.Contains(ball.GetComponent<SpriteRenderer>().sprite.name, new[] { "gumRed", "gumBlue" });
		assertAt(1.5f, -2.9f, ball.transform.position);
		Assert.Equal(1, ball.transform.localScale.x);
	}

	[Fact]
	public void HeldArrowScrollsTheBackgroundUpToTheScreensEdge() {
		Transform bg = find("BG").transform;
		run("down " + at("arrowRight"));
		Assert.Equal(0.8f, find("arrowRight").transform.localScale.x, 3);
		Assert.Equal(0.7f, rend("arrowRight").material.color.r, 3);
		float x = bg.position.x;
		// Each wait 0.0167 is one frame. BG moves 0.3 left per frame until x reaches -4, where its
		// right edge, 8 units from its middle, meets the screen's edge at 4.
		for (int frame = 0; frame < 40; frame++) {
			run("wait 0.0167");
			Assert.True(bg.position.x + 8 >= 4 - 0.001f);
			Assert.Equal(Math.Max(x - 0.3f, -4), bg.position.x, 3);
			x = bg.position.x;
		}
		run("up " + at("arrowRight"));
		Assert.Equal(1, find("arrowRight").transform.localScale.x);
		Assert.Equal(1, rend("arrowRight").material.color.r);

		// The finger leaves the arrow for the screen's middle: the arrow is restored, and BG ends
		// a single 0.3 step right of -4.
		run("down " + at("arrowLeft"), "move 400 300", "wait 0.5");
		Assert.Equal(1, find("arrowLeft").transform.localScale.x);
		Assert.Equal(1, rend("arrowLeft").material.color.r);
		Assert.Equal(-3.7f, bg.position.x, 3);
	}

	[Fact]
	public void BoxOpensOnce() {
		tap("box");
		Assert.Equal("boxOpen", rend("box").sprite.name);
		// The sound is stopped by hand, so the second tap can show that it does not play again.
		find("box").GetComponent<AudioSource>().Stop();
		tap("box");
		Assert.False(playing("box", "rip"));
	}

	[Fact]
	public void SpawnedItemFollowsTheSameTouchAndStaysWhereReleased() {
		// Pixel (100, 300) is world (-3, 0), where the item must still be after a further second
		// of frames.
		run("down " + at("spawner"), "move 100 300", "up 100 300", "wait 1");
		GameObject item = GameObject.room.Single(g => g.GetComponent<randomObjectClass>() != null);
		Assert.Equal("ball", item.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(150, item.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal("bounce", item.GetComponent<AudioSource>().clip.name);
		assertAt(-3, 0, item.transform.position);
	}
}
