/*
 * Lets the player drag a character sprite and drop it onto scenery. TouchBegan lifts it out of any
 * seat and raises it to sorting order 120, and TouchMoved keeps it under the finger. TouchEnded
 * probes the point at its feet and picks a landing by the hit object's name; otherwise the
 * character glides back to basePosition. Every landing rewrites basePosition, and inRocket and
 * inSeeSaw mark a seat that became the parent and must be left on the next grab.
 */
using UnityEngine;

public class characterClass : MonoBehaviour, ITouchable {

	public Sprite sittingSprite;

	private int previousOrder;
	private GameObject platform;
	private GameObject gameGroup;
	private Vector2 basePosition;
	private Vector2 platformPosition;
	private SpriteRenderer thisRend;
	private Sprite baseSprite;
	private AudioSource lastSound;
	private bool inRocket;
	private bool inSeeSaw;
	private float timerRocket;
	private AudioSource rocketSound;
	private float rocketSoundTimer;

	private bool mustFocus = true;
	/// <summary>
	/// Names a drop may land on. fridgeDoor has no branch of its own, so it falls through to the
	/// return-home case.
	/// </summary>
	private string[] validObjects = new string[] { "floorGroup", "platform", "fridgeDoor", "chair", "chairMusic", "slide", "rocketMachine", "chairPlank", "altalenaSit" };


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {
		// Stops any running tween, such as a slide or a glide home, so it cannot fight the drag.
		LeanTween.cancel(this.gameObject);

		this.GetComponent<AudioSource>().Play();

		Vector2 actualPosition = Camera.main.ScreenToWorldPoint(touchPosition);
		this.transform.position = actualPosition;

		previousOrder = thisRend.sortingOrder;
		setSortingOrder(120);
		thisRend.sprite = baseSprite;

		if (lastSound) {
			lastSound.Stop();
		}

		// While seated, the character is a child of the seat. Reparenting to gameGroup detaches
		// it, so the seat's childCount drops back and the seat is free again, and clearing
		// inRocket stops Update's orbit.
		if (inRocket) {
			this.transform.parent = gameGroup.transform;
			inRocket = false;
		}
		if (inSeeSaw) {
			this.transform.parent = gameGroup.transform;
			inSeeSaw = false;
		}

		return false;

	}

	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		Vector2 actualPosition = Camera.main.ScreenToWorldPoint(touchPosition);
		this.transform.position = actualPosition;
		return false;
	}

	public bool TouchEnded(Vector2 touchPosition) {

		Vector2 actualPosition = Camera.main.ScreenToWorldPoint(touchPosition);

		Vector2 actualPositionDown = actualPosition;
		// Probes half the sprite's height below the finger, where the feet are, so the landing is
		// judged where the character stands.
		actualPositionDown.y -= thisRend.bounds.extents.y;

		GameObject objectUnderMe = globalScript.getRaycastedObject(actualPositionDown, this.gameObject, validObjects);


		if (objectUnderMe != null) {

			if (objectUnderMe.name == "floorGroup") {
				// Depth comes from the height of the feet. The character settles 0.1 below the
				// drop point with an elastic bounce, and basePosition becomes the current local
				// position lowered by the same 0.1.
				setSortingOrder(actualPositionDown);
				this.transform.parent = gameGroup.transform.parent;
				actualPosition.y -= 0.1f;
				LeanTween.moveY(this.gameObject, actualPosition.y, 0.5f).setEaseOutElastic();

				actualPosition = this.transform.localPosition;
				actualPosition.y -= 0.1f;
				basePosition = actualPosition;

			} else if (objectUnderMe.name == "platform") {
				this.transform.parent = platform.transform.parent;
				LeanTween.moveLocal (this.gameObject, platformPosition, 0.5f).setEaseOutQuad ();
				thisRend.sortingOrder = 102;
				basePosition = platformPosition;

			} else if (objectUnderMe.name == "slide") {
				setSortingOrder(actualPositionDown);
				if (sittingSprite != null) thisRend.sprite = sittingSprite;
				this.transform.parent = gameGroup.transform.parent;

				// Slides for 2.5 s to the slide object's own position. finishedSlide then sets the
				// new home and depth there.
				LeanTween.move(this.gameObject, objectUnderMe.transform.position, 2.5f).setEaseOutQuad().setOnComplete(finishedSlide);


			} else if (objectUnderMe.name == "chair") {
				setSortingOrder(actualPositionDown);
				if (sittingSprite != null) thisRend.sprite = sittingSprite;
				this.transform.parent = gameGroup.transform.parent;

				actualPosition.y -= 0.1f;
				LeanTween.moveY(this.gameObject, actualPosition.y, 0.5f).setEaseOutElastic();

				actualPosition = this.transform.localPosition;
				actualPosition.y -= 0.1f;
				basePosition = actualPosition;

			} else if (objectUnderMe.name == "rocketMachine" && objectUnderMe.transform.childCount <= 0) {
				setSortingOrder(actualPositionDown);
				objectUnderMe.GetComponent<SpriteRenderer>().sortingOrder = thisRend.sortingOrder + 1;
				if (sittingSprite != null) thisRend.sprite = sittingSprite;
				this.transform.parent = objectUnderMe.transform;

				LeanTween.moveLocal(this.gameObject, new Vector2(0.3f, 1f), 0.25f).setEaseOutQuad();

				inRocket = true;
				timerRocket = 0;

			} else if (objectUnderMe.name == "chairPlank" && objectUnderMe.transform.childCount <= 0) {
				setSortingOrder(actualPositionDown);
				if (sittingSprite != null) thisRend.sprite = sittingSprite;
				this.transform.parent = objectUnderMe.transform;

				LeanTween.moveLocal(this.gameObject, new Vector2(0f, 1f), 0.25f).setEaseOutQuad();
				
				inSeeSaw = true;

			}  else if (objectUnderMe.name == "altalenaSit" && objectUnderMe.transform.childCount <= 0) {
				setSortingOrder(objectUnderMe.GetComponent<SpriteRenderer>().sortingOrder + 1);
				if (sittingSprite != null) thisRend.sprite = sittingSprite;
				this.transform.parent = objectUnderMe.transform;

				LeanTween.moveLocal(this.gameObject, new Vector2(0f, 0.75f), 0.25f).setEaseOutQuad();
				
				inSeeSaw = true;

			} else if (objectUnderMe.name == "chairMusic") {
				setSortingOrder(actualPositionDown);
				if (sittingSprite != null) thisRend.sprite = sittingSprite;
				this.transform.parent = gameGroup.transform.parent;

				actualPosition.y -= 0.1f;
				LeanTween.moveY(this.gameObject, actualPosition.y, 0.5f).setEaseOutElastic();

				actualPosition = this.transform.localPosition;
				actualPosition.y -= 0.1f;
				basePosition = actualPosition;

				AudioSource[] allSounds = objectUnderMe.GetComponents<AudioSource>();
				// Integer Random.Range excludes the upper bound, so any of the chair's
				// AudioSources can be picked; the chair needs at least one. The pick is kept so
				// the next grab stops it.
				lastSound = allSounds[Random.Range(0, allSounds.Length)];
				lastSound.Play();


			} else { // if not in valid object

				LeanTween.moveLocal(this.gameObject, basePosition, 0.5f).setEaseOutQuad();
				setSortingOrder(previousOrder);


			}
		} else {
			// Nothing valid under the feet: glides home the same way.
			LeanTween.moveLocal(this.gameObject, basePosition, 0.5f).setEaseOutQuad();
			setSortingOrder(previousOrder);
		}

		touchController.FocusObject = null;

		return false;
	}

	private void finishedSlide() {

		// Runs when the slide tween completes. It restores the standing sprite, makes the end
		// point, lowered by 0.1, the new home, and recomputes depth from the feet.
		thisRend.sprite = baseSprite;

		Vector3 down = this.transform.localPosition;
		down.y -= 0.1f;
		basePosition = down;

		Vector2 oldWorldPos = this.transform.position;
		oldWorldPos.y -= thisRend.bounds.extents.y;
		setSortingOrder(oldWorldPos);

	}

	void Update() {
		if (inRocket){
			GameObject rocket = this.transform.parent.gameObject;
			timerRocket += Time.deltaTime*3;
			rocketSoundTimer += Time.deltaTime;
			// Orbits the rocket around local (0.17, 1.98) with radius 0.25. The angle grows 3
			// radians per second, so one turn takes about 2.1 s, and at angle 0 the rocket sits at
			// (0.17, 2.23).
			rocket.transform.localPosition = new Vector2(0.17f + Mathf.Sin(timerRocket)*0.25f, 1.98f + Mathf.Cos(timerRocket)*0.25f);

			// Replays the rocket sound every 2 s. The timer starts at 3, so the first boarding
			// plays it on the first frame.
			if (rocketSoundTimer > 2f) {
				rocketSoundTimer = 0;
				rocketSound.Play();
			}
		}
	}

	private void setSortingOrder(int order) {
		thisRend.sortingOrder = order;

		for (int i = 0;i < this.transform.childCount;i++) {
			this.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
		}
	}

	private void setSortingOrder(Vector2 position) {
		Vector2 camSpacePosition = Camera.main.WorldToScreenPoint(position);

		// Lower objects get higher orders and draw in front. With Screen.height 800, feet at y 200
		// give 100 - 25 = 75; the bottom of the screen gives 100 and the top gives 0.
		thisRend.sortingOrder = (int)(100 - camSpacePosition.y*100/Screen.height);

		for (int i = 0;i < this.transform.childCount;i++) {
			this.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = thisRend.sortingOrder + 1;
		}
	}

	void Start() {
		// platform is the first child of this character's parent. Both it and the object named
		// GameGroup must exist.
		platform = this.transform.parent.GetChild(0).gameObject;
		gameGroup = GameObject.Find("GameGroup");
		thisRend = this.GetComponent<SpriteRenderer>();
		basePosition = this.transform.localPosition;
		platformPosition = this.transform.localPosition;
		baseSprite = thisRend.sprite;
		// Needs at least two AudioSources: the first is the grab sound and the second is the
		// rocket sound.
		rocketSound = this.GetComponents<AudioSource>()[1];
		rocketSoundTimer = 3f;

	}
		
}
