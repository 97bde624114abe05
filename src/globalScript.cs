using System.Linq;
using UnityEngine;

/// <summary>
/// Helpers shared by the scripts.
/// </summary>
public static class globalScript {

	/// <summary>
	/// The topmost object under a world point whose collider is enabled, that is not ignore and whose
	/// name is one of validObjects; null when there is none.
	/// </summary>
	public static GameObject getRaycastedObject(Vector2 position, GameObject ignore, string[] validObjects) {
		Collider2D hit = Physics2D.OverlapPointAll(position)
			.Where(collider => collider.gameObject != ignore && validObjects.Contains(collider.gameObject.name))
			.OrderByDescending(collider => collider.GetComponent<SpriteRenderer>().sortingOrder).FirstOrDefault();

		return hit != null ? hit.gameObject : null;
	}
}
