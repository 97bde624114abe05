using UnityEngine;

/// <summary>
/// A tap spins the object two full turns in one second, easing out, while its sound plays, and
/// fanEnded stops the sound when the spin completes. A new tap cancels the running spin and
/// restarts from the current angle.
/// </summary>
public class fanRotateClass : MonoBehaviour, ITouchable {

	private bool mustFocus = true;


	public bool MustFocus {
		get {
			return mustFocus;
		} set {
		}
	}


	public bool TouchBegan(Vector2 touchPosition) {

		touchController.FocusObject = null;

		LeanTween.cancel(this.gameObject);

		LeanTween.rotateZ(this.gameObject, this.transform.eulerAngles.z + 720, 1f).setEaseOutQuad().setOnComplete(fanEnded);

		this.GetComponent<AudioSource>().Play();

		return false;

	}

	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		return false;
	}

	public bool TouchEnded(Vector2 touchPosition) {
		touchController.FocusObject = null;
		return false;
	}
	private void fanEnded(){
		this.GetComponent<AudioSource>().Stop();
	}


}
