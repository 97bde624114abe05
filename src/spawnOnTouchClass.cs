/*
 * A tap creates a sprite object at the parent's local origin with sorting order 150, an
 * AudioSource, a BoxCollider2D and randomObjectClass. It then hands the touch over by making the
 * new collider the focus and calling the new object's TouchBegan.
 */
using UnityEngine;

public class spawnOnTouchClass : MonoBehaviour, ITouchable {

	public Sprite imageToUse;
	private bool mustFocus = true;


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {

		touchController.FocusObject = null;

		this.GetComponent<AudioSource>().Play();

		GameObject newElement = new GameObject();
		SpriteRenderer newElementRend = newElement.AddComponent<SpriteRenderer>();
		AudioSource newElementSound = newElement.AddComponent<AudioSource>();
		newElementRend.sprite = imageToUse;
		newElementRend.sortingOrder = 150;
		newElement.transform.parent = this.transform.parent;
		// Added after the sprite is assigned, so Unity sizes the box to the sprite's bounds.
		newElement.AddComponent<BoxCollider2D>();

		newElement.transform.localPosition = new Vector2(0, 0);

		randomObjectClass randClass = newElement.AddComponent<randomObjectClass>();


		touchController.FocusObject = newElement.GetComponent<Collider2D>();
		randClass.TouchBegan(touchPosition);


		// The clip, from this object's second AudioSource, is assigned only after the forwarded
		// TouchBegan.
		newElementSound.clip = this.GetComponents<AudioSource>()[1].clip;


		return false;
	}

	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		return false;
	}

	public bool TouchEnded(Vector2 touchPosition) {
		touchController.FocusObject = null;
		return false;
	}

}
