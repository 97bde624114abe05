/*
 * A hold-to-scroll arrow button. A press shrinks it to 80% and greys it. While it is pressed,
 * Update shifts BG sideways each frame, clamped so BG's edge never comes inside the screen edge.
 * Leaving bounds or lifting restores scale and colour and stops scrolling. Start aligns BG's left
 * edge with the screen's left edge, or its right edge with the right when fitOnRight is set.
 */
using UnityEngine;

public class moveBackgroundArrowsClass : MonoBehaviour, ITouchable {
	
	public GameObject BG;
	public float speed;
	public bool fitOnRight;
	
	private bool pressed;
	private SpriteRenderer bgRend;
	private Vector2 screenLimitLeftTop;
	private Vector2 screenLimitRightDown;
	private Vector3 baseScale;
	private bool mustFocus = true;
	private float scale = 0.8f;
	
	
	public bool MustFocus {
		get {
			return mustFocus;
		} set {
		}
	}
	
	public bool TouchBegan(Vector2 touchPosition) {

		// Captured on each press, so the release restores the scale the button had before
		// shrinking.
		baseScale = this.transform.localScale;

		this.transform.localScale = new Vector3(baseScale.x * scale, baseScale.y * scale, baseScale.z);

		this.GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f);

		this.GetComponent<AudioSource>().Play();

		pressed = true;
		
		return false;
	}
	
	public bool TouchMoved(Vector2 touchPosition, bool isInBounds) {
		
		if (!isInBounds) {

			this.transform.localScale = baseScale;
			this.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);

			touchController.FocusObject = null;
			pressed = false;
		}
		return false;
	}
	
	public bool TouchEnded(Vector2 touchPosition) {
		this.transform.localScale = baseScale;
		this.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);

		touchController.FocusObject = null;
		pressed = false;
		return false;
	}
	
	void Update() {
		if (pressed) {
			Vector2 actPos = BG.transform.position;
			// speed is added once per frame and is not scaled by frame time.
			actPos.x += speed;

			if (speed < 0) {
				// Example: the screen's right edge is at x 5 and BG's extents are 10. Scrolling
				// left stops once BG's centre reaches -5, which keeps its right edge on the screen
				// edge. Scrolling right clamps the centre to the left limit plus the extents in
				// the same way.
				if (actPos.x + bgRend.bounds.extents.x <= screenLimitRightDown.x) {
					actPos.x = screenLimitRightDown.x - bgRend.bounds.extents.x;
				}
			} else {
				if (actPos.x - bgRend.bounds.extents.x >= screenLimitLeftTop.x) {
					actPos.x = screenLimitLeftTop.x + bgRend.bounds.extents.x;
				}
				
			}
			
			BG.transform.position = actPos;
		}
	}
	
	void Start() {
		bgRend = BG.GetComponent<SpriteRenderer>();

		screenLimitLeftTop = Camera.main.ScreenToWorldPoint(new Vector2(0f, Screen.height));
		screenLimitRightDown = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0f));
		
		Vector2 actPos = BG.transform.position;
		actPos.x = screenLimitLeftTop.x + bgRend.bounds.extents.x;

		if (fitOnRight) {
			actPos.x = screenLimitRightDown.x - bgRend.bounds.extents.x;
		}
		
		BG.transform.position = actPos;
		
		pressed = false;
		
	}
	
}
