using UnityEngine;

/// <summary>
/// Item made by spawnOnTouchClass, which hands it the touch: it follows the finger and stays where it
/// is released.
/// </summary>
public class randomObjectClass : MonoBehaviour, ITouchable {

	private bool mustFocus = true;


	public bool MustFocus {
		get {
			return mustFocus;
		} set {
		}
	}

	public bool TouchBegan(Vector2 touchPosition) {

		this.GetComponent<AudioSource>().Play();

		this.transform.position = Camera.main.ScreenToWorldPoint(touchPosition);

		return false;
	}

	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		this.transform.position = Camera.main.ScreenToWorldPoint(touchPosition);
		return false;
	}

	public bool TouchEnded(Vector2 touchPosition) {
		touchController.FocusObject = null;
		return false;
	}
}
