using System.Linq;
using UnityEngine;

/// <summary>
/// Brings the one finger (mouse button 0, as Unity reports a single touch) to the touchables: the
/// press to the topmost one under it, the moves and the release to the focused one.
/// </summary>
public class touchController : MonoBehaviour {

	/// <summary>
	/// Set before TouchBegan, so that a touchable can clear it there or hand it on.
	/// </summary>
	public static Collider2D FocusObject;

	private Vector2 lastPosition;

	void Update() {
		Vector2 touchPosition = Input.mousePosition;

		if (Input.GetMouseButtonDown(0)) {
			Collider2D touched = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(touchPosition))
				.Where(hit => hit.GetComponent<ITouchable>() != null)
				.OrderByDescending(hit => hit.GetComponent<SpriteRenderer>().sortingOrder).FirstOrDefault();

			if (touched != null) {
				ITouchable touchable = touched.GetComponent<ITouchable>();
				if (touchable.MustFocus) {
					FocusObject = touched;
				}
				touchable.TouchBegan(touchPosition);
			}
		} else if (FocusObject != null && Input.GetMouseButton(0) && !touchPosition.Equals(lastPosition)) {
			bool isInBounds = FocusObject.OverlapPoint(Camera.main.ScreenToWorldPoint(touchPosition));
			FocusObject.GetComponent<ITouchable>().TouchMoved(touchPosition, isInBounds);
		} else if (FocusObject != null && Input.GetMouseButtonUp(0)) {
			FocusObject.GetComponent<ITouchable>().TouchEnded(touchPosition);
		}

		lastPosition = touchPosition;
	}
}
