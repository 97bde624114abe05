/*
 * Holds only a replaceSprite reference and has no behaviour.
 */
using UnityEngine;


public class juiceClass : MonoBehaviour {

	public Sprite replaceSprite;
}
