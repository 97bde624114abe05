/*
 * Each tap clones prefab as a sibling at this object's local position, gives the clone newSprite
 * and unit local scale, and plays the sound. The original is left unchanged, so repeated taps
 * stack clones in place.
 */
using UnityEngine;

public class fillCupClass : MonoBehaviour, ITouchable {

	public Sprite newSprite;
	public GameObject prefab;

	private SpriteRenderer thisRend;
	private bool mustFocus = true;


	public bool MustFocus {
        get {
            return mustFocus;
        } set {
        }
    }

	public bool TouchBegan(Vector2 touchPosition) {

		GameObject gameObj = Object.Instantiate(prefab);
		gameObj.GetComponent<SpriteRenderer>().sprite = newSprite;
		gameObj.transform.parent = this.transform.parent;
		gameObj.transform.localPosition = this.transform.localPosition;
		gameObj.transform.localScale = new Vector2(1f, 1f);
	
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

}
