/*
 * Paints on a canvas sprite by stamping. A tap, and each in-bounds move, adds a new brush sprite
 * as a child of the canvas at the touch point. A move out of bounds clears focus instead of
 * painting, and no code here removes the stamps.
 */
using UnityEngine;

public class drawOnCanvasClass : MonoBehaviour, ITouchable {

	public Sprite brush;
	public Vector2 scaleBrush;

	private SpriteRenderer thisRend;
	private bool mustFocus = true;


	public bool MustFocus {
		get {
			return mustFocus;
		} set {
		}
	}

	public bool TouchBegan(Vector2 touchPosition) {

		this.GetComponent<AudioSource>().Play();

		drawBrush(touchPosition);

		return false;
	}

	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {

		if (!isInBounds) {
			touchController.FocusObject = null;

		} else drawBrush(touchPosition);


		return false;
	}

	public bool TouchEnded(Vector2 touchPosition) {
		touchController.FocusObject = null;
		return false;
	}

	void Start () {
		thisRend = this.GetComponent<SpriteRenderer>();
	}

	private void drawBrush(Vector2 touchPosition) {
		Vector2 worldTouchPosition = Camera.main.ScreenToWorldPoint(touchPosition);

		GameObject newBrush = new GameObject();
		SpriteRenderer newBrushRend = newBrush.AddComponent<SpriteRenderer>();
		newBrushRend.sprite = brush;
		// Scale is set before parenting. Assigning transform.parent keeps world scale, so each
		// stamp's world scale stays scaleBrush whatever the canvas is scaled to.
		newBrush.transform.localScale = scaleBrush;
		newBrush.transform.parent = this.transform;
		newBrushRend.sortingOrder = thisRend.sortingOrder + 1;

		newBrush.transform.position = worldTouchPosition;
	}
}
