/*
 * A tap plays the sound and swaps two Animator bools. If firstAnim is false, it becomes true and
 * secondAnim false; otherwise firstAnim goes false and secondAnim true. The state is read back
 * from the Animator, so the first tap selects firstAnim unless that bool already starts true.
 */
using UnityEngine;

public class toggleBetweenAnimationsClass : MonoBehaviour, ITouchable {

	public string firstAnim;
	public string secondAnim;

	private SpriteRenderer thisRend;
	private Animator thisAnimator;
	private float timeToFade;

	private bool mustFocus = true;


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {

		this.GetComponent<AudioSource>().Play();

		if (!thisAnimator.GetBool(firstAnim)) {
			thisAnimator.SetBool(firstAnim, true);
			thisAnimator.SetBool(secondAnim, false);
		} else {
			thisAnimator.SetBool(firstAnim, false);
			thisAnimator.SetBool(secondAnim, true);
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
		thisRend = this.GetComponent<SpriteRenderer>();
		thisAnimator = this.GetComponent<Animator>();

	}
}
