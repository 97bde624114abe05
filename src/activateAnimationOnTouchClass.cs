/*
 * A tap plays this object's AudioSource and sets the Animator bool named by animActivation to
 * true; nothing here sets it back to false. With deactivateOnDone the BoxCollider2D is switched
 * off on that same tap. Moving out of bounds or lifting sets touchController.FocusObject to null.
 */
using UnityEngine;

public class activateAnimationOnTouchClass : MonoBehaviour, ITouchable {

	public string animActivation;
	public bool deactivateOnDone;
	private Animator thisAnimator;

	private bool mustFocus = true;


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {

		this.GetComponent<AudioSource>().Play();

		thisAnimator.SetBool(animActivation, true);
		if (deactivateOnDone) {
			this.GetComponent<BoxCollider2D>().enabled = false;
		}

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

	void Start () {
		thisAnimator = this.GetComponent<Animator>();

	}
}
