using UnityEngine;

/// <summary>
/// What touchController calls on the object under the finger; positions are in screen pixels.
/// </summary>
public interface ITouchable {

	bool MustFocus { get; set; }

	bool TouchBegan(Vector2 touchPosition);

	bool TouchMoved(Vector2 touchPosition, bool isInBounds);

	bool TouchEnded(Vector2 touchPosition);
}
