/*
 * A tap plays the sound and spins the dispenser two turns in one second. When the spin completes,
 * dropGumball spawns a sibling gumball with a random sprite from gumSprite, which must not be
 * empty. A tap during a spin cancels it and starts a new one from the current angle.
 */
using UnityEngine;

public class gumDispenserClass : MonoBehaviour, ITouchable {

	public GameObject gumBall;
	public Sprite[] gumSprite;
	private bool mustFocus = true;


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {

		this.GetComponent<AudioSource>().Play();

		LeanTween.cancel(this.gameObject);
		LeanTween.rotateZ(this.gameObject, this.transform.eulerAngles.z + 720, 1f).setOnComplete(dropGumball);

		touchController.FocusObject = null;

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

	private void dropGumball() {
		GameObject newGum = Object.Instantiate(gumBall);
		newGum.transform.parent = this.transform.parent;

		SpriteRenderer newGumRend = newGum.GetComponent<SpriteRenderer>();
		newGumRend.sprite = gumSprite[Random.Range(0, gumSprite.Length)];

		// The ball appears at the dispenser's world position. Over 0.5 s it falls 0.5 units and
		// grows from 0.01 to full scale.
		Vector2 gumPos = this.transform.position;
		newGum.transform.position = gumPos;
		gumPos.y -= 0.5f;
		LeanTween.moveY(newGum, gumPos.y, 0.5f);

		newGum.transform.localScale = new Vector2(0.01f, 0.01f);
		LeanTween.scale(newGum, new Vector3(1f, 1f, 1f), 0.5f);


	}
}
