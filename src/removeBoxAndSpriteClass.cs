/*
 * A tap plays the sound, swaps in newSprite and disables the BoxCollider2D. Moving out of bounds
 * or lifting sets touchController.FocusObject to null.
 */
using UnityEngine;

public class removeBoxAndSpriteClass : MonoBehaviour, ITouchable {

	public Sprite newSprite;

	private bool mustFocus = true;


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {

		this.GetComponent<AudioSource>().Play();

		this.GetComponent<SpriteRenderer>().sprite = newSprite;
		this.GetComponent<BoxCollider2D>().enabled = false;


		return false;
	}

	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		if (!isInBounds) {
			touchController.FocusObject = null;
		}

		return false;
	}

	public bool TouchEnded(Vector2 touchPosition) {
		touchController.FocusObject = null;
		return false;
	}

}
